/*
 * Holds the marker type of a map object, which other scripts read; the three ChangeTo overloads
 * set it from an enum value, an int or a name, all through the enum version.
 */
using UnityEngine;

public class MapaPoint : MonoBehaviour
{
    public MapPointHolder.MapPointType type;

    //ЭКЗЕМПЛЯРНЫЕ МЕТОДЫ

    //Изменяет иконку маркера
    public void ChangeTo(MapPointHolder.MapPointType type)
    {
        this.type = type;
    }

    //Копия ChangeTo(MapPointHolder.MapPointType type) для вызова из инспектора игровых объкетов
    public void ChangeTo(int type)
    {
        // The int is cast without a range check.
        ChangeTo((MapPointHolder.MapPointType)type);
    }

    public void ChangeTo(string type)
    {
        foreach (var value in System.Enum.GetValues(typeof(MapPointHolder.MapPointType)))
        {
            MapPointHolder.MapPointType pointType = (MapPointHolder.MapPointType)value;
            // Matching is exact and case-sensitive, as in "Boss"; an unknown name leaves the type
            // unchanged.
            if (type == pointType.ToString())
            {
                ChangeTo(pointType);
                break;
            }
        }
    }
}
