/*
 * Shows countdown warnings from the game manager's remaining time each physics step. A blinking
 * number appears at each entry of the alert list. A fading number appears for each of the last
 * five seconds.
 */
using UnityEngine.UI;
using UnityEngine;

public class AlertText : MonoBehaviour
{
    private Text text;
    private GameManager gm;
    private Animator anim;

    private int[] alertTimes = {30, 10};
    private int alertIndex = 0;
    private int lastSeconds = 5;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponentInParent<Text>();
        gm = FindObjectOfType<GameManager>();
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        float time = gm.getTime();

        int nextAlert = alertIndex >= alertTimes.Length ? -1 : alertTimes[alertIndex];

        // Ceil makes 29.98 count as 30, so an alert fires once the time drops to 30 or below;
        // advancing the index stops it from firing again.
        if (Mathf.Ceil(time) == nextAlert)
        {
            text.text = nextAlert.ToString();
            anim.SetTrigger("Blink");
            alertIndex++;
        } else if (lastSeconds > 0 && Mathf.Ceil(time) == lastSeconds)
        {
            text.text = Mathf.CeilToInt(time).ToString();
            anim.SetTrigger("Fade");
            lastSeconds--;
        }
    }
}
