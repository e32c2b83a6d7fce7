/*
 * In the score state, drops one bird in a player's color for every 100 points they scored. Birds
 * fall one per dropRate seconds, capped at maxToDrop, while a text counts up the points dropped so
 * far.
 */
using UnityEngine;
using UnityEngine.UI;

public class DuckDropper : MonoBehaviour
{
    public GameObject duck;
    public playerController player;
    public Text text;
    public float minWidth;
    public float maxWidth;
    public float dropRate;
    public int numberToDrop;
    public int maxToDrop;
    public bool drop;

    private int numDropped = 0;
    private GameManager gm;
    private float nextSpawnTime = -1;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Integer division drops partial hundreds; a score of 350 gives 3 birds.
        numberToDrop = player.getScore() / 100;
        if (gm.getCurrentState() == GameState.Score)
        {
            // Once set, drop stays true, so dropping continues even if the state later changes.
            drop = true;
        }
        if (drop && numDropped < numberToDrop && numDropped < maxToDrop)
        {
            if (Time.time > nextSpawnTime)
            {
                SpawnDuck();
                nextSpawnTime = Time.time + dropRate;
                numDropped++;
                // Shows the dropped total padded to six digits; e.g. 3 birds show 000300.
                text.text = ("" + (numDropped * 100)).PadLeft(6, '0');
            }
        }
        
    }

    private void SpawnDuck()
    {

        Vector3 pos;

        pos = new Vector3(Random.Range(transform.position.x + minWidth, transform.position.x + maxWidth), transform.position.y);

        GameObject Duck = Instantiate(duck, pos, Quaternion.Euler(0, 0, 90));
        Duck.GetComponent<SpriteRenderer>().color = player.personalColor;
        Rigidbody2D body = Duck.GetComponent<Rigidbody2D>();
        body.velocity = new Vector3(0, -5);
        body.AddTorque(Random.Range(-50, 50));
    }

}
