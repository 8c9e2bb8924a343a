/*
 * Plays the game through the example's typed commands and checks the printed screen: each test
 * boots afresh, feeds commands to Program.Do and reads Program.Show. Between commands some tests
 * set PlayerPrefs or ad readiness directly, or fix the random seed after loading so that a
 * power-up hit gives a known kind.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in keeps global state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game afresh and plays it with the example's typed commands.
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each one starts with empty PlayerPrefs, seed 0
    /// and the main menu.
    /// </summary>
    public JobTests () => Program.Boot ();

    // What the screen shows after the commands, with all that happened since the start.
    static string Play (params string[] commands)
    {
        foreach (string command in commands)
            Program.Do (command);
        return Program.Show ();
    }

    [Fact]
    public void FirstStartGives450Coins () => Assert.Contains ("totalCoins: 450", Play ("wait 0.1"));

    [Fact]
    public void NextSlidesTheNextDrumInAndShowsItsPriceAndLock ()
    {
        // The 1.1 s wait, 55 frames, lets the slide finish; drum1 then sits where drum0 started
        // and, not bought, shows lockedBtn.
        string screen = Play ("click next", "wait 1.1");
        Assert.Contains ("drum1 1.42", screen);
        Assert.Contains ("priceLabel: 500", screen);
        Assert.Contains ("buttons: lockedBtn next prev", screen);
        Assert.Contains ("drum0 1.42 drum1 6.53", Play ("click prev", "wait 1.7"));
        Assert.Contains ("drum1 1.42", Play ("click next", "wait 1.1"));
    }

    [Fact]
    public void BuyingNeedsEnoughCoins ()
    {
        Assert.Contains ("noMoneyWarning: Not enough coins", Play ("click next", "wait 1.1", "click lockedBtn"));
        Assert.DoesNotContain ("noMoneyWarning", Play ("click ok"));
        // Drum1 costs 500, more than the 450 of a first start; with 600 the buy goes through and
        // leaves 100.
        PlayerPrefs.SetInt ("totalCoins", 600);
        string screen = Play ("click lockedBtn");
        Assert.Contains ("totalCoins: 100", screen);
        Assert.Contains ("buttons: playBtn next prev", screen);
        Assert.Contains ("buttons: playBtn next prev", Play ("click next", "wait 1.1", "click prev"));
    }

    [Fact]
    public void PlayLoadsGamePlayWearingTheChosenDrum ()
    {
        // Marks drum1 as owned, so playBtn shows and the game's drum wears barrel1.
        PlayerPrefs.SetString ("ownDrum1", "true");
        string screen = Play ("click next", "wait 1.1", "click playBtn");
        Assert.Contains ("== Game Play", screen);
        Assert.Contains ("texture barrel1", screen);
    }

    [Fact]
    public void AdButtonShowsOnlyWhileAVideoIsReady ()
    {
        Assert.DoesNotContain ("showAd", Play ("wait 0.1"));
        Advertisement.ready.Add ("rewardedVideo");
        Assert.Contains ("showAd", Play ("wait 0.1"));
    }

    [Fact]
    public void LoadingPoolsFiresZombiesAndHumansOutOfView () =>
        Assert.Contains ("out of view: 40 Fire, 40 Zombie, 5 Human", Play ("load Game Play"));

    [Fact]
    public void ArrowsAndSwipesSteerTheDrumIntoItsLane () =>
        Assert.Contains ("drum: x 6.87 lane 3 speed 20", Play ("load Game Play", "right", "swipe 11", "wait 1"));

    [Fact]
    public void RunningOverAZombieScores ()
    {
        string screen = Play ("load Game Play", "hit Zombie");
        Assert.Contains ("scoreText: 1", screen);
        Assert.Contains ("Player plays sound bones", screen);
        Assert.Contains ("zombie10 plays Die", screen);
    }

    [Fact]
    public void FireKillsTheDrumAndShowsTheStats ()
    {
        // Fire after one point shakes the camera; the blast shows a second later, the stats two
        // seconds after that, and 1 is saved.
        Assert.Contains ("camera shake: 1.98", Play ("load Game Play", "hit Zombie", "hit Fire"));
        Assert.Contains ("blast shown", Play ("wait 1"));
        string screen = Play ("wait 2");
        Assert.Contains ("totalScore: 1\nhighScore: 1\nbuttons: pause restart home", screen);
        Assert.Equal (1, PlayerPrefs.GetInt ("Player Score"));
    }

    [Fact]
    public void ShieldMakesTheDrumFastAndImmuneThenBlinksAndIsMortalAgain ()
    {
        Play ("load Game Play");
        // Seed 1, set after loading, makes the power-up a shield: speed 45, alpha 0.3, immune.
        Random.InitState (1);
        Assert.Contains ("speed 45 alpha 0.3 texture barrel0 rolling immune", Play ("hit PowerUp"));
        Assert.Contains ("power-ups alpha: 0 1 1", Play ("wait 1"));
        // After about seven seconds speed and look are back, yet the drum stays immune for 3.5 s
        // more.
        Assert.Contains ("speed 20 alpha 1 texture barrel0 rolling immune", Play ("wait 6.1"));
        Assert.Contains ("rolling mortal", Play ("wait 3.5"));
    }

    [Fact]
    public void PauseFreezesAndResumeFreesTheDrumAndZombies ()
    {
        string screen = Play ("load Game Play", "wait 0.1", "click pause");
        Assert.Contains ("buttons: play\n", screen);
        Assert.Contains ("frozen", screen);
        Assert.Contains ("zombie animators on: 0", screen);
        screen = Play ("click play");
        Assert.Contains ("buttons: pause\n", screen);
        Assert.Contains ("rolling", screen);
        Assert.Contains ("zombie animators on: 40", screen);
    }

    [Fact]
    public void ContinueRollsAgainWithThreeSecondsOfGrace ()
    {
        // The continue bar is drawn 250 px wide eight seconds after death and 500 px five seconds
        // later.
        Assert.Contains ("gui: texture fullBar (250, 666.67, 250, 71)", Play ("load Game Play", "hit Zombie", "hit Fire", "wait 8"));
        Assert.Contains ("gui: texture fullBar (250, 666.67, 500, 71)", Play ("wait 5"));
        // Continue hides the stats and rolls on immune; fire a second later does no harm, fire 3.5
        // s after continuing kills.
        string screen = Play ("click Continue");
        Assert.DoesNotContain ("totalScore", screen);
        Assert.Contains ("rolling immune", screen);
        Assert.Contains ("rolling", Play ("wait 1", "hit Fire"));
        Assert.Contains ("frozen mortal", Play ("wait 2.5", "hit Fire"));
        // Home shows 451: the first start's 450 plus the run's one point.
        Assert.Contains ("totalCoins: 451", Play ("wait 4", "click home"));
    }

    [Fact]
    public void RestartReplaysAndHomeShowsTheCoinsEarned ()
    {
        Assert.Contains ("scoreText: 0", Play ("load Game Play", "hit Zombie", "hit Fire", "wait 4", "click restart"));
        Assert.Contains ("totalCoins: 451", Play ("hit Fire", "wait 4", "click home"));
    }

    [Fact]
    public void HumansPlayATrackAndFaceBack ()
    {
        string screen = Play ("load Game Play");
        // Each of the five humans plays one of Track1 to Track8 and turns to yaw 180.
        Assert.Equal (5, System.Text.RegularExpressions.Regex.Matches (screen, @"human\d plays Track[1-8]\n").Count);
        Assert.Contains ("humans yaw: 180 180 180 180 180", screen);
    }

    [Fact]
    public void GameOverShowsTheScoreAndAMainMenuButtonAfterThreeSeconds ()
    {
        Assert.DoesNotContain ("Main Menu", Play ("load GameOver"));
        string screen = Play ("load Game Play", "hit Zombie", "hit Fire", "wait 4", "load GameOver");
        Assert.Contains ("KillAmount: 1", screen);
        Assert.Contains ("background: inset (-500, -500, 1000, 1000)", screen);
        Assert.Contains ("== MainMenu", Play ("click Main Menu"));
    }

    [Fact]
    public void DemoWalkerMovesJumpsAndLands ()
    {
        // At full stick the walker covers 4.32 along x in a second; a jump lifts it to 1.23 within
        // 0.2 s, and it lands on y = 0.
        Assert.Contains ("gui: label \"Use the WASD keys  to move\"", Play ("load Demo"));
        Assert.Contains ("walker at (4.32, 0, 0)", Play ("move 1 0", "wait 1"));
        Assert.Contains ("walker at (4.32, 1.23, 0)", Play ("move 0 0", "jump", "wait 0.2"));
        Assert.Contains ("walker at (4.32, 0, 0)", Play ("wait 1"));
    }

    // The rules that the jobs rest on.

    [Fact]
    public void SavedCoinsAreKeptOnTheNextStart ()
    {
        PlayerPrefs.SetInt ("totalCoins", 100);
        Assert.Contains ("totalCoins: 100", Play ("load MainMenu"));
    }

    [Fact]
    public void PagingIsBlockedDuringASlideAndAtEitherEnd ()
    {
        // prev at the first drum, and a second next while a slide runs, are ignored, so only one
        // step is taken.
        Assert.Contains ("drum0 -6.53 drum1 1.42 drum2 6.53", Play ("click prev", "click next", "click next", "wait 2"));
        for (int drum = 2; drum < 9; drum++)
            Play ("click next", "wait 1.1");
        Assert.Contains ("drum8 1.42", Play ("click next", "wait 1.1"));
    }

    [Fact]
    public void LanesStopAtOneAndThreeAndShortSwipesAreIgnored ()
    {
        // A 10 px swipe either way moves nothing: left then "swipe 10" stays in lane 1, three
        // rights then "swipe -10" stays in lane 3.
        Assert.Contains ("lane 1 ", Play ("load Game Play", "left", "swipe 10"));
        Assert.Contains ("lane 3 ", Play ("right", "right", "right", "swipe -10"));
    }

    [Fact]
    public void HumanKillsAMortalDrumAndPlaysDie ()
    {
        string screen = Play ("load Game Play", "hit Human", "wait 4");
        Assert.Contains ("human0 plays Die", screen);
        Assert.Contains ("totalScore: 0", screen);
    }

    [Fact]
    public void ShieldedDrumPassesFireAndHumans ()
    {
        Play ("load Game Play");
        Random.InitState (1);
        string screen = Play ("hit PowerUp", "hit Fire", "hit Human", "wait 4");
        Assert.Contains ("rolling immune", screen);
        Assert.DoesNotContain ("plays Die", screen);
    }

    [Fact]
    public void BonusPointsAddToTheScoreWithTheirText ()
    {
        Play ("load Game Play", "hit Zombie");
        // Seed 0 makes the power-up a bonus: 16 points on top of the zombie's 1 give 17, shown as
        // "16 +".
        Random.InitState (0);
        string screen = Play ("hit PowerUp");
        Assert.Contains ("scoreText: 17", screen);
        Assert.Contains ("PowerUpTxt: 16 +", screen);
        Assert.Contains ("rolling mortal", screen);
    }

    [Fact]
    public void DeathIsCountedOnce () =>
        Assert.Contains ("totalCoins: 451", Play ("load Game Play", "hit Zombie", "hit Fire", "hit Fire", "wait 4", "click home"));

    [Fact]
    public void BestScoreIsKeptWhenARunScoresLess ()
    {
        // A higher best saved under the key "heighestScore" stays after a run scoring 1.
        PlayerPrefs.SetInt ("heighestScore", 5);
        Assert.Contains ("totalScore: 1\nhighScore: 5", Play ("load Game Play", "hit Zombie", "hit Fire", "wait 4"));
    }

    [Fact]
    public void PauseDoesNothingAfterDeath ()
    {
        string screen = Play ("load Game Play", "hit Fire", "click pause");
        Assert.Contains ("buttons: pause\n", screen);
        Assert.Contains ("zombie animators on: 40", screen);
    }
}
