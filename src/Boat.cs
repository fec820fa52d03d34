using UnityEngine;

/// <summary>
/// The boat; only named as a field type.
/// </summary>
public class Boat : MonoBehaviour
{
}
