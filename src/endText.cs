/*
 * While show is set, writes the winner each frame as the player with the highest score.
 */
using UnityEngine.UI;
using UnityEngine;

public class endText : MonoBehaviour
{
    private Text text;
    private GameManager gm;
    public bool show;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (show)
        {
            string name = "ERR";
            // Starting at -1 lets a score of 0 still win; because the check is strict, the earlier
            // player in the array wins a tie.
            int high = -1;
            foreach (playerController player in gm.players)
            {

                if (player.getScore() > high)
                {
                    high = player.getScore();
                    name = player.playerName;
                }
            }

            text.text = "Game Over!\n Winner: " + name + "\nPress Return to restart";
        }
    }
}
