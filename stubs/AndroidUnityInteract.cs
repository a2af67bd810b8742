// Stand-in for the phone's ads, billing, "more games" and unlock bridge (the Android side of the game),
// which these machines do not have: no ad is ever ready or showing, the game is not ad-free, show and
// hide calls do nothing, and nothing is ever bought or unlocked.
using UnityEngine;

public class AndroidUnityInteract
{
	public enum FeatureViewPosType
	{
		MIDDLE_LONG,
		Bottom_Left,
	}

	public static void showFeatureView(FeatureViewPosType posType) { }
	public static void hideFeatureView() { }
	public static bool isFullScreenSmallShowing() { return false; }
	public static bool isFullScreenSmallReady() { return false; }
	public static void showFullScreenSmall() { }
	public static void hideFullScreenSmall() { }
	public static void showFullScreenSmallExit() { }
	public static bool getAdFree() { return false; }
	public static bool CanShowAdsVersion() { return false; }
	public static bool IsUnityAdsReady() { return false; }
	public static void PlayUnityAds() { }
	public static void showUnlockSets() { }
	public static void showMoreGames() { }
}
