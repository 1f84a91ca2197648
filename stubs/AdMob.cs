// Stand-in for the AdMob interstitial plug-in for Android: a request loads an ad, and showing it
// prints a line, then raises the dismissing event, as a player who closes the ad.
public static class AdMobAndroid
{
	private static bool loaded;

	public static void requestInterstital(string adUnitId) => loaded = true;

	public static bool isInterstitalReady() => loaded;

	public static void displayInterstital()
	{
		loaded = false;
		System.Console.WriteLine("Interstitial ad shown");
		AdMobAndroidManager.Dismiss();
	}
}

public static class AdMobAndroidManager
{
#pragma warning disable CS0067 // a shown ad here is always closed, never left or failed
	public static event System.Action interstitialDismissingScreenEvent;
	public static event System.Action interstitialLeavingApplicationEvent;
	public static event System.Action<string> interstitialFailedToReceiveAdEvent;
#pragma warning restore CS0067

	internal static void Dismiss() => interstitialDismissingScreenEvent?.Invoke();
}
