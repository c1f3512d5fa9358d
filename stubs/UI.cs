// A plain stand-in for Unity's UI (namespace UnityEngine.UI): the two components the scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
