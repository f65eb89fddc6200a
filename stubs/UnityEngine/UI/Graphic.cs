// Stand-in for UnityEngine.UI's Graphic, Text and Image (engine stand-in): colour, text and sprite kept as values, nothing drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        Color mColor = Color.white;

        public virtual Color color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        // Null unless the object's transform is a RectTransform (the prefab's "RectTransform" entry).
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
