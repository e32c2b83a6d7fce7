/*
 * Shows a player's score during a round, with a drop shadow in the player's color. Otherwise a
 * joined player shows "Ready!" and a player who neither joined nor scored shows nothing.
 */
using UnityEngine.UI;
using UnityEngine;

public class score : MonoBehaviour
{
    private Text text;
    public playerController scorer;
    public GameManager gm;
    private Shadow dropShadow;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        text = GetComponent<Text>();
        text.color = Color.white;
        dropShadow = GetComponent<Shadow>();
        dropShadow.effectColor = scorer.personalColor;
    }

    // Update is called once per frame
    void Update()
    {
        if (scorer.playing || scorer.getScore() > 0)
        {
            if (gm.getGameOngoing())
            {
                text.text = "" + scorer.getScore();
            }else if (scorer.playing)
            {
                text.text = "Ready!";
            }
        }else
        {
            text.text = string.Empty;
        }
    }
}
