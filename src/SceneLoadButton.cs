using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Heyzap;
using UnityEngine.SceneManagement;

/// <summary>
/// A simple class to call LoadScene function with specific delay. (Used mainly for buttons)
/// </summary>
public class SceneLoadButton : SerializedMonoBehaviour
{
    /// <summary>
    /// Range is limited to 0-2 seconds in the inspector.
    /// </summary>
    [Tooltip("Delay time for load scene transition."), Range(0f, 2f)]
	public float delaySceneTransition = 0.2f;

    //Load scene from the scene name
	public void LoadScene(string sceneName)
	{
		StartCoroutine(LoadSceneRoutine(sceneName));
	}

    //Load scene from build index
    public void LoadScene(int buildIndex)
    {
        StartCoroutine(LoadSceneRoutine(buildIndex));
    }

    IEnumerator LoadSceneRoutine(int buildIndex)
    {
        yield return new WaitForSeconds(delaySceneTransition);
        LoadingManager.LoadScene(buildIndex);
    }

	IEnumerator LoadSceneRoutine(string sceneName)
	{
        yield return new WaitForSeconds(delaySceneTransition);
        LoadingManager.LoadScene(sceneName);
	}
}
