/*
 * Lowers the music pitch for early levels in a world and raises it toward normal for later ones.
 * DelayedSetup schedules Setup a tenth of a second later, and Setup reads the level and world from
 * LevelManager and hands the computed pitch to AudioManager. ResetPitch returns the music to pitch
 * 1.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class AudioPitcherController : SingletonSerialized<AudioPitcherController>
{
    [EnableIf("useAudioPitcher")]
    public float minPitch;
    [DisplayAsString]
    public float currentPitch;

    public bool useAudioPitcher = true;

    public void DelayedSetup()
    {
        // Invoke finds Setup by its string name, so renaming Setup stops this call from reaching
        // it.
        Invoke("Setup", 0.1f);
    }

    void Setup()
    {
        if(!useAudioPitcher)
        {
            return;
        }

        float range = 1 - minPitch;
        int levelNum = (LevelManager.instance.CurrLevelNum - (LevelManager.instance.CurrWorldIndex * 8));

        // Eight equal steps span minPitch to 1; with minPitch 0.6 and levelNum 3 the pitch is 0.6
        // + (0.4 / 8) * 3 = 0.75.
        currentPitch = minPitch + ((range / 8) * levelNum);

        AudioSource music = AudioManager.instance.musicSource;
		AudioManager.instance.ChangePitch(music, currentPitch, 0.01f);
    }

    public void ResetPitch()
    {
        AudioSource music = AudioManager.instance.musicSource;
		AudioManager.instance.ChangePitch(music, 1, 0.01f);
    }
}
