// Stand-in for UnityEngine.TextAsset: the contents of a text or binary file under Resources.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            _bytes = bytes;
        }

        /// <summary>The file as text (UTF-8 unless a byte order mark says otherwise).</summary>
        public string text
        {
            get { return DecodeText(_bytes); }
        }

        /// <summary>Returns the text, as Unity's TextAsset does.</summary>
        public override string ToString()
        {
            return text;
        }

        /// <summary>Decodes bytes as UTF-8, or as the encoding a byte order mark names; the mark is dropped.</summary>
        internal static string DecodeText(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return string.Empty;
            }
            using (var reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
