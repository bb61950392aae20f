/*
 * Tests start-up, the first-launch guide, the weekly bonus clock, tower building and persistence
 * across runs. Each test starts from prefs text of key=value lines and reads results from Modules
 * fields, UI text, positions and the prefs file. The bonus tests write a saved clock in whole
 * seconds and wait for a millisecond window before ticking, because the days and time shown come
 * from the gap between that clock and the real one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StartTests : Play
{
    /// <summary>
    /// FirstTime=0 is appended so every test built on this starts as a returning player, unlike the
    /// first-launch test.
    /// </summary>
    static string SavedClock(DateTime t) =>
        $"GetKeyYear={t.Year}\nGetKeyMonth={t.Month}\nGetKeyDay={t.Day}\nGetKeyHour={t.Hour}\nGetKeyMinute={t.Minute}\nGetKeySecond={t.Second}\nFirstTime=0\n";

    // Waits until the real clock's milliseconds are between from and to
    static void ClockAtMilliseconds(int from, int to)
    {
        // Polls every 5 ms, so the wait is always under a second, since the millisecond value
        // cycles each second.
        for (int ms = DateTime.Now.Millisecond; ms < from || ms > to; ms = DateTime.Now.Millisecond)
            System.Threading.Thread.Sleep(5);
    }

    // The clock is saved in whole seconds, and a week less under 0.03 s is a float of 7 days: a tick
    // right after a save reads 6 days when the save is away from a second's start
    static void AwayFromASecondsStart() => ClockAtMilliseconds(100, 800);

    /// <summary>
    /// Waiting 2.1 s lets start-up finish. The sky box rotation must pass 2, exactly one of the two
    /// terrains must be active, and the FPS text must be the reciprocal of the driver's frame time.
    /// </summary>
    [Fact]
    public void HomeScreenLoadsTheSaveAndStartsTheMenu()
    {
        Start("PlayerCoin=120\nLevelUnlocked=4\nIdCharacter=1\nListCharacter=0;1\nFirstTime=0");
        string printed = Do("wait 2.1");

        Assert.Contains("初始化SDK成功", printed);
        Assert.Contains("♪ AudioMenu: MenuMusic", printed);
        Assert.Equal("120", Text("PlayerCoin"));
        // Level 4 and hero 1 come straight from the prefs, and the count of 2 comes from "0;1".
        Assert.Equal((4, 1, 2), (Modules.levelUnlocked, Modules.idHeroSelect, Modules.listHeroUnlock.Count));
        Assert.Equal(new Vector3(0, 35, -45), Position("ContainCamera"));
        Assert.Single(new[] { "Terrain1", "Terrain2" }, name => GameObject.Find(name) != null);
        Assert.Null(GameObject.Find("GameWarring"));
        Assert.Equal("FPS:" + 1 / Driver.frame, Text("DebugController/TextDebug"));
        Assert.True(Find("SkyBox").GetComponent<RotateSkyBox>().myMatSky.GetFloat("_Rotation") > 2);
        Assert.False(Modules.showGuide);
    }

    /// <summary>
    /// With empty prefs, one 0.1 s tick arms the guide, writes FirstTime=0 and saves the current
    /// year as the bonus clock.
    /// </summary>
    [Fact]
    public void FirstLaunchArmsTheGuideAndStartsTheBonusClock()
    {
        Start();
        AwayFromASecondsStart();
        Do("wait 0.1");

        Assert.True(Modules.showGuide);
        Assert.Contains("FirstTime=0", File.ReadAllText(prefs));
        Assert.Contains("GetKeyYear=" + DateTime.Now.Year, File.ReadAllText(prefs));
        Assert.Equal("剩余时间：6天", Text("TimeBonus/LeftDay"));
    }

    /// <summary>
    /// The clock is 7 days and 1 minute old, so the first tick pays 30000 onto 5, giving 30005, and
    /// saves today. One second later the count reads 6 days and the coins have not changed, so the
    /// bonus paid only once.
    /// </summary>
    [Fact]
    public void WeeklyBonusPaysOnceTheClockIsOverSevenDaysOld()
    {
        Start(SavedClock(DateTime.Now.AddDays(-7).AddMinutes(-1)) + "PlayerCoin=5");
        AwayFromASecondsStart();
        Assert.Contains("♪ AudioReward: Bonus", Do("wait 0.1"));

        Assert.Equal(30005, Modules.playerCoin);
        Assert.Equal("+30000", Text("EffectBonus/0"));
        Assert.Contains("GetKeyDay=" + DateTime.Now.Day + "\n", File.ReadAllText(prefs));
        Do("wait 1");
        Assert.Equal("剩余时间：6天", Text("TimeBonus/LeftDay"));
        Assert.Equal(30005, Modules.playerCoin);
    }

    [Fact]
    public void BonusCountdownReadsDaysAndZeroPaddedTime()
    {
        // Truncating now to its second puts the saved clock 0.1 to 0.3 s before the real time.
        ClockAtMilliseconds(100, 300); // so the seconds left end in .5 or more
        DateTime now = DateTime.Now;
        // 93661 s is 1 day 2:01:01 back, which leaves just under 5 days 21:58:59 of the week. The
        // pattern accepts :57 or :58 to allow for the time that passes before the text is read.
        Start(SavedClock(now.AddTicks(-now.Ticks % TimeSpan.TicksPerSecond).AddSeconds(-93661)));
        Do("wait 0.1");

        Assert.Matches("^21:58:5[78]$", Text("TimeBonus/Cooldown"));
        Assert.Equal("剩余时间：5天", Text("TimeBonus/LeftDay"));
    }

    /// <summary>
    /// A clock three days ahead pays nothing. After 1.1 s the saved day is rewritten to today, and
    /// the count starts over at 6 days.
    /// </summary>
    [Fact]
    public void ABonusClockSetInTheFutureStartsAgainWithoutPaying()
    {
        Start(SavedClock(DateTime.Now.AddDays(3)));
        AwayFromASecondsStart();
        Do("wait 1.1");

        Assert.Equal(0, Modules.playerCoin);
        Assert.Contains("GetKeyDay=" + DateTime.Now.Day + "\n", File.ReadAllText(prefs));
        Assert.Equal("剩余时间：6天", Text("TimeBonus/LeftDay"));
    }

    /// <summary>
    /// Controls stay locked while the camera animates and the tower builds. After 6 s the tower has
    /// a first floor, one middle floor and a roof, the hero and camera are placed, and controls are
    /// free. A swipe then clears the first-time guide.
    /// </summary>
    [Fact]
    public void FirstLevelBuildsTheTowerAndHandsOverTheControls()
    {
        Start();
        StartLevel(1, 2);
        Assert.Equal((new Vector3(0, 21, -15), "ContainCameraToIdle"), (Position("ContainCamera"), Find("ContainCamera").GetComponent<Animator>().currentState));
        Assert.True(Modules.lockControll);
        string shown = Do("wait 6", "show");

        Assert.Matches(@"tower: FirstFloor\(Clone\) Floor\d\(Clone\) Roof\(Clone\)\r?\n", shown);
        Assert.Contains("hero Hero0(Clone) (0, 1, -4.8)", shown);
        Assert.Contains("camera (0, 5, -14.8) ContainCameraIdle", shown);
        Assert.Contains("TextLevel=关卡: 1", shown);
        Assert.Contains("lockControll False", shown);
        Assert.Contains("music: AudioPlay", shown);
        Assert.Contains("loading 1.00", shown);
        Assert.DoesNotContain(" BoxLoading ", shown);
        Assert.Matches(@"screen:.* GuideFirstTime", shown);
        Assert.DoesNotMatch(@"screen:.* GuideFirstTime", Do("swipe 0 200", "show"));
    }

    /// <summary>
    /// Level 40 gives 32 children: a first floor, 30 middle floors and a roof. Every building
    /// renderer, and every glass renderer, ends with one material, and the first floor shares the
    /// building material.
    /// </summary>
    [Fact]
    public void TowerIsCappedAtThirtyFloorsInOneStyleNeverTheSameTwiceInARow()
    {
        Start("LevelUnlocked=40");
        StartLevel(40, 5);
        string[] names = Find("ContainFloor").transform.Cast<Transform>().Select(t => t.gameObject.name).ToArray();
        Material[] building = Object.FindObjectsOfType<Floors>().SelectMany(f => f.matBuilding).Select(r => r.material).Distinct().ToArray();

        Assert.Equal(32, names.Length);
        Assert.Equal(("FirstFloor(Clone)", "Roof(Clone)"), (names[0], names[31]));
        // Index i here is 0 to 28, so each middle floor names[i + 1] is compared with the next
        // one, names[i + 2].
        Assert.All(names.Skip(1).Take(29), (name, i) => Assert.NotEqual(name, names[i + 2]));
        Assert.Single(building);
        Assert.Single(Object.FindObjectsOfType<Floors>().Where(f => f.matGlass != null).SelectMany(f => f.matGlass).Select(r => r.material).Distinct());
        Assert.Equal(building[0], Find("FirstFloor(Clone)").GetComponent<Renderer>().material);
    }

    [Fact]
    public void AStyleOfOneFloorRepeatsItUpTheTower()
    {
        Start("LevelUnlocked=3");
        // This leaves style 0 with a single floor, so a rule against adjacent repeats cannot be
        // met.
        Find("GameManager").GetComponent<GameManager>().listFloors[0].floors.RemoveRange(1, 2); // the styles share one list

        // Runs on a task with a 30 s limit so that a build which never ends fails the test instead
        // of hanging it.
        Assert.True(System.Threading.Tasks.Task.Run(() => StartLevel(3)).Wait(TimeSpan.FromSeconds(30)), "the tower never finished");
        Assert.Equal(new[] { "FirstFloor(Clone)", "Floor1(Clone)", "Floor1(Clone)", "Floor1(Clone)", "Roof(Clone)" },
            Find("ContainFloor").transform.Cast<Transform>().Select(t => t.gameObject.name));
    }

    /// <summary>
    /// Buys hero 1 for 1000 of the 1000 coins, then finishes level 1. Program.Start(1) restarts
    /// from the prefs file, and coins of 60, level 2 unlocked and hero 1 must survive the restart.
    /// </summary>
    [Fact]
    public void CoinsLevelsAndHeroesLastAcrossRuns()
    {
        Start("PlayerCoin=1000\nFirstTime=0");
        Do("click GameManager ButHeroStore", "click ListHeros/1 ButHeroClick", "click BoxHeroStore ButBuy");
        StartLevel();
        Do("hero 0 17 -4.8", "touch Roof", "touch Final");

        Program.Start(1);
        Do("wait 0.1");
        Assert.Equal((60, 1, 2, 1), (Modules.playerCoin, Modules.levelSelected, Modules.levelUnlocked, Modules.idHeroSelect));
        Assert.Equal(new[] { 0, 1 }, Modules.listHeroUnlock);
    }
}
