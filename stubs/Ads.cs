// Stand-in for the ad network: no ad is fetched or shown; an interstitial prints what would be shown.
using UnityEngine;

public static class Ads
{
	public static void ShowInterstitial(string page, int level) => Debug.Log("Ad: interstitial shown on the " + page + " page, level " + level);
}
