// Stand-in for UnityEngine.TextAsset (no engine here): text read from a Resources file.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string m_Text = "";
        byte[] m_Bytes;

        public TextAsset() { }
        public TextAsset(string text) { m_Text = text ?? ""; }
        internal TextAsset(string text, byte[] bytes) { m_Text = text ?? ""; m_Bytes = bytes; }

        public string text => m_Text;
        public byte[] bytes => m_Bytes ?? Encoding.UTF8.GetBytes(m_Text);
        public long dataSize => bytes.Length;
        public override string ToString() => m_Text;
    }
}
