/*
 * A powerup that, once active, detaches from the player it was attached to and sinks toward one
 * unit below its starting spot. For a fixed duration it drops birds straight down at random, then
 * destroys itself.
 */
using UnityEngine;

public class BirdStorm : Powerup
{
    public GameObject nullBird;
    public float spawnRate;
    public float spawnSpeed;
    public float minWidth;
    public float maxWidth;
    public float duration;

    private float endTime = -1;
    private ParticleSystem pr;
    private Vector2 originalPosition;


    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        pr = GetComponent<ParticleSystem>();
    }

    protected override void activate()
    {
        // -1 marks the end time as unset, so it is fixed on the first activate call only.
        if (endTime == -1) endTime = Time.time + duration;
        // Having a parent means this is the first active step: the particles start and the object
        // is unparented, with its scale reset because it no longer inherits the player's.
        if (gameObject.transform.parent != null)
        {
            pr.Play();
            originalPosition = transform.position;
            gameObject.transform.parent = null;
            transform.localScale = new Vector3(1, 1, 1);
        } else
        {
            
            // Lerping by 0.1 closes a tenth of the remaining gap each frame, so the descent slows
            // as it nears the target.
            transform.position = new Vector2(transform.position.x, Mathf.Lerp(transform.position.y, originalPosition.y - 1, 0.1f));
            if (Time.time < endTime) {
                // Range draws 0 to 999, so spawnRate is a per-thousand chance per frame; e.g. 10
                // passes on 11 of the 1000 values.
                if (Random.Range(0, 1000) <= spawnRate)
                {
                    SpawnDuck();
                }
            } else
            {
                Destroy(gameObject);
            }
        }
    }

    protected override void preActivate(){

    }

    private void SpawnDuck()
    {

        Vector3 pos;

        pos = new Vector3(Random.Range(transform.position.x + minWidth, transform.position.x + maxWidth), transform.position.y);

        GameObject Duck = Instantiate(nullBird, pos, Quaternion.Euler(0, 0, 90));
        Rigidbody2D body = Duck.GetComponent<Rigidbody2D>();
        body.velocity = new Vector3(0, -spawnSpeed);
    }
}
