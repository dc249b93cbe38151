// Replacement for LeanTween (global namespace): easeOutQuart and alphaCanvas(..).setEaseInCubic(), tweening over the stand-in's frames.
using System;
using StandIn.AddOns;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only the cubic ease-in setter exists here; the real LTDescr also offers delays, completion
/// callbacks and other eases.
/// </summary>
public class LTDescr : IFrameTween
{
    readonly CanvasGroup target;
    readonly float from, to, time;
    float passed;
    Func<float, float> ease = t => t; // LeanTween's default: linear

    internal LTDescr(CanvasGroup target, float to, float time)
    {
        this.target = target; from = target.alpha; this.to = to; this.time = time;
        TweenRunner.Add(this);
    }

    public LTDescr setEaseInCubic() { ease = t => t * t * t; return this; }

    bool IFrameTween.Tick(float dt)
    {
        if (target == null) return false; // target destroyed: drop the tween
        passed += dt;
        float p = time <= 0f ? 1f : Mathf.Clamp01(passed / time);
        target.alpha = from + (to - from) * ease(p);
        return p < 1f;
    }
}

public static class LeanTween
{
    public static float easeOutQuart(float start, float end, float val)
    {
        float r = 1f - val;
        return start + (end - start) * (1f - r * r * r * r);
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time) => new LTDescr(canvasGroup, to, time);
}
