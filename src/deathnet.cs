/*
 * A net that destroys birds that hit it and knocks out players that hit it. Once the clock reaches
 * zero, Return reloads the Birdball scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class deathnet : MonoBehaviour
{
    private bool gameOver;
    private GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        gameOver = false;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gm.getTime() <= 0)
        {
            // gameOver is never reset, so it stays true once set.
            gameOver = true;
        }

        if (gameOver && Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene("Birdball");
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // BIRD
        if (other.gameObject.tag == "bird")
        {
            Destroy(other.gameObject);
        }

        // PLAYER
        if (other.gameObject.tag == "Player")
        {
            playerController player = other.gameObject.GetComponent<playerController>();
            // This lowers the manager's playing count, and the round ends when that count reaches
            // zero.
            player.playing = false;
        }
    }

    public bool getGameOver() { return gameOver; }
}
