using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A skill row. Scene (prefab): name and id Texts, icon Image, bar StatBar, button EventTrigger
/// with one entry.
/// </summary>
public class SkillPrefab : MonoBehaviour
{
    public new Text name;
    public Text id;
    public Image icon;
    public StatBar bar;
    public EventTrigger button;
}
