/*
 * Moves the player in a straight line between two points over a fixed time. StartTravel picks the
 * direction, turns off the player's gravity, places the player at the start and records the start
 * time, and then Update interpolates the position each frame until the trip ends.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {
    public float travelTime;
    public Transform downPoint, upPoint;

    Transform from, to;
    float progress,  startedTime;
    Transform player;

    bool isClimb = false;

    public void StartTravel(bool toDown) {
        if (toDown) {
            from = upPoint;
            to = downPoint;
        } else {
            from = downPoint;
            to = upPoint;
        }

        isClimb = true;

        player = GameController.Instance.playerController.transform;
        player.GetComponent<Rigidbody>().useGravity = false;
        player.position = from.position;
        startedTime = Time.time;
        progress = 0;
    }

    void Update() {
        if (isClimb) {
            // Fraction of the trip that has elapsed; with travelTime 2, one second after the start
            // progress is 0.5 and the player is halfway.
            progress = (Time.time - startedTime) / travelTime;
            player.position = from.position + (to.position - from.position) * progress;

            // Once progress passes 1, the player snaps to the end point so this frame's overshoot
            // is not kept, and gravity is turned back on.
            if (progress > 1) {
                isClimb = false;
                player.GetComponent<Rigidbody>().useGravity = true;
                player.position = to.position;
            }
        }
    }
}
