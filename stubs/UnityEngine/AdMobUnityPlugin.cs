// Stand-in for the ad service's plug-in: it shows nothing, and keeps whether an ad would show and
// where, for the host to read.
public static class AdMobUnityPlugin
{
	public static bool showing;
	public static string horizontal, vertical;
	public static int refreshed;

	public static void SetPosition(string horizontalPosition, string verticalPosition)
	{
		horizontal = horizontalPosition;
		vertical = verticalPosition;
	}

	public static void ShowAds() { showing = true; }
	public static void HideAds() { showing = false; }
	public static void RefreshAd() { refreshed++; }

	internal static void Clear()
	{
		showing = false;
		horizontal = vertical = null;
		refreshed = 0;
	}
}
