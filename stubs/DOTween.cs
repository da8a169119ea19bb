// Plain stand-in for DOTween, written from this project's calls: float tweens that read their start
// value when they start, advance by Time.deltaTime each frame and end on the exact end value.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public enum Ease { OutQuad, InOutQuad }
    public enum UpdateType { Normal }

    public class Tweener
    {
        internal Func<float> getter;
        internal Action<float> setter;
        internal float endValue, duration;
        float startValue, elapsed;
        bool started;
        Ease ease = Ease.OutQuad;

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>Normal, the only update type here, is the frame's own update.</summary>
        public Tweener SetUpdate(UpdateType updateType) => this;

        /// <summary>Advances by deltaTime; false once the end value is set.</summary>
        internal bool Step(float deltaTime)
        {
            if (!started) startValue = getter();
            started = true;
            elapsed += deltaTime;
            float t = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
            float eased = ease == Ease.OutQuad ? t * (2 - t) : t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            setter(t < 1 ? startValue + (endValue - startValue) * eased : endValue);
            return t < 1;
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> running = new List<Tweener>();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            var tweener = new Tweener { getter = getter, setter = setter, endValue = endValue, duration = duration };
            running.Add(tweener);
            return tweener;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tweener in running.ToArray())
                if (!tweener.Step(deltaTime)) running.Remove(tweener);
        }

        internal static void Clear() => running.Clear();
    }
}
