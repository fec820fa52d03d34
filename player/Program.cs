using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The start program: does Unity's part for the game's scripts. It loads a scene, then reads one
/// command a line and runs frames of 1/60 s between them:
///   wait S | press NAME | press X Y | drag X Y | release | click X Y | key Escape | tilt X
///   platform Android | pref KEY VALUE | show
/// Points are screen pixels, origin bottom left; NAME is an object as hcamera sees it.
/// </summary>
public class Player
{
	public Player(int scene, string prefsFile = null)
	{
		Scenes.Register();
		PlayerPrefs.Values.Clear();
		if (prefsFile != null) PlayerPrefs.Load(prefsFile);
		Application.platform = RuntimePlatform.WindowsEditor;
		Time.timeScale = 1f;
		Input.pointerDown = false;
		Input.acceleration = Vector3.zero;
		UnityEngine.Random.InitState(1);
		Engine.LoadScene(scene);
	}

	public void Frames(float seconds)
	{
		for (int i = 0; i < (int)Math.Round(seconds * 60f); i++) Engine.Frame();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Where hcamera shows the named object, or the given point.</summary>
	Vector2 Point(string[] w)
	{
		if (w.Length > 2) return new Vector2(Number(w[1]), Number(w[2]));
		GameObject g = GameObject.Find(w[1]);
		if (g == null) throw new ArgumentException("nothing named " + w[1] + " is shown");
		Camera hcamera = Camera.allCameras.First(c => c.name == "hcamera");
		return hcamera.WorldToScreenPoint(g.transform.position);
	}

	public void Do(string line)
	{
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		switch (w[0])
		{
			case "wait": Frames(Number(w[1])); return;
			case "show": Engine.Out.Write(Screen()); return;
			case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1]); return;
			case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); return;
			case "press": Input.pointer = Point(w); Input.pointerDown = true; break;
			case "drag": Input.pointer = Point(w); break;
			case "release": Input.pointerDown = false; break;
			case "click": Input.pointer = Point(w); Input.pointerDown = true; Engine.Frame(); Input.pointerDown = false; break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0f, 0f); break;
			default: throw new ArgumentException("unknown command: " + line);
		}
		Engine.Frame();
	}

	/// <summary>What the last frame showed a player.</summary>
	public string Screen()
	{
		StringBuilder s = new StringBuilder();
		s.AppendFormat(CultureInfo.InvariantCulture, "scene {0}, time scale {1:F2}\n", Application.loadedLevel, Time.timeScale);
		GameObject car = GamePlayScript.selectedCar;
		if (car && car.activeInHierarchy)
			s.AppendFormat(CultureInfo.InvariantCulture, "driving {0} at {1}, speed {2:F1} m/s\n", car.name, car.transform.position,
				car.rigidbody ? car.rigidbody.velocity.magnitude : 0f);
		foreach (Drawn d in GUI.drawn) s.Append("gui ").Append(d).Append('\n');
		foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
		{
			TextMesh text = g.GetComponent<TextMesh>();
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			GUITexture gui = g.GetComponent<GUITexture>();
			if (text) s.Append("text ").Append(g.name).Append(" \"").Append(text.text).Append("\"\n");
			if (sprite && sprite.enabled && sprite.sprite) s.Append("sprite ").Append(g.name).Append(' ').Append(sprite.sprite.name).Append('\n');
			if (gui && gui.enabled) s.Append("guitexture ").Append(g.name).Append(" at ").Append(g.transform.position).Append(" inset ").Append(gui.pixelInset).Append('\n');
		}
		return s.ToString();
	}

	public static int Main(string[] args)
	{
		int scene = Scenes.FirstLevel;
		string prefs = null, file = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--level") scene = int.Parse(args[++i]);
			else if (args[i] == "--scene" && args[++i] == "showroom") scene = Scenes.Showroom;
			else if (args[i] == "--prefs") prefs = args[++i];
			else file = args[i];
		}
		Player player = new Player(scene, prefs);
		TextReader input = file != null ? File.OpenText(file) : Console.In;
		for (string line; (line = input.ReadLine()) != null;)
		{
			try { player.Do(line); }
			catch (ArgumentException e) { Console.WriteLine(e.Message); }
		}
		foreach (var pair in PlayerPrefs.Values) Console.WriteLine("pref " + pair.Key + " = " + pair.Value);
		return 0;
	}
}
