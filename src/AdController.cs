using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AdController : MonoBehaviour {

	private static string pubID = string.Empty;	//Fill this with your Publisher/Adsense ID
	private static string interstatID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX"; //Fill this with your interstatID ID
	
	void OnEnable()
	{
		// admob events registration
		AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
	}
	
	
	void OnDisable()
	{
		// admob events removel
		AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent -= interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
	}
	
	void interstitialDismissingScreenEvent()
	{
		ReqInterAd();
	}
	
	void interstitialFailedToReceiveAdEvent( string error )
	{
		ReqInterAd();
		// You might want to wait a few seconds to request an ad again in case of a failure because you might just
		// slam the AdMob servers repeatedly with requests which will just continue to fail
	}
	void Start()
	{
		DontDestroyOnLoad (gameObject);
		ReqInterAd();
	}

	public static void ReqInterAd()
	{
		#if UNITY_ANDROID || UNITY_IPHONE
		AdMobAndroid.requestInterstital(interstatID);
		#endif
	}
	public static void ShowInterAd()
	{
		#if UNITY_ANDROID || UNITY_IPHONE
		if (AdMobAndroid.isInterstitalReady())
		{
			AdMobAndroid.displayInterstital();
		}
		#endif
	}
}
