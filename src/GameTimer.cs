using UnityEngine;

/// <summary>
/// The level clock. Counts scaled seconds from StartTime, except while paused, and ends the level as
/// time up once the duration is reached.
/// </summary>
public class GameTimer : MonoBehaviour
{
	private int duration;

	private float elapsed;

	private bool isStarted;

	private bool isPaused;

	public void SetTimeDuration(int seconds)
	{
		this.duration = seconds;
	}

	public void StartTime()
	{
		this.elapsed = 0f;
		this.isStarted = true;
	}

	public void Pause()
	{
		this.isPaused = true;
	}

	/// <summary>
	/// Only lifts a pause; counting begins at StartTime.
	/// </summary>
	public void Resume()
	{
		this.isPaused = false;
	}

	public int GetElapsedTime()
	{
		return (int)this.elapsed;
	}

	private void Update()
	{
		if (!this.isStarted || this.isPaused)
		{
			return;
		}
		this.elapsed += Time.deltaTime;
		if (this.elapsed >= this.duration && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused)
		{
			GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 2);
		}
	}
}
