/*
 * Destroys any bird-tagged object that enters its trigger.
 */
using UnityEngine;

public class despawnnet : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other) {   
        if (other.gameObject.tag == "bird")
        {
            Destroy(other.gameObject);
        }
    }
}
