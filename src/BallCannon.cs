/*
 * Colors a cannon's sprites to match its player while that player has joined, and grey otherwise.
 * It launches the player along the cannon's facing when a round starts.
 */
using UnityEngine;

public class BallCannon : MonoBehaviour
{
    public playerController player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        SpriteRenderer[] children = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer child in children)
        {
            if (player.playing)
            {
                child.color = player.personalColor;
            }
            else
            {
                child.color = new Color(100f / 255, 100f / 255, 100f / 255);
            }
        }
    }

    public void FirePlayer()
    {
        if (player.playing)
        {
            // Adding 90 degrees makes rotation 0 point up; e.g. z=0 gives angle 90 and a force of
            // (0, 15).
            float angle = transform.rotation.eulerAngles.z + 90;
            angle *= Mathf.Deg2Rad;
            player.GetComponent<Rigidbody2D>().AddForce(new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * 15, ForceMode2D.Impulse);
        }
    }
}
