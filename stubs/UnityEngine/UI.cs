// Stand-in for Unity's UI (UnityEngine.UI): the Image and Text components, as data.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
