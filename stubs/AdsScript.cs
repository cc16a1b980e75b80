// Stand-in for the ad service, which is not rebuilt: it shows no ad. It keeps which banners are up
// and which full-screen ads were asked for, where a host can read them.
using System.Collections.Generic;

public class AdsScript
{
	public static readonly SortedSet<string> BannersUp = new SortedSet<string>();
	public static readonly List<string> AdsShown = new List<string>();

	public static void ShowSmartBanner() { BannersUp.Add("Smart"); }
	public static void RemoveSmartBanner() { BannersUp.Remove("Smart"); }
	public static void ShowCenterBanner() { BannersUp.Add("Center"); }
	public static void ShowBottomRightBanner() { BannersUp.Add("BottomRight"); }
	public static void RemoveBottomRightBanner() { BannersUp.Remove("BottomRight"); }
	public static void ShowAdOnLevelFail() { AdsShown.Add("LevelFail"); }
	public static void ShowAdOnLevelCompleteOrPause() { AdsShown.Add("LevelCompleteOrPause"); }
}
