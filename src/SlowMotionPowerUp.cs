/*
 * Applies slow motion when the on flag changes, whether it is set by the editor buttons or by
 * other code. Each frame the flag is compared with the last applied state, and only on a change
 * are player speed, background darkening and, optionally, music pitch updated.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Audio;

public class SlowMotionPowerUp : SerializedMonoBehaviour
{
    #region Power Up Settings
    [Title("Slow Motion Power Up Settings")]
    [DisplayAsString]
    public bool on = false;
    public bool useSpeedOverride = false;

    [ShowIf("useSpeedOverride")]
    public float slowMoSpeedOverride = 0f;

    public bool useSlowPitch;

    [ShowIf("useSlowPitch")]
    public float slowMoPitch = 0.4f;

    public GameEvent OnSlowMotion;

    bool currentState = false;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        // Both flags start false, so no change is applied on the first frame.
        currentState = on = false;
    }

    // Update is called once per frame
    void Update()
    {
        CheckSlowMotion();
    }

    void CheckSlowMotion()
    {
        if(on != currentState)
        {
            if(useSpeedOverride)
            {
                PlayerController.instance.SetSlowSpeed(on, slowMoSpeedOverride);
            }
            else
            {
                PlayerController.instance.SetSlowSpeed(on);
            }

            LevelBackgroundController.instance.TriggerDarkenBackground(on);
            AudioSource source = AudioManager.instance.musicSource;
            // When slow motion turns off, the pitch returns to AudioPitcherController's current
            // pitch rather than a fixed value.
            float pitch = AudioPitcherController.instance.currentPitch;

            if(useSlowPitch)
            {
                AudioManager.instance.ChangePitch(source, on ? slowMoPitch : pitch, 0.5f);
            }

            // The event fires only when slow motion turns on, not when it turns off.
            if(on && OnSlowMotion != null)
            {
                OnSlowMotion.Invoke();
            }

            currentState = on;
        }
    }

    [HorizontalGroup, Button(ButtonSizes.Small), PropertyOrder(-1)]
    public void DisableSlowMotion()
    {
        on = false;
    }

    [HorizontalGroup, Button(ButtonSizes.Small), PropertyOrder(-1)]
    public void EnableSlowMotion()
    {
        on = true;
    }
}
