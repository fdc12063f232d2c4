/*
 * Checks the scoring and completion rules, and what happens when the house-ads list cannot be
 * loaded. Scores are read off the complete page after long waits, and the missing list is made by
 * pointing xmlUrl at a file that does not exist.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void TheScoreFallsWithTimeTheBestKeepsTheHigherAndHomeDoublesTheBonusByVideo()
    {
        // Level 3 scores 600 after 40 s and 450 after 125 s, so the score drops with time. The
        // saved best of 700 stays because 600 is lower. Clearing level 3 unlocks no mode and sets
        // no achievement, and health 10000 keeps the player alive through the waits.
        Level(3);
        GameData.SetBestScore(3, 700);
        Object.FindObjectOfType<PlayerCombat>().health = 10000;
        Wait(40);
        Click("FireButton");
        Wait(1.2f);
        Assert.True(Shown("Score: 600"));
        Assert.True(Shown("BestScore: 700"));
        Assert.False(GameData.IsModeUnlock(2));
        Assert.Empty(Social.progress);
        Engine.LoadScene("Game");
        Object.FindObjectOfType<PlayerCombat>().health = 10000;
        Wait(125);
        Click("FireButton");
        Wait(1.2f);
        Assert.True(Shown("Score: 450"));
        // Home, then the double claim, pays 1500 and returns to the title rather than to level
        // selection.
        Click("CompleteHome");
        Wait(1.1f);
        Click("ClaimDouble");
        Assert.Equal(1500, GameData.GetCoins());
        Wait(5);
        Assert.Equal(0, At("Title").x);
        Assert.NotEqual(0, At("LevelSelectionPage").x);
    }

    [Fact]
    public void OnlyTheLastEnemyCompletesTheLevelAndAPunchReachesOnlyANearEnemy()
    {
        // Level 10 has two enemies. The first tap removes one, but the complete page stays at
        // -2058 until the last enemy falls. A tap 10 s later doesn't reach the far enemy, whose
        // health stays 100.
        Level(10);
        Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
        Assert.Equal(2, enemies.Length);
        Click("FireButton");
        Wait(0.5f);
        Assert.False(enemies[0].gameObject.activeSelf);
        Assert.Equal(-2058, At("LevelCompletePage").x);
        Wait(10);
        Click("FireButton");
        Assert.Equal(100, enemies[1].health);
        Wait(10.1f);
        Click("FireButton");
        Wait(1.2f);
        Assert.Equal(0, At("LevelCompletePage").x);
        Assert.True(Shown("Score: 3000"));
        Assert.True(GameData.IsLevelUnlock(11));
    }

    [Fact]
    public void WithoutTheHouseAdsListMoreGamesOpensTheStorePageAndNoHousePageShows()
    {
        // Appending to the URL makes the list fail to load. As a result no big ad shows, the exit
        // page has no ad canvas, and MoreGames falls back to moreGameUrlAndroid.
        Start("Menu", () => JAds.xmlUrl += ".missing");
        Assert.False(Shown("BigAdPage"));
        JAllCalls.instance.ShowInterestitial();
        Key(KeyCode.Escape);
        Assert.True(Active("ExitPage"));
        Assert.False(Shown("AdCanvas"));
        Click("MoreGames");
        Assert.True(Logged("OpenURL " + JAds.moreGameUrlAndroid));
    }
}
