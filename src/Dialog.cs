using UnityEngine;

/// <summary>
/// Base of the in-game dialogs. Not a MonoBehaviour, so the owner shows, hides and draws it. Each
/// dialog draws a placeholder background with a title and one labelled button per event.
/// </summary>
public class Dialog
{
	public delegate void OnClickEvent();

	public bool isShown;

	private Texture2D background;

	private GUISkin skin_button;

	public Dialog()
	{
		background = (Texture2D)Resources.Load("GamePlay/dialog_bg", typeof(Texture2D));
		skin_button = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
	}

	public void Show()
	{
		isShown = true;
	}

	public void Hide()
	{
		isShown = false;
	}

	/// <summary>
	/// The background covers design (220, 120, 360, 240); the title sits at its top.
	/// </summary>
	private void DrawBackground(string title)
	{
		GUI.skin = skin_button;
		GUI.DrawTexture(new Rect(Utils.getX(220), Utils.getY(120), Utils.getX(360), Utils.getY(240)), background);
		GUI.Label(new Rect(Utils.getX(240), Utils.getY(140), Utils.getX(320), Utils.getY(40)), title);
	}

	/// <summary>
	/// The background, then a row of buttons centred on design x 400 at y 280, each 100×40 with 10
	/// between; a click raises the button's event.
	/// </summary>
	protected void Draw(string title, string[] texts, params OnClickEvent[] events)
	{
		DrawBackground(title);
		for (int i = 0; i < texts.Length; i++)
		{
			float x = 400 - texts.Length * 55 + i * 110 + 5;
			if (GUI.Button(new Rect(Utils.getX(x), Utils.getY(280), Utils.getX(100), Utils.getY(40)), texts[i]))
			{
				events[i]();
			}
		}
	}
}
