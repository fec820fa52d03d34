using UnityEngine;

/// <summary>
/// Confirms spending cash and coins on the offered car.
/// </summary>
public class UnlockCarDialog : Dialog
{
	public event OnClickEvent UnlockCar_Yes_OnClick;
	public event OnClickEvent UnlockCar_No_OnClick;

	public void OnGUI()
	{
		DrawBackground("Unlock this car?");
		if (DrawButton(0, 2, "Yes"))
		{
			UnlockCar_Yes_OnClick();
		}
		if (DrawButton(1, 2, "No"))
		{
			UnlockCar_No_OnClick();
		}
	}
}
