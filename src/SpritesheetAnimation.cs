using UnityEngine;

/// <summary>
/// The life bar. Animate plays the life-lost frames, one per Timer cloned from the given template;
/// while active it draws a placeholder icon.
/// </summary>
public class SpritesheetAnimation : MonoBehaviour
{
	private bool isActive;

	private int frames;

	private int frame;

	private GameObject timerTemplate;

	private GameObject timer;

	private Texture2D texture;

	private void Start()
	{
		this.texture = (Texture2D)Resources.Load("GamePlay/lifebar", typeof(Texture2D));
	}

	public void SetActive(bool val)
	{
		this.isActive = val;
	}

	public bool IsActive()
	{
		return this.isActive;
	}

	public void Animate(int frames, GameObject timerTemplate)
	{
		this.frames = frames;
		this.frame = 0;
		this.timerTemplate = timerTemplate;
		this.NextTimer();
	}

	/// <summary>
	/// The template is inactive and so is its clone, until switched on here.
	/// </summary>
	private void NextTimer()
	{
		this.timer = (GameObject)Instantiate(this.timerTemplate, Vector3.zero, Quaternion.identity);
		this.timer.SetActive(true);
		((Timer)this.timer.GetComponent("Timer")).SetTimeDuration(1);
	}

	private void Update()
	{
		// A destroyed timer object reads as false, which ends the current frame.
		if (this.frame >= this.frames || this.timer)
		{
			return;
		}
		this.frame++;
		if (this.frame < this.frames)
		{
			this.NextTimer();
		}
	}

	private void OnGUI()
	{
		if (this.isActive)
		{
			GUI.DrawTexture(new Rect(Utils.getX(590f), Utils.getY(52f), Utils.getX(36f), Utils.getY(36f)), this.texture);
		}
	}
}
