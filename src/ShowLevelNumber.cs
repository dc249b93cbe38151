/*
 * At start, caches this object's Text component and runs a coroutine that pauses for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowLevelNumber : MonoBehaviour
{
    Text levelText;
    void Start()
    {
        levelText = GetComponent<Text>();
        StartCoroutine(ShowLevelText());
    }
    IEnumerator ShowLevelText()
    {
        // The wait uses scaled game time.
        yield return new WaitForSeconds(1.0f);
    }
}
