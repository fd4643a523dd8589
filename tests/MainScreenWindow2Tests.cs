/*
 * Tests of MainScreenWindow2 built alone with Make, with its private fields read by name: button
 * wiring and ads, the exit ad on Escape, and the sandbox, play-name and side-panel setters.
 */
using System.Linq;
using MainScreen;
using Survival.Map;
using Survival.Widgets.UI.Button;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainScreenWindow2Tests : EngineTest
{
    private class QuitWatcher : MonoBehaviour
    {
        public string LastAdAtQuit;

        /// <summary>
        /// LastOrDefault leaves null when no interstitial was shown before quitting.
        /// </summary>
        private void OnApplicationQuit() => LastAdAtQuit = MyAdsManager.Instance.Interstitials.LastOrDefault();
    }

    [Fact]
    public void ListenWiresTheButtonsAndShowsTheAdsThenTheBannerEvery30Seconds()
    {
        var window = Make<MainScreenWindow2>();
        var play = Field<UISimpleButton>(window, "_playButton");
        var sandbox = Field<UISimpleButton>(window, "_sandboxButton");
        var ads = MyAdsManager.Instance;
        ads.Interstitials.Clear();
        int plays = 0, sandboxes = 0;
        window.Listen(() => plays++, () => sandboxes++);
        // Listen shows the main-menu interstitial exactly once and opens the game banner.
        Assert.Equal(("intervalmainmenu", "bannergame"), (ads.Interstitials.Single(), ads.Banner));

        Tap(play);
        Tap(sandbox);
        window.Unlisten();
        Tap(play);
        Tap(sandbox);
        // Taps after Unlisten are not counted.
        Assert.Equal((1, 1), (plays, sandboxes));

        // Once closed, the banner stays closed through 29 one-second frames and returns on the
        // 30th.
        ads.closeBanner();
        for (int second = 0; second < 29; second++)
            EngineHost.Frame(1f);
        Assert.Null(ads.Banner);
        EngineHost.Frame(1f);
        Assert.Equal("bannergame", ads.Banner);
    }

    [Fact]
    public void EscapeShowsTheExitAdThenQuits()
    {
        Make<MainScreenWindow2>();
        var watcher = Make<QuitWatcher>();
        EngineHost.Frame();
        // An ordinary frame does not quit.
        Assert.Null(watcher.LastAdAtQuit);
        EngineHost.Frame(1f / 60f, KeyCode.Escape);
        // The exit interstitial has already been shown when the quit message arrives.
        Assert.Equal("intervalexit", watcher.LastAdAtQuit);
    }

    [Fact]
    public void SandboxButtonPlayNameAndSidePanelFollowTheirSettings()
    {
        var window = Make<MainScreenWindow2>();
        var image = Field<Image>(window, "_sandboxImage");
        var green = FieldObject(window, "_greenButton");
        var gray = FieldObject(window, "_grayButton");
        var material = new Material();
        EngineHost.Set(window, "_grayMaterial", material);
        window.EnableSandboxButton(false);
        // When disabled, the image takes the gray material and the gray variant replaces the green
        // one; enabling clears the material again.
        Assert.Equal((material, false, true), (image.material, green.activeSelf, gray.activeSelf));
        window.EnableSandboxButton(true);
        Assert.Equal((null, true, false), (image.material, green.activeSelf, gray.activeSelf));

        var name = Field<Text>(window, "_playButtonName");
        window.SetPlayButtonName("Play island");
        // The name is shown upper-cased.
        Assert.Equal("PLAY ISLAND", name.text);

        var sidePanel = Make<SidePanelManager>();
        sidePanel.transform.SetParent(window.transform);
        image.transform.SetParent(window.transform);
        window.SetSidePanel(sidePanel);
        Assert.Equal(1, sidePanel.transform.GetSiblingIndex());
    }
}
