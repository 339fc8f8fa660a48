// Stand-in for the ad services: no ads are fetched or shown. It counts the interstitials, keeps
// whether the banner shows and writes a line for more games.
public static class MyAdsManager {
	public static int interstitialsShown;
	public static bool bannerShown;

	public static int GetNumAdsShow() { return interstitialsShown; }
	public static void ShowInterStitial() { interstitialsShown++; }
	public static void ShowBanner() { bannerShown = true; }
	public static void HideBanner() { bannerShown = false; }
	public static void ShowMoreGame() { System.Console.WriteLine("Ads: more games"); }
}
