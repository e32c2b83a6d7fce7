// Stand-in for the game engine's parts, not the engine itself: the physics bodies and boxes that
// Engine.Step moves and overlaps, and the parts that have no device here (drawing, sound, particles,
// animation), which keep what they are given so that it can be read. Text prints as the screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    // Mass 1: an impulse adds itself to the velocity. Kinematic bodies neither fall, move nor take force.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        internal float angularVelocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (!isKinematic) velocity += force;
        }

        public void AddTorque(float torque)
        {
            if (!isKinematic) angularVelocity += torque;
        }
    }

    // An axis-aligned box of the given size around its object.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
    }

    public class SpriteRenderer : Component { public Color color = Color.white; }

    public class Camera : Behaviour { public float orthographicSize; }

    public enum RenderMode { ScreenSpaceOverlay, WorldSpace }

    public class Canvas : Behaviour { public RenderMode renderMode; }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    // The screen: each change of text is printed as "<object name>: <text>".
    public class Text : Behaviour
    {
        string shown;
        public Color color;

        public string text
        {
            get => shown;
            set
            {
                if (value != shown) System.Console.WriteLine(name + ": " + value);
                shown = value;
            }
        }
    }

    public class Image : Behaviour { public Color color; }

    public class Shadow : Behaviour { public Color effectColor; }
}
