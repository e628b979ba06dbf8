/*
 * Shows a Chartboost interstitial ad at the home-screen location when this object starts.
 */
using UnityEngine;
using ChartboostSDK;

public class chartbootscriptad : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Chartboost.showInterstitial(CBLocation.HomeScreen);
		Debug.Log("chartboost.....loaded.....");
	}
}
