using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Utilities
{
    /// <summary>
    /// Minutes and seconds as a number of seconds, e.g. 1 min 30 sec gives 90.
    /// </summary>
    public static float TimeToFloat(float minutes, float seconds)
    {
        return (minutes * 60f) + seconds;
    }

    public static bool IsLevelCurrent(Level level)
    {
        return IsLevelCurrent(level.levelName);
    }

    /// <summary>
    /// True for the active scene, and for the scene being loaded while the Loading Screen is still the active one.
    /// </summary>
    public static bool IsLevelCurrent(string sceneName)
    {
        Scene active = SceneManager.GetActiveScene();
        if (active.name == sceneName)
        {
            return true;
        }
        return active.name == LoadingManager.LoadingScreenSceneName && SceneManager.GetSceneByName(sceneName).isLoaded;
    }

    public static bool IsLevelCurrent(int buildIndex)
    {
        Scene active = SceneManager.GetActiveScene();
        if (active.buildIndex == buildIndex)
        {
            return true;
        }
        return active.name == LoadingManager.LoadingScreenSceneName && SceneManager.GetSceneByBuildIndex(buildIndex).isLoaded;
    }

    public static bool IsPointerOverUI()
    {
        return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
    }

    /// <summary>
    /// Depth-first search through every descendant of parent; null when none has that name.
    /// </summary>
    public static GameObject FindChildWithName(string name, Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindChildWithName(name, child);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static Color WithAlpha(this Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
}
