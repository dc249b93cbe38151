// Replacement for DG.Tweening (DOTween): Transform.DOScale, Image.DOFade, From() and DOTween.Play, tweening over the stand-in's frames (OutQuad, scaled time).
using System;
using StandIn.AddOns;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public abstract class Tween : IFrameTween
    {
        internal object target;
        internal float duration, elapsed;
        internal bool playing = true; // tweens play as soon as they are made (DOTween's autoplay)

        internal abstract void Apply(float easedProgress);

        bool IFrameTween.Tick(float dt)
        {
            if (target is UnityEngine.Object o && o == null) return false; // target destroyed: drop the tween
            if (!playing) return true;
            elapsed += dt;
            float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            Apply(1f - (1f - p) * (1f - p)); // OutQuad, DOTween's default ease
            return p < 1f;                    // complete: killed, as with DOTween's autoKill
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SwapEnds();
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        T from, to;
        readonly Func<T, T, float, T> lerp;
        readonly Action<T> set;

        internal ValueTweener(object target, T from, T to, float duration, Func<T, T, float, T> lerp, Action<T> set)
        {
            this.target = target; this.from = from; this.to = to; this.duration = duration; this.lerp = lerp; this.set = set;
            TweenRunner.Add(this);
        }

        internal override void Apply(float t) => set(lerp(from, to, t));
        internal override void SwapEnds() { T f = from; from = to; to = f; set(from); }
    }

    public static class TweenSettingsExtensions
    {
        /// Turns the tween around: the target jumps to the end value now and tweens back to where it was.
        public static T From<T>(this T t) where T : Tweener { t.SwapEnds(); return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            new ValueTweener<Vector3>(target, target.localScale, new Vector3(endValue, endValue, endValue), duration,
                Vector3.LerpUnclamped, v => target.localScale = v);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            new ValueTweener<float>(target, target.color.a, endValue, duration,
                (a, b, t) => a + (b - a) * t, a => { Color c = target.color; c.a = a; target.color = c; });
    }

    public static class DOTween
    {
        /// Plays the paused tweens whose target is targetOrId; answers how many it started.
        public static int Play(object targetOrId)
        {
            int n = 0;
            foreach (IFrameTween f in TweenRunner.Tweens)
                if (f is Tween t && !t.playing && Equals(t.target, targetOrId)) { t.playing = true; n++; }
            return n;
        }
    }
}
