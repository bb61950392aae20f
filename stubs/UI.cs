// Stand-in for Unity's UI (UnityEngine.UI): Text and Image keep what the scripts set on them.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0, 1); }
    }
}
