/*
 * Each test runs the player program in a scripted way and checks only what the player can observe.
 * It builds a Game for a scene, or takes one already past the intro from Game.Started or
 * Game.Hitched. It feeds script steps such as "press Gas", "wait 2" and "release", and Run returns
 * the Game so calls can chain. It then checks distance driven (Game.Driven), the elapsed counter,
 * the text in g.Screen, the log, PlayerPrefs and static flags on GamePlayScript. Because those
 * statics, PlayerPrefs and Time.timeScale are shared, each test sets up the values it reads
 * instead of relying on another test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, played through the player program's scene and input.</summary>
public class JobTests
{
	[Fact]
	public void LevelStartSlidesTheTitleThenPlayBegins()
	{
		Game g = new Game(Scenes.FirstLevel, "wait 0.5");
		Transform label = Game.Find("Label").transform;
		// After 0.5 s the title is still sliding in, between -0.9 and 0.1 on x.
		Assert.InRange(label.position.x, -0.9f, 0.1f);
		g.Run("press Gas", "wait 1.5", "release");
		// At 2 s the title has reached 0.2, and gas held during the intro has neither moved the
		// car nor started the clock.
		Assert.Equal(0.2f, label.position.x, 2);
		Assert.Equal(0f, Game.Driven.z);
		Assert.Equal(0, Game.Elapsed);
		g.Run("wait 3");
		// By 5 s the title has slid out to 2, so play has begun and the next 2 s of gas count.
		Assert.Equal(2f, label.position.x, 2);
		g.Run("press Gas", "wait 2");
		Assert.True(Game.Driven.z > 3f);
		Assert.InRange(Game.Elapsed, 2, 3);
	}

	[Fact]
	public void GasDrivesReverseBacksAndBrakeStops()
	{
		Game g = Game.Started(Scenes.FirstLevel, "press Gas", "wait 2");
		float forward = Game.Driven.z;
		// Two seconds of gas from rest should cover between 3 and 15 units, and the idle pitch
		// should rise above 1.3 with speed.
		Assert.InRange(forward, 3f, 15f);
		Assert.True(Game.Script<CarController>().carIdle_audio.pitch > 1.3f);
		Game.Script<CarController>().Center_of_Mass_Break = new Vector3(0f, -1f, 0f);
		g.Run(Game.Brake).Run("wait 0.1");
		// A brake followed by 0.1 s must show a speed of exactly zero on screen.
		Assert.Contains("speed 0.0 m/s", g.Screen);
		float stopped = Game.Driven.z;
		g.Run(Game.Gear).Run("press Gas", "wait 2", "release");
		Assert.True(Game.Driven.z < stopped - 3f);
		// The brake's centre of mass was set to -1 on y above, but after driving again the body's
		// centre of mass is expected back at 0.
		Assert.Equal(0f, GamePlayScript.selectedCar.rigidbody.centerOfMass.y);
	}

	[Fact]
	public void DraggingTheWheelSteersAndTiltSteersWhenChosen()
	{
		Game g = Game.Started(Scenes.FirstLevel, "press 150 110", "drag 110 150", "wait 0.1");
		WheelCollider front = GamePlayScript.selectedCar.GetComponent<CarController>().wheels[0].GetComponent<WheelCollider>();
		// Dragging from (150, 110) to (110, 150) gives about -6 degrees on the first wheel, and
		// letting go returns it to 0.
		Assert.Equal(-6f, front.steerAngle, 1);
		g.Run("release", "wait 0.1");
		Assert.Equal(0f, front.steerAngle);
		// With the steering preference set to 1, a tilt of 0.5 gives about 10 degrees.
		g.Run("pref steering 1", "tilt 0.5", "wait 0.1");
		Assert.Equal(10f, front.steerAngle, 1);
	}

	[Fact]
	public void BothCarsAreLoadedOntoTheTrailerThenTheTruckTakesOver()
	{
		Game g = Game.Started();
		GameObject[] cars = Game.Play.cars;
		g.ParkCar(3.5f);
		// The first parked car is renamed "parked", and the trailer's parking spot moves to -2.08
		// on local z for the second car, which takes over control and the follow camera.
		Assert.Equal("parked", cars[0].name);
		Assert.Equal(-2.08f, GameObject.FindGameObjectWithTag("trailerParking").transform.localPosition.z, 2);
		Assert.Equal("Car", cars[1].name);
		Assert.Same(cars[1], GamePlayScript.selectedCar);
		Assert.Same(cars[1].transform, Game.Find("FollowCamera").GetComponent<SmoothFollow>().target);
		g.ParkCar(3.6f);
		Transform trailer = Game.Play.trailer.transform;
		Assert.All(cars, c => Assert.Same(trailer, c.transform.parent));
		Assert.Same(Game.Play.truck, GamePlayScript.selectedCar);
		Assert.True(Game.Play.truck.activeSelf);
		Assert.Contains("driving boat1", g.Screen);
	}

	[Fact]
	public void HitchingAndParkingTheTruckWins()
	{
		Game g = Game.Hitched();
		Assert.Same(Game.Play.truck.rigidbody, Game.Play.trailer.GetComponent<CharacterJoint>().connectedBody);
		Assert.Contains(Engine.Objects, o => o.name == "Parking" && o.activeSelf && o.tag != "trailerParking");
		// Starting from 500, a win must leave 1500, so a finished level adds 1000 and unlocks
		// level 2.
		PlayerPrefs.SetInt("Score", 500);
		g.Run(Game.Gear).Run("press Gas", "wait 4").Run(Game.Brake).Run("wait 6");
		Assert.Contains("sprite GameOverDialogue GamePlay/completed", g.Screen);
		Assert.Contains("sprite Next GamePlay/Next", g.Screen);
		Assert.Equal(1500, PlayerPrefs.GetInt("Score"));
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		Assert.True(PlayerPrefs.GetInt("cash_level0") > 0);
	}

	[Fact]
	public void DrivingIntoTheBarCrashesAndTrafficVanishesOnTouch()
	{
		Game g = Game.Started(Scenes.FirstLevel, "pref cash_level0 777", "press Gas", "wait 6", "release");
		Assert.True(GamePlayScript.isCrashed);
		// The crash flag is set at once, but the crash dialog only appears after about 3 more
		// seconds.
		Assert.DoesNotContain(Game.Crashed, g.Screen);
		g.Run("wait 3");
		Assert.Contains(Game.Crashed, g.Screen);
		// The cash for level 0 is seeded at 777, so reading 0 instead of the -1 default shows the
		// crash cleared it rather than deleting the key.
		Assert.Equal(0, PlayerPrefs.GetInt("cash_level0", -1));
		Assert.False(Game.Exists("TrafficCar"));
	}

	[Fact]
	public void TheClockRunsOutAfter250Seconds()
	{
		Game g = Game.Started(Scenes.FirstLevel, "wait 248.5");
		// The clock must not end the game at 248.5 s, and must end it by 249.5 s with 250 shown.
		Assert.DoesNotContain("timeup", g.Screen);
		g.Run("wait 1");
		Assert.Contains("sprite GameOverDialogue GamePlay/timeup", g.Screen);
		Assert.Contains("text Timeshow \"250 sec\"", g.Screen);
	}

	[Fact]
	public void FuelDrainsRefillsAndRunsDry()
	{
		Game g = Game.Started(Scenes.FirstLevel, "wait 10");
		Assert.All(Game.Play.fuelbar.transform.Cast<Transform>(), s => Assert.True(s.gameObject.activeSelf));
		g.Run(Game.Gear).Run("press Gas", "wait 3.8");
		Assert.Contains("sound Sounds/FUEL GRABB", g.log.ToString());
		Assert.Contains("text FuelHelpText", g.Screen);
		// Picking up fuel after 3.8 s of gas plays a sound, shows help text and slows time below
		// half speed.
		Assert.True(Time.timeScale < 0.5f);
		g.Run("wait 35");
		Assert.Contains("] active", g.log.ToString());
		Assert.Contains("sprite PetrolDialog", g.Screen);
		// 35 s later the tank is empty: three fuel segments are off, the petrol dialog is shown
		// and time is stopped, so 2 s of waiting must not move the car.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(3, Game.Play.fuelbar.transform.Cast<Transform>().Count(s => !s.gameObject.activeSelf));
		float z = Game.Driven.z;
		g.Run("wait 2", "release");
		Assert.Equal(z, Game.Driven.z);
		g.Run("press ok", "release");
		Assert.DoesNotContain("PetrolDialog", g.Screen);
		g.Run("press Gas", "wait 14");
		// After dismissing the dialog, 14 s of gas ends in the crash result.
		Assert.Contains(Game.Crashed, g.Screen);
	}

	[Fact]
	public void PauseMenuResumesRestartsAndGoesToTheMainMenu()
	{
		Game g = Game.Started(Scenes.FirstLevel, "click 760 398");
		Assert.Contains("gui button \"Resume\"", g.Screen);
		int paused = Game.Elapsed;
		g.Run("wait 5");
		// While paused, 5 s of waiting leaves the elapsed counter unchanged; Resume then lets
		// exactly 2 s more count.
		Assert.Equal(paused, Game.Elapsed);
		g.Run("click 290 180", "wait 2");
		Assert.DoesNotContain("Resume", g.Screen);
		Assert.Equal(paused + 2, Game.Elapsed);
		g.Run("key Escape");
		Assert.True(GamePlayScript.isGamePaused);
		g.Run("click 400 180", "wait 0.5");
		// The middle pause button restarts the level, so elapsed is 0; the right one loads level 0
		// and sets the rating flag.
		Assert.Equal(0, Game.Elapsed);
		Assert.False(GamePlayScript.isGamePaused);
		g.Run("wait 5", "key Escape", "click 510 180");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
	}

	[Fact]
	public void ResultButtonsRestartGoNextAndLeave()
	{
		Game g = Game.Started(Scenes.FirstLevel, "press Gas", "wait 6", "release", "wait 3.5", "press Restart", "release");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(0f, Game.Driven.z);
		g.Run("wait 5");
		// The result is raised by a message here instead of driving, so Next can be pressed and
		// loads level 5.
		Game.Find("GamePlay").SendMessage("SetGameOverWithCrash", 1);
		g.Run("press Next", "release");
		Assert.Equal(5, Application.loadedLevel);
		g.Run("wait 5").Run("press Gas", "wait 6", "release", "wait 3.5", "press Mainmenu", "release");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ShowroomTurnsTheCarFillsTheScreenAndSwapsTheButton()
	{
		Game g = new Game(Scenes.Showroom, "wait 0.5");
		// After 0.5 s the showroom car faces 330 degrees, and the background covers 800 by 480
		// around the centre.
		Assert.Equal(330f, Game.Find("ShowroomCar").transform.eulerAngles.y, 0);
		Assert.Contains("guitexture bg1 at (0.5, 0.5, 0.0) inset (-400, -240, 800, 480)", g.Screen);
		g.Run("press 400 96");
		Assert.Contains("sprite SelectButton CarSelection/select_pressed", g.Screen);
		g.Run("release");
		// The trailing newline makes sure the plain sprite name is the whole entry, not a prefix
		// of select_pressed.
		Assert.Contains("sprite SelectButton CarSelection/select\n", g.Screen);
	}

	[Fact]
	public void OnAPhoneTouchDrivesAndTheResultAsksForAnAd()
	{
		Game g = new Game(Scenes.FirstLevel, "platform Android", "wait 5", "press Gas", "wait 2");
		// On the Android platform, touch input also drives the car; 4 s later the result requests
		// an interstitial ad.
		Assert.True(Game.Driven.z > 3f);
		g.Run("wait 4");
		Assert.Contains("ads: Chartboost interstitial requested", g.log.ToString());
	}
}
