/*
 * Sets the AudioManager mute state and hides the unmuted icon while audio is muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mute : MonoBehaviour
{
    public Image UnmutedImage;

    public void MuteAudio(bool muteState)
    {
        UnmutedImage.enabled = !muteState;
        AudioManager.instance.SetMuteState(muteState);
    }
}
