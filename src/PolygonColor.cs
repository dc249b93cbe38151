/*
 * Component whose Start and Update methods hold no statements.
 */
using UnityEngine;

public class PolygonColor : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        
    }
}
