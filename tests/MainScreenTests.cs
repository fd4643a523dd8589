/*
 * Tests of the main screen that load the main scene on a temporary data directory, find window
 * objects by name, tap them through EngineHost, and check which objects are active, their sibling
 * order, the animator triggers and the active scene's name. Reloading the same directory within a
 * test shows what was saved, and writing save.json before a reload sets the player's state. Store
 * payments go through the container that MainScene.Load returns.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Acme.Market;
using Save;
using Survival.Map;
using Survival.Models;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;
using Object = UnityEngine.Object;

public class MainScreenTests : EngineTest
{
    /// <summary>
    /// A new GUID directory per test instance; xUnit builds one instance per test, so every test
    /// starts without a save.
    /// </summary>
    private readonly string _dataDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

    /// <summary>
    /// Single throws when no window object, or more than one, has this name, so a renamed or
    /// duplicated object fails here.
    /// </summary>
    private static GameObject Find(string name) => MainScene.WindowObjects.Single(o => o.name == name);

    private static void Tap(string name) => EngineHost.Tap(Find(name));

    private static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void ShowPutsTheSidePanelOverTheWindowAndOffersTheSandboxByLevel()
    {
        MainScene.Load(_dataDir);
        var window = Find("MainScreenWindow").transform;
        var sidePanel = Object.FindObjectsOfType<SidePanelManager>()[0].transform;
        Assert.True(window.gameObject.activeSelf);
        Assert.Same(window, sidePanel.parent);
        // The side panel must be the window's last child, which Unity UI draws over its earlier
        // siblings.
        Assert.Equal(window.childCount - 1, sidePanel.GetSiblingIndex());
        // Without a save the sandbox can only be opened for purchase, not started.
        Assert.Equal((true, false), (Find("OpenSandboxButton").activeSelf, Find("StartSandboxButton").activeSelf));

        // A player level of 9 alone is enough for the reload to swap the open button for the start
        // button.
        File.WriteAllText(Path.Combine(_dataDir, "save.json"), "{\"save.player\": {\"Level\": 9}}");
        MainScene.Load(_dataDir);
        Assert.Equal((false, true), (Find("OpenSandboxButton").activeSelf, Find("StartSandboxButton").activeSelf));
    }

    [Fact]
    public void PlayHidesTheWindowPlaysTheIntroThenLoadsTheGame()
    {
        MainScene.Load(_dataDir);
        SaveGameManager.SandboxEnabled = true;
        string sceneAtVideoEnd = null;
        // Records the scene when the intro video ends, so the test can tell the game scene was
        // loaded only afterwards.
        Object.FindObjectsOfType<VideoPlayer>()[0].loopPointReached += source => sceneAtVideoEnd = Scene;
        Tap("PlayButton");
        // Play clears the sandbox flag that was set just before it.
        Assert.Equal((false, false), (Find("MainScreenWindow").activeSelf, SaveGameManager.SandboxEnabled));
        Assert.Equal(("Main", "Game"), (sceneAtVideoEnd, Scene));
    }

    [Fact]
    public void SandboxIsBoughtKeptAndStartedOnlyOnceUnlocked()
    {
        MainScene.Load(_dataDir);
        // While the sandbox is locked, the start button leaves the scene at Main.
        Tap("StartSandboxButton");
        Assert.Equal("Main", Scene);

        var popup = Find("SandboxPopup").GetComponent<Animator>();
        var sidePanel = Object.FindObjectsOfType<SidePanelManager>()[0].transform;
        Tap("OpenSandboxButton");
        // The popup opens above the side panel, which drops one place; closing puts the panel back
        // on top.
        Assert.Equal(sidePanel.parent.childCount - 1, popup.transform.GetSiblingIndex());
        Assert.Equal(sidePanel.parent.childCount - 2, sidePanel.GetSiblingIndex());
        Tap("CloseSandboxButton");
        Assert.Equal(sidePanel.parent.childCount - 1, sidePanel.GetSiblingIndex());
        Tap("OpenSandboxButton");
        Tap("BuySandboxButton");
        // Buying closes the popup, which gives the second Hide.
        Assert.Equal(new[] { "Show", "Hide", "Show", "Hide" }, popup.Triggers);
        Assert.True(Find("StartSandboxButton").activeSelf);

        // Reloading the same directory shows that the purchase was saved.
        MainScene.Load(_dataDir);
        Assert.True(Find("StartSandboxButton").activeSelf);
        // Cleared so the next assertion proves that the start button set it.
        SaveGameManager.SandboxEnabled = false;
        Tap("StartSandboxButton");
        Assert.True(SaveGameManager.SandboxEnabled);
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void PremiumIsOnlyWhatTheStorePaysAndThePopupsExcludeEachOther()
    {
        var context = MainScene.Load(_dataDir);
        var premium = Find("PremiumPopup").GetComponent<Animator>();
        var sandbox = Find("SandboxPopup").GetComponent<Animator>();
        Tap("OpenPremiumButton");
        Tap("OpenSandboxButton");
        // The sandbox popup ignores its button while the premium popup is open.
        Assert.Empty(sandbox.Triggers);
        Tap("PremiumButton");
        // Without a payment the premium button grants nothing and shows no expiry.
        Assert.False(SubscriptionManager.IsPremium);
        Assert.False(Find("ExpiredText").activeSelf);
        Tap("ClosePremiumButton");
        Tap("OpenSandboxButton");
        // The premium popup likewise stays closed while the sandbox popup is open, so only the
        // first opening's Show and Hide are recorded.
        Tap("OpenPremiumButton");
        Assert.Equal(new[] { "Show", "Hide" }, premium.Triggers);
        Tap("CloseSandboxButton");

        var expiry = DateTime.UtcNow.AddDays(7);
        // A week's subscription paid through the scene's own Store; premium comes only from this
        // payment.
        context.Container.Resolve<Store>().Pay(new Subscription("premium.week", expiry));
        Tap("OpenPremiumButton");
        Tap("PremiumButton");
        Assert.True(SubscriptionManager.IsPremium);
        // After a payment the premium button closes the popup.
        Assert.Equal(new[] { "Show", "Hide", "Show", "Hide" }, premium.Triggers);
        Assert.True(Find("ExpiredText").activeSelf);
        // The expiry is shown in local time in the installed UI culture's general format, after a
        // CRLF break.
        Assert.Equal("Premium until\r\n" + expiry.ToLocalTime().ToString("G", CultureInfo.InstalledUICulture),
            Find("ExpiredText").GetComponent<Text>().text);
        // Once premium, the button that opens the premium popup is hidden.
        Assert.False(Find("OpenPremiumButton").activeSelf);
    }
}
