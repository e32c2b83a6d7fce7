/*
 * Handles one player's keys. Outside a round, either key toggles joining. During a round, a joined
 * player's key sets upward speed to 10, and each bird touched adds 100 points.
 */
using UnityEngine;

public class playerController : MonoBehaviour
{
    public string playerName;
    private Rigidbody2D rb2d;
    private GameManager gm;

    public KeyCode button;
    public KeyCode altButton;
    public float maxSpeed;
    int score;
    public bool playing;

    public Color personalColor;

    // Start is called before the first frame update
    void Start()
    {
        playing = false;
        rb2d = GetComponent<Rigidbody2D>();
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gm.getGameOngoing() && playing) { // when ONGOING
            float x = Mathf.Clamp(rb2d.velocity.x, -maxSpeed, maxSpeed);
            float y = Mathf.Clamp(rb2d.velocity.y, -maxSpeed, maxSpeed);
            if (Input.GetKeyDown(button) || Input.GetKeyDown(altButton))
            {
                // Only the vertical velocity is replaced, so horizontal drift is kept.
                rb2d.velocity = new Vector2(rb2d.velocity.x, 10);
            }
        }else if (!gm.getGameOngoing()) // when PREGAME
        {
            if (Input.GetKeyDown(button) || Input.GetKeyDown(altButton))
            {
                playing = !playing;
            }
        } // when POSTGAME - nothing happens
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "bird" && gm.getGameOngoing()) score += 100;
    }

    public int getScore() { return score; }
}
