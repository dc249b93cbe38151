/*
 * Component whose Start and Update methods hold no statements.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    private void Start()
    {
       
    }

    private void Update()
    {
        
    }
}
