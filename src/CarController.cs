/*
 * Drives a wheel-collider vehicle from on-screen Gas, Break and Gearlevel objects, which are
 * picked by raycasts from the camera named hcamera. Start finds these objects by name, pins them
 * to the right screen edge, and adds a looping idle-engine AudioSource. While the game is started,
 * not paused and not over, each Update reads the mouse (in the editor) or every touch (on other
 * platforms) to set apply_gas and apply_brakes, and ramps the engine pitch. It then turns those
 * flags into motor torque, brake torque and centre of mass on the wheel colliders, and spins the
 * wheel meshes. isForwardGear and gear are static, so gearAnimation and other classes share them.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
	public enum speedSet
	{
		truck,
		Car
	}

	public Transform[] frontwheels;

	public Transform[] rearwheels;

	/// <summary>
	/// Read through GetCollider, so each entry needs a WheelCollider: 0 and 1 steer and brake, 2
	/// and 3 take drive torque, and 4 and 5 are read only when GamePlayScript.truckSet is true.
	/// </summary>
	public Transform[] wheels;

	/// <summary>
	/// Entries 0 and 1 are turned about Y each frame to show the current steering angle.
	/// </summary>
	public Transform[] frdisks;

	/// <summary>
	/// Meshes spun from the rpm of the collider with the same index.
	/// </summary>
	public Transform[] tyre;

	public Transform[] handle;

	public GameObject HelpDialog;

	private GameObject car;

	public Vector3 Center_of_Mass;

	/// <summary>
	/// Replaces Center_of_Mass only in frames where the brake branch runs.
	/// </summary>
	public Vector3 Center_of_Mass_Break;

	public float power;

	public float brake;

	public float steer;

	/// <summary>
	/// Scales the ±0.6 pedal power, so the default gives 0.6 × 30 = 18 torque on each driven
	/// collider.
	/// </summary>
	public float enginePower = 30f;

	public float maxSteer = 30f;

	public float divider = 30f;

	private string gearstring = "Forward";

	/// <summary>
	/// Static, shared by every instance and by gearAnimation; each press on the object named
	/// Gearlevel flips it.
	/// </summary>
	public static bool isForwardGear;

	private int keypressed = 0;

	private bool isCollisionEnable = true;

	public GameObject gas;

	public GameObject breakpad;

	/// <summary>
	/// Filled in Start, so gearAnimation needs a CarController to have started first.
	/// </summary>
	public static GameObject gear;

	public GameObject gear_base;

	private Camera hcamera;

	/// <summary>
	/// In the editor branch the horn plays only while this is false.
	/// </summary>
	private bool EngineStart = true;

	private bool front = false;

	private bool back = false;

	private bool apply_gas = false;

	private bool apply_brakes = false;

	private bool isPaused = false;

	private bool animat = false;

	/// <summary>
	/// The rigidbody stays kinematic until the first gas press sets this; no code in this class
	/// clears it.
	/// </summary>
	private bool isFreemove = false;

	private CarController carscript;

	private Vector3 v3StartRot;

	private Vector2 v2Axis;

	private float fStartAngle;

	private bool flag = false;

	private Vector2 lastMousePosition;

	public float totalRotation;

	private bool reachedMaxRotation = false;

	private bool isMouseUp = false;

	private int platform;

	private RaycastHit hitt;

	public int i;

	private RaycastHit hit;

	private RaycastHit hit2;

	private Ray ray;

	private bool isGameOver = false;

	private WheelHit whit;

	public bool soundPlay = true;

	public bool soundStopFlag = true;

	public bool isFourWheelDrive;

	public bool isGameStart = false;

	public static bool IsDialogeShow;

	public AudioClip sound_carIdle;

	public AudioSource carIdle_audio;

	public AudioClip crashsound;

	private string previousCollider = string.Empty;

	/// <summary>
	/// Once 0.5 s of level time have passed since this value, Update sets isCollisionEnable back to
	/// true.
	/// </summary>
	private float timeToCollide;

	private Texture2D handleTexture;

	public Sprite OnButton;

	public Sprite OffButton;

	public Camera InsideCamera;

	private RaycastHit hitinside;

	public GameObject startButton;

	/// <summary>
	/// In the touch branch the horn plays only while this is true.
	/// </summary>
	private bool StartTheCar;

	public AudioClip Carignition;

	public GameObject StartTheCarText;

	public GameObject hornButton;

	public AudioClip hornSound;

	/// <summary>
	/// Brake torque as a fraction of rigidbody mass; with the 0.28 set in Start, a 1000 kg body
	/// gets 280.
	/// </summary>
	public float Brake;

	public CarController.speedSet ST;

	public GameObject LeftTyre;

	/// <summary>
	/// Set when gas is held this frame; it drives the engine pitch ramp.
	/// </summary>
	private bool touchDown;

	private void Start()
	{
		CarController.IsDialogeShow = false;
		this.gas = GameObject.Find("Gas");
		this.breakpad = GameObject.Find("Break");
		CarController.gear = GameObject.Find("Gearlevel");
		this.gear_base = GameObject.Find("Gear_Base");
		this.Brake = 0.28f;
		this.timeToCollide = Time.timeSinceLevelLoad;
		this.isCollisionEnable = true;
		base.rigidbody.centerOfMass = this.Center_of_Mass;
		CarController.isForwardGear = true;
		// Starts in forward gear with the lever in its up pose, matching isForwardGear.
		CarController.gear.transform.animation.Play("GearUpAnimation");
		this.apply_gas = false;
		this.apply_brakes = false;
		this.platform = (int)Application.platform;
		this.carscript = (CarController)base.transform.GetComponent("CarController");
		this.flag = false;
		this.breakpad.transform.localScale = new Vector3(7.5f, 7.5f, 7f);
		this.gas.transform.localScale = new Vector3(4f, 4f, 4f);
		// Each control keeps its screen height and its depth from the camera but moves to a fixed
		// distance from the right edge, scaled by Utils.getX. The round trip through screen space
		// keeps the z depth.
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(this.gas.transform.position);
		screenPoint.x = Screen.width - Utils.getX(70f);
		this.gas.transform.position = Camera.main.ScreenToWorldPoint(screenPoint);
		screenPoint = Camera.main.WorldToScreenPoint(this.breakpad.transform.position);
		screenPoint.x = Screen.width - Utils.getX(180f);
		this.breakpad.transform.position = Camera.main.ScreenToWorldPoint(screenPoint);
		screenPoint = Camera.main.WorldToScreenPoint(GameObject.Find("gear").transform.position);
		screenPoint.x = Screen.width - Utils.getX(80f);
		GameObject.Find("gear").transform.position = Camera.main.ScreenToWorldPoint(screenPoint);
		// A camera named hcamera must exist, since every Update raycast starts from it; if several
		// match, the last one is kept.
		for (int i = 0; i < Camera.allCameras.Length; i++)
		{
			if (Camera.allCameras[i].name == "hcamera")
			{
				this.hcamera = Camera.allCameras[i];
			}
		}
		this.sound_carIdle = (AudioClip)Resources.Load("Sounds/Car Idle", typeof(AudioClip));
		this.handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
		// The idle loop is created at runtime and starts 2 s after Start; Update ramps its pitch
		// to follow the gas.
		this.carIdle_audio = base.transform.gameObject.AddComponent<AudioSource>();
		this.carIdle_audio.clip = this.sound_carIdle;
		this.carIdle_audio.playOnAwake = false;
		this.carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		this.carIdle_audio.volume = 0.6f;
		this.carIdle_audio.loop = true;
		this.carIdle_audio.PlayDelayed(2f);
	}

	public void SoundPlayOneTime()
	{
		this.soundPlay = false;
		this.soundStopFlag = true;
	}

	/// <summary>
	/// Stops the idle loop and sets both flags back, the reverse of SoundPlayOneTime.
	/// </summary>
	public void SoundStop()
	{
		this.carIdle_audio.Stop();
		this.soundStopFlag = false;
		this.soundPlay = true;
	}

	public void isGameStarted(bool started)
	{
		this.isGameStart = started;
	}

	private void Update()
	{
		// Whole seconds since level load: the dialog is shown on every frame during second 4 and
		// hidden during second 7.
		int seconds = (int)Time.timeSinceLevelLoad;
		if (seconds == 4)
		{
			this.HelpDialog.SetActive(true);
		}
		if (seconds == 7)
		{
			this.HelpDialog.SetActive(false);
		}
		if (!this.isFreemove)
		{
			base.transform.rigidbody.isKinematic = true;
		}
		else
		{
			base.transform.rigidbody.isKinematic = false;
		}
		if (!this.isPaused && !this.isGameOver && this.isGameStart)
		{
			this.ray = this.hcamera.ScreenPointToRay(Input.mousePosition);
			if (Input.touchCount > 0)
			{
				this.ray = this.hcamera.ScreenPointToRay(Input.GetTouch(0).position);
			}
			// Both pedals go back to their released pose every frame; the branch below tilts the
			// pressed one to 65°.
			this.gas.transform.localRotation = Quaternion.Euler(90f, 180f, 0f);
			this.breakpad.transform.localRotation = Quaternion.Euler(90f, 180f, 0f);
			this.power = 0f;
			this.brake = 0f;
			int touchIndex = 0;
			Touch touch;
			int touchCount = Input.touchCount;
			// On a phone with no fingers down both pedal flags clear, so lifting every finger
			// releases the pedals even if no Ended touch landed on a pedal.
			if (touchCount == 0)
			{
				if (this.platform == (int)RuntimePlatform.Android || this.platform == (int)RuntimePlatform.IPhonePlayer)
				{
					this.power = 0f;
					this.brake = 0f;
					this.apply_brakes = false;
					this.apply_gas = false;
				}
			}
			this.touchDown = false;
			if (this.platform == (int)RuntimePlatform.OSXEditor || this.platform == (int)RuntimePlatform.WindowsEditor)
			{
				this.ray = this.hcamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(this.ray, out this.hit))
				{
					// Gas is re-asserted on every frame the button is held, while Break and
					// Gearlevel react only on the press frame, so one click shifts the gear once.
					if (Input.GetMouseButton(0))
					{
						if (this.hit.collider.gameObject == this.hornButton && !this.EngineStart)
						{
							base.audio.PlayOneShot(this.hornSound);
						}
						if (this.hit.collider.gameObject.name == "Gas")
						{
							this.apply_gas = true;
							this.apply_brakes = false;
							this.touchDown = true;
							this.isFreemove = true;
						}
						if (this.hit.collider.gameObject.name == "ok")
						{
							FuelCalculator.drainedSteps = 4;
						}
					}
					if (Input.GetMouseButtonDown(0))
					{
						if (this.hit.collider.gameObject.name == "Break")
						{
							this.apply_brakes = true;
							this.apply_gas = false;
						}
						if (this.hit.collider.gameObject.name == "Gearlevel")
						{
							if (CarController.isForwardGear)
							{
								this.hit.collider.gameObject.animation.Play("GearDownAnimation");
							}
							else
							{
								this.hit.collider.gameObject.animation.Play("GearUpAnimation");
							}
							CarController.isForwardGear = !CarController.isForwardGear;
						}
					}
					// Releasing over either pedal clears both flags; releasing anywhere else
					// leaves them as they were.
					if (Input.GetMouseButtonUp(0) && Physics.Raycast(this.ray, out this.hit))
					{
						if (this.hit.collider.gameObject.name == "Gas" || this.hit.collider.gameObject.name == "Break")
						{
							this.power = 0f;
							this.brake = 0f;
							this.apply_brakes = false;
							this.apply_gas = false;
						}
					}
				}
				// Pitch rises 0.01 per frame while it is at or below 1.4, so from 1.0 it reaches
				// about 1.41 after 41 frames. When released it falls 0.02 per frame back to about
				// 1.
				if (this.touchDown)
				{
					if (this.carIdle_audio.pitch <= 1.4f)
					{
						this.carIdle_audio.pitch += 0.01f;
					}
				}
				else if (!this.touchDown)
				{
					if (this.carIdle_audio.pitch > 1f)
					{
						this.carIdle_audio.pitch -= 0.02f;
					}
					else if (this.carIdle_audio.pitch < 0f)
					{
						this.carIdle_audio.pitch = 0f;
					}
				}
			}
			else
			{
				// Each touch is raycast on its own, so one finger can hold Gas while another taps
				// the lever; presses act only in the Began phase.
				while (touchIndex < touchCount && !this.isGameOver)
				{
					touch = Input.GetTouch(touchIndex);
					this.ray = this.hcamera.ScreenPointToRay(touch.position);
					if (Physics.Raycast(this.ray, out this.hit))
					{
						if (touch.phase == TouchPhase.Began)
						{
							if (this.hit.collider.gameObject == this.hornButton && this.StartTheCar)
							{
								base.audio.PlayOneShot(this.hornSound);
							}
							if (this.hit.collider.gameObject.name == "Gas")
							{
								this.apply_gas = true;
								this.isFreemove = true;
								this.apply_brakes = false;
								this.touchDown = true;
							}
							if (this.hit.collider.gameObject.name == "ok")
							{
								FuelCalculator.drainedSteps = 4;
							}
							if (this.hit.collider.gameObject.name == "Break")
							{
								this.apply_brakes = true;
								this.apply_gas = false;
							}
							if (this.hit.collider.gameObject.name == "Gearlevel")
							{
								if (CarController.isForwardGear)
								{
									this.hit.collider.gameObject.animation.Play("GearDownAnimation");
								}
								else
								{
									this.hit.collider.gameObject.animation.Play("GearUpAnimation");
								}
								CarController.isForwardGear = !CarController.isForwardGear;
							}
						}
						if (touch.phase == TouchPhase.Ended && (this.hit.collider.gameObject.name == "Gas" || this.hit.collider.gameObject.name == "Break"))
						{
							this.power = 0f;
							this.brake = 0f;
							this.apply_brakes = false;
							this.apply_gas = false;
							trailer.Race = false;
						}
					}
					touchIndex++;
				}
				// This second pass sets touchDown if any current touch, in any phase, lies on Gas,
				// so a finger held still keeps the throttle on.
				this.touchDown = false;
				touchIndex = 0;
				while (touchIndex < touchCount && !this.isGameOver)
				{
					touch = Input.GetTouch(touchIndex);
					this.ray = this.hcamera.ScreenPointToRay(touch.position);
					if (Physics.Raycast(this.ray, out this.hit) && this.hit.collider.gameObject.name == "Gas")
					{
						this.touchDown = true;
						break;
					}
					touchIndex++;
				}
				// In this branch the pitch ramp also sets or clears apply_gas, but only while the
				// idle audio plays; the pitch decay stops at or just below 1.
				if (this.carIdle_audio.isPlaying && this.touchDown)
				{
					if (this.carIdle_audio.pitch <= 1.4f)
					{
						this.carIdle_audio.pitch += 0.01f;
						this.apply_gas = true;
						this.apply_brakes = false;
					}
				}
				else if (this.carIdle_audio.isPlaying && !this.touchDown && this.carIdle_audio.pitch >= 1f)
				{
					this.carIdle_audio.pitch -= 0.02f;
					this.power = 0f;
					this.brake = 0f;
					this.apply_gas = false;
				}
			}
			// Gas wins over brake. Reverse gear only flips the sign of the power. The centre of mass
			// is back at its normal value unless the brake branch below swaps it.
			base.rigidbody.centerOfMass = this.Center_of_Mass;
			// Gas overrides brake. For example, in reverse gear with enginePower 30, power becomes
			// -0.6 × 30 = -18 on the driven colliders.
			if (this.apply_gas)
			{
				this.gas.transform.localRotation = Quaternion.Euler(65f, 180f, 0f);
				trailer.Race = false;
				if (CarController.isForwardGear)
				{
					this.power = 0.6f;
				}
				else
				{
					this.power = -0.6f;
				}
			}
			else if (this.apply_brakes)
			{
				trailer.Race = true;
				this.breakpad.transform.localRotation = Quaternion.Euler(65f, 180f, 0f);
				base.rigidbody.centerOfMass = this.Center_of_Mass_Break;
				this.brake = base.rigidbody.mass * this.Brake;
			}
			this.power *= this.enginePower;
			// A missing key reads as 0 and uses the steer field; any other value steers by
			// accelerometer x times 20, so a reading of 0.5 gives 10°.
			if (PlayerPrefs.GetInt("steering") == 0)
			{
				this.GetCollider(0).steerAngle = this.steer;
				this.GetCollider(1).steerAngle = this.steer;
			}
			else
			{
				this.GetCollider(0).steerAngle = Input.acceleration.x * 20f;
				this.GetCollider(1).steerAngle = Input.acceleration.x * 20f;
			}
			// The else branch sets brake torque back to 0, so it applies only in frames where
			// brake is above 0.
			if (this.brake > 0f)
			{
				this.GetCollider(0).brakeTorque = this.brake;
				this.GetCollider(1).brakeTorque = this.brake;
				this.GetCollider(2).motorTorque = 0f;
				this.GetCollider(3).motorTorque = 0f;
				if (GamePlayScript.truckSet)
				{
					this.GetCollider(4).motorTorque = 0f;
					this.GetCollider(5).motorTorque = 0f;
				}
			}
			else
			{
				this.GetCollider(0).brakeTorque = 0f;
				this.GetCollider(1).brakeTorque = 0f;
				this.GetCollider(2).motorTorque = this.power;
				this.GetCollider(3).motorTorque = this.power;
				if (GamePlayScript.truckSet)
				{
					this.GetCollider(4).motorTorque = this.power;
					this.GetCollider(5).motorTorque = this.power;
				}
				if (this.isFourWheelDrive)
				{
					this.GetCollider(0).motorTorque = this.power;
					this.GetCollider(1).motorTorque = this.power;
				}
			}
			if (PlayerPrefs.GetInt("steering") == 0)
			{
				this.frdisks[0].localRotation = Quaternion.Euler(0f, this.GetCollider(0).steerAngle, 0f);
				this.frdisks[1].localRotation = Quaternion.Euler(0f, this.GetCollider(1).steerAngle, 0f);
			}
			else
			{
				this.frdisks[0].localRotation = Quaternion.Euler(0f, Input.acceleration.x * 20f, 0f);
				this.frdisks[1].localRotation = Quaternion.Euler(0f, Input.acceleration.x * 20f, 0f);
			}
			// rpm × 6 turns revolutions per minute into degrees per second (360/60), so 100 rpm
			// spins a mesh 600° per second.
			this.tyre[0].Rotate(this.GetCollider(0).rpm * 6f * Time.deltaTime, 0f, 0f);
			this.tyre[1].Rotate(this.GetCollider(1).rpm * 6f * Time.deltaTime, 0f, 0f);
			this.tyre[2].Rotate(this.GetCollider(2).rpm * 6f * Time.deltaTime, 0f, 0f);
			this.tyre[3].Rotate(this.GetCollider(3).rpm * 6f * Time.deltaTime, 0f, 0f);
			// The optional LeftTyre mesh follows collider 3.
			if (this.LeftTyre)
			{
				this.LeftTyre.transform.Rotate(this.GetCollider(3).rpm * 6f * Time.deltaTime, 0f, 0f);
			}
			if (GamePlayScript.truckSet)
			{
				this.tyre[4].Rotate(this.GetCollider(4).rpm * 6f * Time.deltaTime, 0f, 0f);
				this.tyre[5].Rotate(this.GetCollider(5).rpm * 6f * Time.deltaTime, 0f, 0f);
			}
			if (Time.timeSinceLevelLoad - this.timeToCollide > 0.5f && !this.isCollisionEnable)
			{
				this.isCollisionEnable = true;
			}
		}
	}

	public void stopAllSounds()
	{
		this.carIdle_audio.Stop();
	}

	/// <summary>
	/// Fetches the component on every call, so Update performs many GetComponent lookups each
	/// frame; n must be a valid index into wheels.
	/// </summary>
	private WheelCollider GetCollider(int n)
	{
		return this.wheels[n].gameObject.GetComponent<WheelCollider>();
	}

	/// <summary>
	/// Also holds the car with brake torque of 10% of its mass and cuts drive torque; Update leaves
	/// torques untouched while paused, so these values stay until it resumes.
	/// </summary>
	private void Pause(bool val)
	{
		this.isPaused = val;
		this.power = 0f;
		this.brake = 0f;
		this.apply_brakes = false;
		this.apply_gas = false;
		this.GetCollider(0).brakeTorque = base.rigidbody.mass * 0.1f;
		this.GetCollider(1).brakeTorque = base.rigidbody.mass * 0.1f;
		this.GetCollider(2).motorTorque = 0f;
		this.GetCollider(3).motorTorque = 0f;
		if (GamePlayScript.truckSet)
		{
			this.GetCollider(4).motorTorque = 0f;
			this.GetCollider(5).motorTorque = 0f;
		}
	}

	private void SetGameOverWithCrash(bool val)
	{
		this.isGameOver = val;
	}

	/// <summary>
	/// Only forces forward gear; if already forward it does nothing, so the up animation is not
	/// replayed.
	/// </summary>
	public static void gearAnimation()
	{
		if (!CarController.isForwardGear)
		{
			CarController.gear.transform.animation.Play("GearUpAnimation");
			CarController.isForwardGear = true;
		}
	}

	/// <summary>
	/// These helpers look only at the first touch.
	/// </summary>
	private bool isTouchDown()
	{
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
	}

	private bool isTouchMoved()
	{
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved;
	}

	private bool isTouchEnded()
	{
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended;
	}
}
