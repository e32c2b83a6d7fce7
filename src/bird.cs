/*
 * Moves a bird sideways at its set speed while it is flying. On touching a player it falls under
 * gravity, takes that player's color, becomes solid and plays its sound.
 */
using UnityEngine;

public class bird : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private AudioSource sound;
    private GameManager gm;
    public int movespeed;

    public bool flying;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        sound = GetComponent<AudioSource>();
        flying = true;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (flying) {
            Vector2 speed = new Vector2(movespeed, 0);
            if (gm.blackHole)
            {
                // The step shrinks with distance; at 5 units it moves 1/50 of a unit per frame.
                transform.position = Vector2.MoveTowards(transform.position, gm.blackHole.position, (1 / (Vector2.Distance(transform.position, gm.blackHole.position) * 10.0f)));
            }
            rb2d.velocity = speed;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // PLAYER
        if (other.gameObject.tag == "Player")
        {
            rb2d.gravityScale = 1;
            flying = false;
            GetComponent<SpriteRenderer>().color = other.gameObject.GetComponent<playerController>().personalColor;
            // Turning off the trigger makes the bird collide physically, so the collision-based
            // net can catch it.
            GetComponent<Collider2D>().isTrigger = false;
            sound.Play();
        }
    }

}
