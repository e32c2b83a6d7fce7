/*
 * Shows the remaining time rounded up: plain seconds at 60 or less, and minutes:seconds above
 * that.
 */
using UnityEngine.UI;
using UnityEngine;

public class timer : MonoBehaviour
{
    private Text text;
    private GameManager timeHaver;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        timeHaver = FindObjectOfType<GameManager>();
    }

    void FixedUpdate()
    {
        float fTime = timeHaver.getTime();
        int time = Mathf.CeilToInt(fTime);

        string str;
        if (time <= 60)
        {
            str = "" + time;
        }
        else
        {
            str = FormatTime(fTime);
        }
        text.text = str;
    }

    private string FormatTime(float timef)
    {
        int time = Mathf.CeilToInt(timef);
        // Seconds under 10 get a leading zero; e.g. 90.2 rounds up to 91 and shows 1:31.
        string str = ("" + (time / 60) + ":" + (time % 60 >= 10 ? "" : "0") + (time % 60));
        return str;
    }
}
