/*
 * Points the attached canvas at the main camera and sets its plane distance, both at start and
 * whenever the editor draws gizmos.
 */
using UnityEngine;

public class AssignCameraToCanvas : MonoBehaviour
{
    private Canvas _canvas;

    public float distance = 100f;

    private void Start()
    {
        AssignCamera();
    }

    private void AssignCamera()
    {
        // Once the canvas is cached, later changes to distance are not reapplied.
        if (_canvas == null)
        {
            _canvas = GetComponent<Canvas>();
            _canvas.worldCamera = Camera.main;
            _canvas.planeDistance = distance;
        }
    }

    private void OnDrawGizmos()
    {
        AssignCamera();
    }
}
