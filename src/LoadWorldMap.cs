/*
 * On start this loads the tutorial scene when the save says this is the first launch, and the
 * world map scene otherwise. SaveManager.instance must already be set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadWorldMap : MonoBehaviour
{
    public string WorldMapSceneName;
    public string TutorialSceneName;

    public void Start()
    {
        if(SaveManager.instance.saveData.firstTimeOpen)
        {
            SceneManager.LoadScene(TutorialSceneName);
        }
        else
        {
            SceneManager.LoadScene(WorldMapSceneName);
        }
    }
}
