using UnityEngine;

/// <summary>
/// The level result. Update raises Audio_Star once, on the first frame it is shown.
/// </summary>
public class GameOverDialog : Dialog
{
	public event OnClickEvent Button_Restart_OnClick;
	public event OnClickEvent Button_MainMenu_OnClick;
	public event OnClickEvent Button_Next_OnClick;
	public event OnClickEvent Audio_Star;

	private bool starPlayed;

	public void Update()
	{
		if (!starPlayed)
		{
			starPlayed = true;
			Audio_Star();
		}
	}

	public void OnGUI()
	{
		Draw("Level over", new string[] { "Restart", "Main menu", "Next" }, Button_Restart_OnClick, Button_MainMenu_OnClick, Button_Next_OnClick);
	}
}
