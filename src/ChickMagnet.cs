/*
 * A powerup that, once active, makes its holder the point every flying bird drifts toward and
 * tints the holder pink. When its duration ends, it clears the pull, resets the tint to white and
 * destroys itself.
 */
using UnityEngine;

public class ChickMagnet : Powerup
{

    public float duration;

    private GameManager gm;
    private float endtime = -1;
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        gm = FindObjectOfType<GameManager>();
    }

    protected override void activate()
    {
        if(endtime == -1) endtime = Time.time + duration;
        gm.blackHole = transform.parent;
        GetComponentInParent<SpriteRenderer>().color = Color.Lerp(GetComponentInParent<SpriteRenderer>().color, new Color32(255,171,255,255), 0.1f);
        
        if(Time.time > endtime)
        {
            gm.blackHole = null;
            GetComponentInParent<SpriteRenderer>().color = new Color(1, 1, 1);
            Destroy(gameObject);
        }
    }

    protected override void preActivate()
    {

    }
}
