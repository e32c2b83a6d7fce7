using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Loads the preview scene after previewTime seconds with no key press, but only in the Start or
/// Score states.
/// </summary>
public class EnterPreview : MonoBehaviour {
    private GameManager gm;
    private float timeTilPreview;
    public float previewTime = 60;
    void Start() {
        gm = FindObjectOfType<GameManager>();
        timeTilPreview = Time.time + previewTime;
    }

    void Update() {
        if (Input.anyKeyDown || !(gm.getCurrentState() == GameState.Score || gm.getCurrentState() == GameState.Start)) {
            // Any key press, and any moment of a round, restarts the idle countdown.
            timeTilPreview = Time.time + previewTime;
        }
        if (Time.time > timeTilPreview) {
            if (gm.getCurrentState() == GameState.Score || gm.getCurrentState() == GameState.Start) {
                SceneManager.LoadSceneAsync(1);
                timeTilPreview = Time.time + previewTime; // one load, not one each frame until it ends
            }
        }
    }
}
