/*
 * Puts this object's TrailRenderer on a chosen sorting layer and order, at Start and again
 * whenever ResetingTrail is called.
 */
using UnityEngine;

public class CustomSortingOrder : MonoBehaviour
{
    public int sortingOrder = 20;
    public string sortingName = "Gameplay";

    private void Start()
    {
        var trail = GetComponent<TrailRenderer>();

        trail.sortingOrder = sortingOrder;
        trail.sortingLayerName = sortingName;
    }

    /// <summary>
    /// Does the same assignment as Start so the layer and order can be applied again at any later
    /// time.
    /// </summary>
    public void ResetingTrail()
    {
        var trail = GetComponent<TrailRenderer>();

        trail.sortingOrder = sortingOrder;
        trail.sortingLayerName = sortingName;
    }
}
