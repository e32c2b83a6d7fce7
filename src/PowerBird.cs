/*
 * A bird that, when a player touches it, gives that player its powerup unless they already carry
 * one, then disappears.
 */
using UnityEngine;

public class PowerBird : bird
{
    public Powerup powerup;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // PLAYER
        if (other.gameObject.tag == "Player")
        {
            if (!other.gameObject.GetComponentInChildren(typeof(Powerup)))
            {
                Powerup p = Instantiate(powerup, other.gameObject.transform);
                p.transform.localPosition = new Vector3(0, 0);
            }
            Destroy(gameObject);
        }
    }
}
