using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Reports.Utils
{
    /// <summary>
    /// A growing buffer of characters that is read back with ToString.
    /// </summary>
    internal class CharBuffer : IEnumerable<char>
    {
        private StringBuilder _buffer;

        public CharBuffer()
        {
            _buffer = new StringBuilder();
        }

        public CharBuffer(int capacity)
        {
            _buffer = new StringBuilder(capacity);
        }

        /// <summary>
        /// Each byte becomes the character of the same code.
        /// </summary>
        public CharBuffer(byte[] data)
        {
            _buffer = new StringBuilder(data.Length);
            foreach (byte b in data)
                _buffer.Append((char)b);
        }

        public int Count
        {
            get { return _buffer.Length; }
        }

        public void Add(char ch)
        {
            _buffer.Append(ch);
        }

        public void Add(string text)
        {
            _buffer.Append(text);
        }

        public void Add(CharBuffer other)
        {
            _buffer.Append(other._buffer.ToString());
        }

        public void Clear()
        {
            _buffer.Length = 0;
        }

        public CharBuffer Clone()
        {
            CharBuffer clone = new CharBuffer(_buffer.Length);
            clone._buffer.Append(_buffer.ToString());
            return clone;
        }

        public IEnumerator<char> GetEnumerator()
        {
            for (int i = 0; i < _buffer.Length; i++)
                yield return _buffer[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return _buffer.ToString();
        }
    }
}
