/*
 * Runs the main menu scene as a set of pages: main menu, settings, level selection, player
 * selection, shop and exit. The pages slide in and out with iTween, and the page on screen is kept
 * in the string currentPage so that the back key and the store button know what to leave and where
 * to return. A page change is chained with Invoke delays: the outgoing page's DeTween call runs
 * first and the incoming page's Tween call runs later. GameData keeps coins, unlocks and
 * watched-video counts between runs. A locked level, player or mode is unlocked with coins or by
 * watching a series of rewarded videos, and the shared fields rewardType, watchCount and
 * actualWatchCount tell OnCallBackVideo which unlock a finished video belongs to. Ads, purchases,
 * sign-in and sharing go through JAllCalls or JInApp when an instance exists, and their callbacks
 * update coins and unlock state here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so each newly loaded Menu replaces the previous one as the reachable
	/// instance.
	/// </summary>
	public static Menu instance =null;

	public AudioSource bgMusic;

	public Text coinsText;



	public GameObject title_Menu;
	public GameObject buttons_Menu;
	public GameObject bg_Menu;
    public GameObject playerCam;

	public Animator fadeInOutAnim;

	public GameObject settingPanel;

	public GameObject topBar;

	public Text price_player, watchText_Player;
	public Image strengthImg,puchImg,kickImg;
	/// <summary>
	/// Stat bar values per player, indexed by playerIndex and written to Image.fillAmount in
	/// CheckPlayerDetail, so every entry must stay within 0 to 1.
	/// </summary>
	float[] strength={0f,0.6f,0.7f,0.85f,0.8f,0.9f,0.8f,0.9f};
	float[] punch={0f,0.5f,0.8f,0.9f,0.8f,0.9f,0.8f,0.9f};
	float[] kick={0f,0.65f,0.75f,0.8f,0.75f,0.8f,0.75f,0.8f};


	/// <summary>
	/// Coin price per player, indexed by player number. OnBuyPlayer compares coins against this
	/// entry, so a price of 0 succeeds whenever the coin balance is not negative.
	/// </summary>
	int[] price={0,0,80000,120000,120000,120000,120000};
    int[] watchCount_Player={0,0,5,10,10,10,10};

	/// <summary>
	/// Videos needed per mode. FreeUnlockMode reads only index 0.
	/// </summary>
	int[] watchCount_Mode={0,0,5,10,10,10,10};

	/// <summary>
	/// Videos still needed for the current unlock, captured when the unlock starts. watchCount
	/// counts videos watched since then: it goes back to 0 when an unlock starts and on unlock.
	/// </summary>
	int actualWatchCount;

	/// <summary>
	/// The player whose unlock by videos started last; the "Player" videos credit this one.
	/// </summary>
	int unlockPlayerIndex;

	int watchCount;

	public GameObject[] player;
	/// <summary>
	/// Player browsed on the selection page. The initial 1 is replaced in Start by the stored
	/// current player.
	/// </summary>
	int playerIndex=1;

	public GameObject levelSelectionPage;
	public GameObject bottom_LevelSelection;
	
	[HideInInspector]
    public int[] watchCount_Level={0,0,2,3,4,5,6,7,8,9,10,10,10,10,10,10,10,10,10,10,10};

	/// <summary>
	/// Filled by the first CheckLevelDetail call and reused after that.
	/// </summary>
	LevelButton[] levelButtons;

	int clickedLevel;

	public GameObject playerSelectionPage;
	public GameObject bottom_PS;

	public GameObject  unlockObj_PS;
	public GameObject[] lockObj_PS;

	public GameObject moreGameBtn;


	public GameObject []player_PS;

	public GameObject []player_Menu;


	public GameObject preBtn, nextBtn;
	public GameObject loadingPage;

	public GameObject shopPage;
	public GameObject exitPage;

	/// <summary>
	/// currentPage is one of "Menu", "Settings", "LevelSelection", "PlayerSelection", "Shop" or
	/// "Exit". lastPage is the page the shop was opened from.
	/// </summary>
	string currentPage,lastPage;

	public Sprite signOutG,signInG;
	public Image signGImage;
	public Text gSettingTxt;
	public Text fSettingTxt;
	public Sprite signOutFb,signInFb;
	public Image signFImage;

	/// <summary>
	/// Static, so it keeps its value when this scene is loaded again. ShowAdvanceAds therefore
	/// shows the big ad only on the first menu visit of a run.
	/// </summary>
	public static int adsCount=0;

	void Awake()
	{
		CheckBgMusic();
		instance=this;
	}

	public void CheckBgMusic()
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, so music stays off
		// until "On" has been stored.
		if(PlayerPrefs.GetString("Music")=="On")
		{
			bgMusic.enabled=true;
		}
		else
		{
			bgMusic.enabled=false;
		}
	}
	
	void Start () {
		SetInitValue ();
		SetAvailablityList ();
		// When GameData reports "Com", the main menu is skipped: the top bar drops in, the menu
		// background and player camera are turned off, and level selection opens directly.
		if (GameData.ComeFrom() == "Com")
        {
            iTween.MoveTo(topBar, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", .45f, "delay", .40f, "easetype", iTween.EaseType.easeOutSine));
            bg_Menu.SetActive(false);
			playerCam.SetActive(false);
            TweenLevelSelection();

        }
        else
			TweenMenu ();
        // The marker is cleared at once, so the next load of this scene opens on the main menu
        // unless the marker is set again.
        GameData.SetComeFrom(string.Empty);

		UpdateCurrency ();
		CheckSettingStuff ();
		CheckNextPreBtn ();
		HideBanner ();
	}

	public void UpdateCurrency()
	{
		coinsText.text = string.Empty + GameData.GetCoins ();
	}

	void SetInitValue()
	{
		playerIndex = GameData.GetCurrentPlayerNo ();

	}

	string rewardType="";

	void TweenMenu()
	{
		currentPage = "Menu";

		iTween.MoveTo(title_Menu,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",.45f,"delay",0,"easetype",iTween.EaseType.easeOutSine));
		
		iTween.MoveTo(buttons_Menu,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",.45f,"delay",0,"easetype",iTween.EaseType.easeOutSine));
		
        iTween.MoveTo(topBar,iTween.Hash("x",0,"y",558,"z",0,"islocal",true,"time",.45f,"delay",0,"easetype",iTween.EaseType.easeOutSine));

        bg_Menu.SetActive (true);
        playerCam.SetActive (true);

        // Every model is hidden first, so that only the current player's menu model stays active.
        DisableAllPlayers ();

        player_Menu [playerIndex].SetActive (true);
	    ShowAdvanceAds ();

	    // The daily reward flag is raised half a second later, after the menu tweens have started.
	    Invoke("LoadReward",.5f);
	}
	void LoadReward()
	{
		GameData.canLoadDailyReward = true;
	}

	void DeTweenMenu()
	{
		// The fade plays while the title and buttons move away. The background and camera turn off
		// immediately, not after the tween.
		fadeInOutAnim.SetTrigger("FadeInOut");
		iTween.MoveTo(title_Menu,iTween.Hash("x",-1080,"y",0,"z",0,"islocal",true,"time",.45f,"delay",0,"easetype",iTween.EaseType.easeOutSine));
		
		iTween.MoveTo(buttons_Menu,iTween.Hash("x",1080,"y",-1080,"z",0,"islocal",true,"time",.45f,"delay",0,"easetype",iTween.EaseType.easeOutSine));
		
        iTween.MoveTo(topBar,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",.45f,"delay",.4f,"easetype",iTween.EaseType.easeOutSine));
        bg_Menu.SetActive (false);
        playerCam.SetActive (false);
    }
	
    public void OnPlayClick_Menu()
    {
		OnClickSound ();
		// The menu starts leaving at 0.15 s and level selection is set up at 0.25 s. Its own 0.45
		// s tween delay lets the fade cover the switch.
		Invoke("DeTweenMenu",.15f);
        Invoke("TweenLevelSelectionForMenu",.25f);
    }
	public void TweenSettings()
	{
		currentPage = "Settings";
		// A time of 0 with a 0.45 s delay makes the panel jump into place after the fade instead
		// of sliding.
		iTween.MoveTo(settingPanel,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",0f,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));
		ShowAdAt ("settings",.45f,.45f);
	}
	public void DeTweenSettings()
	{
		fadeInOutAnim.SetTrigger("FadeInOut");
		iTween.MoveTo(settingPanel,iTween.Hash("x",-2080,"y",0,"z",0,"islocal",true,"time",0f,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));
	}
	public void OnSettingsClick()
	{
		OnClickSound ();
		// The menu leaves at 0.25 s and the settings panel is positioned at 0.5 s.
		Invoke ("DeTweenMenu", .25f);
		Invoke ("TweenSettings",.5f);
	}
	
	
	/// <summary>
	/// Returns the videos still needed for a level: the table count minus the count stored under
	/// "Level" plus the number. For example, level 3 needs 3; with 1 stored, the result is 2. Once
	/// enough videos have been stored the result is 0 or negative, and the next video unlocks the
	/// level.
	/// </summary>
	public int GetWatchCountLevel(int currentNo)
	{
		return watchCount_Level[currentNo]-GameData.GetAlreadyWatchCountOf ("Level"+currentNo);
	}

	/// <summary>
	/// Same as for levels, keyed by "Player" plus the number. The result is also shown as text on
	/// the selection page.
	/// </summary>
	int GetWatchCountPlayer(int currentNo)
	{
		return watchCount_Player[currentNo]-GameData.GetAlreadyWatchCountOf ("Player"+currentNo);
	}
	int GetWatchCountMode(int currentNo)
	{
		return watchCount_Mode[currentNo]-GameData.GetAlreadyWatchCountOf ("Mode"+currentNo);
	}

	/// <summary>
	/// Has the same steps as TweenLevelSelection. This one is invoked from the main menu's play
	/// button.
	/// </summary>
	public void TweenLevelSelectionForMenu()
	{
		currentPage = "LevelSelection";
		ShowAdAt ("levelSel",.45f,.45f);
		iTween.MoveTo(levelSelectionPage,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",0f,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));
		
		iTween.MoveTo(bottom_LevelSelection,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",.35f,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));

		// Refreshes every level button so each shows its current lock and video state.
		CheckLevelDetail ();
	}
	public void TweenLevelSelection()
	{
        currentPage = "LevelSelection";
        ShowAdAt("levelSel", .45f, .45f);
		iTween.MoveTo(levelSelectionPage,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",0f,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));
		
		iTween.MoveTo(bottom_LevelSelection,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",.35f,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));

		CheckLevelDetail ();
	}
	public void DeTweenLevelSelection()
	{
		fadeInOutAnim.SetTrigger("FadeInOut");
		iTween.MoveTo(levelSelectionPage,iTween.Hash("x",-2080,"y",0,"z",0,"islocal",true,"time",.45f,"delay",0,"easetype",iTween.EaseType.easeOutSine));
		
		iTween.MoveTo(bottom_LevelSelection,iTween.Hash("x",0,"y",-500,"z",0,"islocal",true,"time",.45f,"delay",0,"easetype",iTween.EaseType.easeOutSine));
	}
	/// <summary>
	/// Unlike DeTweenLevelSelection, this uses a time of 0 with a 0.45 s delay, so the panels jump
	/// away after the fade instead of sliding.
	/// </summary>
	public void DeTweenLevelSelectionForMenu()
	{
        fadeInOutAnim.SetTrigger("FadeInOut");
		iTween.MoveTo(levelSelectionPage,iTween.Hash("x",-2080,"y",0,"z",0,"islocal",true,"time",0f,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));
		
		iTween.MoveTo(bottom_LevelSelection,iTween.Hash("x",0,"y",-500,"z",0,"islocal",true,"time",0f,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));
	}
	void CheckLevelDetail()
	{
		// FindObjectsOfType returns only active objects. An empty result is searched for again on
		// the next call.
		if(levelButtons==null||levelButtons.Length<=0)
			levelButtons=FindObjectsOfType<LevelButton>();
		
		for(int i=0;i<levelButtons.Length;i++)
		{
			levelButtons[i].CheckDetail();
		}
	}
	public void OnLevelClick(int levelNo)
	{
		OnClickSound ();

		// The level is stored even when it is locked. clickedLevel, set for a locked level only,
		// tells the "Level" video callback which level to credit.
		GameData.SetLevel(levelNo);

		// A locked level starts a video unlock sized to the videos still needed. An unlocked level
		// moves on to player selection.
		if (!GameData.IsLevelUnlock(levelNo)) {
			clickedLevel = levelNo;
			actualWatchCount = GetWatchCountLevel (levelNo);
			watchCount = 0;
			rewardType = "Level";
			ShowRewardVideo();
		}
		else
		{
			Invoke ("DeTweenLevelSelection", .25f);
			Invoke ("TweenPlayerSelection",.5f);
		}
	}

	void TweenPlayerSelection()
	{
		// Random.Range with integers excludes the upper bound, so rnd is 0 to 99 and the
		// more-games button comes in for 51 of the 100 values.
		int rnd = Random.Range (0, 100);
		if (rnd <= 50) {
			iTween.MoveTo(moreGameBtn,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",0,"delay",.45f,"easetype",iTween.EaseType.easeOutSine));
		}
        ShowAdAt("upgrade", 0.45f, 0.45f);
		currentPage="PlayerSelection";
		iTween.MoveTo(playerSelectionPage,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",0f,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));
		
		iTween.MoveTo(bottom_PS,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",.35f,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));
		
		// Runs after currentPage becomes "PlayerSelection", so CheckPlayerDetail shows the
		// selection-page model rather than the menu model.
		Invoke("CheckPlayerDetail",.25f);

        Invoke ("EnablePlayerCam", .45f);
    }
	void DeTweenPlayerSelection()
	{
		fadeInOutAnim.SetTrigger("FadeInOut");
        // The camera goes off after 0.45 s, once the page has slid away.
        Invoke ("DisablePlayerCam", .45f);
		iTween.MoveTo(playerSelectionPage,iTween.Hash("x",-2080,"y",0,"z",0,"islocal",true,"time",.45f,"delay",0,"easetype",iTween.EaseType.easeOutSine));
		
		iTween.MoveTo(bottom_PS,iTween.Hash("x",0,"y",-500,"z",0,"islocal",true,"time",.45f,"delay",0,"easetype",iTween.EaseType.easeOutSine));
		
		// The lock overlays are hidden so they do not stay visible on the next page.
		for(int i=0;i<lockObj_PS.Length;i++)
		{
			lockObj_PS[i].SetActive(false);
		}
	}

    void EnablePlayerCam()
    {
        playerCam.SetActive (true);
    }
    void DisablePlayerCam()
    {
        playerCam.SetActive (false);
    }

    void DisableAllPlayers()
    {
        // The loop is bounded by player_PS.Length but also indexes player_Menu, so player_Menu
        // needs at least as many entries.
        for (int i = 0; i < player_PS.Length; i++) {

            player_PS [i].SetActive (false);
            player_Menu [i].SetActive (false);
        }
    }

	public void CheckPlayer()
	{
		OnClickSound ();
		
		// Steps forward only while a later player exists. Moving forward always leaves a previous
		// player, so the previous button is shown.
		if(playerIndex<player_PS.Length-1)
		{
			playerIndex++;
			
			preBtn.SetActive(true);
		}

		CheckNextPreBtn ();

		CheckPlayerDetail ();
	}

	public void CheckPlayerPre()
	{
		OnClickSound ();
		// Steps back only above index 0. Moving back leaves a next player, so the next button is
		// shown.
		if(playerIndex>0)
		{
			playerIndex--;
			
			nextBtn.SetActive(true);
		}

		CheckNextPreBtn ();
		
		CheckPlayerDetail ();
	}

	/// <summary>
	/// Only hides buttons. Showing them again is left to CheckPlayer and CheckPlayerPre. Index 1
	/// counts as the first player for the previous button, and the last index of player counts as
	/// the end for the next button.
	/// </summary>
	public void CheckNextPreBtn()
	{
		if(playerIndex==1)
		{
			preBtn.SetActive(false);
		}
		if(playerIndex>=player.Length-1)
		{
			nextBtn.SetActive(false);
		}
	}

	void CheckPlayerDetail()
	{
		// Any exception, such as an index past the end of a stat or price array, is logged. The
		// remaining widgets then keep the previous player's state.
		try
		{
        DisableAllPlayers ();
		if(currentPage=="PlayerSelection")
		{
			player_PS[playerIndex].SetActive(true);
		}
        strengthImg.fillAmount=strength[playerIndex];
        puchImg.fillAmount=punch[playerIndex];
        kickImg.fillAmount=kick[playerIndex];
        price_player.text=price[playerIndex]+string.Empty;
        watchText_Player.text=GetWatchCountPlayer(playerIndex)+string.Empty;

		if(currentPage=="Menu")
		{
			player_Menu[playerIndex].SetActive(true);
		}
		// A locked player shows every lock object and hides the unlock object. An unlocked player
		// shows the reverse.
		if(!GameData.IsPlayerUnlock(playerIndex))
		{
			unlockObj_PS.SetActive(false);
			for(int i=0;i<lockObj_PS.Length;i++)
			{
				lockObj_PS[i].SetActive(true);
			}
		}
		else
		{
			unlockObj_PS.SetActive(true);
			for(int i=0;i<lockObj_PS.Length;i++)
			{
				lockObj_PS[i].SetActive(false);
			}
		}
		}
		catch(System.Exception e)
		{
			Debug.Log(""+e);
		}
	}

	/// <summary>
	/// The parameter hides the field playerIndex, so the clicked button's own index is checked and
	/// stored, not the browsed one.
	/// </summary>
	public void OnPlayerClick_PS(int playerIndex)
	{
        OnClickSound ();

        if (!GameData.IsPlayerUnlock (playerIndex)) {

            return;
        }

        GameData.SetCurrentPlayerNo (playerIndex);
        Invoke ("DeTweenPlayerSelection", .25f);

        iTween.MoveTo (topBar, iTween.Hash ("x", 0, "y", 500, "z", 0, "islocal", true, "time", .45f, "delay", 0, "easetype", iTween.EaseType.easeOutSine));

        // The coroutine waits for the page tweens before the scene changes.
        StartCoroutine (LoadScene ("Game"));
	}

	IEnumerator LoadScene(string sceneName) {

		// Order matters here. The button is moved, then a 0.55 s wait lets the pages leave, then
		// the loading page shows and an interstitial is requested, then 3 s pass before the scene
		// loads.
		iTween.MoveTo(moreGameBtn,iTween.Hash("x",0,"y",500,"z",0,"islocal",true,"time",0,"delay",0.45f,"easetype",iTween.EaseType.easeOutSine));
      
        yield return new WaitForSeconds (.55f);

        loadingPage.SetActive (true);

        // Unity objects convert to false when null or destroyed, so without a JAllCalls instance
        // the ad step is skipped and loading continues.
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowInterestitial();
        }

        yield return new WaitForSeconds (3);

        SceneManager.LoadScene(sceneName);
	}


	void TweenShopPage()
	{
        ShowAdAt("store", .45f, .45f);
		currentPage="Shop";
		iTween.MoveTo(shopPage,iTween.Hash("x",0,"y",0,"z",0,"islocal",true,"time",.45f,"delay",.45f,"easetype",iTween.EaseType.easeOutSine));
	}
	void DeTweenShopPage()
	{
		fadeInOutAnim.SetTrigger("FadeInOut");
		iTween.MoveTo(shopPage,iTween.Hash("x",2058,"y",0,"z",0,"islocal",true,"time",.45f,"delay",.45f,"easetype",iTween.EaseType.easeOutSine));
	}

	public void OnPlusStore()
	{
        OnClickSound ();
		// The current page is recorded before it leaves, so that the back key in the shop can
		// return to it. The outgoing page leaves at 0.25 s and the shop enters at 0.45 s.
		lastPage = currentPage;
		switch (currentPage) {
		case "Menu":
			Invoke ("DeTweenMenu", .25f);
			break;
		case "PlayerSelection":
			Invoke ("DeTweenPlayerSelection", .25f);
			break;
		case "LevelSelection":
			Invoke ("DeTweenLevelSelection", .25f);
			break;
		case "Settings":
			Invoke ("DeTweenSettings", .25f);
			break;
		}
		Invoke ("TweenShopPage", .45f);
	}

    void Update()
    {
        // On Android the back key arrives as Escape, so both route through HandleBackButton.
        if (Input.GetKeyDown (KeyCode.Escape)) {
		
            HandleBackButton ();
		}
    }
    void ShowExitPage()
    {
        currentPage = "Exit";
        exitPage.SetActive(true);
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowExitMoreGame1 ();
		}
    }
    public void HideExitPage()
    {
        currentPage = "Menu";
        exitPage.SetActive(false);
		if (JAllCalls.instance) {
			JAllCalls.instance.HideAllHouseAds ();
		}
	}
    public void OnQuitGame()
    {
        Application.Quit ();
    }

    /// <summary>
    /// Pressing back on the main menu opens the exit page, and pressing back on the exit page
    /// closes it. Settings and level selection return to the menu, player selection returns to
    /// level selection, and the shop returns to lastPage. A lastPage value with no case only takes
    /// the shop away.
    /// </summary>
    public void HandleBackButton ()
	{
		OnClickSound ();
		switch (currentPage) {

        case "Exit":

            HideExitPage();
            break;

        case "Menu":

            ShowExitPage();
            break;

        case "Settings":
			// Both calls are invoked, so the outgoing page runs at 0.25 s before the menu tween at
			// 0.5 s whatever order they are written in.
			Invoke ("TweenMenu", .5f);
			Invoke ("DeTweenSettings", .25f);
			break;
		case "LevelSelection":
			Invoke ("DeTweenLevelSelectionForMenu", .25f);
			Invoke ("TweenMenu",.5f);
			break;
		case "PlayerSelection":
			Invoke ("DeTweenPlayerSelection", .25f);
			Invoke ("TweenLevelSelection",.5f);
			break;
		case "Shop":
			Invoke ("DeTweenShopPage", .25f);
			switch (lastPage) 
			{
			case "Menu":
				Invoke ("TweenMenu",.45f);
				break;
			case "LevelSelection":
				Invoke ("TweenLevelSelection",.45f);
				break;
			case "PlayerSelection":
				Invoke ("TweenPlayerSelection",.45f);
				break;
			case "Settings":
				Invoke ("TweenSettings",.45f);
				break;
			}
			break;
		}
	}
	public void OnClaimDailyReward()
	{
		UpdateCurrency ();
	}

    public void SignInGoogle()
    {
		if (JAllCalls.instance) {
			JAllCalls.instance.SignInGoogle ();
		}
    }
	public void SignInFacebook()
	{
		if (JAllCalls.instance) {
			JAllCalls.instance.SignInFacebook ();
		}
	}

    public void OnCallBackSignWithGoogle()
    {
		if (JAllCalls.instance) {
			if (JAllCalls.instance.IsConnectedWithGoogle ()) {
				// The 250-coin bonus is paid once. The stored flag is set before the coins are
				// added, so repeated callbacks after that only update the button.
				if (!JAllCalls.IsSignInGoogleCreditGet ()) {
					JAllCalls.SetIsSignInGoogleCreditGet ("true");
					PopUpManager.instance.SetMessage (PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.googleloginsucc);
                    GameData.SetCoins(GameData.GetCoins()+250);
                    UpdateCurrency();
                    JNotification.instance.ToastMessage("Successfully Rewarded 250 Coins");

				}
				signGImage.sprite = signOutG;
				gSettingTxt.text = "SIGN OUT";
			} else {
				signGImage.sprite = signInG;
				gSettingTxt.text = "SIGN IN";
			}
		} 
    }
	/// <summary>
	/// Updates only the button texts. The sign-in icons are set by the sign-in callbacks.
	/// </summary>
	public void CheckSettingStuff()
	{
		if (!JAllCalls.instance)
			return;
		if (!JAllCalls.instance.IsConnectedWithGoogle ()) {
			gSettingTxt.text = "SIGN IN";
		} else {
			gSettingTxt.text = "SIGN OUT";
		}
		if (!JAllCalls.instance.IsConnectedWithFacebook ()) {
			fSettingTxt.text = "SIGN IN";
		} else {
			fSettingTxt.text = "SIGN OUT";
		}
	}
    public void OnCallBackSignWithFacebook()
    {
		if (JAllCalls.instance) {
			// The Facebook bonus follows the same once-only flag pattern as the Google bonus.
			if (JAllCalls.instance.IsConnectedWithFacebook ()) {
				signFImage.sprite = signOutFb;
				fSettingTxt.text = "SIGN OUT";
			if (!JAllCalls.IsSignInFacebookCreditGet()) {
				JAllCalls.SetIsSignInFacebookCreditGet ("true");
				PopUpManager.instance.SetMessage (PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.fbloginsucc);
				GameData.SetCoins (GameData.GetCoins () + 250);
				UpdateCurrency ();

				if (JNotification.instance) {
					JNotification.instance.ToastMessage ("Successfully Rewarded 250 Coins");
				}
			}
			}
		} else {
			fSettingTxt.text = "SIGN IN";
			signFImage.sprite = signInFb;
		}
    }

	public void CallBackInvite()
	{
	}

	public void ShowBigAd()
	{
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowBigAd ();
		}
	}

	void ShowGPlus()
	{
	}
	void HideGPlus()
	{
	}

	void ShowBanner()
	{
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowBanner ();
		}
	}


	void HideBanner()
	{
		if (JAllCalls.instance) {
			JAllCalls.instance.HideBanner ();
		}
	}

	public void ShowAdAt(string at,float xval,float yval)
	{
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowAdAt(at,xval,yval);
		}
	}

	void ShowAdvanceAds()
	{
		if (!JAllCalls.instance)
			return;
		// The first call in a run shows the big ad and bumps the static counter. Every later call
		// shows the "menu" placement instead.
		if (adsCount == 0) {
			adsCount++;
			JAllCalls.instance.ShowBigAd();
		} else {
			ShowAdAt ("menu", .45f, .45f);
		}
	}

	public void RestorePurchases()
	{
		if (JInApp.instance) {
			JInApp.instance.RestorePurchases ();
		}
	}

	public void OnNoAds()
	{
		if (JInApp.instance) {
			JInApp.instance.PurchaseItem (1);
		}
	}

	public void PurchaseItem(int ItemNo)
	{
		OnClickSound ();
		if (JAllCalls.instance) {
			JAllCalls.instance.OnPurchaseItem (ItemNo);
		}

		// In the editor the purchase callback runs at once, so an item can be tried without a
		// store.
		if (Application.isEditor) {
			OnCallBackPurchasedItem(ItemNo);
		}
	}

	public void OnVip()
	{
		if (JInApp.instance) {
			JInApp.instance.PurchaseItem (5);
		}
	}

	public void OnUnlockVechiclePurchase()
	{
		if (JInApp.instance) {
			JInApp.instance.PurchaseItem (2);
		}
	}

	public void OnCoinsPurchase()
	{
		if (JInApp.instance) {
			JInApp.instance.PurchaseItem (3);
		}
	}

	public void CallBackUnlockAllPlayerPurchased()
	{
		// Sets the unlock flag for player numbers 0 to 19.
		for (int i = 0; i < 20; i++) {
			GameData.SetPlayerUnlockTo ("true", i);
		}
		CheckPlayerDetail ();
		PopUpManager.instance.SetMessage (PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.unlockAllPlayerPurchased);
	}

	public void OnCallBackPurchasedItem(int _itemNo)
	{
	
			// The item number picks the grant. Item 1 shows the no-ads message, 2 unlocks levels 0
			// to 19, 3 unlocks players 0 to 9, 4 to 8 add coin packs, 9 unlocks mode 3, and 10
			// unlocks modes 0 to 9. An unknown number does nothing.
			switch (_itemNo) {
		case 1:
		   PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok,PopUpManager.TypeOfMessage.noAdsPurchased);
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage("Succcessfully Disable Ads");
			}
			break;
		case 2:
			for (int i = 0; i < 20; i++) {
				GameData.SetIsLevelUnlockTo ("true", i);
			}
			CheckLevelDetail ();

			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok,PopUpManager.TypeOfMessage.unlockAllLevelPurchased);

			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Succcessfully Unlock All Levels");
			}
			break;
		case 3:
			for (int i = 0; i < 10; i++) {
				GameData.SetPlayerUnlockTo ("true", i);
			}
				CheckPlayerDetail ();
			if(JAllCalls.instance)
			{
				JAllCalls.instance.ToastMessage ("Succcessfully Unlock All Ghost Rider");
			}
			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok,PopUpManager.TypeOfMessage.unlockAllPlayerPurchased);
			break;
		case 4:
			// Coin packs are scaled by GameData.vipBonus; for example, a bonus of 2 makes item 4
			// add 700000. The coin text refreshes one second later.
			GameData.SetCoins (GameData.GetCoins () + 350000*GameData.vipBonus);
			Invoke ("UpdateCurrency",1);

			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok,PopUpManager.TypeOfMessage.purchasedCoins);
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Succcessfully Purchased Coins");
			}
			break;

		case 5:
			GameData.SetCoins (GameData.GetCoins () + 200000*GameData.vipBonus);

			Invoke ("UpdateCurrency",1);
			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok,PopUpManager.TypeOfMessage.purchasedCoins);
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Succcessfully Purchased Coins");
			}
			break;
		case 6:
			GameData.SetCoins (GameData.GetCoins () + 100000*GameData.vipBonus);

			Invoke ("UpdateCurrency",1);
			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok,PopUpManager.TypeOfMessage.purchasedCoins);
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Succcessfully Purchased Coins");
			}
			break;
		case 7:
			GameData.SetCoins (GameData.GetCoins () + 45000*GameData.vipBonus);
			
			Invoke ("UpdateCurrency",1);
			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok,PopUpManager.TypeOfMessage.purchasedCoins);
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Succcessfully Purchased Coins");
			}
			break;
		case 8:
			GameData.SetCoins (GameData.GetCoins () + 15000*GameData.vipBonus);
			
			Invoke ("UpdateCurrency",1);
			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok,PopUpManager.TypeOfMessage.purchasedCoins);
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Succcessfully Purchased Coins");
			}
			break;
		case 9:
			GameData.SetIsModeUnlockTo ("true", 3);
			CheckPlayerDetail ();
			// Each ModeButton re-checks its state, so the lock display follows the new mode flag.
			ModeButton[] mBtn = FindObjectsOfType<ModeButton>();
			foreach (var item in mBtn) {
				item.CheckDetail();

			}
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Succcessfully Unlock Mode 3 and 3rd Ghost Rider");
			}
			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.sucModeisUnlock);
			break;
		case 10:
			for (int i = 0; i < 10; i++) {
				GameData.SetIsModeUnlockTo ("true", i);
			}
			ModeButton[] mBtn1 = FindObjectsOfType<ModeButton>();
			foreach (var item in mBtn1) {
				item.CheckDetail();
				
			}
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Succcessfully Unlock All Modes");
			}
			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.unlockAllModesPurchased);
			break;
		}
	}

    public void CallBackPurchasedCoins()
    {
        // The fixed coin pack is also scaled by GameData.vipBonus, and the display updates
        // immediately.
        GameData.SetCoins (GameData.GetCoins () + 10500*GameData.vipBonus);
        UpdateCurrency ();
    }

    public void OnShop()
    {
        OnPlusStore();
    }
	public void OnWatchToGetCoins()
	{
		rewardType = "DoubleEarning";
		ShowRewardVideo ();
	}
	public static int doubleCoins=0;

	/// <summary>
	/// The reward depends on rewardType, which was set by whichever method requested the video. An
	/// unmatched value only logs.
	/// </summary>
	public void OnCallBackVideo()
	{
		Debug.Log ("On Call Back Video " + rewardType);
		switch (rewardType) {
		case "Coins":
		PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo,PopUpManager.TypeOfMessage.GetCoins_Succ);
			GameData.SetCoins (GameData.GetCoins () + 500);
			// Seeds the double-earning amount at 1000 for the "DoubleEarning" case.
			doubleCoins = 1000;
			UpdateCurrency ();
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Successfully Get Coins");
			}
			break;
		case "DoubleEarning":
			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo,PopUpManager.TypeOfMessage.GetCoins_Succ);
			GameData.SetCoins (GameData.GetCoins () + doubleCoins);
			// Pays the current amount, then doubles it: 1000 is paid and the next payment is 2000,
			// then 4000. Before any "Coins" video the amount is 0, so nothing is added and it
			// stays 0.
			doubleCoins+=doubleCoins;
			UpdateCurrency ();
			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Successfully Get Coins");
			}
			break;
		case "Player":
			watchCount++;
		Debug.Log("SetAlreadyWatchCountOf");
			// The stored count is keyed by the player whose unlock started, even when another
			// player is shown now.
			GameData.SetAlreadyWatchCountOf ("Player"+unlockPlayerIndex, GameData.GetAlreadyWatchCountOf ("Player"+unlockPlayerIndex)+1);
			// For example, with actualWatchCount 2 the first video makes watchCount 1, so another
			// video is requested 1.25 s later; the second video reaches 2 and unlocks. The stored
			// count also rises with each video, so a later attempt needs fewer videos.
			if (watchCount >= actualWatchCount) {
				GameData.SetPlayerUnlockTo ("true", unlockPlayerIndex);
				watchCount = 0;
				PopUpManager.instance.SetMessage (PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.playerIsUnlock_Succ);
			} else {
				Invoke ("ShowRewardVideo", 1.25f);
			}
		Debug.Log("ToastMessage");

			if (JAllCalls.instance) {
				JAllCalls.instance.ToastMessage ("Successfully Unlock Player");
			}
		Debug.Log("SetAlreadyWatchCountOf");

			CheckPlayerDetail ();
			break;
		case "Mode":
			watchCount++;
			// Mode 0 is the mode credited and unlocked here, matching the count FreeUnlockMode
			// reads.
			int currentMode = 0;
			GameData.SetAlreadyWatchCountOf ("Mode"+currentMode, GameData.GetAlreadyWatchCountOf ("Mode"+currentMode)+1);
			if (watchCount >= actualWatchCount) {
				PopUpManager.instance.SetMessage (PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.sucModeisUnlock);
				GameData.SetIsModeUnlockTo ("true", currentMode);
				watchCount = 0;
				if (JAllCalls.instance) {
					JAllCalls.instance.ToastMessage ("Successfully Unlock Mode");
				}
			} else {
				Invoke ("ShowRewardVideo", 1.25f);
			}
			ModeButton[] mBtn = FindObjectsOfType<ModeButton>();
			foreach (var item in mBtn) {
				item.CheckDetail();

			}
			break;
		case "Level":
			watchCount++;
			// Uses the level from the last OnLevelClick on a locked level.
			GameData.SetAlreadyWatchCountOf ("Level"+clickedLevel, GameData.GetAlreadyWatchCountOf ("Level"+clickedLevel)+1);
			if (watchCount >= actualWatchCount) {
				PopUpManager.instance.SetMessage (PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.levelisUnlock_Succ);
				GameData.SetIsLevelUnlockTo ("true", clickedLevel);
				watchCount = 0;
				if (JAllCalls.instance) {
					JAllCalls.instance.ToastMessage ("Successfully Unlock Level");
				}
			} else {
				Invoke ("ShowRewardVideo", 1.25f);
			}
			// The level buttons refresh after each video, so their remaining counts stay current.
			CheckLevelDetail ();
			break;
		}
	}

	public void OnUnlockAllLevels()
	{
		OnClickSound ();
		if (JAllCalls.instance) {
			JAllCalls.instance.OnPurchaseItem (2);
		}
	}
	public void OnUnlockAllPlayers()
	{
		OnClickSound ();
		if (JAllCalls.instance) {
			JAllCalls.instance.OnPurchaseItem (3);
		} 
	}

    float clickTime;
    /// <summary>
    /// Accepts at most one click per 0.25 s of game time. The click sound plays even when the click
    /// is rejected, and because clickTime starts at 0, nothing passes before 0.25 s.
    /// </summary>
    bool isClickable()
    {
        OnClickSound ();
        if(Time.time>=clickTime+.25f)
        {
            clickTime=Time.time;
            return true;
        }
        return false;
    }

    public void OnFreeUnlockPlayer()
	{
        if (!isClickable ())
            return;
            // The player unlock is sized to the videos still needed at this moment, and
            // unlockPlayerIndex pins which player the videos credit.
            actualWatchCount = GetWatchCountPlayer (playerIndex);
            watchCount = 0;
            unlockPlayerIndex = playerIndex;
			rewardType = "Player";
            Invoke("ShowRewardVideo", 1.25f);
	}

	public void FreeUnlockMode()
	{
		// This call has no click debounce. Each call resets watchCount and schedules another
		// video.
		actualWatchCount = GetWatchCountMode (0);
		watchCount = 0;
		rewardType = "Mode";
		Invoke("ShowRewardVideo", 1.25f);
	}

	/// <summary>
	/// Without JAllCalls, the callback runs directly only in the editor, which simulates a finished
	/// video. On a device nothing happens.
	/// </summary>
	void ShowRewardVideo()
	{
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowRewardedVideo ();
		} else {
			if (Application.isEditor) {
				OnCallBackVideo();
			}
		}
	}

    public void OnBuyPlayer()
    {
        if (!isClickable ())
            return;
        // Coins are checked before any deduction, so this purchase never takes the balance below
        // zero.
        if (GameData.GetCoins() >= price [playerIndex]) {
					GameData.SetCoins (GameData.GetCoins() - price [playerIndex]);
                    GameData.SetPlayerUnlockTo("true", playerIndex);
                    CheckPlayerDetail();
                    PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.playerIsUnlock_Succ);
                    UpdateCurrency();
				} else {
					PopUpManager.instance.SetMessage (PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.insufficentCoins);
				}
    }

	public void OnWhatsAppShare()
	{
		if (JAllCalls.instance) {
			JAllCalls.instance.WhatsAppNormalShareToGetCoins ();
		}
	}

	public void OnWhatsAppGroupShare()
	{
		if (JAllCalls.instance) {
			JAllCalls.instance.WhatsAppGroupShareToGetCoins ();
		}
	}

	public void OnFreeCoins()
	{
		rewardType = "Coins";
		ShowRewardVideo ();
	}

    public void OnFreeCredit()
    {
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowFreeCredit ();
		}
    }

    public GameObject freecredit_LS, youtubeSubs_LS;


    public void OnYoutubeSubscribe()
    {
		if (JAllCalls.instance) {
			JAllCalls.instance.OnYoutubeSubscribeBy ();
		}
    }

    public void OnRate()
    {
		if (JAllCalls.instance) {
			JAllCalls.instance.OnRate ();
		}
    }

    public void OnMoreGames()
    {
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowMoreGames ();
		}
    }

    public void OnCallBackWhatsAppGroupShare()
    {
        UpdateCurrency ();
    }

    public void SetAvailablityList()
    {
		// Nothing happens when the list objects are not assigned. Otherwise exactly one of the two
		// objects is active, depending on the stored subscribe state.
		if (youtubeSubs_LS == null)
			return;
           if (JAllCalls.IsSubscribeChannel ()) {
			youtubeSubs_LS.SetActive (false);
			freecredit_LS.SetActive (true);
		} else {
			youtubeSubs_LS.SetActive (true);
			freecredit_LS.SetActive (false);
		}
    }

	public void CallBackOnYouTubeSubscripe()
	{
        SetAvailablityList();
        if (PopUpManager.instance) {

			PopUpManager.instance.SetMessage (PopUpManager.TypeOfButton.ok,PopUpManager.TypeOfMessage.youtubsubsSucc);
		}
		// The coin text refreshes 0.8 s later, after the popup appears.
		Invoke ("UpdateCurrency", .8f);
	}

    void OnClickSound()
    {
        // As with music, a missing "Sound" key means no click. Each accepted click spawns a new
        // instance of the "ButtonClick" resource.
        if(PlayerPrefs.GetString("Sound")!="On")
            return;

        Instantiate(Resources.Load("ButtonClick"));
    }
}
