/*
 * Plays level scenarios end to end through host commands (swipe, tap, key, hero x y z, touch,
 * wait). It checks the input vector, sounds, coins, saved prefs and where the camera, death zone
 * and hero end up. Each test starts a fresh game, mostly on level 1; the breaking obstacle and
 * arrow tests seed LevelUnlocked first so level 3 or 30 can be picked. The hero is placed with
 * hero commands, and the camera is expected 4 units above it: 25 for 21, 24 for 20.
 */
using System.Linq;
using MelraTo.ThirdPersonSystem;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests : Play
{
    static Vector2 Move => Modules.inputManager.Move;

    [Fact]
    public void SwipesTapsAndKeysSteerTheHeroAndEachJumpSetsACheckpoint()
    {
        Start();
        StartLevel();
        // Each row is a command and the Move it should leave. Taps after a downward swipe first
        // keep (0, -1) and then clear it, and Escape clears it too. A jump sound is expected only
        // for up or sideways moves.
        var steps = new[] { ("swipe 0 200", 0, 1), ("swipe -200 0", -1, 0), ("swipe 200 0", 1, 0), ("swipe 0 -200", 0, -1), ("tap", 0, -1), ("tap", 0, 0),
            ("key W", 0, 1), ("key A", -1, 0), ("key S", 0, -1), ("key D", 1, 0), ("key Escape", 0, 0),
            ("key UpArrow", 0, 1), ("key LeftArrow", -1, 0), ("key DownArrow", 0, -1), ("key RightArrow", 1, 0) };
        foreach (var (command, x, y) in steps)
        {
            string printed = Do(command);
            Assert.Equal((command, new Vector2(x, y)), (command, Move));
            Assert.Equal((command, y > 0 || x != 0), (command, printed.Contains("♪ AudioSounds: Jump")));
        }
        Assert.Equal("Jump", Modules.myHeroNow.GetComponent<Animator>().currentState);
        // A jump from y 3 puts the checkpoint one unit higher, at y 4; the reborn test relies on
        // the same rule, with 5 giving 6.
        Do("hero 0 3 -4.8", "key W");
        Assert.Equal(new Vector3(0, 4, -4.8f), Modules.pointBeforeHero);
    }

    [Fact]
    public void SwipesChangeNothingWhileTheControlsAreLocked()
    {
        Start();
        // Only two seconds after the level is picked, the controls are still locked.
        StartLevel(1, 2);
        string printed = Do("swipe 0 200", "swipe 200 0");

        Assert.True(Modules.lockControll);
        Assert.Equal(Vector2.zero, Move);
        Assert.DoesNotContain("♪ AudioSounds: Jump", printed);
    }

    [Fact]
    public void ClimbingMovesTheCameraMeterDeathZoneAndPaysTenCoinsEachTenMetres()
    {
        Start();
        StartLevel();
        // The hero is stepped just under and then onto y 11 and y 21. Two bonus sounds and 20
        // coins are expected, one payment for each mark passed.
        string printed = Do("hero 0 10.9 -4.8", "hero 0 11 -4.8", "hero 0 20.9 -4.8", "hero 0 21 -4.8");
        Assert.Equal("+10", Text("EffectBonus/0"));
        Do("wait 2");

        Assert.Equal(2, printed.Split("♪ AudioReward: Bonus").Length - 1);
        Assert.Equal(20, Modules.playerCoin);
        Assert.Equal(11, Position("DeathZone").y);
        Assert.Equal(25, Position("ContainCamera").y, 0.01);
        Assert.Equal("15.0", Text("TextMeter"));
    }

    [Fact]
    public void FallingIntoTheDeathZoneEndsTheGame()
    {
        Start();
        StartLevel();
        // After the fall, the hero is moved to y 30, yet the camera is expected to stay at y 5.
        string printed = Do("touch DeathZone", "hero 0 30 -4.8", "wait 1");

        Assert.Contains("♪ AudioSounds: Lose", printed);
        Assert.Contains("≋ haptic Failure", printed);
        Assert.True(Modules.lockControll && Modules.gameOver);
        Assert.True(Find("BoxGameOver").activeSelf);
        Assert.Equal(5, Position("ContainCamera").y, 0.01);
    }

    [Fact]
    public void EverySecondGameOverAsksForANativeAd()
    {
        Start();
        StartLevel();
        // ToArray runs the four falls in order before the check, each followed by the reborn
        // button and a second's wait. Only the second and fourth are expected to ask for a native
        // ad.
        string[] asked = new[] { "touch DeathZone", "touch Ground", "touch Ground", "touch DeathZone" }
            .Select(fall => Do(fall, "click GameManager ButWatchAdReborn", "wait 1")).ToArray();

        Assert.Equal(new[] { false, true, false, true }, asked.Select(p => p.Contains("showNativeAd(1)")));
    }

    [Fact]
    public void AnObstacleBreaksTurnsOffNearbyCollidersAndTheHeroFallsToTheGround()
    {
        Start("LevelUnlocked=3");
        StartLevel(3);
        Obstacles[] obstacles = Object.FindObjectsOfType<Obstacles>();
        var before = obstacles.Select(o => (o.transform.localPosition, o.transform.eulerAngles, o.transform.localScale)).ToArray();
        Do("wait 0.2");

        Assert.All(obstacles, o => Assert.Equal(3.3f, o.speed, 3));
        // Zip pairs each obstacle with its snapshot, and every obstacle is expected to have moved,
        // turned or scaled within 0.2 seconds.
        Assert.All(obstacles.Zip(before), p => Assert.NotEqual(p.Second, (p.First.transform.localPosition, p.First.transform.eulerAngles, p.First.transform.localScale)));
        GameObject hit = Find("Obstacle");
        string printed = Do("hero 0 12 -4.8", "touch Obstacle");
        Assert.Contains("♪ AudioBreakObstacle: ObstacleBreak", printed);
        Assert.NotNull(GameObject.Find("EffectObstacle(Clone)"));
        // In Unity, a destroyed object compares equal to null through ==, which Assert.Null's
        // plain reference test would not see.
        Assert.True(hit == null);
        // Only the death zone's collider is expected off; the ground's and the hero's stay on, and
        // the hero later ends at y 0.
        Assert.False(Find("DeathZone").GetComponent<Collider>().enabled);
        Assert.True(Find("Ground").GetComponent<Collider>().enabled && Modules.myHeroNow.GetComponent<Collider>().enabled);
        Assert.Equal("Air.Falling", Modules.myHeroNow.GetComponent<Animator>().currentState);
        Do("wait 0.5");
        Assert.Equal(6.8f, Modules.myHeroNow.transform.position.y, 0.2);
        Assert.False(Modules.gameOver);

        Assert.Contains("game over", Do("wait 1"));
        Assert.Equal(0, Modules.myHeroNow.transform.position.y);
        Assert.Equal("Air.Hard Landing", Modules.myHeroNow.GetComponent<Animator>().currentState);
    }

    [Fact]
    public void TheArrowFliesTheHeroToTheTopOfTheTowerThenItWalksOnWithAJump()
    {
        Start("LevelUnlocked=30");
        StartLevel(30, 10);
        Assert.Contains("♪ AudioSounds: JumpArrow", Do("hero 0 30 -4.8", "touch ArrowUp"));
        Assert.NotNull(GameObject.Find("EffectArrow(Clone)"));
        Assert.False(Modules.myHeroNow.GetComponent<JumpAbility>().enabled);
        Assert.True(Modules.lockControll);

        string printed = Do("wait 4");
        Assert.Equal(249, Modules.myHeroNow.transform.position.y, 0.5);
        Assert.True(Modules.myHeroNow.GetComponent<JumpAbility>().enabled && !Modules.lockControll);
        Assert.Equal(new Vector2(0, 1), Move);
        // Carriage returns are dropped so the newline check holds for Windows line ends. The
        // newline also tells a Jump clip apart from JumpArrow.
        Assert.Contains("♪ AudioSounds: Jump\n", printed.Replace("\r", ""));
    }

    [Fact]
    public void NoArrowBelowLevelTen()
    {
        Start("LevelUnlocked=9");
        StartLevel(9, 3);

        Assert.Empty(Object.FindObjectsOfType<CollArrowUp>());
    }

    [Fact]
    public void OnTheRoofTheHeroWalksToTheChest()
    {
        Start();
        StartLevel();
        string printed = Do("hero 1 17 -4.8", "touch Roof");

        Assert.True(Modules.lockControll);
        // With the hero at x 1, the sideways input is expected to be -1/6.8, about -0.147, while
        // forward is 1.
        Assert.Equal(-1 / 6.8f, Move.x, 3);
        Assert.Equal(1, Move.y);
        Assert.Equal("ContainCameraToHigh", Find("ContainCamera").GetComponent<Animator>().currentState);
        foreach (string played in new[] { "♪ AudioRoof: Wind", "♪ AudioClearLevel: LevelClear", "♪ AudioSounds: FirstStepRoof", "≋ haptic Failure" })
            Assert.Contains(played, printed);
        Assert.Null(GameObject.Find("LevelText"));
    }

    [Fact]
    public void OpeningTheChestPaysAndUnlocksTheNextLevel()
    {
        Start("PlayerCoin=5");
        StartLevel();
        string printed = Do("hero 0 17 -4.8", "touch Roof", "touch Final", "wait 0.9");
        // At 0.9 seconds the win box is not out yet; 0.2 seconds more, 1.1 in all, brings it.
        Assert.Null(GameObject.Find("BoxGameWin"));
        printed += Do("wait 0.2");

        foreach (string played in new[] { "♪ AudioSounds: Win", "♪ AudioHighScore: ScoreHigh", "♪ AudioChestOpen: OpenChest" })
            Assert.Contains(played, printed);
        // Starting from 5 saved coins, the win leaves 65, and the new unlock is expected in the
        // prefs file on disk.
        Assert.Equal((65, 2), (Modules.playerCoin, Modules.levelUnlocked));
        Assert.Contains("LevelUnlocked=2", System.IO.File.ReadAllText(prefs));
        Assert.Equal(Vector2.zero, Move);
        Assert.True(Find("BoxGameWin").activeSelf);
    }

    [Fact]
    public void ALowerLevelWonAgainUnlocksNothing()
    {
        Start("LevelUnlocked=3");
        StartLevel(1);
        string printed = Do("hero 0 17 -4.8", "touch Roof", "touch Final");

        Assert.DoesNotContain("ScoreHigh", printed);
        Assert.Equal(3, Modules.levelUnlocked);
    }

    [Fact]
    public void AfterALevelNextResetAndHome()
    {
        Start();
        StartLevel();
        Do("hero 0 17 -4.8", "touch Roof", "touch Final", "wait 1.1", "click GameManager ButNextLevel", "wait 8");
        // The level label is expected to end in 2 and the next level to build four floor children,
        // with the hero back at (0, 1, -4.8).
        Assert.Equal(("关卡: 2", 4), (Text("TextLevel"), Find("ContainFloor").transform.childCount));
        Assert.Equal(new Vector3(0, 1, -4.8f), Modules.myHeroNow.transform.position);

        Assert.Contains("showNativeAd(1)", Do("touch DeathZone", "click GameManager ButResetClick", "wait 8"));
        Assert.Equal((2, 4, false), (Modules.levelSelected, Find("ContainFloor").transform.childCount, Modules.gameOver));

        Do("click GameManager ButHomeOverClick", "wait 1");
        Assert.Equal(0, Find("ContainFloor").transform.childCount);
        Assert.True(Modules.myHeroNow == null);
        Assert.Equal("PanelPlayMenu", Find("SceneAnimator").GetComponent<Animator>().currentState);
        Assert.True(Modules.gameManager.audioMenu.isPlaying && !Modules.gameManager.audioPlay.isPlaying);
    }

    [Fact]
    public void AVideoRebornsTheHeroAtTheCheckpointAndPaysCoins()
    {
        Start();
        StartLevel();
        Do("hero 0 5 -4.8", "key W", "hero 0 9 -4.8", "touch Obstacle", "wait 1");
        Assert.True(Find("BoxGameOver/AdReborn").activeSelf);

        Assert.Contains("showVideoAd()", Do("click GameManager ButWatchAdReborn"));
        // The checkpoint set by W at y 5 lies at y 6, and the hero is expected there with the
        // death zone's collider on again.
        Assert.Equal(new Vector3(0, 6, -4.8f), Modules.myHeroNow.transform.position);
        Assert.True(Find("DeathZone").GetComponent<Collider>().enabled);
        Assert.False(Modules.lockControll || Modules.gameOver);
        Do("hero 0 20 -4.8", "wait 2");
        Assert.Equal(24, Position("ContainCamera").y, 0.01);

        Do("click GameManager ButWatchAdCoins");
        // The first coin video brings the total to 210; the second adds 3000 more.
        Assert.Equal(210, Modules.playerCoin);
        Do("click GameManager ButWatchAdCoins2");
        Assert.Equal(3210, Modules.playerCoin);
    }
}
