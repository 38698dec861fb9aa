using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Кидается на объект карты, отвечает за отображение маркеров объектов, взаимодействует со статой
public class MapPointHolder : MonoBehaviour
{
    //Типы мапы
    public enum MapPointType
    {
        //Безликая
        None = 0,

        //Координаты игрока
        Player = 1,

        //Незаполненная звезда
        BigStar_Empty = 2,

        //Заполненная звезда
        BigStar_Full = 3,

        //Незаполненная звезда
        SmallStar_Empty = 4,

        //Заполненная звезда
        SmallStar_Full = 5,

        //Босс
        Boss = 6,

        //Сундук
        Chest = 7
    }

    //Параметры
    //Иконки маркеров, по индексу соответствующие MapPointType
    public Sprite[] sprites;
    //Родительский объект маркеов на карте мира
    public Transform pointsContainer;
    //Префаб маркера
    public GameObject iconPrefab;
    //Отображать ли маркер босса
    public bool showBosses;

    //Параметры для преобразования координат.
    //Обычный вид: x * kx + cx  && z(будет считан как y) * ky + cy
    //Альтернативный вид: x / k + c (k & c менять создав обратную функцию)
    //Значения в парметрах необходимо менять, когда объект карты смещается относительно мира
    public float cx = -88;
    /// <summary>
    /// Example: world x = 100, z = 50 gives map (100 * kx + cx, 50 * ky + cy) = (-142.47, 70.61).
    /// </summary>
    public float cy = 43.5f;
    public float kx = -0.54473686F;
    public float ky = 0.54210526F;

    //Созданные маркеры
    private List<GameObject> icons;

    private void Awake()
    {

        icons = new List<GameObject>();
    }
    //Преобразует координаты x,z (будет как x,y) внутриигрового мира в координаты на карте (можно посмотреть коментарий выше)
    public Vector3 GlobalToMap(Vector3 v)
    {
        return new Vector3(v.x * kx + cx, v.z * ky + cy, 0);
    }

    /// <summary>
    /// Rebuilds every icon each time the map opens. Positions are snapshots and don't follow
    /// objects while it stays open.
    /// </summary>
    private void OnEnable()
    {
        // Only active markers are found, so inactive ones get no icon.
        MapaPoint[] points = FindObjectsOfType<MapaPoint>();
        List<GameObject> bosses = new List<GameObject>();

        for (int i = 0; i < icons.Count; i++)
        {
            // Destroy takes effect at the end of the frame, and the list is replaced at once.
            Destroy(icons[i]);
        }
        icons = new List<GameObject>();

        for (int i = 0; i < points.Length; i++)
        {
            MapaPoint point = points[i];
            if (point.type == MapPointType.Boss && !showBosses)
            {
                continue;
            }
            GameObject icon = Instantiate(iconPrefab);
            icon.name = "icon" + point.name;
            icon.transform.SetParent(pointsContainer);
            icons.Add(icon);
            // sprites needs an entry for every type index in use, up to 7 for Chest.
            icon.GetComponent<Image>().sprite = sprites[(int)point.type];
            icon.transform.localPosition = GlobalToMap(point.transform.position);

            if (point.type == MapPointType.Player)
            {
                // Uses localEulerAngles, so any rotation of the player's parent is left out.
                icon.transform.localEulerAngles = new Vector3(0, 0, -point.transform.localEulerAngles.y);
            }
            else
            {
                // Every other icon gets a fixed 180-degree turn about x, whatever its object's
                // orientation.
                icon.transform.localEulerAngles = new Vector3(180, 0, 0);
            }

            if (point.type == MapPointType.Boss)
            {
                bosses.Add(icon);
            }
        }

        // Moved last among siblings so boss icons draw over the other icons.
        for (int i = 0; i < bosses.Count; i++)
        {
            bosses[i].transform.SetAsLastSibling();
        }
    }
}
