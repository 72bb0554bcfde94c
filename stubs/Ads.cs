// Stand-ins for the ad services' plug-ins (interstitials and the exit ad), not their code: they
// show no ad and only log what the game asked for.
using UnityEngine;

public static class AdsManager
{
	public static void ShowUnityHeyzapAdmobStartappInterstitial() { Debug.Log("AdsManager: interstitial asked for, no ad shown"); }
	public static void ShowAdmobStartApp() { Debug.Log("AdsManager: ad asked for, no ad shown"); }
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd() { Debug.Log("StartAppWrapper: exit ad asked for, none loaded"); }

		// There is no exit ad to show, so the back press is left to the game.
		public static bool onBackPressed(string gameObjectName) { return false; }
	}
}
