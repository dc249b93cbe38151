/*
 * Scene-wide singleton that holds the tutorial visuals: a hand, an arrow, a circle mask over a
 * blocking background, and a mascot with a text box. Each Trigger method turns one piece on or
 * off, and when given a Transform it first moves the piece there. ResetTutorial hides all of them
 * and runs right after the singleton's own Awake.
 */
using UnityEngine.UI;
using UnityEngine;

public class TutorialManager : Singleton<TutorialManager>
{
    public bool tutorialEnabled;

    [Header("Tutorial Components")]
    public GameObject handObject;
    public Button handTouchArea;
    public GameObject arrowObject;
    public Transform circleMasking;
    public GameObject backgroundBlockGroup;

    [Header("Dialogue Character")]
    public GameObject dialogueCharacterObject;
    public GameObject characterObject;
    public GameObject boxObject;
    public Text textBox;

    protected override void Awake()
    {
        base.Awake();
        ResetTutorial();
    }

    public void ResetTutorial()
    {
        TriggerHand(false);
        TriggerArrow(false);
        TriggerTheCharacter(false);
        TriggerBackgroundHand(false);
    }

    public void TriggerTheCharacter(bool on, string dialogueText = "")
    {
        // The text is replaced even when hiding, with the default argument used when the caller
        // passes none.
        textBox.text = dialogueText;
        characterObject.SetActive(on);
        boxObject.SetActive(on);
    }

    public void TriggerHand(bool on, Transform newHandLocation = null)
    {
        // A null location keeps the previous position, so hiding without a location leaves the
        // hand where it was for the next use.
        if (newHandLocation != null)
        {
            handObject.transform.position = newHandLocation.position;
        }
        handObject.SetActive(on);
    }

    public void TriggerArrow(bool on, Transform location = null)
    {
        if (location != null)
        {
            arrowObject.transform.position = location.position;
            arrowObject.transform.rotation = location.rotation;
        }
        arrowObject.SetActive(on);
    }

    //Trigger the overlay with a cutout circle at the world map. Used when getting new badge or new world.
    public void TriggerBackgroundHand(bool on, Transform newMaskingLocation = null, bool handOn = false)
    {
        // The hand and the circle mask are moved to the same point together.
        if (newMaskingLocation != null)
        {
            handObject.transform.position = newMaskingLocation.position;
            circleMasking.transform.position = newMaskingLocation.position;
        }

        // The hand follows handOn rather than on, so ResetTutorial's call with only false also
        // hides the hand.
        handObject.SetActive(handOn);
        backgroundBlockGroup.SetActive(on);
    }
}
