// Stand-in for TextMesh Pro (TMPro): a UI text that only holds what is set on it.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
