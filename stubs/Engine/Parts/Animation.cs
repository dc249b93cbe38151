// Stand-in for Unity's animation data (UnityEngine): Keyframe, AnimationCurve (linear between keys),
// Animator (parameters only: no controller asset or state machine exists here), AnimatorStateInfo.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0; outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> _keys = new List<Keyframe>();

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        /// A copy of the keys sorted by time; setting replaces them.
        public Keyframe[] keys
        {
            get => _keys.ToArray();
            set { _keys = new List<Keyframe>(value ?? new Keyframe[0]); _keys.Sort((a, b) => a.time.CompareTo(b.time)); }
        }
        public int length => _keys.Count;
        public Keyframe this[int index] => _keys[index];

        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
        public int AddKey(Keyframe key)
        {
            if (_keys.Exists(k => k.time == key.time)) return -1;
            int i = _keys.FindIndex(k => k.time > key.time);
            if (i < 0) i = _keys.Count;
            _keys.Insert(i, key);
            return i;
        }

        /// Linear between keys; before the first or after the last key, that key's value; 0 with no keys.
        public float Evaluate(float time)
        {
            if (_keys.Count == 0) return 0f;
            if (time <= _keys[0].time) return _keys[0].value;
            for (int i = 1; i < _keys.Count; i++)
            {
                var a = _keys[i - 1]; var b = _keys[i];
                if (time <= b.time)
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
            }
            return _keys[_keys.Count - 1].value;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
            => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
            => Linear(timeStart, value, timeEnd, value);
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float speed { get; internal set; }
    }

    public class Animator : Behaviour
    {
        [Serializable]
        class Param { public string name; public bool b; public float f; public int i; }
        List<Param> _params = new List<Param>(); // a list of [Serializable] entries, so Instantiate copies it
        float _stateStart;

        /// Stand-in only: the current state's clip length in seconds, set by the host (no controller asset exists).
        public float stateLength = 1f;
        public float speed { get; set; } = 1f;

        void OnEnable() => _stateStart = Time.time;

        Param Find(string name) => _params.Find(p => p.name == name);
        Param Get(string name)
        {
            var p = Find(name);
            if (p == null) _params.Add(p = new Param { name = name });
            return p;
        }

        public void SetBool(string name, bool value) => Get(name).b = value;
        public bool GetBool(string name) => Find(name)?.b ?? false;
        /// The trigger stays set until ResetTrigger (no state machine consumes it here); GetBool reads it.
        public void SetTrigger(string name) { Get(name).b = true; _stateStart = Time.time; }
        public void ResetTrigger(string name) => Get(name).b = false;
        public void SetFloat(string name, float value) => Get(name).f = value;
        public float GetFloat(string name) => Find(name)?.f ?? 0f;
        public void SetInteger(string name, int value) => Get(name).i = value;
        public int GetInteger(string name) => Find(name)?.i ?? 0;

        /// length is stateLength; normalizedTime counts from enabling or the last SetTrigger.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float len = stateLength;
            return new AnimatorStateInfo { length = len, speed = speed,
                normalizedTime = len > 0 ? (Time.time - _stateStart) * speed / len : 0f };
        }
    }
}
