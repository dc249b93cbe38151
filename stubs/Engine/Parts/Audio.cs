// Stand-in for Unity's audio (UnityEngine, UnityEngine.Audio): AudioClip, AudioSource, AudioListener, AudioMixer.
// Nothing is heard; play state runs on unscaled time, as audio does.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0 || channels <= 0 || frequency <= 0) throw new ArgumentException("AudioClip.Create needs positive lengthSamples, channels and frequency");
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        bool _playing;
        float _playStart, _oneShotsEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        float _volume = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        /// Stand-in only: the clip last started by Play or PlayOneShot, and how many times either started one.
        public AudioClip lastPlayedClip;
        public int playCount;

        /// True while the clip started by Play has not run out (looping never does), or a one-shot still sounds.
        public bool isPlaying
        {
            get
            {
                float now = Time.unscaledTime;
                if (now < _oneShotsEnd) return true;
                if (!_playing || clip == null) return false;
                if (loop || pitch == 0) return true;
                return (now - _playStart) * Math.Abs(pitch) < clip.length;
            }
        }

        /// A playOnAwake source with a clip starts when it is enabled, as in Unity.
        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() { _playing = false; _oneShotsEnd = float.NegativeInfinity; }

        public void Play()
        {
            if (!isActiveAndEnabled || clip == null) return; // Unity does not play a disabled source
            _playing = true;
            _playStart = Time.unscaledTime;
            lastPlayedClip = clip;
            playCount++;
        }

        public void Stop() { _playing = false; _oneShotsEnd = float.NegativeInfinity; }
        public void Pause() => _playing = false;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !isActiveAndEnabled) return;
            float end = Time.unscaledTime + (pitch != 0 ? clip.length / Math.Abs(pitch) : clip.length);
            if (end > _oneShotsEnd) _oneShotsEnd = end;
            lastPlayedClip = clip;
            playCount++;
        }
    }

    public class AudioListener : Behaviour
    {
        static AudioListener() { EngineHost.AfterReset += () => { pause = false; volume = 1f; }; }

        /// Pauses all audio in Unity; kept as state here (back to defaults on EngineHost.Reset).
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }
}

namespace UnityEngine.Audio
{
    /// Stand-in for Unity's AudioMixer asset: src/ only imports the namespace, so it has no members.
    public class AudioMixer : Object { }
}
