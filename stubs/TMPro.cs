// Stand-in for the TextMeshPro package (TMPro): a text component holding its text; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
