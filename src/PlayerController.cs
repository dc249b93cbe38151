/*
 * Runs the snake's gameplay loop. The snake circles the current polygon's corners, launches off
 * perpendicular to the current edge on a tap, and latches onto a new polygon when PlayerEvents
 * reports a line hit. It also handles death, winning, screen wrap and collectible pickup.
 * PlayerSetup must run first: Update acts only once currentPolygon is set, and it relies on the
 * corner array, target and Rigidbody2D that PlayerSetup fills in. Collision callbacks change the
 * shared flags isTapped, isJumping, isWrapped, obstacleOn and isDead, which gate what
 * PlayerBehavior does each frame.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//This is an instance of our sigletonSerialized and singletons, so when we have a game mode manager/ player manager in the Player Scene, we can access this particular script within that project.
public class PlayerController : SingletonSerialized<PlayerController>
{
    #region Description
    [MultilineAttribute(3)]
    [HideLabel, SerializeField, SuffixLabel("Description", false, Overlay = true)]
    string description;
    #endregion

    #region Class References
    [Title("References")]
    public Transform head;

    public TrailRenderer trailRend;

    public Transform RayCastPoint;

    public Material snakeTrailMaterial;

    public GameObject trailGO;
    #endregion

    #region Current Player Stats
    [FoldoutGroup("Player Stats")]
    [DisplayAsString, InfoBox("Displays current stats of dplayer's different variables during gameplay.", InfoMessageType.Info)]
    public GameObject currentPolygon;

    [FoldoutGroup("Player Stats")]
    [DisplayAsString]
    public GameObject oldPolygon;

    [FoldoutGroup("Player Stats")]
    [DisplayAsString]
    public Transform target;

    [FoldoutGroup("Player Stats")]
    [DisplayAsString]
    public int cornerCount;

    [FoldoutGroup("Player Stats")]
    [DisplayAsString]
    public int collectibleCounter = 0;

    [FoldoutGroup("Player Stats")]
    [DisplayAsString]
    public Vector2 directionHead;

    [FoldoutGroup("Player Stats")]
    [DisplayAsString]
    public int collectiblesNum;

    [FoldoutGroup("Player Stats")]
    [DisplayAsString]
    public int requiredCollectiblesToContinue;
    #endregion

    #region Privates
    [FoldoutGroup("Player Stats")]
    [DisplayAsString, SerializeField]
    private GameObject[] currentCorners;

    /// <summary>
    /// Filled in PlayerSetup with the objects tagged Small Collectible. OnEatCollectable then
    /// overwrites slots from index 0 in eating order, so the array's length bounds
    /// collectibleCounter.
    /// </summary>
    [FoldoutGroup("Player Stats")]
    [DisplayAsString]
    private GameObject[] eatenCollectibles;
    #endregion

    #region Physics
    [Title("Speed Settings")]
    public float playerSpeed = 10f;
    public float slowMoSpeed = 0.3f;
    public float playerForce = 4.5f;
    /// <summary>
    /// Normal speed captured in PlayerSetup, which SetSlowSpeed(false) restores after slow motion.
    /// </summary>
    private float _playerSpeed = 10f;
    public float trailLength = 10f;
    #endregion

    #region Private Spesific Values
    public Color highlightColor = Color.green;

    [FoldoutGroup("Player Stats")]
    [DisplayAsString]
    public float teleportingTrailLength = 1f;

    private Vector3 oldPosition;
    private GameObject edgeLastFrame = null;

    // timer when Jumping to know how long has passed since you've Jumped
    private float timeOnJump;
    /// <summary>
    /// Seconds accumulated while isJumping is true; once this passes 3.5, PlayerBehavior forces
    /// death.
    /// </summary>
    private float timeJumping;

    #endregion

    #region Power Ups

    [Title("Power Ups")]
    public GameObject MagnetPrefab;

    #endregion

    #region Booleans for Debugging
    [Title("Debugging")]
    [SerializeField]
    private bool showDebugInfo = true;

    [DisplayAsString, ShowIf("showDebugInfo")]
    public bool checkIsLose = false;

    [DisplayAsString, ShowIf("showDebugInfo")]
    public bool obstacleOn = false;

    [DisplayAsString, ShowIf("showDebugInfo")]
    public bool isTapped = false;

    [DisplayAsString, ShowIf("showDebugInfo")]
    public bool isJumping = false;

    [DisplayAsString, ShowIf("showDebugInfo")]
    public bool isDead = false;

    [SerializeField, DisplayAsString, ShowIf("showDebugInfo")]
    private bool isResetting = false;

    [DisplayAsString, ShowIf("showDebugInfo")]
    public bool isWrapped = false;

    [DisplayAsString, ShowIf("showDebugInfo")]
    public bool shotOffPolygon = false;

    [DisplayAsString, ShowIf("showDebugInfo")]
    public bool canJump = true;

    bool DeathAnimTriggered = false;
    #endregion

    private Vector2 startingVelocity;
    private Vector2 startingVelocityPerpendicular;
    private Rigidbody2D rb;
    /// <summary>
    /// Launch force recomputed every frame in MoveAroundPolygon; its components also choose the
    /// direction of the death fling.
    /// </summary>
    private Vector2 movement;

    void Update()
    {
        if (currentPolygon != null)
        {
            PlayerBehavior();
            HeadBehavoir();
        }
    }

    public void PlayerSetup()
    {
        //Reference to script
        currentPolygon = GameObject.FindGameObjectWithTag("Current Polygon");
        eatenCollectibles = GameObject.FindGameObjectsWithTag("Small Collectible");

        rb = GetComponent<Rigidbody2D>();
        if (currentPolygon != null)
        {
            // Starts 2 units left of the polygon's centre and aims at the corner at cornerCount,
            // which is 0 on a fresh instance.
            transform.position = currentPolygon.transform.position - new Vector3(2f, 0f, 0f);
            currentCorners = currentPolygon.GetComponent<PolygonController>().corners;
            target = currentCorners[cornerCount].transform;
            oldPosition = transform.position;
            _playerSpeed = playerSpeed;
            // Trail lifetime is length over speed, so 10 / 10 gives a trail lasting 1 second.
            trailRend.time = trailLength / playerSpeed;

        }
        else
        {
            Debug.LogWarning("There is no polygon with tag Current Polygon at Start. Player cannot start moving.");
        }
    }


    void PlayerBehavior()
    {
        // Exact equality works because MoveTowards lands exactly on the target once the remaining
        // distance fits in one step. The index then wraps, so with 4 corners index 3 goes to 0.
        if (transform.position == target.position)
        {
            if (cornerCount == currentCorners.Length - 1)
            {
                cornerCount = 0;
            }
            else
            {
                cornerCount++;
            }
            target = currentCorners[cornerCount].transform;
        }


        // Orbiting and tapping happen only while a ScoringManager exists, no jump is in progress
        // and the level is not won. isTapped stays true until GetNewCorners or OnWin clears it.
        if (ScoringManager.instance != null)
        {
            if (!isTapped && !ScoringManager.instance.isWin)
            {
                MoveAroundPolygon();

                if (Input.GetMouseButtonDown(0) && canJump)
                {
                    if (!Utilities.IsPointerOverUI())
                    {
                        JumpPerpendicular();
                        shotOffPolygon = true;
                        StartCoroutine(DelayShootTime());
                        timeOnJump = Time.time;
                    }
                }
            }
        }

        // At 60 fps, about 210 airborne frames exceed 3.5 seconds and force death, even in wrap
        // mode.
        if (isJumping)
            timeJumping = Time.deltaTime + timeJumping;

        if (!isJumping)
            timeJumping = 0;

        if (timeJumping > 3.5f)
        {
            CheckDeath(true);
        }

        if (isDead)
        {
            for (int i = 0; i < collectibleCounter; i++)
            {
                eatenCollectibles[i].name = i.ToString();
            }

            // A launch with any horizontal part is reversed horizontally with an upward push of 25
            // and gravity 25. A purely downward launch gets an upward push of twice its size and
            // gravity 15. Otherwise the body gets a small leftward push and gravity 10.
            if (!DeathAnimTriggered)
            {
                rb.velocity = Vector2.zero;

                if (movement.x != 0)
                {
                    rb.AddForce(new Vector2(-movement.x, 25f));
                    rb.gravityScale = 25f;
                }
                else if (movement.y < 0f)
                {
                    rb.AddForce(new Vector2(1f, -movement.y * 2f));
                    rb.gravityScale = 15f;
                }
                else
                {
                    rb.AddForce(Vector2.left);
                    rb.gravityScale = 10f;
                }


                DeathAnimTriggered = true;
            }
        }

        if (isJumping)
        {
            trailLength = 5f;
        }

        // Skipped while ResetTrailRenderer rebuilds the trail, because trailRend then refers to a
        // destroyed component.
        if (!isResetting)
        {
            trailRend.time = trailLength / playerSpeed;
        }
    }

    public void HeadBehavoir()
    {
        Vector3 pos = oldPosition;
        // Rotates only when the body has moved, which also avoids dividing by a zero distance;
        // directionHead keeps the last unit heading.
        if (oldPosition != transform.position)
        {
            Vector2 diff = transform.position - pos;
            float distance = diff.magnitude;
            Vector2 dir = diff / distance;

            directionHead = dir;
            float angle = -90 + (Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
            head.transform.localEulerAngles = Vector3.forward * angle;
            oldPosition = transform.position;
        }
    }

        /// <summary>
        /// Launches the snake with the current edge's perpendicular force and sets isTapped and
        /// isJumping, which stops orbiting until a line is hit. The polygon's mouth animator, if
        /// there is one, is told it is no longer touched.
        /// </summary>
        public void JumpPerpendicular()
        {
            GameObject MouthLogic = Utilities.FindChildWithName("mouth", currentPolygon.transform);
            if (MouthLogic != null)
            {
                MouthLogic.GetComponent<Animator>().SetBool("touched", false);
            }
            isTapped = true;
            Singleton<AudioManager>.instance.PlaySound(Singleton<AudioManager>.instance.shoot);
            rb.AddForce(movement);
            isJumping = true;
        }


    /// <summary>
    /// An override of 0 or less falls back to slowMoSpeed, so (true, 0) gives 0.3 by default.
    /// </summary>
    public void SetSlowSpeed(bool isSlowMo, float overrideSpeed = 0f)
    {
        if (isSlowMo)
        {
            playerSpeed = overrideSpeed > 0f ? overrideSpeed : slowMoSpeed;
        }
        if (!isSlowMo)
        {
            playerSpeed = _playerSpeed;
        }
    }

    private void MoveAroundPolygon()
    {
        float speed = playerSpeed * Time.deltaTime;


        transform.position = Vector3.MoveTowards(transform.position, target.position, speed);

        // The current edge runs from the previous corner to the target, wrapping to the last
        // corner when the target is corner 0.
        Vector2 start = target.position;
        Vector2 end;

        if (cornerCount == 0)
        {
            end = currentCorners[currentCorners.Length - 1].transform.position;
        }
        else
        {
            end = currentCorners[cornerCount - 1].transform.position;
        }

        Vector2 diff = end - start;

        // Turning (x, y) into (y, -x) gives a perpendicular, so an edge difference of (2, 0) gives
        // (0, -2) * playerForce as the launch force.
        movement = new Vector2(diff.y, -diff.x) * playerForce;

        // When the target changes, the highlight moves from the previous corner's EdgeHighlight
        // child to the new target's. On the first frame edgeLastFrame is null, so only the
        // reference is stored. Each target corner needs a child named EdgeHighlight.
        if (edgeLastFrame != null)
            if (target.Find("EdgeHighlight").gameObject != edgeLastFrame)
            {
                GameObject newEdge = target.Find("EdgeHighlight").gameObject;
                newEdge.SetActive(true);
                newEdge.GetComponent<SpriteRenderer>().color = highlightColor;
                if (edgeLastFrame != null)
                {
                    edgeLastFrame.SetActive(false);
                }

            }
        edgeLastFrame = target.Find("EdgeHighlight").gameObject;

    }

    /// <summary>
    /// Plays the touched animation on the mouth child, or on the polygon when it has none. It then
    /// resumes orbiting at the corner whose index is the hit line's name, so a line named "2"
    /// starts at corner 2. Finally it stops the body, scores one jump and clears the jump flags.
    /// </summary>
    private void GetNewCorners(Collider2D coll2D)
    {
        GameObject MouthLogic = Utilities.FindChildWithName("mouth", currentPolygon.transform);
        if (MouthLogic != null)
        {
            MouthLogic.GetComponent<Animator>().SetBool("touched", true);
        }
        if(MouthLogic == null)
        {
            currentPolygon.GetComponent<Animator>().SetBool("touched", true);
        }

        rb.velocity = Vector2.zero;
        currentCorners = currentPolygon.GetComponent<PolygonController>().corners;
        cornerCount = Convert.ToInt32(coll2D.gameObject.name);
        target = currentCorners[cornerCount].transform;

        if (ScoringManager.instance != null)
        {
            ScoringManager.instance.ChangeJumpScore(1);
        }
        isJumping = false;
        isTapped = false;
        isWrapped = false;
    }

    /// <summary>
    /// Teleports only in wrap mode and when no obstacle was hit, rebuilding the trail so its old
    /// points are dropped.
    /// </summary>
    public void ScreenWrap()
    {
        if (LevelManager.instance.WrapMode && ScreenWrapManager.instance != null)
        {
            if (!obstacleOn)
            {
                StartCoroutine(ResetTrailRenderer());
                transform.position = new Vector3(ScreenWrapManager.instance.newDestination.x, ScreenWrapManager.instance.newDestination.y, 0f);
            }
        }
    }

    /// <summary>
    /// Death applies outside wrap mode, after an obstacle or when forced, and checkIsLose makes the
    /// body run once. It reports the loss and shows the game-over panel 0.75 s later. Continue is
    /// enabled only if the collectible total reaches requiredCollectiblesToContinue. Setting isDead
    /// starts the fling in PlayerBehavior.
    /// </summary>
    public void CheckDeath(bool forceDeath)
    {
        if (!LevelManager.instance.WrapMode || obstacleOn || forceDeath)
        {
            if (checkIsLose == false)
            {

                checkIsLose = true;
                ScoringManager.instance.Lose();

                StartCoroutine(DelayGameOverPanel());

                //GameoverPanel
                collectiblesNum = CurrencyManager.instance.currency.collectables;
                LevelUIManager.instance.coinText.text = collectiblesNum.ToString();

                //We can continue the game if we have the required collectibles
                LevelUIManager.instance.coinContinueButton.interactable = collectiblesNum >= requiredCollectiblesToContinue;
                obstacleOn = false;
                LevelUIManager.instance.retryButton.gameObject.SetActive(false);
                isDead = true;
            }
        }
    }


    /// <summary>
    /// The hit line's parent becomes the new polygon. A landing is processed on a different
    /// polygon, or on the same one after a wrap. A crumbling old polygon explodes only when it is
    /// left for another, which needs an ExplosionForce in the scene.
    /// </summary>
    public void OnNewPolygon(Collider2D coll2D)
    {
        //Track polygons
        oldPolygon = currentPolygon;
        currentPolygon = coll2D.gameObject.transform.parent.gameObject;

        if (oldPolygon != currentPolygon || (oldPolygon == currentPolygon && isWrapped))
        {
            collectibleCounter = 0;
            if (oldPolygon.GetComponent<PolygonController>().canCrumble)
            {
                if (oldPolygon != currentPolygon)
                {
                    oldPolygon.GetComponent<PolygonController>().Explode();
                    ExplosionForce boom = FindObjectOfType<ExplosionForce>();
                    boom.DoExplosion(oldPolygon.transform.position);
                }
            }
            GetNewCorners(coll2D);
        }
    }

    /// <summary>
    /// obstacleOn is set before CheckDeath so death applies even in wrap mode.
    /// </summary>
    public void OnObstacle()
    {
        rb.velocity = Vector2.zero;
        obstacleOn = true;
        CheckDeath(false);
    }

    /// <summary>
    /// The goal becomes currentPolygon, the goal and one jump are scored, and the flags are cleared
    /// as on a normal landing before pausing for the win.
    /// </summary>
    public void OnWin(Collider2D coll2D)
    {
        playerSpeed = 10f;
        ScoringManager.instance.SetCompleteGoal(true);
        ScoringManager.instance.ChangeJumpScore(1);
        rb.velocity = Vector2.zero;
        currentPolygon = coll2D.gameObject;
        ScoringManager.instance.CheckGoalsMet();
        ScoringManager.instance.PauseForWin(currentPolygon, gameObject);
        isJumping = false;
        isTapped = false;
        isWrapped = false;
    }

    /// <summary>
    /// collectibleCounter resets to 0 on each new polygon, so slots are reused per polygon.
    /// </summary>
    public void OnEatCollectable(Collider2D coll2D)
    {
        ScoringManager.instance.ChangeCollectablesScore(1);
        Singleton<AudioManager>.instance.PlaySound(Singleton<AudioManager>.instance.collectible);
        //Adds Objects to Array
        eatenCollectibles[collectibleCounter] = coll2D.gameObject;

        //adds number int of the Array position
        collectibleCounter++;
    }


    public void OnActivateMagnet()
    {
        Instantiate(MagnetPrefab, transform.position, transform.rotation);
    }

    /// <summary>
    /// Clears the jump and death flags, snaps to the target, and hides the second child's trail for
    /// delay seconds.
    /// </summary>
    IEnumerator DelayRenderer(float delay)
    {
        isJumping = false;
        isTapped = false;
        isDead = false;
        transform.GetChild(1).gameObject.GetComponent<TrailRenderer>().enabled = false;
        transform.position = target.position;
        yield return new WaitForSeconds(delay);
        transform.GetChild(1).gameObject.GetComponent<TrailRenderer>().enabled = true;
    }

    IEnumerator DelayShootTime()
    {
        yield return new WaitForSeconds(1f);
        shotOffPolygon = false;
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the wait lets the old component go before a
    /// new one is added. The saved width curve is reapplied to the new trail.
    /// </summary>
    public IEnumerator ResetTrailRenderer()
    {
        isResetting = true;
        trailCurve = trailRend.widthCurve;

        Destroy(trailRend);
        yield return new WaitForSeconds(0.001f);
        TrailRenderer newTrail;

        newTrail = trailGO.AddComponent<TrailRenderer>();
        trailRend = newTrail;
        newTrail.time = 1f;

        newTrail.material = snakeTrailMaterial;
        newTrail.widthCurve = trailCurve;
        newTrail.numCapVertices = 90;
        newTrail.numCornerVertices = 90;

        trailGO.GetComponent<CustomSortingOrder>().ResetingTrail();

        isResetting = false;
    }

    public AnimationCurve trailCurve;

    public IEnumerator DelayGameOverPanel()
    {
        yield return new WaitForSeconds(0.75f);
        LevelUIManager.instance.gameOverPanel.SetActive(true);
    }
}
