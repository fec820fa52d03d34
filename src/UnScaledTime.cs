using UnityEngine;

/// <summary>
/// On the fuel help: holds stopSteer, so FuelCalculator slows time, for three real seconds after the
/// help shows, then hides it.
/// </summary>
public class UnScaledTime : MonoBehaviour
{
	public static bool stopSteer;

	private float startTime;

	private void OnEnable()
	{
		UnScaledTime.stopSteer = true;
		this.startTime = Time.realtimeSinceStartup;
	}

	private void Update()
	{
		if (Time.realtimeSinceStartup - this.startTime >= 3f)
		{
			UnScaledTime.stopSteer = false;
			base.gameObject.SetActive(false);
		}
	}
}
