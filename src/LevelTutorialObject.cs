/*
 * Runs a level's step-by-step tutorial. polygonsOrder lists polygons in play order, each with
 * optional mascot text, arrow and hand placements. Every frame, the entry that matches the
 * player's current polygon is found. When the next listed polygon is detected from it, the player
 * is slowed and allowed to jump, the background darkens, and that entry's mascot, arrow and hand
 * are shown. Reaching an entry marked freePlayer ends the sequence for good and restores normal
 * play.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class LevelTutorialClass
{
    [TabGroup("Sequence Settings")]
    public GameObject polygon;
    [TabGroup("Sequence Settings")]
    public bool freePlayer;

    [TabGroup("Mascot Settings")]
    public bool useCharacter;
    [TabGroup("Mascot Settings")]
    [ShowIf("useCharacter", true)]
    public string tutorialText;

    [TabGroup("Mascot Settings")]
    public bool useArrow;
    [TabGroup("Mascot Settings")]
    [ShowIf("useArrow", true)]
    public Transform arrowLocation;

    [TabGroup("Mascot Settings")]
    public bool useHand;
    [TabGroup("Mascot Settings")]
    [ShowIf("useHand", true)]
    public Transform handLocation;
}

public class LevelTutorialObject : SerializedMonoBehaviour
{
    [InfoBox("This is tutorial SEQUENCE. Use this list to insert the tutorial sequence, mascot character, hand or arrow.", InfoMessageType.Info)]
    [ListDrawerSettings(ShowIndexLabels = true)]
    public List<LevelTutorialClass> polygonsOrder;

    [SerializeField]
    [DisplayAsString]
    bool stopLevelTutorial;

    PlayerController player;
    /// <summary>
    /// addedCount lets currCount rise at most once between resets, and slow motion starts only when
    /// currCount exceeds 1. The first sighting of the next polygon brings the count to 1 and does
    /// nothing. After sight is lost and regained, the count reaches 2 and slow motion starts, and
    /// ActivateTutorialSlowMotion then sets the count back to 0.
    /// </summary>
    bool addedCount;
    int currCount;

    // Start is called before the first frame update
    void Start()
    {
        player = PlayerController.instance;
        TutorialManager.instance.tutorialEnabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!stopLevelTutorial)
        {
            TutorialSlowMotionBehavior();
        }
    }

    void TutorialSlowMotionBehavior()
    {
        // Every entry is checked, so a polygon listed twice is handled once for each match in the
        // same frame.
        for (int i = 0; i < polygonsOrder.Count; i++)
        {
            if (polygonsOrder[i].polygon == player.currentPolygon)
            {
                if (polygonsOrder[i].freePlayer)
                {
                    // The flag is set before the reset so that ResetTutorialSlowMotion gives
                    // jumping back, because canJump copies stopLevelTutorial.
                    stopLevelTutorial = true;
                    ResetTutorialSlowMotion();
                    return;
                }

                PolygonController polygonScript = player.currentPolygon.GetComponent<PolygonController>();

                //If polygon has next sequence, start tutorial slow motion behavior:
                if (i < polygonsOrder.Count - 1)
                {
                    // DetectNearbyPolygon casts rays from the player's position along the outward
                    // normals of the current polygon's edges and looks for the next entry's
                    // polygon among the hits.
                    if (polygonScript.DetectNearbyPolygon(polygonsOrder[i + 1].polygon))
                    {
                        if (!addedCount)
                        {
                            currCount++;
                            addedCount = true;
                        }

                        if (currCount > 1)
                        {
                            ActivateTutorialSlowMotion();
                            CharacterBehavior(polygonsOrder[i]);
                        }
                    }
                    else
                    {
                        // Losing sight of the next polygon ends slow motion and clears addedCount,
                        // so the next sighting can count again.
                        ResetTutorialSlowMotion();
                    }
                }
                else
                {
                    // The last entry has no successor to look for, so it resets the slow motion on
                    // every frame.
                    ResetTutorialSlowMotion();
                }
            }
        }
    }

    void CharacterBehavior(LevelTutorialClass tutorialClass)
    {
        if (tutorialClass.useCharacter)
        {
            TutorialManager.instance.TriggerTheCharacter(true, tutorialClass.tutorialText);
        }

        if (tutorialClass.useArrow && tutorialClass.arrowLocation != null)
        {
            TutorialManager.instance.TriggerArrow(true, tutorialClass.arrowLocation);
        }
        if (tutorialClass.useHand && tutorialClass.handLocation != null)
        {
            TutorialManager.instance.TriggerHand(true, tutorialClass.handLocation);
        }
    }

    void ActivateTutorialSlowMotion()
    {
        player.SetSlowSpeed(true, 0);
        player.canJump = true;
        currCount = 0;
        

        LevelBackgroundController.instance.TriggerDarkenBackground(true);
    }

    void ResetTutorialSlowMotion()
    {
        player.SetSlowSpeed(false, 0);
        // Jumping stays blocked while the tutorial runs and is allowed only after a freePlayer
        // entry has stopped it.
        player.canJump = stopLevelTutorial;
        addedCount = false;
        TutorialManager.instance.ResetTutorial();

        LevelBackgroundController.instance.TriggerDarkenBackground(false);
    }

}
