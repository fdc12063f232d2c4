using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Wraps the AppLovin SDK so the game can preload and show interstitial and rewarded ads, and
/// receives the SDK's events by GameObject name.
/// </summary>
public class JApplovin : MonoBehaviour {

	public static JApplovin instance;

	// Use this for initialization
	void Start () 
	{
		instance = this;
		AppLovin.InitializeSdk();
		// Events arrive through onAppLovinEventReceived on the GameObject with this name, so
		// renaming that object at runtime stops the callbacks.
		AppLovin.SetUnityAdListener (this.gameObject.name);
		// The first interstitial preload waits half a second after SDK initialisation. A rewarded
		// video is not preloaded here and first loads only when LoadRewardedVideo is called.
		Invoke ("LoadInterestitialAd", 0.5F);
	}

	public void LoadInterestitialAd(){
		AppLovin.PreloadInterstitial();
	}

	/// <summary>
	/// Returns false without queuing anything when no interstitial is ready, so callers must fall
	/// back themselves.
	/// </summary>
	public bool ShowInterestitialAd(){
		if (AppLovin.HasPreloadedInterstitial ()) {
			AppLovin.ShowInterstitial();
			return true;
		} else {
			Debug.Log ("Not Loaded Yet");
			return false;
		}
	}

	public void LoadRewardedVideo()
	{
		AppLovin.LoadRewardedInterstitial ();
	}

	public bool ShowRewardedVideo(){

		if (AppLovin.IsIncentInterstitialReady ()) {
			AppLovin.ShowRewardedInterstitial();
			return true;
		} else {
			Debug.Log ("Not Loaded Yet");
			return false;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Matching uses Contains, so an event that includes more than one of these tokens is handled
	/// only by the first branch that matches.
	/// </summary>
	void onAppLovinEventReceived( string ev )
	{
		if (ev.Contains("REWARDAPPROVEDINFO"))
		{
			// A reward was granted and the user should be rewarded.
			Debug.Log ("Coins Increased");
			if (JAllCalls.instance) {
				JAllCalls.instance.OnCallBackRewardedVideo();
			}
		}
		else if (ev.Contains("LOADEDREWARDED"))
		{
			// A rewarded video was successfully loaded.
		}
		else if (ev.Contains("LOADREWARDEDFAILED") || ev.Contains("HIDDENREWARDED"))
		{
			// A rewarded video failed to load or was closed.
			Debug.Log ("Applovin Failed Loading Again");
			// Reloading after both failure and close keeps one rewarded video queued for the next
			// show.
			LoadRewardedVideo();
		}
		else if (ev.Contains("LOADINTERFAILED") || ev.Contains("HIDDENINTER"))
		{
			// An interstitial failed to load or was closed.
			Debug.Log ("Applovin Failed Loading Again");
			LoadInterestitialAd();
		}
	}

}
