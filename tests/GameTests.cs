/*
 * Plays levels of the Game scene through the Play helpers and checks what the player sees and what
 * is saved. Each test starts from fresh state with Start or Level. It then mixes taps, key presses
 * and simulated waits with assertions, so the waits also pin down timing rules: a help page that
 * appears after about two seconds, a fire button that refills, pages that slide or scale in. Some
 * tests reload the Game scene partway through to check what a second load repeats and what it does
 * not.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void StartingALevelShowsItsObjectAndTheHelpPageOnTheFirstRun()
    {
        // Level 3 is saved before the scene is built, so only its level object is active.
        // HelpShowed is left unset here, unlike in Level, so the help page is still due.
        Start("Game", () => GameData.SetLevel(3));
        Assert.True(Active("Level3"));
        Assert.False(Active("Level1"));
        Assert.True(Logged("banner hidden"));
        Assert.True(Active("GameSubscribe"));
        Assert.False(Active("GameFreeCredit"));
        // The help page appears only after about two seconds, and it holds time at 0 until
        // CloseHelp sets it back to 1.
        Wait(2.1f);
        Assert.True(Active("HelpPage"));
        Assert.Equal(0, Time.timeScale);
        Click("CloseHelp");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("HelpPage"));
        // After the page has been closed once, a reload must not show it again.
        Engine.LoadScene("Game");
        Wait(2.1f);
        Assert.False(Active("HelpPage"));
    }

    [Fact]
    public void FireAndDTakeUpOrDropTheWeaponAndTheButtonShootsOrPunches()
    {
        // Player 2 on level 1 logs the pickup hint toast as the scene loads.
        Level(1, 2);
        Assert.True(Logged("Toast: Press Punch Button To Pickup The Item"));
        PlayerCombat player = Object.FindObjectOfType<PlayerCombat>();
        Enemy enemy = Object.FindObjectOfType<Enemy>();
        // Health 200 leaves room for two measured hits. The projectile brings it to 100, and by
        // the end of the test it is 75.
        enemy.health = 200;
        // D toggles the weapon: the first press takes it and the second drops it. With it dropped,
        // a fire tap takes it up again and a projectile is in flight right after.
        Key(KeyCode.D);
        Assert.Equal(GameManager.instance.weapon1, player.GetCurrentWeapon());
        Key(KeyCode.D);
        Assert.Null(player.GetCurrentWeapon());
        Click("FireButton");
        Assert.Equal(GameManager.instance.weapon1, player.GetCurrentWeapon());
        Assert.True(Active("Projectile(Clone)"));
        // Within 0.3 s the projectile has hit for 100 and been removed.
        Wait(0.3f);
        Assert.Equal(100, enemy.health);
        Assert.False(Active("Projectile(Clone)"));
        // Seven seconds after the shot the button's fill is still below 1, and a tap during that
        // cooldown leaves the weapon held. After 1.1 s more the fill is back to 1.
        Wait(7);
        Assert.True(Get<Image>("FireButton").fillAmount < 1);
        Click("FireButton");
        Assert.NotNull(player.GetCurrentWeapon());
        Wait(1.1f);
        Assert.Equal(1, Get<Image>("FireButton").fillAmount);
        // With the button full, this tap leaves the player without the weapon and fires no
        // projectile. The enemy is now at 75.
        Click("FireButton");
        Assert.Null(player.GetCurrentWeapon());
        Assert.False(Active("Projectile(Clone)"));
        Assert.Equal(75, enemy.health);
        // After the reload, exactly one log line contains the pickup hint.
        Engine.LoadScene("Game");
        Wait(0.1f);
        Assert.Equal(1, Count("Press Punch Button"));
    }

    [Fact]
    public void PauseStopsTheGameAndResumeRetryAndHomeLeaveIt()
    {
        // Player 5 on level 1, with the enemy at 1000 so that nothing dies while the pause flow
        // runs.
        Level(1, 5);
        Enemy enemy = Object.FindObjectOfType<Enemy>();
        enemy.health = 1000;
        Click("FireButton");
        // Pausing sets time and audio volume to 0 and hides the fire button. The fill is read and
        // compared a second later to show the cooldown is frozen too.
        Click("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Active("PausePage"));
        Assert.False(Shown("FireButton"));
        float fill = Get<Image>("FireButton").fillAmount;
        Wait(1);
        Assert.Equal(fill, Get<Image>("FireButton").fillAmount);
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("FireButton"));
        // 3.1 s after resuming the button is ready again. The two taps together have taken 125
        // from 1000.
        Wait(3.1f);
        Click("FireButton");
        Assert.Equal(875, enemy.health);
        // Retry goes through the loading page. After 4.1 s a different GameManager instance
        // exists, which shows the scene was rebuilt.
        GameManager first = GameManager.instance;
        Click("Pause");
        Click("PauseRetry");
        Assert.True(Active("GameLoadingPage"));
        Wait(4.1f);
        Assert.NotSame(first, GameManager.instance);
        Assert.True(GameManager.instance);
        Click("Pause");
        // Home goes back to the Menu scene after the same loading delay.
        Click("PauseHome");
        Wait(4.1f);
        Assert.True(Menu.instance);
    }

    [Fact]
    public void BeatingAllEnemiesCompletesTheLevelAndTheBonusLeadsBackToLevelSelection()
    {
        // On level 5 one tap finishes the level. 1.2 s later the complete page has slid to x 0 and
        // the gift is at full scale.
        Level(5);
        Click("FireButton");
        Wait(1.2f);
        Assert.Equal(0, At("LevelCompletePage").x);
        Assert.Equal(1, Scale("Gift"));
        // On a first clear the score and the best are both 1500. Clearing also unlocks level 6 and
        // mode 2, and sets progress 100 on the achievement ID at index 2.
        Assert.True(Shown("Score: 1500"));
        Assert.True(Shown("BestScore: 1500"));
        Assert.True(GameData.IsLevelUnlock(6));
        Assert.True(GameData.IsModeUnlock(2));
        Assert.Equal(100.0, Social.progress[JAds.googleAchievementIDs[2]]);
        Click("Next");
        Wait(1.1f);
        Assert.Equal(1, Scale("LevelBonusPage"));
        // The double bonus is twice the single (2 × 1250 = 2500), and Claim pays the single
        // amount.
        Assert.True(Shown("SingleBonus: 1250"));
        Assert.True(Shown("DoubleBonus: 2500"));
        Click("Claim");
        Assert.Equal(1250, GameData.GetCoins());
        // After the loading delay the menu opens straight on level selection, with the title moved
        // off by 1080 to x -1080.
        Wait(4.1f);
        Assert.True(Menu.instance);
        Wait(1);
        Assert.Equal(0, At("LevelSelectionPage").x);
        Assert.Equal(0, At("Title").x + 1080);
    }

    [Fact]
    public void RunningOutOfHealthOpensSaveMeWhereAVideoRevivesAndNoFailsTheLevel()
    {
        // The enemy is made too strong to beat, so the player's health runs out. Around 9.5 + 1.1
        // s in, the Save Me page has grown from scale 0 to 1 and the fire button is hidden.
        Level(1);
        PlayerCombat player = Object.FindObjectOfType<PlayerCombat>();
        Enemy enemy = Object.FindObjectOfType<Enemy>();
        enemy.health = 1000;
        Wait(9.5f);
        Click("FireButton");
        Assert.Equal(0, Scale("SaveMePage"));
        Wait(1.1f);
        Assert.Equal(1, Scale("SaveMePage"));
        Assert.False(Shown("FireButton"));
        // A video revives the player at once with health 100. The page shrinks back to 0 within
        // 0.6 s and the fire button returns.
        Click("ContinueByVideo");
        Assert.Equal(100, player.health);
        Wait(0.6f);
        Assert.Equal(0, Scale("SaveMePage"));
        Assert.True(Shown("FireButton"));
        Wait(8.5f);
        Click("FireButton");
        // The taps across both lives have taken 125 from 1000 in total.
        Assert.Equal(875, enemy.health);
        Wait(1.5f);
        // Declining closes Save Me and opens Level Failed. Retry rebuilds the scene with the
        // player at full health.
        Click("NoSaveMe");
        Wait(0.6f);
        Assert.Equal(0, Scale("SaveMePage"));
        Assert.Equal(1, Scale("LevelFailedPage"));
        Click("FailedRetry");
        Wait(4.1f);
        Assert.Equal(100, Object.FindObjectOfType<PlayerCombat>().health);
        Assert.Equal(0, Scale("LevelFailedPage"));
    }

    [Fact]
    public void InTheGameTheCoinsVideoServicesAndSubscribeSwapWork()
    {
        Level(1);
        // Free coins pays 500. Subscribe opens the channel, and losing focus for 3 s counts as
        // subscribing: it adds 1000 for a total of 1500 and swaps the subscribe button for free
        // credit.
        Wait(1.1f);
        Click("GameFreeCoins");
        Assert.Equal(500, GameData.GetCoins());
        Click("Leaderboard");
        Click("Achievements");
        Click("GameRate");
        // Leaderboard, achievements and rate only write log lines. The rate link is matched as a
        // prefix of the logged store URL.
        Assert.True(Logged("leaderboard shown") && Logged("achievements shown") && Logged("OpenURL https://play.google.com/store/apps/details?id="));
        Click("Pause");
        Click("GameSubscribe");
        Engine.Focus(false);
        Wait(3);
        Engine.Focus(true);
        Assert.Equal(1500, GameData.GetCoins());
        Assert.False(Active("GameSubscribe"));
        Assert.True(Active("GameFreeCredit"));
        Assert.True(Shown("PopUpMessage: Thanks for subscribing to our channel!"));
        Click("GameFreeCredit");
        Assert.True(Shown("FreeCreditPage"));
        Click("Resume");
        Click("GameMoreGames");
        Assert.True(Shown("MoreGamesPage"));
    }
}
