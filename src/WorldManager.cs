using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world map's worlds with their level buttons, and the player's current level.
/// </summary>
public class WorldManager : Singleton<WorldManager>
{
    public List<WorldElement> worldElements;

    /// <summary>
    /// Puts the map snake on the current level's polygon and lets the map tutorial check its conditions.
    /// </summary>
    void Start()
    {
        List<LevelButton> levels = new List<LevelButton>();
        foreach (WorldElement world in worldElements)
        {
            levels.AddRange(world.levelButtons);
        }
        int current = Mathf.Min(GetCurrentLevel(), levels.Count);
        SingletonSerialized<MapPlayerController>.instance.SetupMapPlayer(levels[current - 1].polygon);

        WorldTutorialController tutorialController = FindObjectOfType<WorldTutorialController>();
        if (tutorialController != null)
        {
            tutorialController.Setup();
        }
    }

    /// <summary>
    /// The 1-based number of the first level without a badge in the save.
    /// </summary>
    public int GetCurrentLevel()
    {
        int levelIndex = 0;
        while (SingletonSerialized<SaveManager>.instance.saveData.ValidateLevelStars(levelIndex) > 0)
        {
            levelIndex++;
        }
        return levelIndex + 1;
    }
}

[System.Serializable]
public class WorldElement
{
    public List<LevelButton> levelButtons;
}

[System.Serializable]
public class LevelButton
{
    public Button button;
    public GameObject polygon;
}
