using UnityEngine;

/// <summary>
/// The hub between the scenes and the services: video ads through JApplovin, house ads through
/// JMoreGamesManager, Google through Social, Facebook through JFacebook, the store through JInApp,
/// toasts, free credit and sharing. Each call that needs a scene object checks that it is there.
/// </summary>
public class JAllCalls : MonoBehaviour {

	public static JAllCalls instance;

	void Awake () {
		instance = this;
	}

	void Start () {
		// JApplovin preloads only interstitials, so the first rewarded video is loaded here.
		Invoke ("LoadRewardedVideo", 1);
	}

	//Flags, kept in PlayerPrefs as the string "true" like GameData's.
	public static bool IsSubscribeChannel () {
		return PlayerPrefs.GetString ("IsSubscribeChannel") == "true";
	}

	public static void SetIsSubscribeChannelTo (string _toValue) {
		PlayerPrefs.SetString ("IsSubscribeChannel", _toValue);
	}

	public static bool IsSignInGoogleCreditGet () {
		return PlayerPrefs.GetString ("IsSignInGoogleCreditGet") == "true";
	}

	public static void SetIsSignInGoogleCreditGet (string _toValue) {
		PlayerPrefs.SetString ("IsSignInGoogleCreditGet", _toValue);
	}

	public static bool IsSignInFacebookCreditGet () {
		return PlayerPrefs.GetString ("IsSignInFacebookCreditGet") == "true";
	}

	public static void SetIsSignInFacebookCreditGet (string _toValue) {
		PlayerPrefs.SetString ("IsSignInFacebookCreditGet", _toValue);
	}

	//Video ads
	public void ShowInterestitial () {
		if (JInApp.IsNoAds ())
			return;
		// JApplovin leaves the fallback to its callers: the house big ad shows instead.
		if (!JApplovin.instance || !JApplovin.instance.ShowInterestitialAd ()) {
			ShowBigAd ();
		}
	}

	public void ShowAdAt (string at, float xval, float yval) {
		Invoke ("ShowInterestitial", Random.Range (xval, yval));
	}

	void LoadRewardedVideo () {
		if (JApplovin.instance) {
			JApplovin.instance.LoadRewardedVideo ();
		}
	}

	public void ShowRewardedVideo () {
		if (JApplovin.instance && JApplovin.instance.ShowRewardedVideo ())
			return;
		ToastMessage ("Video is not ready, try again");
		LoadRewardedVideo ();
	}

	/// <summary>
	/// The reward goes to the menu when it is loaded, else to the game.
	/// </summary>
	public void OnCallBackRewardedVideo () {
		if (Menu.instance) {
			Menu.instance.OnCallBackVideo ();
		} else if (GameManager.instance) {
			GameManager.instance.OnCallBackVideo ();
		}
	}

	public void ShowBanner () {
		if (!JInApp.IsNoAds ()) {
			AppLovin.ShowAd ();
		}
	}

	public void HideBanner () {
		AppLovin.HideAd ();
	}

	//House ads. JMoreGamesManager.instance is set only in its Start.
	public void ShowBigAd () {
		if (JMoreGamesManager.instance) {
			JMoreGamesManager.instance.ShowBigAd ();
		}
	}

	public void ShowBannerAd () {
		if (!JInApp.IsNoAds () && JMoreGamesManager.instance) {
			JMoreGamesManager.instance.ShowBannerAd ();
		}
	}

	public void ShowExitMoreGame1 () {
		if (JMoreGamesManager.instance) {
			JMoreGamesManager.instance.ShowExit1 ();
		}
	}

	public void ShowExitMoreGame2 () {
		if (JMoreGamesManager.instance) {
			JMoreGamesManager.instance.ShowExit2 ();
		}
	}

	public void HideAllHouseAds () {
		if (JMoreGamesManager.instance) {
			JMoreGamesManager.instance.HideAll ();
		}
	}

	public void ShowFreeCredit () {
		if (JMoreGamesManager.instance) {
			JMoreGamesManager.instance.ShowFreeCreditPage ();
		}
	}

	public void ShowMoreGames () {
		if (!JMoreGamesManager.instance || !JMoreGamesManager.instance.ShowMoreGames ()) {
			Application.OpenURL (JAds.moreGameUrlAndroid);
		}
	}

	//Google
	public void SignInGoogle () {
		if (IsConnectedWithGoogle ()) {
			Social.localUser.SignOut ();
			if (Menu.instance) {
				Menu.instance.OnCallBackSignWithGoogle ();
			}
			return;
		}
		Social.localUser.Authenticate ((bool success) => {
			if (Menu.instance) {
				Menu.instance.OnCallBackSignWithGoogle ();
			}
		});
	}

	public bool IsConnectedWithGoogle () {
		return Social.localUser.authenticated;
	}

	public void ShowLeaderboard () {
		Social.ShowLeaderboardUI ();
	}

	public void ShowAchievement () {
		Social.ShowAchievementsUI ();
	}

	public void UnlockAchivments (int achievementNo) {
		Social.ReportProgress (JAds.googleAchievementIDs [achievementNo - 1], 100.0, (bool success) => {});
	}

	//Facebook
	public void SignInFacebook () {
		if (IsConnectedWithFacebook ()) {
			JFacebook.instance.SignOut ();
			if (Menu.instance) {
				Menu.instance.CheckSettingStuff ();
			}
		} else if (JFacebook.instance) {
			JFacebook.instance.SignIn ();
		}
	}

	public bool IsConnectedWithFacebook () {
		return JFacebook.instance && JFacebook.instance.IsConnectedWithFacebook ();
	}

	public void CallBackSignInFacebook () {
		if (Menu.instance) {
			Menu.instance.OnCallBackSignWithFacebook ();
		}
	}

	public void CallBackOnInviteSucc () {
		if (Menu.instance) {
			Menu.instance.CallBackInvite ();
		}
	}

	public void ToastMessage (string message) {
		if (JNotification.instance) {
			JNotification.instance.ToastMessage (message);
		}
	}

	public void OnYoutubeSubscribeBy () {
		if (JFreeCredit.instance) {
			JFreeCredit.instance.OnYoutubeSubscribeBy ();
		}
	}

	public void OnPurchaseItem (int itemNo) {
		if (JInApp.instance) {
			JInApp.instance.PurchaseItem (itemNo);
		}
	}

	public void OnRate () {
		Application.OpenURL (StoreUrl ());
	}

	string StoreUrl () {
		return "https://play.google.com/store/apps/details?id=" + Application.identifier;
	}

	//WhatsApp
	public void WhatsAppNormalShareToGetCoins () {
		ShareOnWhatsApp ("Play " + Application.productName + " with me: ");
	}

	public void WhatsAppGroupShareToGetCoins () {
		ShareOnWhatsApp ("Hey all, let's play " + Application.productName + ": ");
	}

	void ShareOnWhatsApp (string message) {
		Application.OpenURL ("whatsapp://send?text=" + System.Uri.EscapeDataString (message + StoreUrl ()));
		GameData.SetCoins (GameData.GetCoins () + 100);
		if (Menu.instance) {
			Menu.instance.OnCallBackWhatsAppGroupShare ();
		}
	}
}
