/*
 * Exercises library classes one by one in a started game: the named event hub, the health bar
 * listening to it, the object pool, the animator state helper and the SDK bridge. Objects are
 * built by hand with new GameObject and AddComponent, and Driver.Step or host commands move frames
 * on. The SDK tests rely on AndroidJavaObject here printing each call with "no Java VM" and
 * throwing.
 */
using System.Reflection;
using MelraTo.ThirdPersonSystem;
using MelraTo.ThirdPersonSystem.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LibraryTests : Play
{
    [Fact]
    public void GlobalEventsRunEveryActionAddedUnderItsName()
    {
        Start();
        var target = new GameObject("Target");
        int runs = 0;
        // Only the two Hit actions run: the first adds 1 because the object is the target, the
        // second adds 10, so runs ends at 11.
        GlobalEvents.AddEvent("Hit", (obj, value) => runs += obj == target ? (int)value : 1000);
        GlobalEvents.AddEvent("Hit", (obj, value) => runs += 10);
        GlobalEvents.AddEvent("Miss", (obj, value) => runs += 100);
        GlobalEvents.ExecuteEvent("Hit", target, 1);

        Assert.Equal(11, runs);
        Assert.Equal(2, GlobalEvents.gameEvents.Count);
    }

    [Fact]
    public void ThePlayersHealthBarFillsToHealthOverMaximum()
    {
        Start();
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<HealthManager>().MaximumHealth = 200;
        var bar = new GameObject("HealthBar");
        bar.SetActive(false);
        var image = bar.AddComponent<Image>();
        // as the scene sets the serialized field
        typeof(HealthBarUIManager).GetField("m_HealhtBarImage", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bar.AddComponent<HealthBarUIManager>(), image);
        bar.SetActive(true);

        // Health 50 of a maximum 200 fills a quarter. The same event sent for the bar rather than
        // the player-tagged object leaves the fill at 0.25.
        GlobalEvents.ExecuteEvent("OnHealthChanged", player, 50f);
        Assert.Equal(0.25f, image.fillAmount);
        GlobalEvents.ExecuteEvent("OnHealthChanged", bar, 10f);
        Assert.Equal(0.25f, image.fillAmount);
        new GameObject("Events").AddComponent<GlobalEvents>(); // wakes after the bar in the same load
        GlobalEvents.ExecuteEvent("OnHealthChanged", player, 100f);
        Assert.Equal(0.5f, image.fillAmount);
    }

    [Fact]
    public void ObjectPoolerSpawnsPooledCopiesInTurn()
    {
        Start();
        new GameObject("Pooler").AddComponent<ObjectPooler>();
        var prefab = new GameObject("Coin");
        var parent = new GameObject("Parent").transform;
        parent.position = new Vector3(10, 0, 0);

        GameObject first = ObjectPooler.Instance.Spawn(prefab, new Vector3(1, 2, 3), Quaternion.identity, parent);
        Assert.Equal(("Coin(Clone)", true, new Vector3(1, 2, 3)), (first.name, first.activeSelf, first.transform.position));
        Assert.Same(parent, first.transform.parent);
        // Forty-nine more spawns each give another copy, and the fifty-first call gives back the
        // first, so copies are reused in turn.
        for (int i = 1; i < 50; i++)
            Assert.NotSame(first, ObjectPooler.Instance.Spawn(prefab));
        Assert.Same(first, ObjectPooler.Instance.Spawn(prefab));
        ObjectPooler.Instance.Remove(first);
        Assert.False(first.activeSelf);
    }

    [Fact]
    public void AnimatorManagerCrossFadesOnceAndEasesTheLayer()
    {
        Start();
        var body = new GameObject("Body");
        var animator = body.AddComponent<Animator>();
        animator.AddState("Idle");
        var manager = body.AddComponent<AnimatorManager>();
        animator.SetLayerWeight(0, 0);

        manager.SetAnimatorState("Air.Falling");
        Driver.Step();
        Assert.Equal("Air.Falling", animator.currentState);
        // One frame after the call, the weight is partway between 0 and 1 rather than set at once;
        // thirty frames later it is close to 1.
        Assert.InRange(animator.GetLayerWeight(0), 0.01f, 0.9f);
        animator.Play("Idle");
        Driver.Step(30);
        Assert.Equal("Idle", animator.currentState);
        Assert.InRange(animator.GetLayerWeight(0), 0.99f, 1f);
    }

    [Fact]
    public void SdkCallsReachTheAndroidBridgeAndFallBack()
    {
        Start();
        bool rewarded = false, paid = false;
        SDKManager.Instance.Inter();
        SDKManager.Instance.Native(2);
        SDKManager.Instance.Video(() => rewarded = true);
        SDKManager.Instance.Pay(() => paid = true);
        // Do returns everything printed since the last Do, so the four SDK calls' lines are in
        // printed. Though every Java call throws, the video's reward is expected to run and the
        // payment's is not.
        string printed = Do("key Escape");

        foreach (string call in new[] { "showInterAd()", "showNativeAd(2)", "showVideoAd()", "doPay()" })
            Assert.Contains("currentActivity." + call + ": no Java VM", printed);
        Assert.True(rewarded);
        Assert.False(paid);
        Assert.DoesNotContain("exitGame", printed);
        SDKManager.Instance.QuitCallBack("");
        Assert.True(Driver.QuitRequested);
    }

    [Fact]
    public void AHiddenBannerIsHiddenAgainEachFrame()
    {
        Start();
        SDKManager.Instance.Banner(false);
        // Splitting on the text gives one more piece than it has matches, so four re-hides are
        // expected within 0.05 seconds.
        Assert.Equal(4, Do("wait 0.05").Split("showBannerAd(False)").Length - 1);

        SDKManager.Instance.Banner(true);
        Assert.DoesNotContain("showBannerAd(False)", Do("wait 0.05"));
    }
}
