using UnityEngine;

/// <summary>
/// Shown while the level is paused.
/// </summary>
public class GamePauseDialog : Dialog
{
	public event OnClickEvent Button_Resume_OnClick;
	public event OnClickEvent Button_Restart_OnClick;
	public event OnClickEvent Button_MainMenu_OnClick;

	public void OnGUI()
	{
		DrawBackground("Paused");
		if (DrawButton(0, 3, "Resume"))
		{
			Button_Resume_OnClick();
		}
		if (DrawButton(1, 3, "Restart"))
		{
			Button_Restart_OnClick();
		}
		if (DrawButton(2, 3, "Main menu"))
		{
			Button_MainMenu_OnClick();
		}
	}
}
