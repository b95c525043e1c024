// Stand-in for the engine's UI components: they hold what the scripts set and what the host shows.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public int fontSize = 30;

        /// <summary>One line of fontSize for each line of the text.</summary>
        public float preferredHeight { get { return (text ?? string.Empty).Split('\n').Length * fontSize; } }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class CanvasScaler : Behaviour
    {
        public float scaleFactor = 1f;
    }
}
