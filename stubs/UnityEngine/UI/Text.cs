// Stand-in for Unity's UnityEngine.UI.Text (uGUI): the string it shows.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
