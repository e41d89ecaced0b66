// Stand-in for UnityEngine.UI's Text, Slider and Image: plain holders of what they show. The
// slider does not clamp its value; the game's scripts do.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
