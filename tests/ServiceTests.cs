/*
 * Exercises the ad, Facebook, house-ad and popup services directly through their singletons
 * instead of through menu taps. The assertions check logged calls, whether the AppLovin ads are
 * ready, the sizes of loaded pictures, and how long toasts stay up.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ServiceTests
{
    [Fact]
    public void VideoAdsPreloadReloadRewardTheAskerAndFallBack()
    {
        Start();
        // Right after start no video is loaded. An interstitial falls back to the house big ad,
        // and a rewarded video only shows a toast.
        JAllCalls.instance.HideAllHouseAds();
        JAllCalls.instance.ShowInterestitial();
        Assert.True(Shown("BigAdPage"));
        JAllCalls.instance.ShowRewardedVideo();
        Assert.True(Logged("Toast: Video is not ready, try again"));
        Assert.False(Logged("rewarded video shown"));
        Wait(0.5f);
        // Half a second later an interstitial is preloaded. Showing it logs once and another is
        // loaded at once. The free-coins video pays 500 and leaves the next one ready.
        Assert.True(AppLovin.HasPreloadedInterstitial());
        JAllCalls.instance.ShowInterestitial();
        Assert.Equal(1, Count("interstitial shown"));
        Assert.True(AppLovin.HasPreloadedInterstitial());
        Call("Menu", "OnFreeCoins");
        Assert.Equal(500, GameData.GetCoins());
        Assert.True(AppLovin.IsIncentInterstitialReady());
    }

    [Fact]
    public void FacebookSignsInLoadsUserAndFriendsWithPicturesInvitesPostsAndSignsOut()
    {
        Start();
        JFacebook facebook = JFacebook.instance;
        // The first LoadUserData signs in, and the second loads the 50-pixel profile picture.
        facebook.LoadUserData();
        Assert.True(facebook.IsConnectedWithFacebook());
        facebook.LoadUserData();
        Assert.Equal(50, facebook._UserProfileImage.texture.width);
        facebook.LoadFriendsInfo(2);
        Assert.Equal(2, SPFacebook.Instance.friendsList.Count);
        Assert.All(SPFacebook.Instance.friendsList, f => Assert.NotNull(f.GetProfileImage(FB_ProfileImageSize.square)));
        // The invite holds time at 0 until the next engine step completes the request and sets
        // time back to 1.
        facebook.InviteToPlayTheGame();
        Assert.False(Logged("App request succeeded"));
        Assert.Equal(0, Time.timeScale);
        Engine.Step();
        Assert.True(Logged("App request succeeded"));
        Assert.Equal(1, Time.timeScale);
        facebook.PostMsg();
        Assert.True(Logged("feed post " + Application.productName + " https://play.google.com/store/apps/details?id=" + Application.identifier));
        facebook.SignOut();
        Assert.False(JAllCalls.instance.IsConnectedWithFacebook());
    }

    [Fact]
    public void HouseAdsFillEverySlotFromTheListAndShowEachPage()
    {
        Start();
        JMoreGamesManager m = JMoreGamesManager.instance;
        // The house slots are filled from games.xml: the fourth icon links game4, the big ad
        // picture is 640 wide and the small ad picture 50 high.
        Assert.EndsWith("game4", m.moreGamesIcon[3].url);
        Assert.Equal(640, m.bigAdIcon.adImage.sprite.texture.width);
        Assert.Equal(50, m.smallAdIcon.adImage.sprite.texture.height);
        (System.Action show, string page)[] pages = {
            (JAllCalls.instance.ShowExitMoreGame1, "Exit1Page"), (JAllCalls.instance.ShowExitMoreGame2, "Exit2Page"),
            (JAllCalls.instance.ShowBannerAd, "SmallAdBanner"), (JAllCalls.instance.ShowFreeCredit, "FreeCreditPage"),
            (JAllCalls.instance.ShowMoreGames, "MoreGamesPage"), (JAllCalls.instance.ShowBigAd, "BigAdPage") };
        // Each show call must leave exactly its own page shown out of the six, so showing one page
        // hides the others.
        foreach (var (show, page) in pages)
        {
            show();
            Assert.Equal(page, Assert.Single(pages, p => Shown(p.page)).page);
        }
        // The big ad links the fifth listed game, and closing it hides the whole ad canvas.
        Click("BigAd");
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=com.example.game5"));
        Click("BigAdPageClose");
        Assert.False(Shown("AdCanvas"));
    }

    [Fact]
    public void PopupsAndToastsShowTheirMessageAndClose()
    {
        Start();
        // An ok popup shows only Ok, and a yes/no popup only Yes and No. Either button closes it.
        PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
        Assert.True(Shown("PopUpMessage: Coins purchased!"));
        Assert.True(Active("PopUpOk") && !Active("PopUpYes") && !Active("PopUpNo"));
        Click("PopUpOk");
        Assert.False(Active("PopUp"));
        PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.levelisUnlock_Succ);
        Assert.True(Active("PopUpYes") && Active("PopUpNo") && !Active("PopUpOk"));
        Click("PopUpNo");
        Assert.False(Active("PopUp"));
        // A new toast restarts the timer. The second one, sent at 1.5 s, is still shown 1.9 s
        // later and gone by 2.1 s.
        JNotification.instance.ToastMessage("Hello");
        Assert.True(Shown("ToastText: Hello"));
        Wait(1.5f);
        JNotification.instance.ToastMessage("Again");
        Wait(1.9f);
        Assert.True(Shown("ToastText: Again"));
        Wait(0.2f);
        Assert.False(Active("Toast"));
    }
}
