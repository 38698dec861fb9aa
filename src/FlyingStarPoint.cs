/*
 * Sits beside a MapaPoint and ties a map point to flying stars. It spawns a star through
 * FlyingStarSpawner and shows its button only while the point's type equals inactivePointType. It
 * also opens a reward window whose two amounts grow with the number of small stars marked full.
 */
using UnityEngine;

[RequireComponent(typeof(MapaPoint))]
public class FlyingStarPoint : MonoBehaviour
{
    public int ident;
    public GameObject buttonTrigger;
    public MapPointHolder.MapPointType inactivePointType;

    [HideInInspector]
    public MapaPoint mapaPoint;

    private void Awake()
    {
        mapaPoint = GetComponent<MapaPoint>();
    }

    public void ShowStar()
    {
        FlyingStarSpawner.Instance.SpawnNewStar();
    }

    public void UpdateState()
    {
        // mapaPoint is cached in Awake, so this must not run before Awake.
        buttonTrigger.SetActive(mapaPoint.type == inactivePointType);
    }

    public void FindSmallPoint()
    {
        //открыть окно возможной награды за поиск мелкой звезды
        FlyingStarPoint[] smallPoints = FindObjectsOfType<FlyingStarPoint>();
        int found = 0;

        foreach (var point in smallPoints)
        {
            // Every FlyingStarPoint in the scene is counted, this one included.
            MapPointHolder.MapPointType mapPointType = point.GetComponent<MapaPoint>().type;
            if (mapPointType == MapPointHolder.MapPointType.SmallStar_Full)
            {
                found++;
            }
        }

        // With two full small stars this passes 40 and 80.
        GameController.Instance.OpenSmallPointWindow(
            20 + found * 10,
            40 + found * 20
            );
    }
}
