// Stand-in for Unity's audio (UnityEngine, UnityEngine.Audio): AudioClip, AudioSource, AudioListener, AudioMixer. Nothing is heard.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0 || channels <= 0 || frequency <= 0) throw new ArgumentException("AudioClip.Create needs positive lengthSamples, channels and frequency");
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }

        /// Stand-in only: the clip last started by Play or PlayOneShot, and how many times either started one.
        public AudioClip lastPlayedClip;
        public int playCount;

        public void Play() { if (clip != null && isActiveAndEnabled) Started(clip); } // Unity does not play a disabled source
        public void PlayOneShot(AudioClip clip) { if (clip != null && isActiveAndEnabled) Started(clip); }
        void Started(AudioClip c) { lastPlayedClip = c; playCount++; }
    }

    public class AudioListener : Behaviour { }
}

namespace UnityEngine.Audio
{
    /// src/ only imports this namespace.
    public class AudioMixer : Object { }
}
