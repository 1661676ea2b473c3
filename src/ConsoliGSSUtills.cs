using UnityEngine;

/// <summary>
/// Logs screen events and asks ConsoliAds for the banner and interstitials.
/// </summary>
public static class ConsoliGSSUtills
{
	public static void logScreen (string screen)
	{
		Debug.Log ("Screen: " + screen);
	}

	public static void hideBanner ()
	{
		ConsoliAds.Instance.HideBanner ();
	}

	public static void showAd (int place)
	{
		ConsoliAds.Instance.ShowInterstitial (place);
	}
}
