using UnityEngine;

/// <summary>
/// Asks before restarting the level.
/// </summary>
public class ConfirmationRestartDialog : Dialog
{
	public event OnClickEvent Restart_Button_Yes_OnClick;
	public event OnClickEvent Restart_Button_No_OnClick;

	public void OnGUI()
	{
		DrawBackground("Restart level?");
		if (DrawButton(0, 2, "Yes"))
		{
			Restart_Button_Yes_OnClick();
		}
		if (DrawButton(1, 2, "No"))
		{
			Restart_Button_No_OnClick();
		}
	}
}
