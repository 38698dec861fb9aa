// Stand-in for Unity's UnityEngine.UI.GridLayoutGroup (uGUI): only its enabled switch; nothing is laid out.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : MonoBehaviour
    {
    }
}
