/*
 * Adds line reading to BinaryReader, decoding characters with the encoding the reader was built
 * with.
 */
using System;
using System.IO;
using System.Text;

namespace ContourTool.Filer
{
    public class MyBinaryReader : BinaryReader
    {
        public MyBinaryReader(Stream input) : base(input)
        {
        }

        public MyBinaryReader(Stream input, Encoding encoding) : base(input, encoding)
        {
        }

        StringBuilder InternalBuilder = new StringBuilder(4096);
        /// <summary>
        /// Reads up to a '\n' and drops every '\r' and '\n' on the way, so "ab\r\n" gives "ab" and
        /// "a\rb\n" gives "ab"; it returns null when the stream ends first.
        /// </summary>
        public virtual string ReadLine()
        {
            InternalBuilder.Length = 0;
            var ch = '\0';
            while (ch != '\n')
            {
                var c = Read();
                if (c == -1) return null;
                ch = Convert.ToChar(c);
                if (ch != '\r' && ch != '\n') InternalBuilder.Append(ch);
            }
            return InternalBuilder.ToString();
        }
    }
}
