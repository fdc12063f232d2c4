using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Drives one gameplay scene: it shows the current level, runs the pause, save-me, level-complete,
/// bonus and level-failed pages, and sends ad, leaderboard and reward requests to
/// JAllCalls.instance when that exists. Many pages are shown and hidden by iTween scale or move
/// tweens rather than SetActive.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake to whichever GameManager woke last, so other scripts can reach this scene's
	/// manager without a lookup.
	/// </summary>
	public static GameManager instance;
	/// <summary>
	/// Start of the timed run used by SetScore; it is reset when the help page closes, so time
	/// spent reading help is not counted.
	/// </summary>
	private float startTime;

	//HelpPage
	public GameObject helpPage;

	//levels
	public GameObject[] levels;

	//weapon
	public Weapon weapon1;

	//InGameContent
	public GameObject[] inGameContentObj;
	public Image[] inGameContentImage;

	//Paused Page
	public GameObject pausePage;

	//LevelCompletePage
	public GameObject levelCompletePage;
	public GameObject bottom_Com;
	public GameObject gift_Com;
	bool canShowLevelBonus;
	int score;
	public Text scoreTxt;
	public Text bestScoreTxt;
	//LevelBonus
	public GameObject levelBonus;
	public Text singleBonusTxt;
	public Text doubleBonusTxt;
	/// <summary>
	/// Coins for the current level, set only when the bonus page is shown; both claim paths read
	/// it, so before that it is zero.
	/// </summary>
	int levelEarning;
	//LoadingPage
	public GameObject loadingPage;

	//SaveMePage
	public GameObject saveMePage;
	/// <summary>
	/// Keeps the save-me page from being tweened in twice; only a successful save clears it, so
	/// declining leaves it set for the rest of the scene.
	/// </summary>
	bool isPageThere = false;
	//LevelFailedPage
	public GameObject levelFailedPage;

	//LeaderBoard, Achivements, YoutubeSubscriber, FreeCrdits
	string rewardType = "Coins";
	public GameObject freecredit_LS;
	public GameObject youtubeSubs_LS;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Hides any banner, enables the chosen level and sets the subscribe or free-credit button
	/// before timing starts; help is checked two seconds later.
	/// </summary>
	void Start () {
		
		HideBanner ();
		LoadGameContent ();
		SetAvailablityList ();

		startTime = Time.time;

		Invoke ("ShowHelp", 2);
	}

	void ShowHelp(){
		// GetInt returns 0 for a missing key, so help appears on the first run only and the stored
		// flag stops it afterwards.
		if (PlayerPrefs.GetInt ("HelpShowed") <= 0) {
			// Freezing time pauses gameplay behind the help page until CloseHelp restores it.
			Time.timeScale = 0;
			PlayerPrefs.SetInt ("HelpShowed", 1);
			helpPage.SetActive (true);
		}
	}

	public void CloseHelp(){
		Time.timeScale = 1;
		helpPage.SetActive (false);

		startTime = Time.time;
	}

	void LoadGameContent(){
		foreach (GameObject g in levels) {
			g.SetActive (false);
		}
		// The stored level number is used directly as the array index, so level 3 enables
		// levels[3] and the array needs an entry for every level number.
		levels [GameData.GetLevel ()].SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		// The D key toggles the weapon the same way OnFire does: load weapon1 if none is held,
		// otherwise destroy the current one.
		if (Input.GetKeyDown (KeyCode.D)) {
			PlayerCombat combat = FindObjectOfType<PlayerCombat>();
			if (combat.GetCurrentWeapon () == null) {			
				combat.OnLoadWeapon (weapon1);		
			} else {			
				combat.OnDestroyWeapon ();					
			}
		}
	}

	public void OnFire(){

		PlayerCombat combat = FindObjectOfType<PlayerCombat>();
		if (combat.GetCurrentWeapon () == null) {
			combat.OnLoadWeapon (weapon1);
		}

		else {
			combat.OnDestroyWeapon ();
		}
	}

    void HideInGameContent(){
		foreach(GameObject g in inGameContentObj){
			g.SetActive (false);
		}
		foreach(Image i in inGameContentImage){
			i.enabled = false;
		}
		UIManager uiManager = FindObjectOfType<UIManager> ();
		uiManager.ShowContentTo (false);
	}

	void ShowInGameContent(){
		foreach(GameObject g in inGameContentObj){
			g.SetActive (true);
		}
		foreach(Image i in inGameContentImage){
			i.enabled = true;
		}
		UIManager uiManager = FindObjectOfType<UIManager> ();
		uiManager.ShowContentTo (true);
	}

	public void ShowPausePage(){

		OnClickSound ();
		ShowAdAt ("pause", 0, 0);
		// Muting is undone in HidePausePage only when the Sound preference is "On", so a muted
		// player stays muted after resuming.
		AudioListener.volume = 0;
		Time.timeScale = 0;

		pausePage.SetActive (true);
		HideInGameContent ();
	}

	public void HidePausePage(){
		Time.timeScale = 1;

		if (PlayerPrefs.GetString ("Sound") == "On") {
			AudioListener.volume = 1;
		}
			
		pausePage.SetActive (false);
		ShowInGameContent ();
	}

	public void OnRetryAtPaused(){
		OnClickSound ();
		Time.timeScale = 1;
		// HidePausePage restores time scale too; the reload coroutine waits on scaled time, so
		// time must be running before it starts.
		HidePausePage ();
		StartCoroutine (ReLoadGame ());
	}

	public void OnHomeAtPaused(){
		OnClickSound ();
		Time.timeScale = 1;
		HidePausePage ();
		StartCoroutine (LoadMenu ());
	}

	public void OnResume(){
		OnClickSound ();
		Time.timeScale = 1;
		HidePausePage ();
	}



	//LeveL Completed
	public void OnLevelCompleted(){
		// The score and page are shown before the next level is unlocked.
		TweenLevelCompleted ();
		UnlockLevel ();
	}

	public void OnNextAtCom(){
		OnClickSound ();
		GameData.SetComeFrom ("Com");
		DeTweenLevelCompleted ();
		// The delay matches the 0.5 s exit tween, so the bonus page appears after the complete
		// page has left.
		Invoke ("TweenLevelBonusPage", 0.5f);
	}

	public void OnHomeAtCom(){
		OnClickSound ();
		// An empty come-from value sets up a menu return, unlike "Com"; both paths still pass
		// through the bonus page.
		GameData.SetComeFrom (string.Empty);
		DeTweenLevelCompleted ();
		Invoke ("TweenLevelBonusPage", 0.5f);
	}

	void UnlockAch(){
		if (!JAllCalls.instance) {
			return;
		}

		// Only levels 1, 2, 5, 10 and 15 grant achievements, mapped to ids 1 to 5; other levels
		// grant none.
		switch (GameData.GetLevel()) {
		case 1:
			JAllCalls.instance.UnlockAchivments (1);
			break;
		case 2:
			JAllCalls.instance.UnlockAchivments (2);
			break;
		case 5:
			JAllCalls.instance.UnlockAchivments (3);
			break;
		case 10:
			JAllCalls.instance.UnlockAchivments (4);
			break;
		case 15:
			JAllCalls.instance.UnlockAchivments (5);
			break;
		default:
			break;
		}
	}


	void UnlockLevel(){

		int nextLevel = GameData.GetLevel () + 1;

		// Only the first clear of a level unlocks the next one; replays leave it unchanged.
		if (!GameData.IsLevelUnlock(nextLevel)) {
			canShowLevelBonus = true;
			GameData.SetIsLevelUnlockTo ("true", nextLevel);
		}
		// Clearing any level from 5 upward unlocks mode 2, and repeats simply set it again.
		if (GameData.GetLevel () >= 5) {
			GameData.SetIsModeUnlockTo ("true", 2);
		}
	}

	void SetScore(){


		// Score is a per-level multiplier picked by elapsed seconds: up to 30 gives 300, up to 65
		// gives 200, up to 120 gives 180, beyond gives 150. For example, level 3 finished in 45 s
		// scores 200 × 3 = 600.
		float timeTaken = Time.time - startTime;


		if (timeTaken <= 30) {
			score = 300 * GameData.GetLevel ();
		} else if (timeTaken <= 65) {
			score = 200 * GameData.GetLevel ();
		} else if (timeTaken <= 120) {
			score = 180 * GameData.GetLevel ();
		} else if (timeTaken > 120) {
			score = 150 * GameData.GetLevel ();
		}

	}

	public void TweenLevelCompleted(){


		SetScore ();
		// Using >= means an equal score rewrites the stored best with the same value.
		if (score >= GameData.GetBestScore (GameData.GetLevel ())) {
			GameData.SetBestScore (GameData.GetLevel (), score);
		}

		scoreTxt.text = score + string.Empty;
		bestScoreTxt.text = GameData.GetBestScore (GameData.GetLevel ()) + string.Empty;



		ShowAdAt ("levelCom", 1.45f, 1.65f);

		Invoke ("ShowCBanner", 1f);

		UnlockAch ();

		HideInGameContent ();

		// The page's RawImage is enabled before the tween so its background shows as it slides in.
		levelCompletePage.GetComponent<RawImage> ().enabled = true;

		// The page slides to local x 0 at once, then after 0.5 s the gift scales up and the bottom
		// bar rises to y 0.
		iTween.MoveTo (levelCompletePage, iTween.Hash
			(
				"x", 0,
				"islocal", true,
				"time", 0.5,
				"delay", 0,
				"easetype", "bounce"

			));

		iTween.ScaleTo (gift_Com, iTween.Hash
			(
				"x", 1,
				"y", 1,
				"z", 1,
				"islocal", true,
				"time", 0.5,
				"delay", 0.5f,
				"easetype", "bounce"

			));

		iTween.MoveTo (bottom_Com, iTween.Hash
			(
				"y", 0,
				"islocal", true,
				"time", 0.5,
				"delay", 0.5,
				"easetype", "bounce"

			));

	
	}

	public void DeTweenLevelCompleted(){
		
		levelCompletePage.GetComponent<RawImage> ().enabled = false;

		// The gift and bottom bar leave at once while the page waits 0.5 s before sliding to x
		// -2058, off screen.
		iTween.MoveTo (levelCompletePage, iTween.Hash
			(
				"x", -2058,
				"islocal", true,
				"time", 0.5,
				"delay", 0.5,
				"easetype", "bounce"

			));

		iTween.ScaleTo (gift_Com, iTween.Hash
			(
				"x", 0,
				"y", 0,
				"z", 0,
				"islocal", true,
				"time", 0.5,
				"delay", 0.0f,
				"easetype", "bounce"

			));

		iTween.MoveTo (bottom_Com, iTween.Hash
			(
				"y", -500,
				"islocal", true,
				"time", 0.5,
				"delay", 0.0,
				"easetype", "bounce"

			));

	}

	void TweenLevelBonusPage(){

		if (JAllCalls.instance) {
			JAllCalls.instance.ShowExitMoreGame2 ();
		}

		// Bonus is 250 coins per level number, so level 4 shows 1000 and the doubled offer shows
		// 2000.
		int levelCoins = GameData.GetLevel() * 250;
		levelEarning = levelCoins;
		singleBonusTxt.text = levelCoins + string.Empty;
		doubleBonusTxt.text = (levelCoins * 2) + string.Empty;

		iTween.ScaleTo (levelBonus, iTween.Hash
			(
				"x", 1,
				"y", 1,
				"z", 1,
				"islocal", true,
				"time", 0.5,
				"delay", 0.0,
				"easetype", "bounce"

			));

	}

	public void DeTweenLevelBonusPage(){


		iTween.ScaleTo (levelBonus, iTween.Hash
			(
				"x", 0,
				"y", 0,
				"z", 0,
				"islocal", true,
				"time", 0.5,
				"delay", 0.0,
				"easetype", "bounce"

			));

	
	}


	public void OnClaimLevelBonus(){
		GameData.SetCoins (GameData.GetCoins () + levelEarning);

		if (JAllCalls.instance) {
			JAllCalls.instance.ToastMessage ("Successfully Get Coins");
		}

		AnimateCoins ();
	}

	public void OnClaimDoubleBonus(){
		Debug.Log ("OnClaimDoubleBonus");

		// In the editor the reward is granted directly without a video; on device it arrives later
		// through OnCallBackVideo.
		rewardType = "2XClaim";
		if (Application.isEditor) {
			OnCallBackDoubleBonus ();
		} else {
			if (JAllCalls.instance) {
				JAllCalls.instance.ShowRewardedVideo ();
			}
		}
	}

	public void PickUpItemMessage(){
		// The pickup hint is shown once; the stored count blocks it afterwards.
		if (PlayerPrefs.GetInt ("PickUpCount") <= 0) {
			PlayerPrefs.SetInt ("PickUpCount", 1);
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Press Punch Button To Pickup The Item");
			}
		}
	}
	void OnCallBackDoubleBonus(){
		GameData.SetCoins (GameData.GetCoins () + (levelEarning * 2));

		if (JAllCalls.instance) {
			JAllCalls.instance.ToastMessage ("Successfully Double Coins");
		}
		AnimateCoins ();
	}

	void AnimateCoins(){

		// Claiming closes the bonus page and heads straight to the menu.
		DeTweenLevelBonusPage ();

		StartCoroutine (LoadMenu ());

	}

	/// <summary>
	/// Shows the loading page, asks for an interstitial, shows a banner after 1 s and hides it 3 s
	/// later before loading the Menu scene. WaitForSeconds uses scaled time, so it stalls while
	/// timeScale is 0.
	/// </summary>
	IEnumerator LoadMenu(){
		HideAll ();
		HideInGameContent ();
		loadingPage.SetActive (true);

		if (JAllCalls.instance) {
			JAllCalls.instance.ShowInterestitial ();
		}


		yield return new WaitForSeconds (1f);
		ShowBanner ();
		yield return new WaitForSeconds (3f);
		HideBanner ();

		Application.LoadLevel ("Menu");
	}

	IEnumerator ReLoadGame(){
		HideAll ();
		HideInGameContent ();
		loadingPage.SetActive (true);

		if (JAllCalls.instance) {
			JAllCalls.instance.ShowInterestitial ();
		}
		yield return new WaitForSeconds (1f);
		yield return new WaitForSeconds (3f);

		// Reloads the scene that is currently loaded, restarting the same level.
		Application.LoadLevel (Application.loadedLevel);
	}

	//SaveMe
	public void OnSaveMe(){

		// Repeat triggers while the page is up are ignored.
		if (isPageThere) {
			return;
		}

		HideInGameContent();
		isPageThere = true;
		iTween.ScaleTo (saveMePage, iTween.Hash
			(
				"x", 1,
				"y", 1,
				"z", 1,
				"islocal", true,
				"time", 0.5,
				"delay", 0.0,
				"easetype", "bounce"

			));
	}

	public void OnNoSaveMe(){
		OnClickSound ();
		iTween.ScaleTo (saveMePage, iTween.Hash
			(
				"x", 0,
				"y", 0,
				"z", 0,
				"islocal", true,
				"time", 0.5,
				"delay", 0.0,
				"easetype", "bounce"

			));
		// Declining goes straight to the level-failed page, which offers home or retry.
		TweenLevelFailed ();
	}

	public void OnContinueSaveMe(){
		OnClickSound ();
		Debug.Log ("Save Me");
		rewardType = "SaveMe";
		if (Application.isEditor) {
			OnSuccessfulCallSaveMe ();
		} else {
			if (JAllCalls.instance) {
				JAllCalls.instance.ShowRewardedVideo ();
			}
		}
	}

	public void OnSuccessfulCallSaveMe(){
		iTween.ScaleTo (saveMePage, iTween.Hash
			(
				"x", 0,
				"y", 0,
				"z", 0,
				"islocal", true,
				"time", 0.5,
				"delay", 0.0,
				"easetype", "bounce"

			));
		// Clearing the flag lets the page be offered again on a later death.
		isPageThere = false;
		ShowInGameContent ();
		GiveLifeToPlayer ();

	}
	void GiveLifeToPlayer(){
		// Calls GiveLife on the first PlayerCombat found in the scene.
		FindObjectOfType<PlayerCombat> ().GiveLife ();
	}

	//Level failed
	void TweenLevelFailed(){
		ShowAdAt ("levelFail", 1.45f, 1.65f);
		Invoke ("ShowCBanner", 1f);
	
		iTween.ScaleTo (levelFailedPage, iTween.Hash
			(
				"x", 1,
				"y", 1,
				"z", 1,
				"islocal", true,
				"time", 0.5,
				"delay", 0.0,
				"easetype", "bounce"

			));
	}

	void DeTweenLevelFailed(){
		iTween.ScaleTo (levelFailedPage, iTween.Hash
			(
				"x", 0,
				"y", 0,
				"z", 0,
				"islocal", true,
				"time", 0.5,
				"delay", 0.0,
				"easetype", "bounce"

			));
	}

	public void OnHomeAtFailed(){
		OnClickSound ();
		DeTweenLevelFailed ();
		StartCoroutine (LoadMenu ());
	}

	public void OnRetryAtFailed(){
		OnClickSound ();
		DeTweenLevelFailed ();
		StartCoroutine (ReLoadGame ());
	}


	//Leaderboard, Achivement, YoutubeSubscription and FreeCredits
	public void OnCallBackVideo(){

		// "Coins" grants a flat 500 coins; "SaveMe" and "2XClaim" send the player to the handlers
		// for their own pages. Any other value grants nothing.
		if (rewardType == "Coins") {
			GameData.SetCoins (GameData.GetCoins () + 500);
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Successfully Get Coins");
			}
		} else if (rewardType == "SaveMe") {
			OnSuccessfulCallSaveMe ();
		} else if (rewardType == "2XClaim") {
			OnCallBackDoubleBonus ();
		}
	}



	public void HideAll(){
		if (JAllCalls.instance) {
			JAllCalls.instance.HideAllHouseAds ();
		}
	}

	public void OnRate(){
		if (JAllCalls.instance) {
			JAllCalls.instance.OnRate ();
		}
	}

	public void OnLead(){
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowLeaderboard ();
		}
	}

	public void OnAch(){
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowAchievement ();
		}
	}

	public void OnYouTubeSubscribe(){
		if (JAllCalls.instance) {
			JAllCalls.instance.OnYoutubeSubscribeBy ();
		}
	}

	public void OnFreeCredit(){
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowFreeCredit ();
		}
	}

	public void OnFreeCoins(){
		Debug.Log ("Free Coins");

		rewardType = "Coins";
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowRewardedVideo ();
		}
	}

	public void OnMoreGames(){
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowMoreGames ();
		}
	}

	public void ShowAdAt(string at, float xval, float yval){
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowAdAt (at, xval, yval);
		}
	}

	public void HideBanner(){
		if (JAllCalls.instance) {
			JAllCalls.instance.HideBanner ();
		}
	}

	public void ShowBanner(){
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowBanner ();
		}
	}

	public void ShowCBanner(){
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowBannerAd ();
		}
	}

	public void SetAvailablityList(){
		// Exactly one of the two buttons is active: subscribe until the channel is subscribed,
		// then free credits.
		if (JAllCalls.IsSubscribeChannel()) {
			youtubeSubs_LS.SetActive (false);
			freecredit_LS.SetActive (true);
		} else {
			youtubeSubs_LS.SetActive (true);
			freecredit_LS.SetActive (false);
		}
	}

	public void CallBackOnYouTubeSubscripe(){
		SetAvailablityList ();
		if (PopUpManager.instance) {
			PopUpManager.instance.SetMessage (PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.youtubsubsSucc);
		}
		Invoke ("UpdateCurrency", 0.8f);
	}
	void OnClickSound(){
		// The click sound is made by spawning the "ButtonClick" resource, and only when the Sound
		// preference is exactly "On".
		if (PlayerPrefs.GetString ("Sound") != "On") {
			return;
		}
		Instantiate (Resources.Load ("ButtonClick"));
	}
	
}
