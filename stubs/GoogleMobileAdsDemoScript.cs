// Stand-in for the AdMob component on the scene object "Admob", an ad service that is not rebuilt
// here: each call prints a line and shows nothing.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void RequestInterstitial(){
		Debug.Log ("Admob RequestInterstitial");
	}

	public void RequestRewardBasedVideo(){
		Debug.Log ("Admob RequestRewardBasedVideo");
	}

	public void show_custom_Video(){
		Debug.Log ("Admob show_custom_Video");
	}
}
