/// <summary>
/// Ad network ids of the Android build.
/// </summary>
public static class AdNetworkID_Android
{
	public static string UnityAdsID = "0000000";
}
