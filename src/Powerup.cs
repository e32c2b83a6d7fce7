using UnityEngine;

/// <summary>
/// Runs preActivate every frame until delay seconds after Start, then calls activate every frame.
/// </summary>
public abstract class Powerup : MonoBehaviour
{
    public float delay;

    private float activateTime;
    /// <summary>
    /// Subclasses that declare their own Start must call base.Start, or activateTime stays 0 and
    /// the powerup activates at once.
    /// </summary>
    protected void Start()
    {
        activateTime = Time.time + delay;   
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= activateTime)
        {
            activate();
        }
        else
        {
            preActivate();
        }
    }

    protected abstract void activate();

    protected abstract void preActivate();
}
