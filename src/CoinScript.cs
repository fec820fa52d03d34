using UnityEngine;

/// <summary>
/// A coin; only named as a field type.
/// </summary>
public class CoinScript : MonoBehaviour
{
}
