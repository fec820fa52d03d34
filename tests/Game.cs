using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A level (or the showroom) played through the player program: its scene builder, its input
/// commands and its printed screen, with the log kept for what a player would hear and read.
/// </summary>
public class Game
{
	public readonly Player player;
	public readonly StringWriter log = new StringWriter();

	public Game(int scene = Scenes.FirstLevel, params string[] commands)
	{
		Engine.Out = log;
		player = new Player(scene);
		Run(commands);
	}

	public Game Run(params string[] commands)
	{
		foreach (string c in commands) player.Do(c);
		return this;
	}

	public string Screen { get { return player.Screen(); } }

	public static GameObject Find(string name) { return Engine.Objects.First(g => g.name == name); }
	public static bool Exists(string name) { return Engine.Objects.Any(g => g.name == name); }
	public static T Script<T>() where T : Component { return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).First(c => c != null); }
	public static GamePlayScript Play { get { return Script<GamePlayScript>(); } }
	public static Vector3 Driven { get { return GamePlayScript.selectedCar.transform.position; } }
	public static int Elapsed { get { return Script<GameTimer>().GetElapsedTime(); } }

	/// <summary>Waits out the title, so play has begun.</summary>
	public static Game Started(int scene = Scenes.FirstLevel, params string[] commands)
	{
		return new Game(scene, "wait 5").Run(commands);
	}

	public static readonly string[] Brake = { "release", "press Break", "wait 1.5", "release" };
	public static readonly string[] Gear = { "press Gearlevel", "release" };

	/// <summary>Drives one car onto the trailer's spot and holds it there until it is loaded.</summary>
	public Game ParkCar(float gas)
	{
		return Run("press Gas", "wait " + gas).Run(Brake).Run("wait 5");
	}

	/// <summary>Both cars loaded, then the truck backed onto the hitch and joined.</summary>
	public static Game Hitched()
	{
		Game g = Started().ParkCar(3.5f).ParkCar(3.6f);
		return g.Run(Gear).Run("press Gas", "wait 2.6").Run(Brake).Run("wait 4");
	}

	public static string Crashed = "sprite GameOverDialogue GamePlay/crashed";
}
