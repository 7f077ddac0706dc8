// Stand-in for Unity's UI components: the values the scripts set and the host reads.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1f;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
