/*
 * A lazily found singleton that creates the star prefab at its own position under the playing
 * panel, shoots it at starTarget and reports a FindStar event to the mission controller.
 */
using UnityEngine;

public class FlyingStarSpawner : MonoBehaviour
{

    public GameObject starPrefab;
    public Transform starTarget;

    private static FlyingStarSpawner _instance;

    public static FlyingStarSpawner Instance
    {
        get
        {
            if (_instance == null)
            {
                // The scene search repeats on each access until a spawner is found; after that the
                // cached one is returned.
                _instance = FindObjectOfType<FlyingStarSpawner>();
            }
            return _instance;
        }
    }

    public void SpawnNewStar()
    {
        GameObject newStar = Instantiate(starPrefab, transform.position, Quaternion.identity, GameController.Instance.playingPanel.transform);
        newStar.GetComponent<FlyingStar>().Shoot(starTarget);
        GameController.Instance.missionController.CheckEvent(Quest.FindStar);
    }
}
