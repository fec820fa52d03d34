/*
 * Register maps scene indices to two builders, and Engine.LoadScene runs the matching one after
 * clearing the previous scene. BuildLevel makes its objects in a fixed order: first the controls
 * seen by hcamera, then the GamePlayScript and its dialogs, then the road objects and trailer,
 * then the cameras, and the vehicles last. The vehicles must come last because Vehicle copies the
 * references gathered in one Shared instance into each vehicle's scripts at the moment it is
 * called. Every object goes through the helpers Make, Box, Control, Art and Sound; BuildShowroom
 * uses only Make and Art.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scenes in code, as the Unity editor would have saved them: objects named, tagged
/// and wired the way the game's scripts look for them. Levels lie along one road (+z): the two
/// cars side by side, the fuel behind the first, the trailer ahead with room for both and the bar
/// past it, and the truck beside the bar. The on-screen controls lie far above the world, seen only by "hcamera".
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These are scene indices for Application.LoadLevel. Levels 4 through 23 make twenty levels,
	/// and an index with no builder, such as 3, loads as an empty scene.
	/// </summary>
	public const int Showroom = 2, FirstLevel = 4, LastLevel = 23;

	public static void Register()
	{
		Engine.Scenes[Showroom] = BuildShowroom;
		// The bound is inclusive, so LastLevel itself is registered. All twenty level indices
		// share one builder, so every level is built the same way.
		for (int level = FirstLevel; level <= LastLevel; level++) Engine.Scenes[level] = BuildLevel;
	}

	/// <summary>
	/// The parent is attached before the position is set, and the position setter takes world
	/// coordinates, so the given position is always a world position. For example, Body made at
	/// position + (0, 0.4, 0) under root ends with a local offset of (0, 0.4, 0).
	/// </summary>
	static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = position;
		return g;
	}

	static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The rectangle is fixed at 100 by 50 pixels with a centred pivot, whatever the texture's real
	/// size.
	/// </summary>
	static Sprite Art(string path) { return Sprite.Create((Texture2D)Resources.Load(path, typeof(Texture2D)), new Rect(0, 0, 100, 50), new Vector2(0.5f, 0.5f)); }

	static AudioClip Sound(string path) { return (AudioClip)Resources.Load(path, typeof(AudioClip)); }

	/// <summary>A flat on-screen control facing hcamera; CarController turns Gas and Break the same way.</summary>
	static GameObject Control(string name, float x, float y, GameObject parent = null)
	{
		// Adding 1000 to y lifts every control into the layer in front of hcamera, which sits at y
		// 1000. Gas at (6, -3.5) lands at (6, 996.5, 0).
		GameObject g = Make(name, new Vector3(x, 1000f + y, 0f), parent);
		g.transform.rotation = Quaternion.Euler(90f, 180f, 0f);
		return g;
	}

	/// <summary>Objects that the level needs from the controls' side, shared by all its vehicles.</summary>
	class Shared
	{
		/// <summary>
		/// Every field must be set before Vehicle is called. Vehicle copies the fields into each
		/// vehicle's scripts once, so a later assignment here reaches none of them.
		/// </summary>
		public GameObject helpDialog, horn, petrolDialog, help, helpText, fuel, fuelBar, trailer;
		public GameObject[] segments, controls;
		public GamePlayScript gps;
	}

	static GameObject Vehicle(string name, Vector3 position, bool truck, Shared s)
	{
		GameObject root = Make(name, position);
		root.AddComponent<Rigidbody>().mass = truck ? 2000f : 1000f;
		Box(Make("Body", position + new Vector3(0f, truck ? 0.9f : 0.4f, 0f), root, "Collider"), truck ? new Vector3(2f, 2f, 7f) : new Vector3(1.8f, 1f, 4f));
		// Each pair is an x and z offset from the vehicle's centre. The first two are the front
		// wheels (positive z), so the car gets four wheels and the truck six, four of them at the
		// rear.
		float[][] spots = truck
			? new[] { new[] { -1f, 2.5f }, new[] { 1f, 2.5f }, new[] { -1f, -1.5f }, new[] { 1f, -1.5f }, new[] { -1f, -2.7f }, new[] { 1f, -2.7f } }
			: new[] { new[] { -0.8f, 1.3f }, new[] { 0.8f, 1.3f }, new[] { -0.8f, -1.3f }, new[] { 0.8f, -1.3f } };
		Transform[] wheels = spots.Select((p, i) =>
		{
			// Wheels sit 0.1 below the root, so a car at y 0.5 has its wheel centres at 0.4.
			GameObject w = Make("Wheel" + i, position + new Vector3(p[0], -0.1f, p[1]), root);
			w.AddComponent<WheelCollider>();
			return w.transform;
		}).ToArray();
		CarController car = root.AddComponent<CarController>();
		// wheels and tyre hold the same array instance, as do frontwheels and frdisks below.
		// Changing an element through one field changes it for the other.
		car.wheels = car.tyre = wheels;
		car.frontwheels = car.frdisks = wheels.Take(2).ToArray();
		car.rearwheels = wheels.Skip(2).ToArray();
		car.handle = new[] { Make("SteeringWheel", position + new Vector3(-0.4f, 1.2f, 0.6f), root).transform };
		car.HelpDialog = s.helpDialog;
		car.hornButton = s.horn;
		car.hornSound = Sound("Sounds/horn");
		car.ST = truck ? CarController.speedSet.truck : CarController.speedSet.Car;
		Detection detection = root.AddComponent<Detection>();
		detection.Pk = truck ? Detection.Parkings.ParkingForTruck : Detection.Parkings.ParkingForCar;
		detection.trailer = s.trailer;
		detection.gps = s.gps;
		FuelCalculator fuel = root.AddComponent<FuelCalculator>();
		fuel.petrolvalue = 10;
		fuel.petrol = s.fuel;
		fuel.petroldialog = s.petrolDialog;
		fuel.helptext = s.help;
		fuel.textobject = s.helpText;
		// wheels[2] is the first rear wheel, on the left side: (-0.8, -1.3) for a car and (-1,
		// -1.5) for the truck.
		fuel.Wc = wheels[2].GetComponent<WheelCollider>();
		fuel.FuelSelection = s.segments;
		// There are four values, one for each of the four entries of s.segments made in
		// BuildLevel.
		fuel.FuelValues = new[] { 1f, 2f, 3f, 4f };
		fuel.FuelInLiters = 4f;
		fuel.controls = s.controls;
		root.AddComponent<Rotation>();
		if (truck)
		{
			root.AddComponent<truckColission>();
			root.AddComponent<luggageColl>();
			// The anchor is a 1-unit trigger 4 units behind the truck's centre. That is half a
			// unit past the back of the 7-unit body, which ends at -3.5.
			Box(Make("Anchor", position + new Vector3(0f, 0.4f, -4f), root, "truckanchor"), Vector3.one, true);
		}
		else root.AddComponent<CollisionDetection>();
		return root;
	}

	static void BuildLevel()
	{
		Shared s = new Shared();
		// The controls' camera and what it sees.
		Camera hcamera = Make("hcamera", new Vector3(0f, 1000f, -10f), null, "MainCamera").AddComponent<Camera>();
		Box(Control("Gas", 6f, -3.5f), new Vector3(0.3f, 0.01f, 0.4f));
		Box(Control("Break", 4f, -3.5f), new Vector3(0.16f, 0.01f, 0.2f));
		GameObject gear = Control("gear", 6f, 1f);
		GameObject gearLevel = Control("Gearlevel", 6f, 1.5f, gear);
		Box(gearLevel, new Vector3(1f, 0.01f, 1f));
		gearLevel.AddComponent<Animation>();
		Control("Gear_Base", 6f, 0.5f, gear);
		s.horn = Control("Horn", -1f, -4f);
		Box(s.horn, new Vector3(1f, 0.01f, 1f));
		// Find only sees active objects, so this must run before Gas or Break is deactivated. gear
		// is passed in directly.
		s.controls = new[] { GameObject.Find("Gas"), GameObject.Find("Break"), gear };
		s.helpDialog = Control("HelpDialog", 0f, 2f);
		s.helpDialog.AddComponent<SpriteRenderer>().sprite = Art("Help/controls");
		// Once the dialog is inactive, GameObject.Find no longer reaches it, so scripts get it
		// only through the references passed in Shared. The same holds for the other dialogs
		// below.
		s.helpDialog.SetActive(false);
		s.petrolDialog = Control("PetrolDialog", 0f, 0f);
		s.petrolDialog.AddComponent<SpriteRenderer>().sprite = Art("GamePlay/refill");
		Box(Control("ok", 0f, -1f, s.petrolDialog), new Vector3(1.5f, 0.01f, 0.8f));
		s.petrolDialog.SetActive(false);
		s.fuelBar = Control("FuelBar", -6f, 4f);
		// Range(1, 4) gives i = 1 to 4. That places Fuel1 to Fuel4 at x -6.5, -6, -5.5 and -5, all
		// as children of FuelBar.
		s.segments = Enumerable.Range(1, 4).Select(i => Control("Fuel" + i, -7f + i * 0.5f, 4f, s.fuelBar)).ToArray();
		// The fuel trigger lies at z -16, behind the cars, which start at z 0. It is a world
		// object, not a control.
		s.fuel = Make("FUEL", new Vector3(0f, 0.75f, -16f), null, "FUEL");
		Box(s.fuel, new Vector3(3f, 1.5f, 1f), true);
		s.help = Control("FuelHelp", 0f, 1f);
		s.help.AddComponent<UnScaledTime>();
		s.help.SetActive(false);
		s.helpText = Control("FuelHelpText", 0f, 1f, s.help);
		s.helpText.AddComponent<TextMesh>().text = "Fuel refilled: keep an eye on the gauge";
		s.helpText.AddComponent<HelpString>();
		// The text is inactive on its own as well as under its inactive parent, so activating
		// FuelHelp alone does not show it.
		s.helpText.SetActive(false);

		// The level's own objects.
		GameObject play = Make("GamePlay", Vector3.zero);
		// s.gps is filled here and s.trailer a little further down, both before the vehicles at
		// the end of this method read them.
		GamePlayScript gps = s.gps = play.AddComponent<GamePlayScript>();
		gps.hcamera = hcamera;
		gps.fuelbar = s.fuelBar;
		Make("Label", new Vector3(-1f, 0.8f, 0f)).AddComponent<GUITexture>();
		gps.loading = Control("Loading", 0f, 3f);
		GameObject result = gps.GameOverDialogue = Control("GameOverDialogue", 0f, 0.5f);
		result.AddComponent<SpriteRenderer>();
		string[] buttons = { "Restart", "Next", "Mainmenu" };
		// The buttons land at x -3, 0 and 3, two units below the dialog. The loop then moves each
		// 0.5 towards hcamera, gives it a 2-by-1 box and the sprite at GamePlay/ plus its name,
		// and leaves it inactive, so activating GameOverDialogue does not show them until each one
		// is activated.
		GameObject[] children = buttons.Select((b, i) => Control(b, -3f + 3f * i, -2f, result)).ToArray();
		foreach (GameObject b in children)
		{
			b.transform.position += new Vector3(0f, 0f, -0.5f);
			Box(b, new Vector3(2f, 0.01f, 1f));
			b.AddComponent<SpriteRenderer>().sprite = Art("GamePlay/" + b.name);
			b.SetActive(false);
		}
		// The indices follow the order of the buttons array.
		gps.Restart = children[0];
		gps.Next = children[1];
		gps.Mainmenu = children[2];
		result.SetActive(false);
		gps.timeup = Art("GamePlay/timeup");
		gps.crashed = Art("GamePlay/crashed");
		gps.Completed = Art("GamePlay/completed");
		gps.Cashshow = Control("Cashshow", 1f, 1f);
		gps.Timeshow = Control("Timeshow", 1f, 0f);
		gps.Cashshow.AddComponent<TextMesh>();
		gps.Timeshow.AddComponent<TextMesh>();
		gps.Cashshow.SetActive(false);
		gps.Timeshow.SetActive(false);
		gps.deductionMoney = Control("CashPopup", 0f, 3f);
		gps.deductionMoney.AddComponent<TextMesh>().text = "-500";
		gps.deductionMoney.SetActive(false);

		// The ground box is 1 unit thick and centred at y -0.5, so its top is at y 0.
		Box(Make("polySurface43", new Vector3(0f, -0.5f, 0f)), new Vector3(400f, 1f, 600f));
		Box(Make("bar", new Vector3(0f, 0.75f, 30f), null, "bar"), new Vector3(3f, 1.5f, 0.5f));
		Box(Make("luggage", new Vector3(5f, 1.3f, 62f), null, "luggage"), new Vector3(2f, 1.5f, 1f));
		GameObject trailer = s.trailer = gps.trailer = Make("Trailer", new Vector3(-1.5f, 0.5f, 16f));
		// A kinematic body is not moved by the physics; only scripts place it.
		trailer.AddComponent<Rigidbody>().isKinematic = true;
		trailer.AddComponent<trailer>();
		// Parking must stay the trailer's first child, because the arrow on the first car finds
		// its target with GetChild(0). Its 6-by-14 trigger spans x -4.5 to 1.5 and z 9 to 23, so
		// it covers both cars' lanes at x 0 and -3.
		Box(Make("Parking", new Vector3(-1.5f, 0.05f, 16f), trailer, "trailerParking"), new Vector3(6f, 0.1f, 14f), true);
		// The hitch sits at z 24, just past the far end of the trailer's parking at z 23.
		GameObject hitch = Make("Hitch", new Vector3(0f, 0.9f, 24f), trailer);
		Box(hitch, new Vector3(12f, 1f, 1f), true);
		joints joint = hitch.AddComponent<joints>();
		// The truck's parking is not under the trailer. It starts inactive, only the joints script
		// holds it, and its trigger spans z 44 to 56.
		GameObject truckSpot = joint.parking = Make("Parking", new Vector3(5f, 0.05f, 50f));
		Box(truckSpot, new Vector3(3f, 0.1f, 12f), true);
		truckSpot.SetActive(false);

		// One camera fills all three fields, and FollowCamera has no tag.
		Camera follow = gps.MainCamera = gps.Maincam = joint.MainCamera = Make("FollowCamera", Vector3.zero).AddComponent<Camera>();
		SmoothFollow smooth = follow.gameObject.AddComponent<SmoothFollow>();
		GameObject pivot = Make("Pivot", new Vector3(3f, 3f, 24f), null, "pivot");
		Camera hitchView = gps.TrailerCamera = pivot.AddComponent<Camera>();
		// The hitch view starts disabled, leaving FollowCamera as the world view. HitchCamera gets
		// both cameras to switch between.
		hitchView.enabled = false;
		HitchCamera switcher = pivot.AddComponent<HitchCamera>();
		switcher.hitchCamera = hitchView;
		switcher.frontCamera = follow;

		// The two cars sit 3 apart, at x 0 and -3. Each Detection receives the same array, which
		// includes its own car.
		GameObject[] cars = gps.cars = new[] { Vehicle("Car", new Vector3(0f, 0.5f, 0f), false, s), Vehicle("Car2", new Vector3(-3f, 0.5f, 0f), false, s) };
		foreach (GameObject c in cars) c.GetComponent<Detection>().cars = cars;
		smooth.target = cars[0].transform;
		GameObject arrow = Make("Arrow", new Vector3(0f, 3f, 0f), cars[0]);
		arrow.AddComponent<CarDestination>().target = trailer.transform.GetChild(0);
		Make("ArrowSprite", new Vector3(0f, 3f, 0.5f), arrow).AddComponent<SpriteRenderer>().sprite = Art("GamePlay/arrow");

		// The truck starts inactive, so its scripts neither start nor update until something
		// activates it. Its Detection gets the two cars, not the truck itself.
		GameObject truck = gps.truck = Vehicle("boat1", new Vector3(5f, 0.6f, 34f), true, s);
		truck.GetComponent<Detection>().cars = cars;
		gps.trucks = new[] { truck };
		truck.SetActive(false);
		// truckback is an empty marker 5 units behind the truck's centre.
		Make("truckback", new Vector3(5f, 0.6f, 29f));

		GameObject traffic = Make("TrafficCar", new Vector3(-40f, 0.5f, 40f));
		// The traffic car starts 40 units to the left and moves along +x at 3 units per second,
		// which is why its 4-long body points along x.
		traffic.AddComponent<Rigidbody>().velocity = new Vector3(3f, 0f, 0f);
		traffic.AddComponent<trafficcollision>();
		Box(Make("TrafficBody", new Vector3(-40f, 0.9f, 40f), traffic), new Vector3(4f, 1f, 1.8f));
		GameObject parked = Make("ParkedCar", new Vector3(-10f, 0.5f, 40f));
		parked.AddComponent<Rigidbody>().mass = 1000f;
		parked.AddComponent<stopCars>();
		Box(Make("ParkedBody", new Vector3(-10f, 0.9f, 40f), parked), new Vector3(4f, 1f, 1.8f));
		// Integer division picks the axle: i / 2 is 0 for wheels 0 and 1 (x -11.3) and 1 for
		// wheels 2 and 3 (x -8.7). i % 2 alternates z between 39.2 and 40.8, giving the four
		// corners around the car at (-10, 40).
		for (int i = 0; i < 4; i++) Make("ParkedWheel" + i, new Vector3(-11.3f + i / 2 * 2.6f, 0.4f, 39.2f + i % 2 * 1.6f), parked).AddComponent<WheelCollider>();
		Make("Water", new Vector3(-30f, 0f, 0f)).AddComponent<waterSound>().WaterSound = Sound("Sounds/water");
	}

	static void BuildShowroom()
	{
		Make("Camera", new Vector3(0f, 0f, -10f), null, "MainCamera").AddComponent<Camera>();
		Make("ShowroomCar", Vector3.zero).AddComponent<CarRotationScript>();
		Make("bg1", new Vector3(0.5f, 0.5f, 0f), null, "bg1").AddComponent<GUITexture>();
		Make("Showroom", Vector3.zero).AddComponent<CarSelectionSceneMultiresolution>();
		GameObject button = Make("SelectButton", new Vector3(0f, -3f, 0f));
		buttonChange change = button.AddComponent<buttonChange>();
		change.btnOrignal = Art("CarSelection/select");
		change.btnSelect = Art("CarSelection/select_pressed");
		// The button starts with the same Sprite instance as btnOrignal.
		button.AddComponent<SpriteRenderer>().sprite = change.btnOrignal;
		Make("Days", Vector3.zero).AddComponent<EnumScript>();
	}
}
