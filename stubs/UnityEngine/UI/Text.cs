// Stand-in for Unity's UnityEngine.UI.Text: holds its string and font size; preferred size estimated from them.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;

        // Half the font size per character of the longest line, one font size per line.
        public float preferredWidth => (text ?? "").Split('\n').Max(l => l.Length) * fontSize * 0.5f;
        public float preferredHeight => (text ?? "").Split('\n').Length * fontSize;
    }
}
