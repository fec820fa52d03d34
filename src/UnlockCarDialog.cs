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
		Draw("Unlock this car?", new string[] { "Yes", "No" }, UnlockCar_Yes_OnClick, UnlockCar_No_OnClick);
	}
}
