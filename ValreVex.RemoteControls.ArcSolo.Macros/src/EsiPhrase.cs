/*
 * Holds a spoken phrase as an array of 16-bit vocabulary word indexes. It converts to and from
 * bytes, two per word, in big-endian order by default or little-endian on request, and it compares
 * phrases word by word. Parsing, text conversion and vocabulary reload go through the shared
 * EsiParser instance.
 */
using System;
using System.Text;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    public struct EsiPhrase
    {
        public const int WordSize = 2;
        /// <summary>
        /// A zero-length phrase, which TryParse returns on failure.
        /// </summary>
        private static EsiPhrase s_empty = new EsiPhrase(0);

        /// <summary>
        /// Null in a default-constructed struct, a case GetHashCode allows for.
        /// </summary>
        private ushort[] m_data;

        public static EsiPhrase Empty { get { return s_empty; } }

        public EsiPhrase(int length)
        {
            if (length < 0)
                throw new ArgumentOutOfRangeException("length", "length must be greater than or equal to zero.");

            m_data = new ushort[length];

            for (int ct = 0; ct < m_data.Length; ct++)
            {
                // ushort.MaxValue marks an unused slot, the same filler
                // EsiWordCollection.ToIntArray uses, so a new phrase of length n is n empty slots.
                m_data[ct] = ushort.MaxValue;
            }
        }

        public EsiPhrase(ushort[] words)
        {
            m_data = FastArray.Clone(words);
        }

        public EsiPhrase(int[] words)
        {
            m_data = new ushort[words.Length];
            for (int ct = 0; ct < words.Length; ct++)
            {
                // The cast keeps the low 16 bits, so -1 becomes 65535 and 65536 becomes 0.
                m_data[ct] = (ushort)words[ct];
            }
        }

        public EsiPhrase(byte[] buffer)
            : this(buffer, false)
        {
        }

        public EsiPhrase(byte[] buffer, bool littleEndian)
        {
            // Words are two bytes long, so an odd length cannot be split and is rejected.
            if ((buffer.Length % 2) != 0)
                throw new DataMisalignedException();

            m_data = new ushort[buffer.Length / 2];
            for (int ct = 0; ct < buffer.Length; ct += 2)
            {
                // ct steps through bytes, so ct / 2 is the word slot; for example, big-endian
                // bytes 00 05 give word 5.
                m_data[ct / 2] = littleEndian
                    ? BitConverter.ToUInt16(buffer, ct)
                    : BigEndianConverter.ToUInt16(buffer, ct);
            }
        }

        public byte[] GetBytes()
        {
            return GetBytes(false);
        }

        public byte[] GetBytes(bool littleEndian)
        {
            // Output length is word count times WordSize, so four words give eight bytes.
            byte[] buffer = new byte[m_data.Length * WordSize];
            for (int ct = 0; ct < m_data.Length; ct++)
            {
                byte[] thisWord = littleEndian
                    ? BitConverter.GetBytes(m_data[ct])
                    : BigEndianConverter.GetBytes(m_data[ct]);

                Buffer.BlockCopy(thisWord, 0, buffer, ct * WordSize, WordSize);
            }

            return buffer;
        }

        public ushort[] ToUInt16Array()
        {
            return FastArray.Clone(m_data);
        }

        public int[] ToInt32Array()
        {
            int[] words = new int[m_data.Length];
            for (int ct = 0; ct < m_data.Length; ct++)
            {
                words[ct] = m_data[ct];
            }

            return words;
        }

        public static bool TryParse(string s, int maxLength, out EsiPhrase result)
        {
            return EsiParser.Instance.TryParse(s, maxLength, out result);
        }

        public static EsiPhrase Parse(string phrase, int maxLength)
        {
            return EsiParser.Instance.Parse(phrase, maxLength);
        }

        public override string ToString()
        {
            return EsiParser.Instance.GetPhrase(this);
        }

        public static bool operator ==(EsiPhrase a, EsiPhrase b)
        {
            if (((object)a == null) || ((object)b == null))
                return false;

            bool isEqual = true;
            ushort[] wordsA = a.ToUInt16Array();
            ushort[] wordsB = b.ToUInt16Array();
            // Equal only when the lengths match and every word matches in order, so a padded
            // phrase and an unpadded phrase with the same words differ.
            if (wordsA.Length == wordsB.Length)
            {
                for (int ct = 0; ct < wordsA.Length; ct++)
                {
                    if (wordsA[ct] != wordsB[ct])
                    {
                        isEqual = false;
                        break;
                    }
                }
            }
            else
            {
                isEqual = false;
            }

            return isEqual;
        }

        public static bool operator !=(EsiPhrase a, EsiPhrase b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Re-reads the vocabulary into the shared parser, which changes how every later Parse and
        /// ToString resolves words.
        /// </summary>
        public static void ReloadVocabulary()
        {
            EsiParser.Instance.ReadVocabularyFile();
        }

        public override bool Equals(object obj)
        {
            // Null or an object that is not an EsiPhrase is never equal.
            return obj is EsiPhrase && this == (EsiPhrase)obj;
        }

        public override int GetHashCode()
        {
            int hash = 0;
            if (m_data != null)
            {
                foreach (ushort word in m_data)
                {
                    // XOR ignores word order, so equal phrases always hash alike but reordered
                    // phrases collide.
                    hash = hash ^ word.GetHashCode();
                }
            }
            return hash;
        }
    }
}
