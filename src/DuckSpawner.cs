/*
 * While a round is ongoing, spawns birds at this object's x and at a random height within its
 * range. Roughly one in ten is a powerup bird picked at random from the list. Each bird's facing
 * and speed are set by the side it enters from.
 */
using UnityEngine;

public class DuckSpawner : MonoBehaviour
{
    public bird duck;
    public PowerBird[] pducks;
    public float spawnRate;
    public float minHeight;
    public float maxHeight;
    public GameManager gm;
    public bool rightToLeft; // false implies left to right

    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!gm.getGameOngoing())
        {
            return;
        }

        // Range draws 0 to 999, so spawnRate 5 passes on 6 of the 1000 values each frame.
        if (Random.Range(0, 1000) <= spawnRate)
        {
            SpawnDuck();
        }
    }

    private void SpawnDuck()
    {
        Vector3 pos;

        pos = new Vector3(gameObject.transform.position.x, Random.Range(transform.position.y + minHeight, transform.position.y + maxHeight), 0);

        // The integer Range excludes its top, so the speed is 2 to 5.
        int speed = Random.Range(2, 6);
        bird Duck;
        // Only a draw of 0 passes, a one-in-ten chance.
        if (Random.Range(0, 10) < 1)
        {
            int pow = Random.Range(0, pducks.Length);
            // With an empty pducks array the index read throws, and a plain bird is spawned
            // instead.
            try
            {
                Duck = Instantiate(pducks[pow], pos, Quaternion.Euler(0, 0, 0));
                Debug.Log("Powerbird spawned!");
            }
            catch (System.IndexOutOfRangeException)
            {
                Debug.LogError(pow + " isn't in range, idiot. The array is " + pducks.Length + " big");

                Duck = Instantiate(duck, pos, Quaternion.Euler(0, 0, 0));
            }
        }
        else
        {
            Duck = Instantiate(duck, pos, Quaternion.Euler(0, 0, 0));
        }

        if (!rightToLeft)
        {
            // Negating the x scale mirrors the sprite so it faces right.
            Duck.transform.localScale = new Vector3(-Duck.transform.localScale.x, Duck.transform.localScale.y, Duck.transform.localScale.z);
        }
        Duck.movespeed = !rightToLeft ? speed : -speed;
    }
}
