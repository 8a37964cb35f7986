// Stand-in for Unity's UI package (UnityEngine.UI): Image with its fill amount; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }
}
