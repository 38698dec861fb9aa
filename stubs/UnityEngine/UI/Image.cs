// Stand-in for Unity's UnityEngine.UI.Image (uGUI): sprite, tint and fill, nothing drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float fillAmount = 1f;
    }
}
