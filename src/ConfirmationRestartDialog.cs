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
		Draw("Restart level?", new string[] { "Yes", "No" }, Restart_Button_Yes_OnClick, Restart_Button_No_OnClick);
	}
}
