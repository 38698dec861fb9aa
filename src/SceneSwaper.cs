/*
 * Loads the next scene in build order, using the index cached in Awake, and wraps to index 0 after
 * the last scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwaper : MonoBehaviour {
    int curScene;
    void Awake() {
        curScene = SceneManager.GetActiveScene().buildIndex;
    }

    public void NextScene() {
        // With three scenes in the build, index 2 gives 3, which is more than 2, so scene 0 loads
        // instead.
        if (curScene + 1 <= SceneManager.sceneCountInBuildSettings - 1)
            SceneManager.LoadScene(curScene + 1);
        else
            SceneManager.LoadScene(0);
    }
}
