using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// A tutorial that only used for world map.
/// </summary>
public class WorldTutorialController : MonoBehaviour
{
    public WorldMapTutorial tutorial1;

    public void Setup()
    {
        if( tutorial1 != null )
        {
            // The tutorial's pass-through button is the third level button in the first world.
            tutorial1.deactivateButton = WorldManager.instance.worldElements[0].levelButtons[2].button;
        }

        CheckTutorialConditions();
    }

    private void CheckTutorialConditions()
    {
        // The tutorial runs only at current level 3, and only when one is assigned.
        if( tutorial1 != null && WorldManager.instance.GetCurrentLevel() == 3 )
        {
            tutorial1.ActivateOverlayTutorial();
        }
    }
}
