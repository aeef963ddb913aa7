// Stand-in for the ad network (not served by any registry): there are no ads here.
using UnityEngine;

public class UnityAdsManager
{
	public static void LoadAds ()
	{
		Debug.Log ("UnityAdsManager.LoadAds: no ads here");
	}
}
