using UnityEngine;

/// <summary>
/// The showroom's script. Levels use only checkCarUnlock, to offer the next car the player can buy.
/// </summary>
public class CarSelectionSceneScript : MonoBehaviour
{
	private static string[] carNames = { "bus1", "bus2", "bus3", "bus4", "bus5" };

	// Per car: cash, coins, steer, engine, carscore, fourwheeldrive. Car 1 is free.
	private static int[,] cars = {
		{ 0, 0, 30, 30, 0, 0 },
		{ 5000, 0, 32, 35, 10, 0 },
		{ 10000, 0, 34, 40, 20, 0 },
		{ 20000, 0, 36, 45, 30, 1 },
		{ 40000, 0, 38, 50, 40, 1 }
	};

	/// <summary>
	/// Returns the key ("car1", "car2", ...) of the first locked car that cash and coins pay for,
	/// after staging its checkCarUnlock_* keys, or an empty string when there is none.
	/// </summary>
	public static string checkCarUnlock(int cash, int coins)
	{
		for (int i = 0; i < carNames.Length; i++)
		{
			string key = "car" + (i + 1);
			if (PlayerPrefs.GetInt(key, 0) == 0 && cash >= cars[i, 0] && coins >= cars[i, 1])
			{
				PlayerPrefs.SetString("checkCarUnlock_Name", carNames[i]);
				PlayerPrefs.SetInt("checkCarUnlock_Cash", cars[i, 0]);
				PlayerPrefs.SetInt("checkCarUnlock_Coins", cars[i, 1]);
				PlayerPrefs.SetInt("checkCarUnlock_car", i + 1);
				PlayerPrefs.SetString("checkCarUnlock_selected_car", carNames[i]);
				PlayerPrefs.SetInt("checkCarUnlock_steer", cars[i, 2]);
				PlayerPrefs.SetInt("checkCarUnlock_engine", cars[i, 3]);
				PlayerPrefs.SetInt("checkCarUnlock_carscore", cars[i, 4]);
				PlayerPrefs.SetInt("checkCarUnlock_fourwheeldrive", cars[i, 5]);
				return key;
			}
		}
		return string.Empty;
	}
}
