using Xunit;

public class StartTests : Play
{
    [Fact]
    public void FirstLevelBuildsTheTowerAndHandsOverTheControls()
    {
        Start();
        StartLevel();
        string shown = Do("show");

        Assert.Matches(@"tower: FirstFloor\(Clone\) Floor\d\(Clone\) Roof\(Clone\)\r?\n", shown);
        Assert.Contains("hero Hero0(Clone) (0, 1, -4.8)", shown);
        Assert.Contains("TextLevel=关卡: 1", shown);
        Assert.Contains("lockControll False", shown);
        Assert.Contains("music: AudioPlay", shown);
    }
}
