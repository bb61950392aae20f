/*
 * Drives the home and in-level dialog boxes through host commands and checks what they print,
 * which boxes stay active and whether a quit is asked for. Each test starts a fresh game; the last
 * one seeds LevelUnlocked=30 so level 30 and its gear obstacle can be reached.
 */
using UnityEngine;
using Xunit;

public class DialogTests : Play
{
    [Fact]
    public void YesInTheHomeQuitBoxQuitsTheGame()
    {
        Start();
        Do("click GameManager ButQuitClick");
        Assert.Contains(" BoxQuitGame", Do("show"));

        // Program.Run is expected to return false once Yes is clicked, with the quit flag set.
        Assert.False(Program.Run("click GameManager ButYesQuitClick"));
        Assert.True(Driver.QuitRequested);
    }

    [Fact]
    public void NoHidesTheQuitAndExitBoxes()
    {
        Start();
        Do("click GameManager ButQuitClick", "click GameManager ButNoQuitCLick", "wait 0.5");
        // GameObject.Find returns only active objects, so null means the box is hidden after the
        // half-second wait.
        Assert.Null(GameObject.Find("BoxQuitGame"));
        StartLevel();
        Do("click GameManager ButQuitClick");
        Assert.True(Find("BoxExitGame").activeSelf);

        Do("click GameManager ButNoExitCLick", "wait 0.5");
        Assert.Null(GameObject.Find("BoxExitGame"));
        Assert.NotNull(Modules.myHeroNow);
        Assert.False(Driver.QuitRequested);
    }

    [Fact]
    public void YesInTheExitBoxGoesHomeWithANativeAd()
    {
        Start();
        StartLevel();
        string printed = Do("click GameManager ButQuitClick", "click GameManager ButYesExitClick", "wait 0.5");

        Assert.Contains("showNativeAd(1)", printed);
        Assert.Null(GameObject.Find("BoxExitGame"));
        Assert.Equal((0, 0), (Modules.indexScene, Find("ContainFloor").transform.childCount));
        Assert.True(Modules.myHeroNow == null);
    }

    [Fact]
    public void EventsAndEffectsPlayTheirClips()
    {
        Start();
        StartLevel();
        Modules.myHeroNow.GetComponent<Animator>().Play("Climb");
        string printed = Do("click GameManager ButQuitClick", "click GameManager PlayAudioEffect", "click Chest PlayAudioSpinGear", "wait 0.1");
        Assert.Contains("♪ AudioSounds: PopUp", printed);
        Assert.Contains("♪ AudioSounds: Climb", printed);
        Assert.Contains("♪ AudioSpinGear: Spining", printed);
        // Either Effect1 or Effect2 may be printed, so the line is matched by pattern.
        Assert.Matches("♪ AudioEffect: Effect[12]", printed);
    }

    [Fact]
    public void AnObstacleSoundsOnlyWhileTheGameRuns()
    {
        Start("LevelUnlocked=30");
        StartLevel(30, 3);
        AudioSource gear = Object.FindObjectOfType<CheckAudioInCam>().myAudio;
        // The gear is silent right after a three-second start, plays after eight more seconds and
        // stops on touching the death zone.
        Assert.False(gear.isPlaying);
        Assert.Contains("♪ Obstacle: Gear", Do("wait 8"));
        Assert.True(gear.isPlaying);

        Do("touch DeathZone");
        Assert.False(gear.isPlaying);
    }
}
