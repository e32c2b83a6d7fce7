/*
 * Shows the join prompt and the logo while show is set, and blanks the text and hides the logo
 * otherwise.
 */
using UnityEngine.UI;
using UnityEngine;

public class StartText : MonoBehaviour
{
    private Text text;
    private Image logo;
    private GameManager gm;
    public bool show;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        text = GetComponent<Text>();
        logo = GetComponentInChildren<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        int i = 0;
        if (show)
        {
            // The i++ calls walk the first four players in order, so the players array needs at
            // least four entries.
            text.text = "Press \"" + gm.players[i++].button + "\", \"" + gm.players[i++].button + "\", \"" + gm.players[i++].button + "\", or \"" + gm.players[i++].button + "\" to join.\nPress " + gm.startButton + " to begin";
            logo.color = new Color(1, 1, 1, 1);
        } else
        {
            text.text = string.Empty;
            logo.color = new Color(1, 1, 1, 0);
        }
    }
}
