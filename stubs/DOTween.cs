// Stand-in for the DOTween library (DG.Tweening): each tween runs on the stand-in engine's frame
// step and reaches its end value after its time. Only the calls that src/ makes.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOColor(this Text target, Color endValue, float duration)
        {
            var from = target.color;
            DOVirtual.To(duration, t => target.color = Color.Lerp(from, endValue, t));
        }

        public static void DOScale(this Transform target, float endValue, float duration)
        {
            var from = target.localScale.x;
            DOVirtual.To(duration, t =>
            {
                float scale = from + (endValue - from) * t;
                target.localScale = new Vector3(scale, scale, scale);
            });
        }

        public static void DOFillAmount(this Image target, float endValue, float duration)
        {
            var from = target.fillAmount;
            DOVirtual.To(duration, t => target.fillAmount = from + (endValue - from) * t);
        }
    }

    public static class DOVirtual
    {
        // There is no time scale here, so ignoreTimeScale changes nothing.
        public static void DelayedCall(float delay, Action callback, bool ignoreTimeScale = true)
        {
            DOVirtual.To(delay, t => { }, callback);
        }

        internal static void To(float duration, Action<float> update, Action onComplete = null)
        {
            float elapsed = 0f;
            EngineHost.Tick(seconds =>
            {
                elapsed += seconds;
                update(duration > 0f ? Math.Min(1f, elapsed / duration) : 1f);
                if (elapsed < duration)
                    return true;
                onComplete?.Invoke();
                return false;
            });
        }
    }
}
