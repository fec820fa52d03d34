using UnityEngine;

/// <summary>
/// Asks before leaving the level for the main menu.
/// </summary>
public class ConfirmationExitDialog : Dialog
{
	public event OnClickEvent Exit_Button_Yes_OnClick;
	public event OnClickEvent Exit_Button_No_OnClick;

	public void OnGUI()
	{
		Draw("Exit to main menu?", new string[] { "Yes", "No" }, Exit_Button_Yes_OnClick, Exit_Button_No_OnClick);
	}
}
