/*
 * Builds every scene object from code instead of from saved scenes. Program calls Register first,
 * then hands Services to Engine.Build, then loads "Menu" by name. Every object comes from Make,
 * and Hidden, Shrunk, Label and Btn each add one thing to it. The builders store what they make in
 * the public fields of Menu, GameManager and the services, so those scripts find their pages,
 * texts and buttons already set. The button listeners are bound to methods of those same
 * components.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes as the engine loads them: the persistent services, the Menu scene and the Game scene,
/// with every object and field their scripts use, and the click sound resource. Pages start where
/// their tweens expect them: off screen, scaled to 0, or inactive.
/// </summary>
public class SceneLayouts {

	/// <summary>
	/// Only the builder methods are passed here, so nothing of either scene exists yet when
	/// Register returns.
	/// </summary>
	public static void Register () {
		Engine.RegisterScene ("Menu", BuildMenu);
		Engine.RegisterScene ("Game", BuildGame);
		// The click sound is made once, outside both builders, and is given no clip here.
		GameObject click = new GameObject ("ButtonClick");
		click.AddComponent<AudioSource> ();
		Engine.Asset (click, "ButtonClick");
	}

	/// <summary>
	/// A null parent leaves the object at the scene root, and z is always 0. For example,
	/// Make("Title", root, -1080) puts Title 1080 units left of root.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x = 0, float y = 0) {
		GameObject g = new GameObject (name);
		if (parent) {
			g.transform.parent = parent.transform;
		}
		// This is set after parenting, so x and y are relative to the parent.
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}

	/// <summary>
	/// The page is inactive, unlike Shrunk, which stays active but draws at scale zero.
	/// </summary>
	static GameObject Hidden (string name, GameObject parent) {
		GameObject g = Make (name, parent);
		g.SetActive (false);
		return g;
	}

	static GameObject Shrunk (string name, GameObject parent) {
		GameObject g = Make (name, parent);
		g.transform.localScale = Vector3.zero;
		return g;
	}

	/// <summary>
	/// No font or string is set, so the caller or the owning script fills it.
	/// </summary>
	static Text Label (string name, GameObject parent) {
		return Make (name, parent).AddComponent<Text> ();
	}

	/// <summary>
	/// Returns the GameObject, not the Button, so callers can chain AddComponent. Services gets the
	/// Button back with GetComponent.
	/// </summary>
	static GameObject Btn (string name, GameObject parent, UnityAction action) {
		GameObject g = Make (name, parent);
		g.AddComponent<Button> ().onClick.AddListener (action);
		return g;
	}

	/// <summary>
	/// A 1x1 sprite with a centred pivot, used as a placeholder for the four sign-in and sign-out
	/// images.
	/// </summary>
	static Sprite Blank () {
		return Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), new Vector2 (0.5f, 0.5f));
	}

	/// <summary>
	/// The object is named after the type and survives scene loads; children added with Make move
	/// with it. AddComponent runs the component's Awake, so the static instance is set before this
	/// returns.
	/// </summary>
	static T Service<T> () where T : Component {
		GameObject g = new GameObject (typeof (T).Name);
		Object.DontDestroyOnLoad (g);
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// A house-ads page, closed by its own button.
	/// </summary>
	static GameObject Page (string name, GameObject parent, JMoreGamesManager m) {
		// The close button only calls the manager's HideAll, so every page closes the same way.
		GameObject page = Hidden (name, parent);
		Btn (name + "Close", page, m.HideAll);
		return page;
	}

	/// <summary>
	/// The Button gets no listener here, and only the Image goes into the MoreGameIcon.
	/// </summary>
	static MoreGameIcon Icon (string name, GameObject parent) {
		GameObject g = Make (name, parent);
		g.AddComponent<Button> ();
		return new MoreGameIcon { adImage = g.AddComponent<Image> () };
	}

	public static void Services () {
		// This is kept because its Google and Facebook sign-in methods become free-credit button
		// listeners below.
		JAllCalls calls = Service<JAllCalls> ();
		// These three need no fields; they are created for their own Awake and instance.
		Service<JApplovin> ();
		Service<JFacebook> ();
		Service<JInApp> ();

		JNotification n = Service<JNotification> ();
		n.toast = Hidden ("Toast", n.gameObject);
		n.toastText = Label ("ToastText", n.toast);

		// All three buttons only close the popup; SetMessage decides which of them are visible.
		PopUpManager p = Service<PopUpManager> ();
		p.popUp = Hidden ("PopUp", p.gameObject);
		p.messageText = Label ("PopUpMessage", p.popUp);
		p.okBtn = Btn ("PopUpOk", p.popUp, p.ClosePopUp);
		p.yesBtn = Btn ("PopUpYes", p.popUp, p.ClosePopUp);
		p.noBtn = Btn ("PopUpNo", p.popUp, p.ClosePopUp);

		JMoreGamesManager m = Service<JMoreGamesManager> ();
		m.adsCam = Make ("AdsCamera", m.gameObject).AddComponent<Camera> ();
		m.adCanvas = Make ("AdCanvas", m.gameObject).AddComponent<Canvas> ();
		// The ad camera and canvas start disabled.
		m.adsCam.enabled = m.adCanvas.enabled = false;
		GameObject c = m.adCanvas.gameObject;
		m.moregamePage = Page ("MoreGamesPage", c, m);
		// Four more-games icons, with the feature icon added beside them on the same page.
		m.moreGamesIcon = new MoreGameIcon[4];
		for (int i = 0; i < m.moreGamesIcon.Length; i++) {
			m.moreGamesIcon [i] = Icon ("MoreGame" + (i + 1), m.moregamePage);
		}
		m.featureGameIcon = Icon ("FeatureGame", m.moregamePage);
		m.exit1Page = Page ("Exit1Page", c, m);
		m.exit1GameIcon = Icon ("Exit1Game", m.exit1Page);
		m.exit2Page = Page ("Exit2Page", c, m);
		m.exit2GameIcon = new MoreGameIcon[] { Icon ("Exit2Game1", m.exit2Page), Icon ("Exit2Game2", m.exit2Page) };
		m.bigAdPage = Page ("BigAdPage", c, m);
		m.bigAdIcon = Icon ("BigAd", m.bigAdPage);
		m.smallAdBanner = Page ("SmallAdBanner", c, m);
		m.smallAdIcon = Icon ("SmallAd", m.smallAdBanner);
		// The free-credit page has to exist before JFreeCredit, because its four buttons are
		// placed on it.
		m.freeCreditPage = Page ("FreeCreditPage", c, m);

		JFreeCredit f = Service<JFreeCredit> ();
		f.subscribeYT = Btn ("SubscribeChannel", m.freeCreditPage, f.OnYoutubeSubscribeBy).GetComponent<Button> ();
		f.signInG = Btn ("GoogleCredit", m.freeCreditPage, calls.SignInGoogle).GetComponent<Button> ();
		f.signInF = Btn ("FacebookCredit", m.freeCreditPage, calls.SignInFacebook).GetComponent<Button> ();
		f.watchBtn = Btn ("WatchVideo", m.freeCreditPage, f.WatchYouTubeVideo).GetComponent<Button> ();
	}

	static void BuildMenu () {
		Menu menu = Make ("Menu", null).AddComponent<Menu> ();
		GameObject root = menu.gameObject;
		menu.bgMusic = Make ("BgMusic", root).AddComponent<AudioSource> ();
		menu.coinsText = Label ("Coins", root);
		menu.fadeInOutAnim = Make ("Fade", root).AddComponent<Animator> ();
		menu.bg_Menu = Make ("MenuBackground", root);
		menu.playerCam = Make ("PlayerCamera", root);
		// The title and the button block start off screen at x of -1080 and 1080.
		menu.title_Menu = Make ("Title", root, -1080);

		GameObject b = menu.buttons_Menu = Make ("MenuButtons", root, 1080, -1080);
		Btn ("Play", b, menu.OnPlayClick_Menu);
		Btn ("Settings", b, menu.OnSettingsClick);
		Btn ("Shop", b, menu.OnShop);
		Btn ("NoAds", b, menu.OnNoAds);
		Btn ("FreeCoins", b, menu.OnFreeCoins);
		Btn ("WatchForCoins", b, menu.OnWatchToGetCoins);
		Btn ("WhatsApp", b, menu.OnWhatsAppShare);
		Btn ("WhatsAppGroup", b, menu.OnWhatsAppGroupShare);
		Btn ("FreeCredit", b, menu.OnFreeCredit);
		Btn ("Rate", b, menu.OnRate);
		Btn ("MoreGames", b, menu.OnMoreGames);

		menu.topBar = Make ("TopBar", root, 0, 558);
		Btn ("PlusStore", menu.topBar, menu.OnPlusStore);

		// The settings, level and player pages all start at x = -2080, off screen.
		GameObject s = menu.settingPanel = Make ("SettingsPage", root, -2080);
		menu.gSettingTxt = Label ("GoogleText", s);
		menu.fSettingTxt = Label ("FacebookText", s);
		menu.signGImage = Btn ("GoogleSignIn", s, menu.SignInGoogle).AddComponent<Image> ();
		menu.signFImage = Btn ("FacebookSignIn", s, menu.SignInFacebook).AddComponent<Image> ();
		menu.signInG = Blank ();
		menu.signOutG = Blank ();
		menu.signInFb = Blank ();
		menu.signOutFb = Blank ();

		GameObject ls = menu.levelSelectionPage = Make ("LevelSelectionPage", root, -2080);
		menu.bottom_LevelSelection = Make ("LevelSelectionBottom", root, 0, -500);
		// levelNo is copied on each pass because the for variable i is shared by every lambda.
		// Capturing i would make every button pass 21, its value after the loop.
		for (int i = 1; i <= 20; i++) {
			int levelNo = i;
			LevelButton level = Btn ("LevelButton" + i, ls, () => menu.OnLevelClick (levelNo)).AddComponent<LevelButton> ();
			level.levelNo = i;
			level.lockObj = Make ("LevelLock" + i, level.gameObject);
			level.watchText = Label ("LevelVideos" + i, level.gameObject);
		}
		// Four mode buttons, 0 to 3, with no click listener. Each updates its lock in its own
		// Start.
		for (int i = 0; i <= 3; i++) {
			ModeButton mode = Make ("ModeButton" + i, ls).AddComponent<ModeButton> ();
			mode.modeNo = i;
			mode.lockObj = Make ("ModeLock" + i, mode.gameObject);
		}
		Btn ("UnlockModeByVideo", ls, menu.FreeUnlockMode);
		Btn ("UnlockAllLevels", ls, menu.OnUnlockAllLevels);
		menu.freecredit_LS = Btn ("LevelSelectionFreeCredit", ls, menu.OnFreeCredit);
		menu.youtubeSubs_LS = Btn ("LevelSelectionSubscribe", ls, menu.OnYoutubeSubscribe);

		GameObject ps = menu.playerSelectionPage = Make ("PlayerSelectionPage", root, -2080);
		menu.bottom_PS = Make ("PlayerSelectionBottom", root, 0, -500);
		menu.strengthImg = Make ("Strength", ps).AddComponent<Image> ();
		menu.puchImg = Make ("Punch", ps).AddComponent<Image> ();
		menu.kickImg = Make ("Kick", ps).AddComponent<Image> ();
		menu.price_player = Label ("Price", ps);
		menu.watchText_Player = Label ("VideosNeeded", ps);
		menu.unlockObj_PS = Make ("Unlocked", ps);
		// Buying and unlocking by video are the two locked-state controls.
		menu.lockObj_PS = new GameObject[] { Btn ("BuyPlayer", ps, menu.OnBuyPlayer), Btn ("UnlockPlayerByVideo", ps, menu.OnFreeUnlockPlayer) };
		menu.preBtn = Btn ("PreviousPlayer", ps, menu.CheckPlayerPre);
		menu.nextBtn = Btn ("NextPlayer", ps, menu.CheckPlayer);
		Btn ("UnlockAllPlayers", ps, menu.OnUnlockAllPlayers);
		// Seven players. Each selection entry holds its own select button, and a matching copy
		// sits under the menu background.
		menu.player_PS = new GameObject[7];
		menu.player_Menu = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			int playerNo = i;
			menu.player_PS [i] = Make ("Player" + i, ps);
			Btn ("SelectPlayer" + i, menu.player_PS [i], () => menu.OnPlayerClick_PS (playerNo));
			menu.player_Menu [i] = Make ("MenuPlayer" + i, menu.bg_Menu);
		}
		// This is the same array as player_PS, not a copy.
		menu.player = menu.player_PS;
		menu.moreGameBtn = Btn ("PlayerSelectionMoreGames", root, menu.OnMoreGames);
		menu.moreGameBtn.transform.localPosition = new Vector3 (0, 500, 0);

		menu.loadingPage = Hidden ("LoadingPage", root);
		GameObject shop = menu.shopPage = Make ("ShopPage", root, 2058);
		// Items 1 to 10 match JInApp's product ids "item1" to "item10".
		for (int i = 1; i <= 10; i++) {
			int itemNo = i;
			Btn ("Item" + i, shop, () => menu.PurchaseItem (itemNo));
		}
		Btn ("Restore", shop, menu.RestorePurchases);
		// Yes quits; No hides the exit page again.
		menu.exitPage = Hidden ("ExitPage", root);
		Btn ("ExitYes", menu.exitPage, menu.OnQuitGame);
		Btn ("ExitNo", menu.exitPage, menu.HideExitPage);
	}

	static void BuildGame () {
		GameManager gm = Make ("GameManager", null).AddComponent<GameManager> ();
		GameObject root = gm.gameObject;
		gm.helpPage = Hidden ("HelpPage", root);
		Btn ("CloseHelp", gm.helpPage, gm.CloseHelp);

		// Index 0 is unused. Levels 1 to 9 hold one enemy, 10 to 19 two, 20 three; the first
		// stands within reach of the player.
		gm.levels = new GameObject[21];
		// The i > 0 test skips index 0. The inner loop runs i / 10 + 1 times: level 9 gives 0 + 1
		// = 1 enemy and level 15 gives 2. Enemy e stands at x = 1.5 + 2e, so enemies sit at 1.5,
		// 3.5 and 5.5.
		for (int i = 0; i <= 20; i++) {
			gm.levels [i] = Make ("Level" + i, root);
			for (int e = 0; i > 0 && e <= i / 10; e++) {
				GameObject enemy = Make ("Enemy" + (e + 1), gm.levels [i], 1.5f + 2 * e);
				// The tag and Collider let the player's and the projectile's hit checks find the
				// enemy.
				enemy.tag = "Enemy";
				enemy.AddComponent<Collider> ();
				enemy.AddComponent<Enemy> ();
			}
		}

		// The player sits at the root origin, 1.5 units from the first enemy, inside punchReach 2.
		GameObject player = Make ("Player", root);
		player.tag = "Player";
		player.AddComponent<Collider> ();
		player.AddComponent<PlayerCombat> ();

		// This is left unparented and handed to Engine.Asset. PlayerCombat clones it for each
		// shot, and each shot flies right and is destroyed on its first hit.
		GameObject projectile = new GameObject ("Projectile");
		Projectile shot = projectile.AddComponent<Projectile> ();
		shot.direction = DIRECTION.Right;
		shot.destroyOnHit = true;
		Engine.Asset (projectile);

		// The weapon lies where the player comes in.
		gm.weapon1 = Make ("Weapon", root).AddComponent<Weapon> ();
		// Shots are cloned from this prefab, and PlayerCombat sets their damage from the weapon.
		gm.weapon1.projectilePrefab = projectile;
		// A trigger collider, so touching the player raises OnTriggerEnter instead of blocking.
		gm.weapon1.gameObject.AddComponent<Collider> ().isTrigger = true;

		GameObject hud = Make ("HUD", root);
		GameObject fire = Make ("FireButton", hud);
		JUIButton fireButton = fire.AddComponent<JUIButton> ();
		fireButton.imageToFill = fire.AddComponent<Image> ();
		fireButton.fillBase = true;
		fireButton.buttonName = "Fire";
		// The click is routed through JUIButton.OnClick rather than straight to a game method.
		fire.AddComponent<Button> ().onClick.AddListener (fireButton.OnClick);
		// The Fire button is hidden by its image only, so that its refill goes on.
		gm.inGameContentImage = new Image[] { fireButton.imageToFill };
		// GameManager shows and hides these whole objects, unlike the Fire image above.
		gm.inGameContentObj = new GameObject[] {
			Btn ("Pause", hud, gm.ShowPausePage),
			Btn ("GameFreeCoins", hud, gm.OnFreeCoins)
		};
		// These four are toggled together by ShowContentTo.
		hud.AddComponent<UIManager> ().content = new GameObject[] {
			Btn ("Leaderboard", hud, gm.OnLead),
			Btn ("Achievements", hud, gm.OnAch),
			Btn ("GameRate", hud, gm.OnRate),
			Btn ("GameMoreGames", hud, gm.OnMoreGames)
		};
		// These fields keep the level-selection names, but in the game they are HUD buttons.
		gm.youtubeSubs_LS = Btn ("GameSubscribe", hud, gm.OnYouTubeSubscribe);
		gm.freecredit_LS = Btn ("GameFreeCredit", hud, gm.OnFreeCredit);

		// The pause page starts inactive; Resume, Retry and Home live on it.
		gm.pausePage = Hidden ("PausePage", root);
		Btn ("Resume", gm.pausePage, gm.OnResume);
		Btn ("PauseRetry", gm.pausePage, gm.OnRetryAtPaused);
		Btn ("PauseHome", gm.pausePage, gm.OnHomeAtPaused);

		// The completion page starts off screen at x = -2058, with its RawImage disabled.
		GameObject com = gm.levelCompletePage = Make ("LevelCompletePage", root, -2058);
		com.AddComponent<RawImage> ().enabled = false;
		gm.scoreTxt = Label ("Score", com);
		gm.bestScoreTxt = Label ("BestScore", com);
		// The gift and the bonus page start at scale zero, so scaling them up reveals them.
		gm.gift_Com = Shrunk ("Gift", com);
		gm.bottom_Com = Make ("LevelCompleteBottom", root, 0, -500);
		Btn ("Next", gm.bottom_Com, gm.OnNextAtCom);
		Btn ("CompleteHome", gm.bottom_Com, gm.OnHomeAtCom);

		gm.levelBonus = Shrunk ("LevelBonusPage", root);
		gm.singleBonusTxt = Label ("SingleBonus", gm.levelBonus);
		gm.doubleBonusTxt = Label ("DoubleBonus", gm.levelBonus);
		Btn ("Claim", gm.levelBonus, gm.OnClaimLevelBonus);
		Btn ("ClaimDouble", gm.levelBonus, gm.OnClaimDoubleBonus);

		gm.loadingPage = Hidden ("GameLoadingPage", root);
		// The save-me and failed pages also start shrunk. PlayerCombat.Hit reaches the save-me
		// page through GameManager.OnSaveMe once health drops to 0.
		gm.saveMePage = Shrunk ("SaveMePage", root);
		Btn ("ContinueByVideo", gm.saveMePage, gm.OnContinueSaveMe);
		Btn ("NoSaveMe", gm.saveMePage, gm.OnNoSaveMe);
		gm.levelFailedPage = Shrunk ("LevelFailedPage", root);
		Btn ("FailedHome", gm.levelFailedPage, gm.OnHomeAtFailed);
		Btn ("FailedRetry", gm.levelFailedPage, gm.OnRetryAtFailed);
	}
}
