// Stand-in for the device's local notifications: nothing is shown. It keeps the scheduled
// notifications by id (a new one with the same id replaces the old) for the host to list.
using System.Collections.Generic;

namespace Push.Local
{
    public class PushManager
    {
        public PushController Controller { get; } = new PushController();
    }

    public class PushController
    {
        public readonly SortedDictionary<int, (string Title, string Text, long Seconds)> Scheduled =
            new SortedDictionary<int, (string Title, string Text, long Seconds)>();

        public void SendPush(int id, string title, string text, long seconds) => Scheduled[id] = (title, text, seconds);

        public void CancelPush(int id) => Scheduled.Remove(id);

        public void CancelAllPush() => Scheduled.Clear();
    }
}
