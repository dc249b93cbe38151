// Replacement helper for the DOTween and LeanTween replacements: the hidden runner object that steps every live tween once a frame.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn.AddOns
{
    /// One running tween; Tick answers false once it is finished or its target is gone.
    internal interface IFrameTween { bool Tick(float deltaTime); }

    /// Made on the first tween on a GameObject kept with DontDestroyOnLoad, as the real add-ons do; made again after a reset.
    internal sealed class TweenRunner : MonoBehaviour
    {
        static TweenRunner current;
        internal static readonly List<IFrameTween> Tweens = new List<IFrameTween>();

        internal static void Add(IFrameTween tween)
        {
            if (current == null)
            {
                Tweens.Clear(); // tweens of a world that was torn down
                GameObject go = new GameObject("~TweenRunner");
                DontDestroyOnLoad(go);
                current = go.AddComponent<TweenRunner>();
            }
            Tweens.Add(tween);
        }

        void Update()
        {
            float dt = Time.deltaTime;
            for (int i = 0; i < Tweens.Count; i++)
                if (!Tweens[i].Tick(dt)) Tweens.RemoveAt(i--);
        }
    }
}
