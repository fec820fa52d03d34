using UnityEngine;

/// <summary>
/// The on-screen steering wheel, centred at design (110, 370) with radius 70. A drag that starts on
/// it turns it up to 450 degrees each way; CarController.steer and the handle meshes follow, and on
/// release it returns to the centre.
/// </summary>
public class Rotation : MonoBehaviour
{
	public static bool stopsteer;

	private CarController car;

	private Texture2D handleTexture;

	private bool isPaused;

	private bool isTurning;

	private float lastAngle;

	private float wheelAngle;

	private void Start()
	{
		this.car = (CarController)base.GetComponent("CarController");
		this.handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
	}

	private void Pause(bool val)
	{
		this.isPaused = val;
	}

	private Rect WheelRect()
	{
		return new Rect(Utils.getX(40f), Utils.getY(300f), Utils.getX(140f), Utils.getY(140f));
	}

	private void Update()
	{
		if (this.isPaused || !Rotation.stopsteer)
		{
			return;
		}
		Vector2 point = Input.mousePosition;
		bool down = Input.GetMouseButtonDown(0);
		bool held = Input.GetMouseButton(0);
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			down = Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
			held = Input.touchCount > 0 && Input.GetTouch(0).phase != TouchPhase.Ended && Input.GetTouch(0).phase != TouchPhase.Canceled;
			if (Input.touchCount > 0)
			{
				point = Input.GetTouch(0).position;
			}
		}
		// Input has its origin at the bottom left, GUI rects at the top left.
		point.y = Screen.height - point.y;
		float angle = Mathf.Atan2(point.y - Utils.getY(370f), point.x - Utils.getX(110f)) * Mathf.Rad2Deg;
		if (down && this.WheelRect().Contains(point))
		{
			this.isTurning = true;
		}
		else if (this.isTurning && held)
		{
			// The change wrapped into -180..180, so crossing the left of the wheel does not jump.
			this.wheelAngle = Mathf.Clamp(this.wheelAngle + (angle - this.lastAngle + 540f) % 360f - 180f, -450f, 450f);
		}
		else if (!held)
		{
			this.isTurning = false;
			this.wheelAngle = 0f;
		}
		this.lastAngle = angle;
		this.car.steer = this.wheelAngle / 450f * this.car.maxSteer;
		foreach (Transform h in this.car.handle)
		{
			h.localRotation = Quaternion.Euler(0f, 0f, -this.wheelAngle);
		}
	}

	private void OnGUI()
	{
		GUI.DrawTexture(this.WheelRect(), this.handleTexture);
	}
}
