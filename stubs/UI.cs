// Stand-in for Unity's UI slider: the value that src/ reads.
namespace UnityEngine.UI;

public class Slider : Component
{
    public float value;
}
