// Stand-in for Unity's animation data (UnityEngine): Keyframe, AnimationCurve, Animator (parameters only, no state machine), AnimatorStateInfo.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] _keys = new Keyframe[0]; // held only: nothing evaluates a curve here
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { _keys = keys; }
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        [Serializable]
        class Param { public string name; public bool value; }
        List<Param> _params = new List<Param>(); // [Serializable] entries, so Instantiate copies them

        public void SetBool(string name, bool value)
        {
            Param p = _params.Find(x => x.name == name);
            if (p == null) _params.Add(p = new Param { name = name });
            p.value = value;
        }
        /// A trigger stays set here: no state machine consumes it.
        public void SetTrigger(string name) => SetBool(name, true);
        /// No controller asset exists here: the current state lasts 1 s.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = 1f };
    }
}
