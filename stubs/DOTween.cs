// Stand-in for DOTween (DG.Tweening): sequences, fades and fills that really move their value
// over scaled time, in turn within a sequence, and call back when done. Only linear easing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear
    }

    public abstract class Tween
    {
        internal TweenCallback onStepComplete;

        // Advances by dt; true once done.
        internal abstract bool Advance(float dt);
    }

    public class Tweener : Tween
    {
        private readonly Func<float> getter;
        private readonly Action<float> setter;
        private readonly float endValue;
        private readonly float duration;
        private float startValue;
        private float elapsed = -1;

        internal Tweener(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override bool Advance(float dt)
        {
            if (elapsed < 0)
            {
                startValue = getter();
                elapsed = 0;
            }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            setter(startValue + (endValue - startValue) * t);
            if (t < 1)
            {
                return false;
            }
            onStepComplete?.Invoke();
            return true;
        }
    }

    public class Sequence : Tween
    {
        private readonly List<object> steps = new List<object>();

        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            steps.Add(tween);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            steps.Add(callback);
            return this;
        }

        internal override bool Advance(float dt)
        {
            while (steps.Count > 0)
            {
                if (steps[0] is TweenCallback callback)
                {
                    steps.RemoveAt(0);
                    callback();
                    continue;
                }
                if (!((Tween)steps[0]).Advance(dt))
                {
                    return false;
                }
                steps.RemoveAt(0);
                // The time left over when a step finishes is dropped (dt is set to 0), so the next
                // tween in the sequence starts moving only on the following frame. DOTween plays a
                // sequence on one timeline, where the next tween takes up the remaining time.
                dt = 0;
            }
            onStepComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => Play(new Sequence());

        internal static T Play<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        internal static void Step(float dt)
        {
            foreach (Tween tween in active.ToList().Where(t => active.Contains(t) && t.Advance(dt)))
            {
                active.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.Play(new Tweener(() => target.alpha, a => target.alpha = a, endValue, duration));

        public static Tweener DOFade(this Text target, float endValue, float duration) =>
            DOTween.Play(new Tweener(() => target.color.a, a => target.color.a = a, endValue, duration));

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            DOTween.Play(new Tweener(() => target.fillAmount, f => target.fillAmount = f, endValue, duration));

        // Linear is the only ease there is.
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => tween;

        public static T OnStepComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onStepComplete = action;
            return tween;
        }
    }
}
