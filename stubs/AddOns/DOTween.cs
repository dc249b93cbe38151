// Replacement for DG.Tweening (DOTween): Transform.DOScale, Image.DOFade, From() and DOTween.Play, tweening over the stand-in's frames (OutQuad, scaled time).
using System;
using StandIn.AddOns;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// Plays as soon as it is made (DOTween's autoplay) and is dropped once complete (autoKill) or its target is gone.
    public sealed class Tweener : IFrameTween
    {
        readonly UnityEngine.Object target;
        readonly float duration;
        float elapsed;
        Action<float> apply; // sets the target at a progress from 0 (start) to 1 (end)

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.apply = apply;
            TweenRunner.Add(this);
        }

        /// Turns the tween around: the target jumps to the end value now and tweens back to where it was.
        public Tweener From()
        {
            Action<float> forward = apply;
            apply = p => forward(1f - p);
            apply(0f);
            return this;
        }

        bool IFrameTween.Tick(float dt)
        {
            if (target == null) return false;
            elapsed += dt;
            float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            apply(1f - (1f - p) * (1f - p)); // OutQuad, DOTween's default ease
            return p < 1f;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale, to = new Vector3(endValue, endValue, endValue);
            return new Tweener(target, duration, p => target.localScale = Vector3.LerpUnclamped(from, to, p));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = target.color.a;
            return new Tweener(target, duration, p => { Color c = target.color; c.a = from + (endValue - from) * p; target.color = c; });
        }
    }

    public static class DOTween
    {
        /// Plays the paused tweens of targetOrId and answers how many; tweens here autoplay and cannot pause, so none.
        public static int Play(object targetOrId) => 0;
    }
}
