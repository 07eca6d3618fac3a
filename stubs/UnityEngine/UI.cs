// Stands in for Unity's UI package, which cannot run here: the components hold what they would
// show, and draw nothing.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
