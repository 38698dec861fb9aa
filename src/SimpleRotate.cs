using UnityEngine;

public class SimpleRotate : MonoBehaviour {
    public float range = 0.035f, speed = 1f;
    // Update is called once per frame
    void Update() {
        // Oscillating rock around local X; scaling by timeScale stops it while the game is paused.
        transform.Rotate(Mathf.Sin(Time.time * speed) * range * Time.timeScale, 0, 0, Space.Self);
    }
}
