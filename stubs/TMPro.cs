// Stand-in for TextMesh Pro: a UI text whose string and colour the scripts set.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
