// Stand-in for the ConsoliAds SDK: no ad is shown; each request is logged.
using UnityEngine;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds ();

	public string RateUsURL () { return "market://details?id=" + Application.identifier; }

	public void HideBanner () { Debug.Log ("Ad: banner hidden"); }

	public void ShowInterstitial (int place) { Debug.Log ("Ad: interstitial at place " + place); }
}
