/*
 * A test powerup that logs a message every frame once its delay has passed.
 */
using UnityEngine;

public class MockPowerup : Powerup
{
    protected override void activate()
    {
        Debug.Log("Mock Powerup was Activated!");
    }
    protected override void preActivate() { }
}
