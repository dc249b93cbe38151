/*
 * A collectable that, once touched by an object tagged Player or Magnet, turns off its collider
 * and moves each frame toward the world position of the object tagged "Coin Text". It deactivates
 * itself when it gets within range of that point on both x and y.
 */
using DG.Tweening;
using UnityEngine;

public class CollectableScript : MonoBehaviour
{
    [HideInInspector]
    public bool isBonusLevel;

    //Collectable add to coin UI and lerp
    public bool eaten;
    GameObject coinUI;
    Vector3 temp = Vector3.zero;
    float step;
    public Vector3 StartingPosition = Vector3.zero;
    public float speed = 0.5f;
    public float range = 0.5f;
    public bool ableToAdd = true;
    public float lifetime;
    private void Awake()
    {
        coinUI = GameObject.FindGameObjectWithTag("Coin Text");
        // The UI element's position is treated as screen pixels and converted to world space only
        // once, in Awake, so later camera movement does not shift the target.
        temp = Camera.main.ScreenToWorldPoint(coinUI.transform.position);
        
    }

    private void Update()
    {
        if (eaten)
        {
            GetComponent<CircleCollider2D>().enabled = false;
            // speed is in world units per second; MoveTowards stops at temp and does not overshoot
            // it.
            step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, temp, step);
            DG.Tweening.DOTween.Play(this.gameObject);         
            // The check is a square with half-width range around the target, and z is ignored.
            // With range 0.5 the coin vanishes once it is within 0.5 units on both axes.
            if (transform.position.x >= temp.x - range && transform.position.x <= temp.x + range && 
                transform.position.y >= temp.y - range && transform.position.y <= temp.y + range)
            {
                ableToAdd = false;
                this.gameObject.SetActive(false);
            }
        }

    }
    
    #region Triggers
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Part of Collectible/Collector Event here.
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Magnet"))
        {
            eaten = true;            
        }
	}
    #endregion // Triggers
}
