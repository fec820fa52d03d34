/*
 * Draws the pause title and three buttons through Dialog.Draw, raising the matching event when a
 * button is clicked.
 */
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
		// Events are matched to labels by position, so Resume raises Button_Resume_OnClick, and
		// reordering either array reorders both.
		Draw("Paused", new string[] { "Resume", "Restart", "Main menu" }, Button_Resume_OnClick, Button_Restart_OnClick, Button_MainMenu_OnClick);
	}
}
