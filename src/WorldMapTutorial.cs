/*
 * Shows a world-map overlay tutorial after a delay and closes it when the tutorial's touch area is
 * tapped. Activation turns on the blocking background, the hand at handLocation if useHand is set,
 * and the mascot with characterText if useCharacter is set. A tap hides the overlay and the
 * mascot, and when deactivateButton is set it first fires that button's click handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

/// <summary>
/// A tutorial that only used for world map.
/// </summary>

public class WorldMapTutorial : SerializedMonoBehaviour
{
    [HideLabel, Multiline(3), SerializeField, SuffixLabel("Description", Overlay = true)]
    string description;

    public bool useManualButton;
    [EnableIf("useManualButton")]
    public Button deactivateButton;

    public bool useCharacter;
    [ShowIf("useCharacter", true)]
    public string characterText;

    public bool useHand;
    public Transform handLocation;

    public float delay;

    void Start()
    {
        // Each WorldMapTutorial in the scene adds its own listener to the shared touch area, so
        // one tap runs all of them.
        TutorialManager.instance.handTouchArea.onClick.AddListener(DeactivateBlockOverlay);
    }

    public void ActivateOverlayTutorial()
    {
        StartCoroutine(ActivateDelay());
    }

    IEnumerator ActivateDelay()
    {
        yield return new WaitForSeconds(delay);

        TutorialManager.instance.TriggerBackgroundHand(true, handLocation, useHand);
        TutorialManager.instance.TriggerTheCharacter(useCharacter, characterText);
    }

    public void DeactivateBlockOverlay()
    {
        if (deactivateButton != null)
        {
            deactivateButton.onClick.Invoke();
        }
        TutorialManager.instance.TriggerBackgroundHand(false, handLocation);
        TutorialManager.instance.TriggerTheCharacter(false, characterText);
    }
}
