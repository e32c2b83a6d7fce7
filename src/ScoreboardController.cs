using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Switches the scoreboard canvas to world space once the round has ended, so it moves with the
/// camera.
/// </summary>
public class ScoreboardController : MonoBehaviour {
    private GameManager gm;
    // Start is called before the first frame update
    void Start() {
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update() {
        // Runs every frame while in End; setting the same render mode again has no further effect.
        if (gm.getCurrentState() == GameState.End) {
            GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        }
    }
}
