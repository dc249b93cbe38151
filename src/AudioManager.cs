using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the game's sounds and music, changes the music pitch over time and mutes both sources.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public AudioSource musicSource;
    public AudioSource sfxSource;

    [Header("Clips")]
    public AudioClip shoot;
    public AudioClip collectible;
    public AudioClip cramble;
    public AudioClip win;
    public AudioClip die;

    Coroutine pitchRoutine;

    public void PlaySound(AudioClip clip)
    {
        sfxSource.PlayOneShot(clip);
    }

    /// <summary>
    /// Reaches the pitch over duration seconds; a new change replaces one still running.
    /// </summary>
    public void ChangePitch(AudioSource source, float pitch, float duration)
    {
        if (pitchRoutine != null)
        {
            StopCoroutine(pitchRoutine);
        }
        pitchRoutine = StartCoroutine(PitchRoutine(source, pitch, duration));
    }

    IEnumerator PitchRoutine(AudioSource source, float pitch, float duration)
    {
        float startPitch = source.pitch;
        float time = 0f;
        while (time < duration)
        {
            time += Time.deltaTime;
            source.pitch = Mathf.Lerp(startPitch, pitch, time / duration);
            yield return null;
        }
        source.pitch = pitch;
    }

    public void SetMuteState(bool muteState)
    {
        musicSource.mute = muteState;
        sfxSource.mute = muteState;
    }
}
