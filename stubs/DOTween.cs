// Stand-in for the DOTween plug-in (DG.Tweening): delayed calls and transform tweens that really
// interpolate, frame by frame, driven by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Real DOTween's Ease has many more values and defaults to OutQuad. Here, a tween whose ease
    /// is never set eases linearly, because Linear is the enum's first value.
    /// </summary>
    public enum Ease { Linear, InOutSine }

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool independentUpdate;
        internal bool killed;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal void Step(float deltaTime, float unscaledDeltaTime)
        {
            elapsed += independentUpdate ? unscaledDeltaTime : deltaTime;
            // DOTween reads a loops value of -1 as infinite. Here it makes total negative, so such
            // a tween completes on its first step.
            float total = duration * loops;
            float done = Math.Min(elapsed, total);
            int loop = duration > 0 ? Math.Min((int)(done / duration), loops - 1) : loops - 1;
            float p = duration > 0 ? Mathf.Clamp01((done - loop * duration) / duration) : 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            if (ease == Ease.InOutSine) p = -((float)Math.Cos(Math.PI * p) - 1) / 2;
            if (apply != null) apply(p);
            if (elapsed < total) return;
            killed = true;
            if (onComplete != null) onComplete();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>An independent tween runs on unscaled time.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static bool IsTweening(object target) { return tweens.Any(t => !t.killed && t.target == target); }

        internal static Tween Add(object target, float duration, Action<float> apply)
        {
            Tween t = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
                if (!t.killed) t.Step(deltaTime, unscaledDeltaTime);
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(null, delay, null).SetUpdate(ignoreTimeScale).OnComplete(callback);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return DOTween.Add(target, duration, p => target.localScale = Vector3.Lerp(start, endValue, p));
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion start = target.rotation, end = Quaternion.Euler(endValue);
            return DOTween.Add(target, duration, p => target.rotation = Quaternion.Slerp(start, end, p));
        }

        /// <summary>Stops the target's tweens without completing them.</summary>
        public static int DOKill(this Component target)
        {
            List<Tween> own = DOTween.tweens.Where(t => t.target == (object)target && !t.killed).ToList();
            own.ForEach(t => t.killed = true);
            return own.Count;
        }
    }
}
