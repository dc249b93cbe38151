/*
 * Deactivates every object in gameobjectsToDisable each time the panel becomes enabled; Start also
 * caches the scene object named Canvas.
 */
using UnityEngine;

public class LevelCompletePanel : MonoBehaviour
{
    GameObject mainCanvas;

    public GameObject[] gameobjectsToDisable;

    void Start()
    {
        if (mainCanvas == null)
        {
            mainCanvas = GameObject.Find("Canvas");
        }
    }

    private void OnEnable()
    {
        foreach (GameObject thing in gameobjectsToDisable)
        {
            thing.SetActive(false);
        }
    }
}
