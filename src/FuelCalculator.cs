using UnityEngine;
using System.Collections;

/// <summary>
/// FuelValues and FuelSelection are indexed by the same counter, so FuelSelection needs at least
/// FuelValues.Length entries.
/// </summary>
public class FuelCalculator : MonoBehaviour 
{
	public int petrolvalue;
	public GameObject petrol;
	public GameObject petroldialog;
	public GameObject helptext;
	public GameObject textobject;
	public WheelCollider Wc;
	public GameObject[] FuelSelection;
	public float[] FuelValues;
	private float FuelCounter = 0f;
	private bool FuelReset = false;
	public float FuelInLiters;
	private bool isMeterRunning = false;
	private bool gameOver = false;
    private AudioClip grabsound;
    private AudioClip fuelwarning;
    int counter = 0;
    public static int drainedSteps=0;
	public GameObject[] controls;
	public static bool filled = false;
	bool IsTimeScale;

	float fuelindicatorCounter = 1.5f;

	void Start()
	{
		drainedSteps = 0;
		filled = false;
		FuelReset = false;
		grabsound = (AudioClip)Resources.Load ("Sounds/FUEL GRABB", typeof(AudioClip));
		fuelwarning = (AudioClip)Resources.Load ("Sounds/FUEL ALERT", typeof(AudioClip));
		counter = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (IsTimeScale) 
		Time.timeScale = Mathf.Lerp(Time.timeScale, 0, Time.deltaTime * 10);

		// This runs after the lerp, so whenever stopSteer is false the frame ends at scale 1.
		if (!UnScaledTime.stopSteer) 
		{
			Time.timeScale = 1f;
		}
		// have taken the filled String as a indicator to set back the control enable 
		if (filled && HelpString.completed) 
		{
			Debug.Log ("active");
			filled = false;
			HelpString.completed = false;
			foreach(GameObject g in controls)
			g.SetActive(true);
		}

	
		if (FuelReset) 
		{
			FuelCounter = 0;
			FuelReset = false;
		}
		
		if ((Mathf.Abs(Wc.rpm) > 0.5f)&&!GamePlayScript.isGamePaused && !GamePlayScript.isGameOver && !GamePlayScript.isCrashed) {
			// isMeterRunning keeps only one FuelMeter running; each step clears it so the next Update
			// can start the following step.
			if (FuelInLiters > FuelCounter && FuelCounter <FuelValues[counter]&& !isMeterRunning) {

                StartCoroutine(FuelMeter(FuelValues[counter]));
                isMeterRunning = true;
			}
		
		}

		// drainedSteps counts the steps since the last pickup: the third step shows the refill
		// dialog and freezes time, the fourth hides it again.
		if(drainedSteps==3)
		{
		petroldialog.SetActive(true);
		CarController.IsDialogeShow=true;
		gameObject.transform.GetComponent<Rotation>().enabled=false;
		Time.timeScale=0f;
		}
		if(drainedSteps == 4)
		{
			petroldialog.SetActive(false);
			CarController.IsDialogeShow=false;
			gameObject.transform.GetComponent<Rotation>().enabled=true;
			Time.timeScale=1f;
		}
	
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.collider.tag == "FUEL" && !GamePlayScript.isCrashed)
		{
			IsTimeScale = true;
			FuelCounter = 0;
			counter=0;
            drainedSteps = 0;
            audio.PlayOneShot(grabsound);
			ActiveAllValues();
			// Stopping the running step means the next drain starts over from FuelValues[0].
			StopAllCoroutines();
			isMeterRunning = false;
			helptext.SetActive(true);
			filled = true;
			textobject.SetActive(true);
			petrol.SetActive(false);
		}
		
	}
	void ActiveAllValues()
	{

		foreach (GameObject Selection in FuelSelection) 
		{
			
			Selection.SetActive(true);
		}
		}

//  decrement fuel while driving
	IEnumerator FuelMeter(float Fuel)
	{
		// Fuel equals FuelValues[counter] at start, so this normally runs one pass per coroutine.
		while (FuelCounter < Fuel) 
		{
			// Scaled time, so draining halts while timeScale is 0.
			yield return new WaitForSeconds(petrolvalue);
			FuelCounter=FuelValues[counter];
			FuelSelection[counter].SetActive(false);
			drainedSteps++;
			if(counter < FuelValues.Length-1)
			counter=counter+1;
			else
			{if( !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused)
                GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", (int)GamePlayScript.StateOfCrash.WithObstacle);
			}
			isMeterRunning = false;

		}
	}
}
