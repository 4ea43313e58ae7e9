// Stand-in for UnityEngine.TextAsset (no engine here): text read from a Resources file.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string m_Text = "";
        byte[] m_Bytes;

        public TextAsset() { }
        internal TextAsset(string text, byte[] bytes) { m_Text = text ?? ""; m_Bytes = bytes; }

        public string text => m_Text;
        public override string ToString() => m_Text;
    }
}
