/*
 * Forwards the player's trigger hits to PlayerController by tag and then raises the matching
 * GameEvent; a Space key press activates the magnet. A line hit counts only after a tap and while
 * the player is alive.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[RequireComponent(typeof(PlayerController))]
public class PlayerEvents : SingletonSerialized<PlayerEvents>
{
    PlayerController controller;

    #region Description
    [MultilineAttribute(3)]
    [HideLabel, SerializeField, SuffixLabel("Description", false, Overlay = true)]
    string description;
    #endregion

    /// <summary>
    /// The controller is cached in Awake, so it is ready before any Update or trigger here runs.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        controller = GetComponent<PlayerController>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            controller.OnActivateMagnet();
            OnMagent.Invoke();
        }
    }

    #region Player Collision Events
    [Header("Player Collision Events")]
    public GameEvent OnPolygon;
    public GameEvent OnObstacle;
    public GameEvent EatCollectable;
    public GameEvent OnGoal;
    public GameEvent OnMagent;
    #endregion

    private void OnTriggerEnter2D(Collider2D coll2D)
    {
        // Each controller call runs before its event, so listeners see the updated state.
        if (coll2D.gameObject.CompareTag("Line") && controller.isTapped && !PlayerController.instance.isDead)
        {
            controller.OnNewPolygon(coll2D);
            OnPolygon.Invoke();
        }

        if (coll2D.gameObject.CompareTag("Obstacle"))
        {
            controller.OnObstacle();
            OnObstacle.Invoke();
        }
        if (coll2D.gameObject.CompareTag("Small Collectible"))
        {
            controller.OnEatCollectable(coll2D);
            EatCollectable.Invoke();
        }
        if (coll2D.gameObject.CompareTag("Final"))
        {
            controller.OnWin(coll2D);
            OnGoal.Invoke();
        }
    }

}
