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
		DrawBackground("Exit to main menu?");
		if (DrawButton(0, 2, "Yes"))
		{
			Exit_Button_Yes_OnClick();
		}
		if (DrawButton(1, 2, "No"))
		{
			Exit_Button_No_OnClick();
		}
	}
}
