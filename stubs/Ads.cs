// Stand-ins for the ad SDKs the game calls (Unity Ads, Chartboost, AdMob, LeadBolt): no ads are
// shown; each call is written to the log so a run shows what the game asked for.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		public static void Initialize(string appId, bool testMode) { initialized = true; Engine.Write("ads: Unity Ads initialized with " + appId); }
		public static bool isReady() { return initialized; }
		public static void Show() { Engine.Write("ads: Unity Ads video requested"); }
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
		public override string ToString() { return "Default"; }
	}

	public static class CBExternal
	{
		public static void showInterstitial(CBLocation location) { Engine.Write("ads: Chartboost interstitial requested at " + location); }
	}
}

public static class AdMob
{
	public static void showInterstitial() { Engine.Write("ads: AdMob interstitial requested"); }
}

public static class LeadBoltWrapper
{
	public static void LoadInterstitial() { Engine.Write("ads: LeadBolt interstitial requested"); }
}
