using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Per-polygon setup for crumbling, the corner and edge objects used by hints and tutorials, and
/// editor gizmos that show each edge's outward perpendicular.
/// </summary>
public class PolygonController : SerializedMonoBehaviour
{
    public bool canCrumble;
    [HideInInspector]
    public Explodable explodableScript;
    [ShowIf("canCrumble", true)]
    public GameObject[] explodableSprites;

    //References from prefabs:
    [Title("References from Prefabs", "Objects from this prefab if exist.", TitleAlignments.Left, true, true)]
    public GameObject[] corners;
    public GameObject[] lines;
    public GameObject eyes;

    //Raycast detection settings:
    [Title("Raycast Detections", "Used for hints or tutorials.", TitleAlignments.Left, true, true)]
    public LayerMask polygonLayer;
    public float raycastLength = 100.0f;
    public bool showRaycast = true;

    //Debugging settings:
    [Title("Debugging Settings", "Settings to show debugging visuals of the polygons.", TitleAlignments.Left, true, true)]
    public float cornerDebugSize = 0.3f;
    public Color cornerColor = Color.white;
    public bool showDebugLines = true;
    [EnableIf("showDebugLines")]
    public float debugLineSize = 10.0f;

    private void Start()
    {
        if (canCrumble)
        {
            // Read only when canCrumble is set, so Explode on a polygon without it finds
            // explodableScript null.
            explodableScript = GetComponent<Explodable>();
        }
    }

    public void Explode()
    {
        AudioManager.instance.PlaySound(AudioManager.instance.cramble);
        // Fragments are generated at runtime only when none exist yet and the Explodable allows
        // it; otherwise the prebuilt fragments are unparented first, so the later Destroy of this
        // object does not take them with it.
        if (explodableScript.fragments.Count == 0 && explodableScript.allowRuntimeFragmentation)
            explodableScript.GenerateFragments();
        else
        {
            foreach (GameObject fragment in explodableScript.fragments)
            {
                fragment.transform.parent = null;
                fragment.SetActive(true);
            }
        }
        
        // The 0.3s delay runs twice in DelayDestroy, so the object lives for about 0.6s after
        // exploding.
        StartCoroutine(DelayDestroy(0.3f));
    }

    /// <summary>
    /// Hides the sprite, eyes and crumble sprites at once, turns the collider off after one delay
    /// so nothing collides mid-crumble, and after a second delay clears the fragments and the
    /// polygon.
    /// </summary>
    IEnumerator DelayDestroy(float delay)
    {
        // Make the polygon invisible to make it seem it disappears already
        GetComponent<SpriteRenderer>().color = GetComponent<SpriteRenderer>().color.WithAlpha(0);
        eyes.SetActive(false);

        for (int i = 0; i < explodableSprites.Length; i++)
        {
            explodableSprites[i].SetActive(false);
        }

        yield return new WaitForSeconds(delay);

        // The collider stays on for the first delay, so raycasts and collisions can still hit the
        // invisible polygon during that time.
        GetComponent<Collider2D>().enabled = false;

        yield return new WaitForSeconds(delay);
        explodableScript.DeleteFragments();
        Destroy(gameObject);
    }


    /// <summary>
    /// Casts one ray from the player along each edge's perpendicular and returns true as soon as
    /// any ray hits polygonToDetect; the ray origin is the player, not the edge.
    /// </summary>
    public bool DetectNearbyPolygon(GameObject polygonToDetect)
    {
        bool isDetected = false;

        // Draw a raycast from each corner edges of the polygon.
        for (int i = 0; i < corners.Length; i++)
        {
            // Wraps the last corner back to corner 0 so the final edge closes the polygon; with 3
            // corners the edges are 0-1, 1-2 and 2-0.
            int nextIndex = i == corners.Length - 1 ? 0 : i + 1;

            // Get the end point of the edge by corners list
            Vector2 edgeEnd = corners[nextIndex].transform.position;

            // Get the beginning point of the edge by corners list
            Vector2 edgeStart = corners[i].transform.position;

            // If the next corner point is active, prepare to do the raycast to find adjacent polygon
            if (corners[nextIndex].transform.GetChild(0).gameObject.activeInHierarchy)
            {
                var edgeVector = edgeEnd - edgeStart;
                // Dividing by the magnitude gives NaN when two neighbouring corners share a
                // position.
                var normalizeVector = edgeVector / edgeVector.magnitude;
                // Rotating (x, y) to (-y, x) turns the edge 90 degrees counter-clockwise, so edge
                // direction (1, 0) casts along (0, 1).
                normalizeVector = new Vector2(-normalizeVector.y, normalizeVector.x);

                // Get the current player position, we'll use this to send raycast from the current player
                var playerPos = (Vector2)PlayerController.instance.transform.position;

                // Store the hit info of the raycast
                RaycastHit2D[] hit = Physics2D.RaycastAll(playerPos, normalizeVector.normalized, raycastLength, polygonLayer);

                // Draw the raycast
                if (showRaycast)
                    Debug.DrawLine(playerPos, playerPos + (normalizeVector.normalized * raycastLength), Color.red);

                // Check if the raycast detects anything
                if (hit.Length > 0)
                {
                    // RaycastAll returns every hit up to raycastLength, so a polygon behind
                    // another still counts.
                    for (int j = 0; j < hit.Length; j++)
                    {
                        if (hit[j].collider.gameObject == polygonToDetect)
                        {
                            isDetected = true;
                            return isDetected;
                        }
                    }
                }
            }
        }

        return isDetected;
    }

    private void OnDrawGizmos()
    {
        // Keep the polygon on the same depth as the lines
        if (transform.position.z != 0.0f)
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0.0f);

        Gizmos.color = cornerColor;

        // Draw a cube to indicate where the corners are
        if (corners.Length > 0 && !Application.isPlaying)
        {
            for (int i = 0; i < corners.Length; i++)
            {
                Gizmos.DrawCube(corners[i].transform.position, new Vector3(cornerDebugSize, cornerDebugSize, 0));
            }
        }


        // The translucent colour applies only when the object is not selected;
        // OnDrawGizmosSelected then redraws the lines at full colour.
        Gizmos.color = cornerColor.WithAlpha(0.1f);
        if (showDebugLines && !Application.isPlaying)
            DebugLines();
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = cornerColor;
        if (showDebugLines && !Application.isPlaying)
            DebugLines();
    }

    private void DebugLines()
    {
        // Draw the lines to indicate where the edges are.
        if (corners.Length > 1)
        {
            for (int i = 0; i < corners.Length; i++)
            {
                int nextIndex = i == corners.Length - 1 ? 0 : i + 1;
                Vector2 edgeEnd = corners[nextIndex].transform.position;
                Vector2 edgeStart = corners[i].transform.position;

                var edgeVector = edgeEnd - edgeStart;
                var normalizeVector = edgeVector / edgeVector.magnitude;
                normalizeVector = new Vector2(-normalizeVector.y, normalizeVector.x);

                // Short perpendicular strokes at both ends of each edge show the direction
                // DetectNearbyPolygon casts in for that edge.
                Gizmos.DrawLine(edgeEnd, edgeEnd + (normalizeVector * debugLineSize));
                Gizmos.DrawLine(edgeStart, edgeStart + (normalizeVector * debugLineSize));
            }
        }
    }
}
