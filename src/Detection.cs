/*
 * Detects when this object stays over the surface named "Parking" long enough, then completes a
 * parking step. Each frame of active play, Update casts a ray downward and sets startDetection,
 * resetting the loading bar whenever the surface is lost. OnGUI shrinks that bar while detection
 * holds. When the bar empties, a car is marked parked and fixed to the trailer, and the next car
 * or the truck is brought in through gps. Progress is shared through static counters on
 * GamePlayScript. For a truck, completion sends SetGameOverWithCrash instead.
 */
using UnityEngine;

public class Detection : MonoBehaviour {
    /// <summary>
    /// Set when the ray hits "Parking"; cleared only on a miss with no recorded collider.
    /// </summary>
    public static bool achieve = false;
	public bool startDetection;
	public float start;
	private GameObject Tank;
	public GamePlayScript gps;
	private Texture2D loading1, loading2;
	private Rect rect1;
	public GameObject parking;
	public static bool carIsParked;
    public GameObject[] cars;
    private int Counter;
    public int TotalCars;
	public enum Parkings
	{
		ParkingForTruck=0,
		ParkingForCar=1
	}
	public Parkings Pk;
	public bool IsGameOverBeforeTruck;
	public GameObject trailer;

    RaycastHit hit;
    int layerMask = 8;
	// Use this for initialization
	void Start () {
		Counter = 0;
		carIsParked = false;
		startDetection = false;
		start = Time.time;
		loading1=(Texture2D)Resources.Load("GamePlay/loading1",typeof(Texture2D));
		loading2=(Texture2D)Resources.Load("GamePlay/loading2",typeof(Texture2D));
		// Fill rectangle of the progress bar, centred horizontally at a full width of 116 scaled
		// units; its width shrinks while parked.
		rect1 = new Rect(Screen.width/2 - Utils.getX(116f)/2,Utils.getY(100), Utils.getX(116f), Utils.getY(20));
	}
    // Update is called once per frame
    void Update()
    {
        if (!GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused)
        {
            Vector3 up = transform.TransformDirection(Vector3.up);
            startDetection = false;
            // Ray goes along the object's local down axis for up to 2000 units; any hit on
            // something not named "Parking" restores the bar to full width.
            if (Physics.Raycast(transform.position, -up, out hit, 2000))
            {
              
                if (hit.collider.name == "Parking" && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver)
                {
                    Debug.DrawLine(transform.position, hit.point);
                    startDetection = true;
                    achieve = true;
                }
                else
                {
                    startDetection = false;
                    start = Time.time;
                    rect1.width = Utils.getX(116f);
                }
            }
            else if (hit.collider == null && !startDetection)
            {
                start = Time.time;
                rect1.width = Utils.getX(116f);
                startDetection = false;
                achieve = false;
            }
            else
            {
                start = Time.time;
                rect1.width = Utils.getX(116f);
                startDetection = false;
            }
        }
    }
	void OnGUI()
	{
		if (startDetection && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused) {
            // Each GUI pass takes 0.4 scaled units off the fill, so the 116-unit bar empties after
            // about 290 passes; OnGUI can run several times per frame.
            if(rect1.width>0)
			{
                rect1.width -= Utils.getX(0.4f);
				// Background bar at full size, then the fill with texture coordinates cropped to
				// the remaining fraction: at half width, the left half of loading2 is shown.
				GUI.DrawTexture (new Rect(Screen.width/2 - Utils.getX(116f)/2,Utils.getY(100), Utils.getX(116f), Utils.getY(20)),loading1);
				GUI.DrawTextureWithTexCoords(rect1, loading2,
                    new Rect(0, 0,
                    (rect1.width )/ Utils.getX(116f), 1));
			}
			else
			{
				// Cleared first so the completion branch runs only once.
				startDetection=false;
				switch (Pk)
				{
				case Parkings.ParkingForCar:
                                // GamePlayScript.Counter indexes the car being driven; this car is
                                // renamed "parked" and the next one in cars becomes "Car".
                                if (GamePlayScript.Counter < cars.Length)
                                {
                                    GamePlayScript.loadedCars++;
                                    cars[GamePlayScript.Counter].name = "parked";
                                    if (GamePlayScript.Counter < cars.Length)
                                    {
                                        GamePlayScript.Counter++;
                                    }
                                    Debug.Log(GamePlayScript.Counter);
                                    if (GamePlayScript.Counter < cars.Length)
                                    {
                                        cars[GamePlayScript.Counter].name = "Car";
                                    }
                                    // Driving and physics are switched off so the car rides on the
                                    // trailer as its child.
                                    gameObject.GetComponent<CarController>().enabled = false;
                                    Destroy(gameObject.GetComponent<Rigidbody>());
                                    gameObject.rigidbody.isKinematic = true;
                                    parking = GameObject.FindGameObjectWithTag("trailerParking");
                                    // After the first car is loaded, the trailer's parking marker
                                    // moves to a fixed local spot for the next car.
                                    if (GamePlayScript.Counter == 1)
                                    {
                                        parking.transform.localPosition = new Vector3(.1058821f, -0.1341213f, -2.082246f);
                                    }
                                    transform.parent = this.trailer.transform;
                                    // After the last car, Counter is pushed one further: with 3
                                    // cars it goes from 3 to 4.
                                    if (GamePlayScript.Counter > cars.Length - 1)
                                    {
                                        GamePlayScript.Counter++;
                                    }
                                }
                                // With every car loaded, the trailer regains physics, and either
                                // the truck is handed over with "truckback" hidden, or the game
                                // ends with crash state 1; otherwise the next car starts.
                                if (GamePlayScript.loadedCars == cars.Length)
                                {
                                    this.trailer.rigidbody.isKinematic = false;
                                    if(!IsGameOverBeforeTruck)
                                    {
                                        gps.SetTruck();                                        
                                        GameObject.Find("truckback").SetActive(false);
                                    }
                                    else
                                    {
                                        GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 1);
                                    }
                                    
                                }
                                else
                                {
                                    gps.nextCar();
                                }
                                // Removing this component stops the parked car from being detected
                                // again.
                                Destroy(this);
					break;
				case Parkings.ParkingForTruck:
					// For truck parking, a full bar ends the game with state 1.
					GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash",1);
					break;
				}
			}
		}
	}
}
