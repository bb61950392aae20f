/*
 * Drives the hero and coin stores through clicks. It checks coins, the selected and unlocked
 * heroes, the button's label and price, the yellow border on the selected hero's slot, and the
 * saved prefs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : Play
{
    /// <summary>
    /// Colour of the slot's child named 1; the asserts below expect yellow for the selected hero
    /// and white for the others.
    /// </summary>
    static Color Border(int hero) => Find("ListHeros/" + hero + "/1").GetComponent<Image>().color;

    [Fact]
    public void BuyingAHeroSpendsCoinsUnlocksSelectsAndSavesIt()
    {
        Start("PlayerCoin=1500");
        Do("click GameManager ButHeroStore");
        Assert.Equal(new[] { "Icon0", "Icon1", "Icon2" }, Find("ListHeros").transform.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { Color.yellow, Color.white, Color.white }, new[] { Border(0), Border(1), Border(2) });

        Do("click ListHeros/1 ButHeroClick");
        Assert.NotNull(Find("ContainShow/Model1(Clone)"));
        Assert.Equal("1000", Text("ButtonCost/Price/0"));
        // 1500 minus the 1000 price leaves 500, and hero 1 becomes both unlocked and selected.
        string printed = Do("click BoxHeroStore ButBuy");

        Assert.Equal((500, 1), (Modules.playerCoin, Modules.idHeroSelect));
        Assert.Equal(new[] { 0, 1 }, Modules.listHeroUnlock);
        Assert.Equal("-1000", Text("EffectBonus/0"));
        Assert.Contains("♪ AudioSounds: Unlock", printed);
        Assert.Contains("✦ ParticleUnlock", printed);
        // Removing "\r" lets the check pass with either line ending in the file.
        Assert.Contains("IdCharacter=1\nListCharacter=0;1", File.ReadAllText(prefs).Replace("\r", ""));
        Assert.Equal(Color.yellow, Border(1));
        // The box is still found right after the close click; only after 0.5 s is it gone from
        // active objects.
        Do("click BoxHeroStore ButClose", "wait 0.5");
        Assert.Null(GameObject.Find("BoxHeroStore"));
    }

    [Fact]
    public void TooFewCoinsOpensTheCoinStoreInstead()
    {
        Start("PlayerCoin=1500");
        // With 1500 coins the buy click on hero 2 leaves coins, selection and unlocks unchanged
        // and opens the coin store.
        Do("click GameManager ButHeroStore", "click ListHeros/2 ButHeroClick", "click BoxHeroStore ButBuy");

        Assert.True(Find("BoxCoinStore").activeSelf);
        Assert.Equal((1500, 0), (Modules.playerCoin, Modules.idHeroSelect));
        Assert.Equal(new[] { 0 }, Modules.listHeroUnlock);
    }

    [Fact]
    public void TheButtonSelectsTheChosenHeroOrAnUnlockedOneForFree()
    {
        // Hero 2 is already unlocked through ListCharacter, so choosing it spends nothing and
        // keeps the 10 coins.
        Start("PlayerCoin=10\nListCharacter=0;2");
        Do("click GameManager ButHeroStore");
        Assert.Equal("选择", Text("ButtonCost/Select/0"));
        Assert.False(Find("ButtonCost/Price").activeSelf);

        // The label changes when a hero other than the selected one is shown; after the click it
        // changes back.
        Do("click ListHeros/2 ButHeroClick");
        Assert.Equal("解锁", Text("ButtonCost/Select/0"));
        Do("click BoxHeroStore ButBuy");
        Assert.Equal((2, 10), (Modules.idHeroSelect, Modules.playerCoin));
        Assert.Equal("选择", Text("ButtonCost/Select/0"));
        Assert.Equal(Color.yellow, Border(2));
        Assert.Equal(Color.white, Border(0));
    }

    [Fact]
    public void CoinStoreOpensAndCloses()
    {
        Start();
        Do("click GameManager ButCoinStore");
        Assert.True(Find("BoxCoinStore").activeSelf);
        Do("click BoxCoinStore ButClose", "wait 0.5");
        Assert.Null(GameObject.Find("BoxCoinStore"));
    }

    [Fact]
    public void ChangeCharacterStepsTheHeroAndWrapsToTheFirst()
    {
        Start();
        Do("wait 0.1");
        // Starting from hero 0, three clicks give 1, 2 and then wrap to 0.
        int[] seen = Enumerable.Range(0, 3).Select(_ => { Do("click GameManager ChangeCharacter"); return Modules.idHeroSelect; }).ToArray();

        Assert.Equal(new[] { 1, 2, 0 }, seen);
    }
}
