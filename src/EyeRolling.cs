using UnityEngine;

/// <summary>
/// Offsets the eye from its rest position toward the player, at eyesCorrection distance.
/// </summary>
public class EyeRolling : MonoBehaviour
{
    public Transform Player;
    public Transform Center;
    public float eyesCorrection;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        StartingPosition = transform.localPosition;
    }

    Vector3 StartingPosition;
    Vector3 DesiredPosition;

    // Update is called once per frame
    void Update()
    {
        // If the player is exactly at the centre, the direction is zero and the eye stays at rest.
        DesiredPosition = Vector3.Normalize(Player.position - Center.position);

        transform.localPosition = eyesCorrection * DesiredPosition + StartingPosition;
    }
}
