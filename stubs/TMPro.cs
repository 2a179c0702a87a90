// Stand-in for the TextMesh Pro label: the text that src/ writes.
namespace TMPro;

public class TextMeshProUGUI : UnityEngine.Component
{
    public string text;
}
