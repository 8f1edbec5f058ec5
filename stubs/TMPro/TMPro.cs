// Stand-in for TextMesh Pro: text components that hold what the scripts set; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { Center }

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }

    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public float fontSize;
        public TextAlignmentOptions alignment;
        public Color color = Color.white;
    }
}
