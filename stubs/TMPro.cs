// Stand-in for TextMesh Pro (TMPro): a text label that shows its first maxVisibleCharacters characters.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
    }
}
