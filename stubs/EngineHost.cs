// Not engine API: the engine's own part, for the host program (the example and the tests).
// It loads the scene's serialized fields, delivers input and engine messages, and steps frames.
// Nothing in src/ calls it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<Func<float, bool>> Tickers = new List<Func<float, bool>>();
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // A new, empty scene named Main.
        public static void Reset()
        {
            Objects.Clear();
            Tickers.Clear();
            SceneManager.Active = new Scene { name = "Main" };
        }

        // Work for the frame step: called with the frame's seconds until it returns false.
        internal static void Tick(Func<float, bool> ticker) => Tickers.Add(ticker);

        // Start once, then Update of every active, enabled behaviour; then coroutines and tweens.
        public static void Frame(float seconds = 1f / 60f, params KeyCode[] keysUp)
        {
            Input.KeysUp = keysUp;
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.Started))
            {
                behaviour.Started = true;
                Call(behaviour, "Start", null);
            }
            foreach (var behaviour in behaviours)
                Call(behaviour, "Update", null);
            foreach (var ticker in Tickers.ToList())
                if (!ticker(seconds))
                    Tickers.Remove(ticker);
            Input.KeysUp = new KeyCode[0];
        }

        // A tap as the event system sends it: pointer down, then pointer up.
        public static void Tap(GameObject target)
        {
            var data = new PointerEventData { pointerEnter = target };
            foreach (var handler in target.Components.OfType<IPointerDownHandler>().ToList())
                handler.OnPointerDown(data);
            foreach (var handler in target.Components.OfType<IPointerUpHandler>().ToList())
                handler.OnPointerUp(data);
        }

        // An engine message (OnApplicationPause, OnApplicationQuit) to every object of the scene.
        public static void Broadcast(string methodName, object value = null)
        {
            foreach (var gameObject in Objects.ToList())
                gameObject.SendMessage(methodName, value);
        }

        // Sets a serialized field by name, as the scene loader does.
        public static void Set(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, Members);
                if (info == null)
                    continue;
                info.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        internal static void Call(object target, string methodName, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, Members);
                if (method == null)
                    continue;
                method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
                return;
            }
        }
    }
}
