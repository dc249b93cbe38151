/*
 * Works out where the player should reappear when wrap mode is on. At Start it moves four edge
 * colliders to the left, right, top and bottom edges of the main camera's view. Each frame it
 * raycasts backward from the jumping player and stores the point it hits in newDestination.
 */
using UnityEngine;

public class ScreenWrapManager : Singleton<ScreenWrapManager>
{
    public Vector2 newDestination;
    public LayerMask layerMask;

    public Collider2D leftCollider;
    public Collider2D rightCollider;
    public Collider2D topCollider;
    public Collider2D bottomCollider;

    /// <summary>
    /// Kept across frames, so the distance check can use a hit from an earlier frame when no new
    /// ray is cast.
    /// </summary>
    RaycastHit2D hit;

    private void Start()
    {
        DefineTriggerPositions();
    }

    private void Update()
    {
        CheckTeleportationPosition();
    }

    private void DefineTriggerPositions()
    {
        if (leftCollider != null)
        {
            // Viewport (0, 0.5) is the middle of the left screen edge in world units; offset is
            // relative to the collider's own transform.
            leftCollider.offset = Camera.main.ViewportToWorldPoint(new Vector2(0, 0.5f));
        }
        if (rightCollider != null)
        {
            rightCollider.offset = Camera.main.ViewportToWorldPoint(new Vector2(1, 0.5f));
        }
        if (topCollider != null)
        {
            topCollider.offset = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 1));
        }
        if (bottomCollider != null)
        {
            bottomCollider.offset = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0));
        }
    }

    private void CheckTeleportationPosition()
    {
        if (SingletonSerialized<LevelManager>.instance.WrapMode)
        {
            if (SingletonSerialized<PlayerController>.instance != null)
            {
                Vector2 playerPos = SingletonSerialized<PlayerController>.instance.directionHead;

                if (SingletonSerialized<PlayerController>.instance.isJumping && SingletonSerialized<PlayerController>.instance.isWrapped == false 
                    && SingletonSerialized<PlayerController>.instance.shotOffPolygon == true)
                {
                    // Casts opposite to the head direction for up to 100 units against layerMask,
                    // only while jumping, not yet wrapped and after leaving a polygon.
                    hit = Physics2D.Raycast(SingletonSerialized<PlayerController>.instance.RayCastPoint.position, -playerPos, 100f, layerMask);
                    Debug.DrawRay(SingletonSerialized<PlayerController>.instance.RayCastPoint.position, -playerPos * 100, Color.blue);
                }

                // Ignores a hit point within 1 unit of the head, so a point next to the player is
                // not taken as a destination.
                if (SingletonSerialized<PlayerController>.instance.isJumping && Vector2.Distance(SingletonSerialized<PlayerController>.instance.head.position, hit.point) > 1)
                {
                    newDestination = hit.point;
                }
            }
        }
    }
}
