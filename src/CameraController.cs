/*
 * Moves the camera according to the game state. During a round it follows the average position of
 * the joined players and zooms out to fit them. Before a round it eases back to its starting spot.
 * Otherwise it glides to a fixed end view and shrinks toward size 13, then switches the game to
 * the score state once it arrives.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameManager gm;

    public float defaultSize;
    public float maxHeight;
    public float minHeight;

    private Camera camera;
    private Vector3 defaultPosition;
    private Vector3 endPosition;
    public float camBuffer; // creates a larger area around the 4 players

    // Start is called before the first frame update
    void Start()
    {
        defaultPosition = transform.position;
        endPosition = new Vector3(0, -36.56f, -10);
        camera = GetComponent<Camera>();
    }


    // frame-sensitive action
    void FixedUpdate()
    {
        if (gm.getCurrentState() == GameState.Ongoing && gm.getNumberPlaying() > 0)
        {
            Vector3 center = new Vector3(0, 0, 0);
            int numScanned = 0;
            // Both arrays are sized by the joined count, and only joined players fill them, so
            // every slot is written before Min and Max read it.
            float[] xPositions = new float[gm.getNumberPlaying()];
            float[] yPositions = new float[gm.getNumberPlaying()];


            // center is calculated by taking average of all players
            foreach (playerController player in gm.players)
            {
                if (player.playing)
                {
                    xPositions[numScanned] = player.transform.position.x;
                    yPositions[numScanned] = player.transform.position.y;
                    center += player.transform.position;
                    numScanned++;
                }

            }

            // numScanned is at least one here because this branch requires a playing count above
            // zero.
            center = center / numScanned;
            // Only the height is clamped between minHeight and maxHeight; x follows the players
            // freely.
            transform.position = Vector3.Lerp(transform.position, new Vector3(center.x, Mathf.Clamp(center.y, minHeight, maxHeight), transform.position.z), Time.deltaTime*5);

            float[] x = new float[2];
            float[] y = new float[2];
            x[0] = Mathf.Min(xPositions);
            x[1] = Mathf.Max(xPositions);
            y[0] = Mathf.Min(yPositions);
            y[1] = Mathf.Max(yPositions);
            // Orthographic size is half the visible height, so the largest spread is halved; e.g.
            // a 20-unit spread with buffer 2 gives 12, unless defaultSize is larger.
            float rawSize = Mathf.Max(x[1] - x[0], y[1] - y[0]);
            camera.orthographicSize = Mathf.Max(defaultSize, rawSize / 2 + camBuffer);
        }else if (gm.getCurrentState() == GameState.Start)
        {
            transform.position = Vector3.Lerp(transform.position, defaultPosition, Time.deltaTime * 3);
        } else
        {
            transform.position = Vector3.Lerp(transform.position, endPosition, Time.deltaTime*3);
            camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 13, 0.05f);
            if (Vector3.Distance(transform.position, endPosition) < 0.1f)
            {
                gm.setGameState(GameState.Score);
            }
        }       
    }
}
