/*
 * Controls the level background images. It fills the background sprite and tints the overlay from
 * the current world's data, and it fades a darkening image in or out. Start clears the darkener's
 * alpha, SetupOverlay applies the world's sprite and color, and TriggerDarkenBackground tweens the
 * darkener between 0 and maxDarkenerAlpha over fadeDuration.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelBackgroundController : Singleton<LevelBackgroundController>
{
    public Image BGSprite;

    /// <summary>
    /// Used for darkening effect when fading.
    /// </summary>
    [Tooltip("Used for darkening effect when fading.")]
    public Image BGDarkener;

    /// <summary>
    /// Setting color overlay from Worlds Data. Will change background color based on what world you on.
    /// </summary>
    [Tooltip("Setting color overlay from Worlds Data. Will change background color based on what world you on.")]
    public Image BGOverlayColor;

    public float fadeDuration = 0.1f;

    public float maxDarkenerAlpha = 0.5f;

    private void Start()
    {
        if (BGDarkener != null)
        {
            // Makes the darkener fully transparent so the background starts undimmed.
            BGDarkener.color = BGDarkener.color.WithAlpha(0);
        }
    }

    public void SetupOverlay()
    {
        if (SingletonSerialized<LevelManager>.instance != null)
        {
            if (BGOverlayColor != null)
            {
                int worldIndex = SingletonSerialized<LevelManager>.instance.CurrWorldIndex;             
                // Keeps the overlay's current alpha so only the hue changes; an overlay at alpha
                // 0.3 stays at 0.3 with the world's mainColor.
                float previousAlpha = BGOverlayColor.color.a;
                BGOverlayColor.color = SingletonSerialized<LevelManager>.instance.worldData.worlds[worldIndex].mainColor.WithAlpha(previousAlpha);

                BGSprite.sprite = SingletonSerialized<LevelManager>.instance.worldData.worlds[worldIndex].levelBackground;
            }
        }
    }

    public void TriggerDarkenBackground(bool on)
    {
        if(on)
        {
            // Starts a fade only when the darkener is below the target, so no tween is begun while
            // it is already at full darkness.
            if(BGDarkener.color.a < maxDarkenerAlpha)
            {
                BGDarkener.DOFade(maxDarkenerAlpha, fadeDuration);
            }
        }
        if(!on)
        {
            // Fades the darkener out only when it is still partly visible.
            if(BGDarkener.color.a > 0)
            {
                BGDarkener.DOFade(0, fadeDuration);
            }
        }
    }
}
