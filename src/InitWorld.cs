using UnityEngine;

/// <summary>
/// Spawns the starting world objects.
/// </summary>
public class InitWorld : MonoBehaviour {

	public Object[] prefabs;

	// Use this for initialization
	void Awake () {
		foreach (Object prefab in prefabs) {
			Instantiate(prefab);
		}
	}
}
