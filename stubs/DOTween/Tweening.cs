// Stands in for DOTween (DG.Tweening): a tween sets its end value when it ends, after its delay and duration,
// as game time runs in the frame loop.
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal EngineLoop.Timer timer;
        internal double start;
        internal float duration;
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.timer.due = t.start + delay + t.duration;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            var tween = new Tweener { start = EngineLoop.now, duration = duration };
            tween.timer = new EngineLoop.Timer { due = EngineLoop.now + duration, action = () => { if (target != null) target.anchoredPosition = endValue; } };
            EngineLoop.timers.Add(tween.timer);
            return tween;
        }
    }
}
