/*
 * Tests of the UI widgets, each built alone with Make and driven by direct calls, taps and frames
 * of a given length through EngineHost. Private fields are read with Field and set with
 * EngineHost.Set. The tests check scale animations, click and press callbacks, animator triggers
 * and bools, colors and fill amounts, and that Listen and Unlisten start and stop callbacks.
 * Widgets that click through an InteractableComponent get one from OnInteract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteractableInterface.StandartView;
using Other;
using Survival.Drawers;
using Survival.Widgets.Craft;
using Survival.Widgets.UI;
using Survival.Widgets.UI.Button;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : EngineTest
{
    /// <summary>
    /// Adds an InteractableComponent whose private click event calls onClick, for widgets that
    /// click through that component.
    /// </summary>
    private static void OnInteract(Component owner, UnityAction onClick)
    {
        var clicked = new UnityEvent();
        clicked.AddListener(onClick);
        EngineHost.Set(owner.gameObject.AddComponent<InteractableComponent>(), "_onClick", clicked);
    }

    [Fact]
    public void SimpleButtonPressesOverItsTimeAndClicksUntilUnlistened()
    {
        var button = Make<UISimpleButton>();
        int clicks = 0;
        button.Listen(() => clicks++);
        button.OnPointerDown(null);
        EngineHost.Frame(0.1f);
        // A press shrinks the button to 0.9 within 0.1 seconds.
        Assert.Equal(0.9f, button.transform.localScale.x, 3);
        button.OnPointerUp(null);
        EngineHost.Frame(0.1f);
        // Release restores the scale and counts as the click.
        Assert.Equal((1f, 1), (button.transform.localScale.x, clicks));
        button.Unlisten();
        Tap(button);
        Assert.Equal(1, clicks);

        var panelButton = Make<UIButtonForMainScreenPanel>();
        EngineHost.Set(panelButton, "_scale", 1.2f);
        EngineHost.Set(panelButton, "_time", 0.5f);
        panelButton.Listen(() => { });
        panelButton.OnPointerDown(null);
        EngineHost.Frame(0.25f);
        // Scale 1.2 over 0.5 seconds: a quarter second in, halfway through, gives 1 + 0.2 / 2 =
        // 1.1.
        Assert.Equal(1.1f, panelButton.transform.localScale.x, 3);
    }

    [Fact]
    public void AudioButtonPlaysItsClipThenClicksAndReportsThePress()
    {
        var player = Make<AudioPlayer>();
        var source = Field<AudioSource>(player, "_audioSource");
        var button = Make<UIAudioButton>();
        var clip = new AudioClip();
        EngineHost.Set(button, "_audioPlayer", player);
        EngineHost.Set(button, "_onClickSound", clip);
        var events = new List<string>();
        button.Listen(() => events.Add("click"), (down, data) => events.Add("press " + down));
        Tap(button);
        // The press is reported both before and after the click.
        Assert.Equal(new[] { "press True", "click", "press False" }, events);
        // The click sound plays once through the player's audio source.
        Assert.Equal(new[] { clip }, source.Played);
    }

    [Fact]
    public void SelectorAndAnimatorButtonsHideTheFrameShowHideAndChangeView()
    {
        var button = Make<UIAnimatorButton>();
        var animator = button.GetComponent<Animator>();
        var selecter = Field<InteractableSelecter>(button, "_selecter");
        Tap(button);
        // Tapping hides the selecter frame.
        Assert.False(selecter.gameObject.activeSelf);

        int hidden = 0, changed = 0;
        button.Show(true);
        button.Show(false, () => hidden++);
        Assert.True(button.gameObject.activeSelf);
        button.gameObject.SendMessage("EndHide");
        button.gameObject.SendMessage("EndHide");
        // A hide finishes only on EndHide; the callback runs on the first EndHide and not on the
        // second.
        Assert.Equal((false, 1), (button.gameObject.activeSelf, hidden));

        button.Show(true);
        button.ChangeView(() => changed++);
        button.gameObject.SendMessage("EndHide");
        // ChangeView plays a hide and calls back on EndHide, but leaves the button active.
        Assert.Equal((true, 1), (button.gameObject.activeSelf, changed));
        Assert.Equal(new[] { "Show", "Hide", "Hide" }, animator.Triggers);

        // With the animator disabled, hiding deactivates the button at once and sends no trigger.
        animator.enabled = false;
        button.Show(false);
        Assert.Equal((false, 3), (button.gameObject.activeSelf, animator.Triggers.Count));
    }

    [Fact]
    public void ActionButtonClicksOnLeaveAndShowsOnlyAReloadNearThePress()
    {
        var button = Make<UIActionButton>();
        int clicks = 0;
        OnInteract(button, () => clicks++);
        var fill = Field<Image>(Field<UIRoundProgressBar>(button, "_reload"), "_fill");
        EngineHost.Frame();

        ((IPointerDownHandler)button).OnPointerDown(null);
        // The reload starts while the button is pressed, so its progress shows: after 1 of 2
        // seconds the fill is 1 / 2.
        new ArmsDrawer().StartReload(2f);
        EngineHost.Frame(1f);
        Assert.Equal(0.5f, fill.fillAmount, 3);
        button.OnPointerExit(null);
        button.OnPointerExit(null);
        // Leaving the button clicks once, and a second exit does not click again.
        Assert.Equal(1, clicks);

        EngineHost.Frame(1f);
        new ArmsDrawer().StartReload(2f);
        // A reload started long after the press leaves the fill at 1.
        Assert.Equal(1f, fill.fillAmount);
    }

    [Fact]
    public void ControlButtonShowsSpriteDurabilityAmmoBlinkAndBorder()
    {
        var button = Make<UIControlButton>();
        var image = Field<Image>(button, "_image");
        var durability = Field<Image>(button, "_durabilityImage");
        var ammo = Field<Text>(button, "_amountAmmoText");
        var panel = FieldObject(button, "_ammoPanel");
        var border = Field<Image>(button, "_border");
        EngineHost.Set(button, "_animator", button.GetComponent<Animator>());
        EngineHost.Set(button, "_damageColor", new Gradient
        {
            colorKeys = new[] { new GradientColorKey(new Color(1f, 0f, 0f), 0f), new GradientColorKey(new Color(0f, 1f, 0f), 1f) }
        });

        button.SetSprite(new Sprite(), true);
        // SetSprite with true tints the image gray at half alpha, 128 of 255 per channel.
        Assert.Equal(new Color(128 / 255f, 128 / 255f, 128 / 255f, 128 / 255f), image.color);
        button.SetDurability(0.25f);
        // Durability 0.25 reads the gradient at 0.25: red 1 - 0.25 = 0.75, green 0.25, blue 0.
        Assert.Equal((true, 0.25f, new Color(0.75f, 0.25f, 0f)), (durability.gameObject.activeSelf, durability.fillAmount, durability.color));
        button.SetDurability(0f);
        // Zero durability hides the bar.
        Assert.False(durability.gameObject.activeSelf);
        button.SetAmmo(-1);
        // A negative count hides the ammo panel but is still written into the text.
        Assert.Equal((false, "-1"), (panel.activeSelf, ammo.text));
        button.SetAmmo(5);
        Assert.Equal((true, "5"), (panel.activeSelf, ammo.text));
        button.Blink(true);
        button.SetButtonMain(true);
        // Blink sets the animator's Cond bool, and SetButtonMain gives the border 219, 164, 53 out
        // of 255.
        Assert.True(button.GetComponent<Animator>().GetBool("Cond"));
        Assert.Equal(new Color(219 / 255f, 164 / 255f, 53 / 255f), border.color);
    }

    [Fact]
    public void TabSwitchGroupReportsTapsAndLightsTheMatch()
    {
        var group = Make<UITabSwitchGroup>();
        var clicks = new List<string>();
        var tabs = new[] { "a", "b" }.Select(uid =>
        {
            var tab = Make<UITabSwitch>();
            EngineHost.Set(tab, "_uid", uid);
            OnInteract(tab, () => clicks.Add(uid));
            // Each tab gets its uid and an interactable that records the uid when clicked.
            return (tab, highlight: Field<Image>(tab, "_highlight"));
        }).ToList();
        EngineHost.Set(group, "_switches", tabs.Select(t => t.tab).ToArray());
        string tapped = null;
        group.Listen(uid => tapped = uid);
        Tap(tabs[1].tab);
        Assert.Equal("b", tapped);

        group.SetSwitch("a");
        // SetSwitch clicks the matching tab's interactable and lights only that tab's highlight.
        Assert.Equal(new[] { "a" }, clicks);
        Assert.Equal((true, false), (tabs[0].highlight.enabled, tabs[1].highlight.enabled));
        group.SetSwitchVisible("b", false);
        // SetSwitchVisible hides one tab; HideSwitches then hides them all.
        Assert.Equal((true, false), (tabs[0].tab.gameObject.activeSelf, tabs[1].tab.gameObject.activeSelf));
        group.HideSwitches();
        Assert.False(tabs[0].tab.gameObject.activeSelf);
    }

    [Fact]
    public void CraftButtonCraftsOnceWhileActiveAndFinishesOnDoneOrUnlisten()
    {
        var craft = Make<UICraftButton>();
        var animator = Field<Animator>(craft, "_anim");
        var label = Field<Text>(craft, "_label");
        Field<Image>(craft, "_image");
        EngineHost.Set(craft, "_activeColor", new Color(0f, 1f, 0f));
        int started = 0, done = 0;
        craft.Listen(() => started++, () => done++);
        Tap(craft);
        // Before Activate, a tap does not start a craft.
        Assert.Equal(0, started);

        craft.Activate();
        EngineHost.Frame(0.25f);
        // A quarter second after activation, the label shows the active color.
        Assert.Equal(new Color(0f, 1f, 0f), label.color);
        Tap(craft);
        Tap(craft);
        // While a craft plays, another tap does not trigger Action again.
        Assert.Equal(new[] { "Action" }, animator.Triggers);
        craft.gameObject.SendMessage("OnAnimationDone");
        // OnAnimationDone finishes the craft: done is called and Playing turns false.
        Assert.Equal((1, 1, false), (started, done, craft.Playing));

        Tap(craft);
        craft.Unlisten();
        craft.Unlisten();
        // Unlisten finishes a running craft, once even when it is called twice.
        Assert.Equal((2, 2), (started, done));
    }

    [Fact]
    public void VideoBlinkTimeOfferAndDublonViews()
    {
        var button = Make<UIVideoButton>();
        var variants = new[] { "_videoButton", "_dublonsButton", "_noInternetButton" }.Select(f => FieldObject(button, f)).ToList();
        var cost = Field<Text>(button, "_costText");
        button.Initialize(UIVideoButton.ButtonType.Dublons);
        // Only the object for the chosen type is active.
        Assert.Equal(new[] { false, true, false }, variants.Select(v => v.activeSelf));
        // Assert.Throws needs exactly Exception, so None must throw that base type.
        Assert.Throws<Exception>(() => button.Initialize(UIVideoButton.ButtonType.None));
        button.SetCost(15);
        button.Blink();
        button.Off();
        Assert.Equal("15", cost.text);
        Assert.Equal(new[] { "Blink", "Off" }, button.GetComponent<Animator>().Triggers);

        var offer = Make<TimeOfferButton>();
        var icon = Field<Image>(offer, "_icon");
        var timer = Field<Text>(offer, "_timer");
        offer.SetIcon("offer_pack");
        // 90061 seconds are 25 h 1 min 1 s; hours past 24 are kept, not wrapped into days.
        offer.SetTime(90061);
        // The icon sprite is named by the id given to SetIcon.
        Assert.Equal(("offer_pack", "25:01:01"), (icon.sprite.name, timer.text));

        var dublon = Make<UIDublonView>();
        var animator = Field<Animator>(dublon, "_animator");
        var shop = Field<UISimpleButton>(dublon, "_shop");
        int shops = 0;
        dublon.Listen(() => shops++);
        Tap(shop);
        dublon.Unlisten();
        Tap(shop);
        dublon.Show();
        dublon.Hide();
        // After Unlisten the shop tap is ignored; IsEnabled is true after a Show followed by a
        // Hide.
        Assert.Equal((1, true), (shops, animator.GetBool("IsEnabled")));
        Assert.Equal(new[] { "Show", "Hide" }, animator.Triggers);
    }

    [Fact]
    public void WorldButtonClicksOnlyWithAListener()
    {
        var world = Make<UIWorldButton>();
        int clicks = 0;
        // Without a listener, OnClick does nothing.
        world.OnClick();
        world.Listen(() => clicks++);
        world.OnClick();
        world.Unlisten();
        world.OnClick();
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void DropZoneTakesOnlyDragsFromACellOntoANamedZone()
    {
        var source = Make<ItemDropZone>("Inventory");
        var zone = Make<ItemDropZone>("ItemDropZone");
        var misnamed = Make<ItemDropZone>("Chest");
        int drops = 0;
        zone.Listen(() => drops++);
        misnamed.Listen(() => drops += 100);
        var cell = new GameObject("Inventory_Cell(Clone)");
        void Drag(GameObject from, GameObject to)
        {
            // Both drag events go to the source zone, yet a valid drop runs the listener of the
            // zone it ends on.
            source.OnBeginDrag(new PointerEventData { pointerEnter = from });
            source.OnEndDrag(new PointerEventData { pointerEnter = to });
        }

        Drag(cell, zone.gameObject);
        Drag(zone.gameObject, zone.gameObject);
        Drag(cell, misnamed.gameObject);
        Drag(cell, null);
        // Only the first drag counts: the others start on a zone, end on a zone with another name,
        // or end on nothing.
        Assert.Equal(1, drops);
    }

    [Fact]
    public void SizeFitterSetsTheHeightAtTheEndOfTheFrame()
    {
        var fitter = Make<NewInventorySizeFitter>();
        var baseTransform = new GameObject().transform;
        var target = new GameObject().transform;
        baseTransform.sizeDelta = new Vector2(300f, 400f);
        target.sizeDelta = new Vector2(200f, 100f);
        EngineHost.Set(fitter, "_baseTransform", baseTransform);
        EngineHost.Set(fitter, "_transform", target);
        fitter.Refresh(50f);
        // Refresh does not change the height within the same frame.
        Assert.Equal(100f, target.sizeDelta.y);
        EngineHost.Frame();
        // When the frame ends, the height becomes the base height plus the offset, 400 + 50 = 450,
        // and the width is unchanged.
        Assert.Equal(new Vector2(200f, 450f), target.sizeDelta);
    }
}
