/*
 * Grants coins for leaving the app to subscribe to a YouTube channel or watch a YouTube video,
 * judged by how long the app stayed out of focus. Each action records the real time and a type tag
 * before opening the link. On return, OnApplicationFocus checks the elapsed time and then either
 * pays or shows a retry toast. It then clears the tag and refreshes the buttons.
 */
using UnityEngine;
using UnityEngine.UI;


public class JFreeCredit : MonoBehaviour {

	public static JFreeCredit instance;

	public Button subscribeYT;
	public Button signInG;
	public Button signInF;
	public Button watchBtn;
	
	/// <summary>
	/// Uses realtimeSinceStartup because it keeps counting when the time scale is 0 while the app
	/// is unfocused.
	/// </summary>
	private float nativeOutTime;
	private int subscriptionCount = 0;
	private string freeCreditType = string.Empty;

	private string[] youTubeVideoUrl = {
		"https://www.youtube.com/watch?v=mX4mWY0XWG4",
		"https://www.youtube.com/watch?v=9kaLoaYakEg",
		"https://www.youtube.com/watch?v=mX4mWY0XWG4",
		"https://www.youtube.com/watch?v=xhEgOP-IhM8",
		"https://www.youtube.com/watch?v=tQqbMh_Fk4o",
		"https://www.youtube.com/watch?v=SbDHMDGfrSA",
		"https://www.youtube.com/watch?v=IwWALXVbvw8",
		"https://www.youtube.com/watch?v=jQ062bi3Ee8",
	};

	// Use this for initialization
	void Start () 
	{
		instance = this;
		CheckCreditStuff ();

	}

	/// <summary>
	/// Only disables buttons for credits JAllCalls reports as claimed and never re-enables them.
	/// </summary>
	public void CheckCreditStuff(){
		if (JAllCalls.IsSignInFacebookCreditGet ()) {
			signInF.interactable = false;
		}
		if (JAllCalls.IsSignInGoogleCreditGet ()) {
			signInG.interactable = false;
		}
		if (JAllCalls.IsSubscribeChannel ()) {
			subscribeYT.interactable = false;
		}
	}

	public void OnYoutubeSubscribeBy(){
		freeCreditType = "YouTube";
		nativeOutTime = Time.realtimeSinceStartup;
		Application.OpenURL (JAds.youTubeSubUrl);
	}
	public void WatchYouTubeVideo(){
		nativeOutTime = Time.realtimeSinceStartup;
		freeCreditType = "YouTubeVideo";
		// With integer bounds the upper limit is excluded, so the index runs from 0 to Length−1.
		// One link appears twice, so it is picked 2 times in 8.
		Application.OpenURL (youTubeVideoUrl[Random.Range(0, youTubeVideoUrl.Length)]);
	}

	void OnApplicationFocus(bool focus)
	{
		if (focus) {
			//focus Changed
			if(freeCreditType == "YouTube"){
				// Pays after at least 3 seconds away, or on any return after one earlier short
				// attempt. Leaving at 10.0 and returning at 11.5 only raises the count to 1, and
				// the next return pays whatever its length.
				if(Time.realtimeSinceStartup >= nativeOutTime+3 || subscriptionCount >= 1 ){
					nativeOutTime = Time.realtimeSinceStartup;
					JAllCalls.SetIsSubscribeChannelTo("true");
					if(JNotification.instance){
						JNotification.instance.ToastMessage("You just rewarded 1,000 coins for subscribing our channel");
					}
					GameData.SetCoins(GameData.GetCoins()+1000);
					if(Menu.instance){
						Menu.instance.CallBackOnYouTubeSubscripe();
					}else if(GameManager.instance){
						GameManager.instance.CallBackOnYouTubeSubscripe();
					}
					freeCreditType = string.Empty;
				}else {
					subscriptionCount++;
					if(JNotification.instance){
						JNotification.instance.ToastMessage("Must subscribe to channel, Try Again");
					}
				}
			}else if (freeCreditType == "YouTubeVideo")
			{
				// Needs 20 seconds away. Leaving at 100 and returning at 115 shows the retry
				// toast, while returning at 120 pays 50 coins.
				if(Time.realtimeSinceStartup >= nativeOutTime+20){
					nativeOutTime = Time.realtimeSinceStartup;
					if(JNotification.instance){
						JNotification.instance.ToastMessage("You just rewarded 50 coins for subscribing our channel");
					}
					GameData.SetCoins(GameData.GetCoins()+50);
					if(Menu.instance){
						Menu.instance.UpdateCurrency();
					}
					freeCreditType = string.Empty;
				}else {
					if(JNotification.instance){
						JNotification.instance.ToastMessage("Must watch a video, Try again");
					}
				}
			}
			// Cleared after every return, including failed ones, so a retry needs the button
			// again, which also resets the start time.
			freeCreditType = string.Empty;
			CheckCreditStuff();
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
