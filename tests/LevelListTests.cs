/*
 * Checks the paged level list opened from the home screen, reading each button's label. With 12
 * unlocked and nine per page, page 1 holds 1 to 9 and page 2 holds 10 to 12. The list opens on
 * page 2, Next wraps to 1 and Back wraps to 2, while 18 unlocked fills page 2 with 10 to 18.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelListTests : Play
{
    static string[] Buttons() =>
        Enumerable.Range(0, Find("ListLevel").transform.childCount).Select(i => Text("ListLevel/" + i + "/1")).ToArray();

    [Fact]
    public void TheListOpensOnTheLastPageAndWrapsBothWays()
    {
        Start("LevelUnlocked=12");
        Do("click GameManager ButPlayClick");
        Assert.Equal("2", Text("TextPage"));
        Assert.Equal(new[] { "10", "11", "12" }, Buttons());

        Do("click BoxLevelList ButNextPage");
        Assert.Equal("1", Text("TextPage"));
        Assert.Equal(Enumerable.Range(1, 9).Select(n => n.ToString()), Buttons());
        Do("click BoxLevelList ButBackPage");
        Assert.Equal(("2", 3), (Text("TextPage"), Buttons().Length));

        Do("click BoxLevelList ButClose", "wait 0.5");
        Assert.Null(GameObject.Find("BoxLevelList"));
    }

    [Fact]
    public void AFullLastPageShowsNineLevels()
    {
        Start("LevelUnlocked=18");
        Do("click GameManager ButPlayClick");

        Assert.Equal(("2", "18"), (Text("TextPage"), Buttons().Last()));
        Assert.Equal(9, Buttons().Length);
    }
}
