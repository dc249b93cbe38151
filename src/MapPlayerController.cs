/*
 * Drives the snake around a polygon's corners on the map screen. It moves toward one corner at a
 * time and, on arrival, advances the index and wraps back to the first corner. SetupMapPlayer must
 * run before the first Update, because Update reads the corner array and target that it assigns.
 * JumpToNewPolygon swaps in another polygon's corners and restarts at corner 0. The landing event
 * fires on a later corner arrival while the jumping flag is set. Each frame the head is turned
 * toward the direction moved since the previous frame.
 */
using UnityEngine;

public class MapPlayerController : SingletonSerialized<MapPlayerController>
{
    public GameObject currentPolygon;

    private Vector3 oldPosition;

    private GameObject[] corners;
    private Rigidbody2D rb;
    private Vector2 startingVelocity;
    private Vector2 startingVelocityPerpendicular;
    private int cornerCount;

    private Transform target;

    public float playerSpeed = 10f;
    public float playerForce = 4.5f;
    public TrailRenderer trailRend;
    public float trailLength = 5f;
    public Transform head;
    public GameEvent OnSnakeLandedButton;

    private bool jumping;

    void Start()
    {
        oldPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        PlayerBehavior();
        HeadBehavoir();
    }

    void PlayerBehavior()
    {
        float cacheDistance = Vector2.Distance(transform.position, target.position);
        // Speed grows with the distance left, so a target 3 units away at playerSpeed 10 moves (10
        // + 3) * deltaTime this frame.
        float realSpeed = (playerSpeed + cacheDistance) * Time.deltaTime;

        if (transform.position == target.position)
        {
            // The check cornerCount > 0 skips arrival at corner 0, so after a jump to a new
            // polygon the landing event waits until the next corner is reached.
            if (jumping && cornerCount > 0)
            {
                if (OnSnakeLandedButton != null)
                {
                    OnSnakeLandedButton.Invoke();
                }
                jumping = false;
            }

            if (cornerCount == corners.Length - 1)
            {
                cornerCount = 0;
            }
            else
            {
                cornerCount++;
            }

            target = corners[cornerCount].transform;
            playerSpeed = 10f;
        }

        transform.position = Vector3.MoveTowards(transform.position, target.position, realSpeed);
    }

    public void SetupMapPlayer(GameObject newPolygon)
    {
        cornerCount = 0;
        currentPolygon = newPolygon;
        rb = GetComponent<Rigidbody2D>();
        transform.position = currentPolygon.transform.position - new Vector3(2f, 0f, 0f);
        corners = currentPolygon.GetComponent<PolygonController>().corners;
        target = corners[cornerCount].transform;

        trailRend.time = trailLength / playerSpeed;
    }

    void SetNewPolygon()
    {
        rb.velocity = Vector2.zero;
        corners = currentPolygon.GetComponent<PolygonController>().corners;
        cornerCount = 0;
        target = corners[cornerCount].transform;
    }

    //moving to another polygon
    public void JumpToNewPolygon(GameObject newPolygon)
    {
        GameObject oldPolygon = currentPolygon;
        currentPolygon = newPolygon;
        if (oldPolygon != currentPolygon)
        {
            SetNewPolygon();
        }
    }

    public void SetJumping(bool active)
    {
        jumping = active;
    }

    public void HeadBehavoir()
    {
        Vector3 pos = oldPosition;
        if (oldPosition != transform.position)
        {
            Vector2 diff = transform.position - pos;
            float distance = diff.magnitude;
            Vector2 dir = diff / distance;

            // Atan2 gives the heading from +x in degrees, and subtracting 90 means moving straight
            // up gives rotation 0 and moving right gives -90.
            float angle = -90 + (Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
            head.transform.localEulerAngles = Vector3.forward * angle;
            oldPosition = transform.position;
        }
    }
}
