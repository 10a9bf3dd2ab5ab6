// Stand-in for Unity's UnityEngine.TextAsset: the bytes of a data file in a bundle (.bytes, .txt, .json, .xml) and their UTF-8 text.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_bytes = bytes;
        }

        public byte[] bytes { get { return m_bytes; } }

        public string text { get { return Decode(m_bytes); } }

        // UTF-8, without a leading byte order mark.
        internal static string Decode(byte[] data)
        {
            if (data == null) return null;
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }
    }
}
