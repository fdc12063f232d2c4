/*
 * Drives the Menu scene: the opening texts, level and player selection, unlocking with videos or
 * coins, sign-ins, the store, the back key, free coins and house links. Each test seeds saved
 * progress inside Start's callback. It then navigates with taps or SendMessage calls such as
 * OnLevelClick and waits for page slides to end; a page counts as open at x 0. Results are checked
 * through GameData and through the logged ads and toasts. Counts of "rewarded video shown" and
 * "interstitial shown" lines pin down how many ads a flow plays.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void OpeningTheMenuShowsCoinsMusicModelAdsAndSignInTexts()
    {
        // Saved coins, music and player 3 all appear on opening. The first open shows the house
        // big ad, and reloading the menu then logs exactly one interstitial.
        Start("Menu", () => { GameData.SetCoins(120); PlayerPrefs.SetString("Music", "On"); GameData.SetCurrentPlayerNo(3); });
        Wait(0.5f);
        Assert.True(Shown("Coins: 120"));
        Assert.True(Get<AudioSource>("BgMusic").enabled);
        Assert.Equal(0, At("Title").x);
        Assert.True(Shown("MenuPlayer3"));
        Assert.True(Shown("BigAdPage"));
        Assert.Equal("SIGN IN", Get<Text>("GoogleText").text);
        Assert.Equal("SIGN IN", Get<Text>("FacebookText").text);
        Engine.LoadScene("Menu");
        Wait(1);
        Assert.Equal(1, Count("interstitial shown"));
    }

    [Fact]
    public void PlayOpensLevelSelectionWithLocksAndVideosStillNeeded()
    {
        // Level 2 is saved as unlocked and level 3 as having one watched video. "LevelVideos3: 2"
        // is the 3 videos level 3 needs minus the 1 watched; level 4, with none watched, shows 4.
        Start("Menu", () => { GameData.SetIsLevelUnlockTo("true", 2); GameData.SetAlreadyWatchCountOf("Level3", 1); });
        Click("Play");
        Wait(1);
        Assert.Equal(0, At("LevelSelectionPage").x);
        // Level 1 has no lock without any saved flag, and level 2 has none because of the saved
        // one.
        Assert.False(Active("LevelLock1"));
        Assert.False(Active("LevelLock2"));
        Assert.True(Active("LevelLock3"));
        Assert.True(Shown("LevelVideos3: 2"));
        Assert.True(Shown("LevelVideos4: 4"));
    }

    [Fact]
    public void AnUnlockedLevelOpensPlayerSelectionWithStatsPriceAndLocks()
    {
        Start();
        // OnLevelClick is sent directly with a level number. Level 1 is unlocked, so it opens
        // player selection.
        Call("Menu", "OnLevelClick", 1);
        Wait(1);
        Assert.Equal(0, At("PlayerSelectionPage").x);
        // Player 1 costs 0 and is unlocked, so there is no buy button and no previous arrow.
        // Player 2 shows its own stat fills, an 80000 price, 5 videos and both ways to unlock.
        Assert.Equal(0.65f, Get<Image>("Kick").fillAmount);
        Assert.True(Shown("Price: 0"));
        Assert.True(Shown("Player1"));
        Assert.True(Active("Unlocked"));
        Assert.False(Active("BuyPlayer"));
        Assert.False(Active("PreviousPlayer"));
        Click("NextPlayer");
        Assert.Equal(0.7f, Get<Image>("Strength").fillAmount);
        Assert.Equal(0.8f, Get<Image>("Punch").fillAmount);
        Assert.Equal(0.75f, Get<Image>("Kick").fillAmount);
        Assert.True(Shown("Price: 80000"));
        Assert.True(Shown("VideosNeeded: 5"));
        Assert.True(Shown("Player2"));
        Assert.True(Active("BuyPlayer") && Active("UnlockPlayerByVideo") && !Active("Unlocked"));
        Click("PreviousPlayer");
        Assert.True(Shown("Player1"));
        Assert.False(Active("PreviousPlayer"));
    }

    [Fact]
    public void ALockedLevelPlaysVideosUntilItsCountThenUnlocks()
    {
        // Level 3 starts with one watched video, so it needs two more. The first 1.1 s wait comes
        // before any video is asked for.
        Start("Menu", () => GameData.SetAlreadyWatchCountOf("Level3", 1));
        Wait(1.1f);
        Call("Menu", "OnLevelClick", 4);
        Call("Menu", "OnLevelClick", 1);
        Wait(1.3f);
        // After these two clicks and 1.3 s, level 4 has two watched videos.
        Assert.Equal(2, GameData.GetAlreadyWatchCountOf("Level4"));
        Call("Menu", "OnFreeCoins");
        Wait(1.5f);
        // Four rewarded videos have played by now. Level 3 then plays two more, spread over the
        // waits, and unlocks only when its count reaches 3. No further videos play after that.
        Assert.Equal(4, Count("rewarded video shown"));
        Call("Menu", "OnLevelClick", 3);
        Wait(1);
        Assert.False(GameData.IsLevelUnlock(3));
        Wait(2);
        Assert.Equal(6, Count("rewarded video shown"));
        Assert.True(GameData.IsLevelUnlock(3));
        Assert.True(Shown("PopUpMessage: Level unlocked!"));
        Assert.True(Logged("Toast: Successfully Unlock Level"));
        Assert.Equal(3, GameData.GetAlreadyWatchCountOf("Level3"));
        Wait(3);
        Assert.Equal(6, Count("rewarded video shown"));
    }

    [Fact]
    public void BuyingAPlayerTakesItsPriceOrSaysCoinsAreShort()
    {
        // 100000 coins buys player 2 at 80000 and leaves 20000, which is too little for player 3.
        // The failed purchase changes nothing and shows a popup.
        Start("Menu", () => GameData.SetCoins(100000));
        Call("Menu", "OnLevelClick", 1);
        Wait(1);
        Click("NextPlayer");
        Click("BuyPlayer");
        Assert.True(GameData.IsPlayerUnlock(2));
        Assert.Equal(20000, GameData.GetCoins());
        Assert.True(Shown("Coins: 20000"));
        Assert.True(Active("Unlocked"));
        Click("NextPlayer");
        Wait(0.3f);
        Click("BuyPlayer");
        Assert.False(GameData.IsPlayerUnlock(3));
        Assert.Equal(20000, GameData.GetCoins());
        Assert.True(Shown("PopUpMessage: Insufficient coins!"));
    }

    [Fact]
    public void VideosUnlockAPlayerAndAMode()
    {
        // Player 2 starts at 3 of its 5 videos, so two more unlock it. The unlock goes to player
        // 2, the one asked for, even though the selection moves to player 3 partway through.
        Start("Menu", () => GameData.SetAlreadyWatchCountOf("Player2", 3));
        Wait(1.1f);
        Call("Menu", "OnLevelClick", 1);
        Wait(1);
        Click("NextPlayer");
        Click("UnlockPlayerByVideo");
        Wait(0.3f);
        Click("NextPlayer");
        Wait(1.7f);
        // 2 s (0.3 + 1.7) after the request it is still locked. The second video finishes within
        // 1.5 s more.
        Assert.False(GameData.IsPlayerUnlock(2));
        Wait(1.5f);
        Assert.True(GameData.IsPlayerUnlock(2) && !GameData.IsPlayerUnlock(3));
        Click("PreviousPlayer");
        Assert.Equal(2, Count("rewarded video shown"));
        Assert.True(Shown("VideosNeeded: 0"));
        // Mode 0 starts locked. FreeUnlockMode plays a video and unlocks it within 1.5 s.
        Assert.True(Active("ModeLock0"));
        Call("Menu", "FreeUnlockMode");
        Wait(1.5f);
        Assert.True(GameData.IsModeUnlock(0));
        Assert.False(Active("ModeLock0"));
        Assert.True(Shown("PopUpMessage: Mode unlocked!"));
    }

    [Fact]
    public void ChoosingAnUnlockedPlayerSavesItAndLoadsTheGame()
    {
        // Player 2 is saved as unlocked and player 3 is not, so selecting 3 loads nothing.
        // Selecting 2 saves it, shows the loading page with an interstitial, and reaches the Game
        // scene within about 4 s.
        Start("Menu", () => GameData.SetPlayerUnlockTo("true", 2));
        Call("Menu", "OnLevelClick", 1);
        Wait(1);
        Click("NextPlayer");
        Click("NextPlayer");
        Click("SelectPlayer3");
        Wait(1);
        Assert.False(Active("LoadingPage"));
        Click("PreviousPlayer");
        Click("SelectPlayer2");
        Assert.Equal(2, GameData.GetCurrentPlayerNo());
        Wait(1);
        Assert.True(Active("LoadingPage"));
        Assert.True(Logged("interstitial shown"));
        Wait(3);
        Assert.True(GameManager.instance);
        Assert.False(Menu.instance);
        Engine.LoadScene("Menu");
        Wait(0.1f);
        // Reloading the menu shows the saved player's model.
        Assert.True(Active("MenuPlayer2"));
    }

    [Fact]
    public void SigningInWithGoogleAndFacebookGives250CoinsOnceEachAndPressingAgainSignsOut()
    {
        // Each provider pays 250 on its first sign-in only. Signing out and in again pays nothing,
        // so coins stay at 500 and the reward toast is logged twice.
        Start();
        Click("Settings");
        Wait(1);
        Assert.Equal(0, At("SettingsPage").x);
        Click("GoogleSignIn");
        Assert.True(Shown("GoogleText: SIGN OUT"));
        Assert.True(Shown("Coins: 250"));
        Click("FacebookSignIn");
        Assert.True(Shown("FacebookText: SIGN OUT"));
        Assert.True(Shown("Coins: 500"));
        Click("GoogleSignIn");
        Click("FacebookSignIn");
        Assert.True(Shown("GoogleText: SIGN IN") && Shown("FacebookText: SIGN IN"));
        Assert.False(JAllCalls.instance.IsConnectedWithGoogle() || JAllCalls.instance.IsConnectedWithFacebook());
        Click("GoogleSignIn");
        Click("FacebookSignIn");
        Assert.True(Shown("GoogleText: SIGN OUT") && Shown("FacebookText: SIGN OUT"));
        Assert.Equal(500, GameData.GetCoins());
        Assert.Equal(2, Count("Toast: Successfully Rewarded 250 Coins"));
    }

    [Fact]
    public void TheStoreAnswersUnpaidAndOnlyAPaidPurchaseGrants()
    {
        Start();
        Call("Menu", "OnLevelClick", 1);
        Wait(1);
        // While unpaid, each item tap fails with its own toast and grants nothing, and Restore
        // grants nothing either. Once Billing pays, Item8 grants 15000.
        Click("PlusStore");
        Wait(1.5f);
        Assert.Equal(0, At("ShopPage").x);
        Click("Item4");
        Click("Item2");
        Click("Restore");
        Assert.Equal(0, GameData.GetCoins());
        Assert.False(GameData.IsLevelUnlock(2));
        Assert.Equal(2, Count("Toast: Purchase failed"));
        Billing.SetPaid(true);
        Click("Item8");
        Assert.Equal(15000, GameData.GetCoins());
        Click("NoAds");
        Assert.True(Shown("PopUpMessage: Ads are removed!"));
        // With payment off again, Restore still reapplies the ad removal (the second toast) but
        // adds no coins. Afterward the interstitial and banner calls show nothing.
        Billing.SetPaid(false);
        Click("Restore");
        Assert.Equal(15000, GameData.GetCoins());
        Assert.Equal(2, Count("Toast: Succcessfully Disable Ads"));
        int shown = Count("interstitial shown");
        JAllCalls.instance.ShowInterestitial();
        JAllCalls.instance.ShowBanner();
        Assert.Equal(shown, Count("interstitial shown"));
        Assert.False(Logged("banner shown"));
    }

    [Fact]
    public void TheBackKeyWalksBackThroughEveryPageToTheExitPage()
    {
        // With no page open, Escape opens the exit page with the first house exit ad, and a second
        // Escape closes both.
        Start();
        Wait(0.5f);
        Key(KeyCode.Escape);
        Assert.True(Active("ExitPage"));
        Assert.True(Shown("Exit1Page"));
        Key(KeyCode.Escape);
        Assert.False(Active("ExitPage") || Shown("Exit1Page"));
        (string open, string page)[] pages = { ("Settings", "SettingsPage"), ("Play", "LevelSelectionPage"), ("Shop", "ShopPage") };
        // Each top page slides in to x 0. Escape slides it away and the title returns to x 0.
        foreach (var (open, page) in pages)
        {
            Click(open);
            Wait(1.5f);
            Assert.Equal(0, At(page).x);
            Key(KeyCode.Escape);
            Wait(1);
            Assert.NotEqual(0, At(page).x);
            Assert.Equal(0, At("Title").x);
        }
        // From the shop opened over player selection, Escape steps back one page at a time: shop,
        // then player selection, then level selection, then the exit page, where ExitYes requests
        // quit.
        Call("Menu", "OnLevelClick", 1);
        Wait(1);
        Click("PlusStore");
        Wait(1.5f);
        Key(KeyCode.Escape);
        Wait(1);
        Assert.Equal(0, At("PlayerSelectionPage").x);
        Key(KeyCode.Escape);
        Wait(1);
        Assert.Equal(0, At("LevelSelectionPage").x);
        Key(KeyCode.Escape);
        Wait(1);
        Key(KeyCode.Escape);
        Click("ExitYes");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void FreeCoinsVideoGives500AndDoubleEarningsDoubleEachTime()
    {
        Start();
        // The first WatchForCoins tap adds nothing by itself. Free coins then pays 500, and the
        // two later taps add 3000 between them, for 3500.
        Wait(1.1f);
        Click("WatchForCoins");
        Assert.Equal(0, GameData.GetCoins());
        Click("FreeCoins");
        Assert.Equal(500, GameData.GetCoins());
        Assert.True(Shown("Coins: 500"));
        Click("WatchForCoins");
        Click("WatchForCoins");
        Assert.Equal(3500, GameData.GetCoins());
        Assert.True(Shown("Coins: 3500"));
        Assert.True(Shown("PopUpMessage: You got coins!"));
    }

    [Fact]
    public void WhatsAppSharesOpenTheShareLinkAndAddCoins()
    {
        Start();
        // Each of the two shares logs a WhatsApp link carrying the escaped store URL and adds 100
        // coins.
        Click("WhatsApp");
        Click("WhatsAppGroup");
        Assert.Equal(2, Count("OpenURL whatsapp://send?text="));
        Assert.Equal(2, Count(System.Uri.EscapeDataString("https://play.google.com/store/apps/details?id=" + Application.identifier)));
        Assert.Equal(200, GameData.GetCoins());
        Assert.True(Shown("Coins: 200"));
    }

    [Fact]
    public void FreeCreditPaysForASubscribeAndAWatchedVideoOnlyAfterTheirTime()
    {
        // After opening the channel, 1 s away fails with a toast. 3 s away pays 1000, disables the
        // button and is saved, so level selection later offers free credit instead of subscribe.
        Start();
        Click("FreeCredit");
        Assert.True(Shown("FreeCreditPage"));
        Click("SubscribeChannel");
        Assert.True(Logged("OpenURL " + JAds.youTubeSubUrl));
        Engine.Focus(false);
        Wait(1);
        Engine.Focus(true);
        Assert.True(Logged("Toast: Must subscribe to channel, Try Again"));
        Assert.Equal(0, GameData.GetCoins());
        Click("SubscribeChannel");
        Engine.Focus(false);
        Wait(3);
        Engine.Focus(true);
        Assert.Equal(1000, GameData.GetCoins());
        Assert.True(JAllCalls.IsSubscribeChannel());
        Assert.False(Get<Button>("SubscribeChannel").interactable);
        Assert.True(Shown("PopUpMessage: Thanks for subscribing to our channel!"));
        Engine.LoadScene("Menu");
        Wait(0.5f);
        Click("Play");
        Wait(1);
        Assert.True(Shown("LevelSelectionFreeCredit") && !Shown("LevelSelectionSubscribe"));
        Click("LevelSelectionFreeCredit");
        // Coming back after 19 s of video fails once. After 20.1 s it pays 50, giving 1050.
        Click("WatchVideo");
        Wait(19);
        Engine.Focus(true);
        Click("WatchVideo");
        Wait(20.1f);
        Engine.Focus(true);
        Assert.Equal(1050, GameData.GetCoins());
        Assert.Equal(1, Count("Toast: Must watch a video, Try again"));
    }

    [Fact]
    public void RateOpensTheStorePageAndMoreGamesTheHousePage()
    {
        Start();
        // Rate logs the store link with the app id. With the house list loaded, MoreGames shows
        // the house page, and a listed game opens its own link rather than moreGameUrlAndroid.
        Click("Rate");
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier));
        Click("MoreGames");
        Assert.True(Shown("MoreGamesPage"));
        Click("MoreGame2");
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=com.example.game2"));
        Assert.False(Logged("OpenURL " + JAds.moreGameUrlAndroid));
    }
}
