/*
 * Culls tagged objects by distance. It checks a fixed number of them per frame in round-robin
 * order and toggles each one's active state only when it changes.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour {
	public float dist;
	public int steps;
	public string hidedTag;

	private int x;
	private float d, dx, dy;
	private GameObject[] gos;

	// Use this for initialization
	void Start () {
		gos = GameObject.FindGameObjectsWithTag(hidedTag);
	}
	
	// Update is called once per frame
	void Update () {
		if(gos.Length == 0) return;

		for (int i = 0; i < steps; i++) {
			x++;
			if(x >= gos.Length) x = 0;
			if(gos[x] != null){
				if(gos[x].layer == 17 || gos[x].layer == 4) continue;

				dx = this.transform.position.x - gos[x].transform.position.x;
				dy = this.transform.position.z - gos[x].transform.position.z;

				// This is the squared horizontal distance, so dist is squared too: a dist of 2500
				// keeps objects within 50 units on the XZ plane active.
				d = dx * dx + dy * dy;
				
				if (d < dist) {
					if(!gos[x].activeSelf){
						gos[x].SetActive(true);
					}
				} else {
					if(gos[x].activeSelf){
						gos[x].SetActive(false);
					}
				}
			}
		}
	}
}
