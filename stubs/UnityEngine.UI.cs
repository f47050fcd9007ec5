// Stand-in for Unity's UI components (UnityEngine.UI): plain components that hold what they show.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
        public int fontSize;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        /// <summary>The Image on the button's own object.</summary>
        public Image image => GetComponent<Image>();
    }
}
