using UnityEngine;

/// <summary>
/// Spins around Z at rpm turns per minute.
/// </summary>
public class Spinner : MonoBehaviour
{
    public float rpm;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Example: rpm 30 turns 180 degrees a second.
        transform.Rotate(0, 0, 360 * rpm * (Time.deltaTime / 60));
    }
}
