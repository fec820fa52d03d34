using UnityEngine;

/// <summary>
/// The trailer's script. CarController sets Race: true while braking, false on gas.
/// </summary>
public class trailer : MonoBehaviour
{
	public static bool Race;
}
