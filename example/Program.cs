// The engine's part for the main scene, and no more: it builds the scene as the scene file would,
// runs it on the stand-in engine, takes the steps given on the command line and prints the outcome.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DefaultNamespace.MainScreen;
using LocalPushNotification.StationPush;
using Other;
using Push.Local;
using Save;
using Survival.Map;
using Survival.Widgets.UI.Button;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Zenject;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the main scene's objects by hand, sets their serialized fields by reflection through
/// EngineHost.Set, and drives frames, taps and engine messages from the command-line steps.
/// </summary>
public static class MainScene
{
    // The window and the objects under it.
    public static readonly List<GameObject> WindowObjects = new List<GameObject>();

    // Builds the main scene on a new stand-in scene, with dataDir as the persistent data path,
    // and runs its first frame.
    public static SceneContext Load(string dataDir)
    {
        // The engine state and WindowObjects are static, so both are cleared first; otherwise a
        // second Load would still find the first scene's objects.
        EngineHost.Reset();
        WindowObjects.Clear();
        Directory.CreateDirectory(dataDir);
        // Must be set before the installer runs, because its DataService reads and writes
        // save.json under this path as soon as it is made.
        Application.persistentDataPath = dataDir;

        var window = new GameObject("MainScreenWindow").AddComponent<MainScreenWindow>();
        // The window is made inactive before anything is put under it. Until something activates
        // it, neither it nor its children wake or get Start and Update.
        window.gameObject.SetActive(false);
        WindowObjects.Add(window.gameObject);
        var sandboxPopup = Field<Animator>(window, "_sandboxAnimator", window, "SandboxPopup");
        var premiumPopup = Field<Animator>(window, "_premiumAnimator", window, "PremiumPopup");
        // The object's name comes from the field: _playButton becomes PlayButton, which is also
        // the step that taps it.
        foreach (var button in new[] { "_playButton", "_startSandboxButton", "_openSandboxButton", "_openPremiumButton" })
            Field<UISimpleButton>(window, button, window);
        Field<Text>(window, "_expiredText", window);
        Field<UISimpleButton>(window, "_buySandboxButton", sandboxPopup);
        Field<UISimpleButton>(window, "_premiumButton", premiumPopup);
        EngineHost.Set(window, "_closeSandboxButton", new[] { Add<UISimpleButton>("CloseSandboxButton", sandboxPopup) });
        EngineHost.Set(window, "_closePremiumButton", new[] { Add<UISimpleButton>("ClosePremiumButton", premiumPopup) });

        // With a null parent these are root objects, active from the start and left out of
        // WindowObjects.
        var installer = Add<MainScreenInstaller>("Installer", null);
        Field<SidePanelManager>(installer, "_sidePanel", null);
        Field<Loading>(installer, "_loading", null);
        var videoPlayer = Field<MyVideoPlayer>(installer, "_videoPlayer", null);
        // The engine's VideoPlayer shares the object with MyVideoPlayer, which stays hidden until
        // ShowVideo activates it.
        EngineHost.Set(videoPlayer, "_videoPlayer", videoPlayer.gameObject.AddComponent<VideoPlayer>());
        videoPlayer.gameObject.SetActive(false);
        var audioPlayer = Field<AudioPlayer>(installer, "_audioPlayer", null);
        EngineHost.Set(audioPlayer, "_audioSource", audioPlayer.gameObject.AddComponent<AudioSource>());
        EngineHost.Set(installer, "_window", window);
        // The text is read from the Resources folder next to the program; a missing file throws
        // here.
        EngineHost.Set(installer, "_localization",
            new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.json"))));
        Add<StationPushListener>("StationPushListener", null);

        var context = new GameObject("SceneContext");
        // SceneContext is added while its object is inactive, so its Awake waits until
        // _monoInstallers is set and the object is activated.
        context.SetActive(false);
        var sceneContext = context.AddComponent<SceneContext>();
        EngineHost.Set(sceneContext, "_monoInstallers", new MonoInstaller[] { installer });
        context.SetActive(true);

        // The first frame runs Start on each active behaviour, so MainScreenInstaller.Start shows
        // the main screen here.
        EngineHost.Frame();
        return sceneContext;
    }

    private static T Add<T>(string name, Component parent) where T : Component
    {
        var gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent.transform);
            WindowObjects.Add(gameObject);
        }
        return gameObject.AddComponent<T>();
    }

    // A new object for a serialized field, named after it (_playButton: PlayButton) unless named.
    private static T Field<T>(Component owner, string field, Component parent, string name = null) where T : Component
    {
        // Drops the first character and capitalizes the second, so the field name needs at least
        // two characters.
        var component = Add<T>(name ?? char.ToUpper(field[1]) + field.Substring(2), parent);
        EngineHost.Set(owner, field, component);
        return component;
    }

    public static void Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: DATA_DIR [STEP...]  (pause, resume, quit, or the name of a button to tap)");
            return;
        }

        var context = Load(args[0]);
        foreach (var step in args.Skip(1))
        {
            Console.WriteLine("> " + step);
            // pause and resume send OnApplicationPause to every object, with true and false.
            if (step == "pause" || step == "resume")
                EngineHost.Broadcast("OnApplicationPause", step == "pause");
            else if (step == "quit")
                Application.Quit();
            else
            {
                // Find sees only objects active in the hierarchy, so a button inside a hidden
                // popup stops the run with an error. The frame after the tap moves tweens one 1/60
                // s step.
                EngineHost.Tap(GameObject.Find(step) ?? throw new ArgumentException("No active object named " + step));
                EngineHost.Frame();
            }
        }

        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("SandboxEnabled: " + SaveGameManager.SandboxEnabled);
        // Uses activeInHierarchy, so objects under the hidden window count as inactive.
        Console.WriteLine("Active: " + string.Join(", ", WindowObjects.Where(o => o.activeInHierarchy).Select(o => o.name)));
        foreach (var animator in Object.FindObjectsOfType<Animator>())
            Console.WriteLine(animator.name + " triggers: " + string.Join(", ", animator.Triggers));
        // The PushManager bound by the installer; its notifications print in id order.
        foreach (var push in context.Container.Resolve<PushManager>().Controller.Scheduled)
            Console.WriteLine($"Push {push.Key} in {push.Value.Seconds} s: {push.Value.Title} / {push.Value.Text}");
    }
}
