using UnityEngine;

/// <summary>
/// Counts its duration in scaled time, then destroys its own object.
/// </summary>
public class Timer : MonoBehaviour
{
	private float duration;

	private float elapsed;

	public void SetTimeDuration(int seconds)
	{
		this.duration = seconds;
	}

	private void Update()
	{
		this.elapsed += Time.deltaTime;
		if (this.elapsed >= this.duration)
		{
			Destroy(base.gameObject);
		}
	}
}
