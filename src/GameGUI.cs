/*
 * Draws the in-game pause button and the score field with immediate-mode GUI. An owner calls OnGUI
 * during its own GUI pass, and handlers on the pause event run when the button is clicked.
 */
using UnityEngine;

public class GameGUI {

	public delegate void OnClickEvent ();

	public GUISkin skin_gameplay_button_pause;

    public Texture2D texture_gameplay_field_coin;
    public Texture2D texture_gameplay_field_cash;

	public int timer_offsetX;



	/// <summary>
	/// Loads the pause skin and the score-field texture; the draw calls read their sizes, so both
	/// resources must exist.
	/// </summary>
	public GameGUI ()
    {
		skin_gameplay_button_pause = (GUISkin) Resources.Load("GUISkins/Game Play/Button_Pause",typeof(GUISkin));

        texture_gameplay_field_cash = (Texture2D)Resources.Load("GamePlay/field_score", typeof(Texture2D));
	}

	public event OnClickEvent MainMenu_Button_Pause_OnClick;

	public void OnGUI()
    {
		// Disabling GUI greys out and blocks the pause button while paused, after game over or
		// while a dialog is shown.
		if(GamePlayScript.isGamePaused || GamePlayScript.isGameOver || CarController.IsDialogeShow)
        {
			GUI.enabled = false;
		}
        else
        {
			GUI.enabled=true;
		}
			
		if(DrawButton(Utils.getX(715),Utils.getY(60),skin_gameplay_button_pause,-10,-10)==true)
        {
			MainMenu_Button_Pause_OnClick ();
		}

		DrawBackground(Utils.getX(0),Utils.getY(80),texture_gameplay_field_cash,-5,-5);
		
		// Restored so that GUI drawn later in the same pass is not left disabled.
		GUI.enabled = true;
	}

	bool DrawButton(float x, float y, GUISkin skin_)
    {
		GUI.skin = skin_;
		
		return GUI.Button(new Rect(x,y,skin_.button.normal.background.width,skin_.button.normal.background.height),string.Empty);
	}
	
	void DrawBackground(float x, float y,Texture2D texture_)
    {
		GUI.DrawTexture(new Rect(x,y,texture_.width, texture_.height),texture_);
	}
	
	/// <summary>
	/// Offsets are percentages of the skin's background size: with -10 and a 100-pixel-wide
	/// texture, the width becomes 90 before it goes through Utils.getX.
	/// </summary>
	bool DrawButton(float x, float y, GUISkin skin_,float offsetX,float offsetY)
    {
		offsetX = (skin_.button.normal.background.width * (offsetX/100));
		offsetY = (skin_.button.normal.background.height * (offsetY/100));
		
		GUI.skin = skin_;

		return GUI.Button(new Rect(x,y,Utils.getX(skin_.button.normal.background.width  + offsetX),Utils.getY(skin_.button.normal.background.height  + offsetY)),string.Empty);
	}
	
	void DrawBackground(float x, float y,Texture2D texture_, float offsetX, float offsetY)
    {
		offsetX = (texture_.width * (offsetX/100));
		offsetY = (texture_.height * (offsetY/100));
		
		GUI.DrawTexture(new Rect(x,y,Utils.getX(texture_.width + offsetX), Utils.getY(texture_.height + offsetY)),texture_);
	}
}
