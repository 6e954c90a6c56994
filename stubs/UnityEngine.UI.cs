// Stand-in for Unity's UnityEngine.UI package: a RawImage that only holds what is set on it.
namespace UnityEngine.UI
{
    public class RawImage : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
