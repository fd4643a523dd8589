/*
 * Tests of local push notifications. A save is written with station, study, trip and super box
 * timers ending a chosen number of seconds from now, and the main scene is loaded on it. Pause,
 * resume and quit messages are then sent while the test watches the PushManager controller's
 * schedule, keyed by notification id. The same dictionary is read after each event, so the test
 * sees the controller's changes to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Push.Local;
using Survival.Windows.Panels;
using UnityEngine;
using Xunit;
using Zenject;

public class StationPushTests : EngineTest
{
    private DiContainer _container;

    // The main scene on a save whose timers end in the given seconds (the stations 1, 2 and 3 times that).
    private SortedDictionary<int, (string Title, string Text, long Seconds)> Load(int seconds)
    {
        // Deadlines are stored as local DateTime ticks.
        long In(int s) => DateTime.Now.AddSeconds(s).Ticks;
        var dataDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dataDir);
        File.WriteAllText(Path.Combine(dataDir, "save.json"), JsonConvert.SerializeObject(new Dictionary<string, object>
        {
            ["save.stations"] = new[]
            {
                new { StationName = "Sawmill", Time = In(seconds), Receipt = "Receipt.Plank" },
                new { StationName = "Forge", Time = In(seconds * 2), Receipt = "Receipt.Ingot" },
                new { StationName = "Radar", Time = In(seconds * 3), Receipt = "" },
            },
            ["save.timer.study"] = new { Receipt = "Receipt.Axe", Time = In(seconds) },
            ["save.timer.trip"] = In(seconds),
            ["save.timer.superbox"] = In(seconds),
        }));
        // The container is kept so that tests can resolve scene services from it.
        _container = MainScene.Load(dataDir).Container;
        return _container.Resolve<PushManager>().Controller.Scheduled;
    }

    /// <summary>
    /// true means going to the background and false means coming back.
    /// </summary>
    private static void Pause(bool pause) => EngineHost.Broadcast("OnApplicationPause", pause);

    [Fact]
    public void PauseSchedulesEveryRunningTimerWithItsText()
    {
        var scheduled = Load(600);
        Pause(true);

        Assert.Equal(new[]
        {
            (100, "Sawmill", "The planks are ready", 600L), (101, "Forge", "Iron ingot - ready", 1200L),
            (110, "Study in progress", "Axe - studied", 600L), (111, "Radar", "The radar has finished its research", 1800L),
            (113, "Journey", "Your raft has arrived", 600L), (250, "Super box", "The super box is ready to open", 600L),
        }, scheduled.Where(p => p.Key < 114 || p.Key == 250) // seconds to the nearest ten
            .Select(p => (p.Key, p.Value.Title, p.Value.Text, (p.Value.Seconds + 5) / 10 * 10)));

        for (int i = 0; i < 5; i++)
        {
            // Ids 114, 116 and so on up to 122 are five free-coin reminders, one at 19:00 on each
            // of the next five days, within 5 seconds.
            Assert.Equal(("Game", "Free coins are waiting for you"), (scheduled[114 + 2 * i].Title, scheduled[114 + 2 * i].Text));
            Assert.Equal((DateTime.Today.AddDays(i + 1).AddHours(19) - DateTime.Now).TotalSeconds, scheduled[114 + 2 * i].Seconds, 5d);
        }
        // Ids 200 to 249 hold ten return reminders; the one with id 200 + n falls at 18:00, n days
        // from today.
        var back = scheduled.Where(push => push.Key >= 200 && push.Key < 250).ToList();
        Assert.Equal(10, back.Count);
        Assert.All(back, push => Assert.Equal(
            (DateTime.Today.AddDays(push.Key - 200).AddHours(18) - DateTime.Now).TotalSeconds, push.Value.Seconds, 5d));
    }

    [Fact]
    public void FinishedTimersAreNotScheduledOnQuit()
    {
        var scheduled = Load(-10);
        Application.Quit();
        // Finished timers leave only the five free-coin and ten return reminders: 5 + 10 = 15.
        Assert.Equal(15, scheduled.Count);
        Assert.All(scheduled.Keys, id => Assert.InRange(id, 114, 249));
    }

    [Fact]
    public void AnAdOnScreenOrAResumeCancelsEveryNotification()
    {
        var scheduled = Load(600);
        var advertise = _container.Resolve<AdvertiseShow>();
        Application.Quit();
        advertise.IsAdvertiseShowNow = true;
        // Pausing while an ad is on screen clears what the quit scheduled.
        Pause(true);
        Assert.Empty(scheduled);

        Pause(false);
        // Resuming clears the ad flag, so the next quit schedules again, and the resume after it
        // clears everything.
        Assert.False(advertise.IsAdvertiseShowNow);
        Application.Quit();
        Assert.NotEmpty(scheduled);
        Pause(false);
        Assert.Empty(scheduled);
    }
}
