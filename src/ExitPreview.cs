/*
 * Any key press loads the first scene in the build list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ExitPreview : MonoBehaviour {
    void Update() {
        if (Input.anyKeyDown) {
            SceneManager.LoadSceneAsync(0);
        }
    }
}
