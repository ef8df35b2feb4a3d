/*
 * Holds a phrase as an array of 16-bit vocabulary indexes, where 65535 marks an unused slot. It
 * converts to and from byte buffers at two bytes per word, using BigEndianConverter unless
 * little-endian is requested. Parsing, text rendering and vocabulary reloads are handed to the
 * shared EsiParser instance. Two phrases are equal only when they have the same length and the
 * same word in every position.
 */
using System;
using System.Text;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.Esi
{
    public struct EsiPhrase
    {
		public const int WordSize = 2;
		/// <summary>
		/// Filler index for empty slots; Parse pads to the requested length with it, and GetPhrase
		/// skips it.
		/// </summary>
		public const int NoWord = 65535;

		/// <summary>
		/// Creates length slots that all hold NoWord; zero gives the phrase returned by Empty.
		/// </summary>
		public EsiPhrase(int length)
		{
			if (length < 0)
			{
				throw new ArgumentOutOfRangeException("length", "length must be greater than or equal to zero.");
			}
			m_data = new ushort[length];
			for (int i = 0; i < m_data.Length; i++)
			{
				m_data[i] = NoWord;
			}
		}

        public EsiPhrase(ushort[] words)
        {
            m_data = FastArray.Clone(words);
        }

		/// <summary>
		/// Each int is cast to ushort, so in the default unchecked context only the low 16 bits
		/// survive: 70000 becomes 4464 and -1 becomes NoWord.
		/// </summary>
		public EsiPhrase(int[] words)
		{
			m_data = new ushort[words.Length];
			for (int i = 0; i < words.Length; i++)
			{
				m_data[i] = (ushort)words[i];
			}
		}

		private ushort[] m_data;

		/// <summary>
		/// Zero-length phrase returned by Empty, which TryParse also hands back on failure.
		/// </summary>
		static EsiPhrase s_empty = new EsiPhrase(0);
		public static EsiPhrase Empty
		{
			get
			{
				return s_empty;
			}
		}

		public static bool TryParse(string s, int maxLength, out EsiPhrase result)
		{
			return EsiParser.Instance.TryParse(s, maxLength, out result);
		}

		public static EsiPhrase Parse(string phrase, int maxLength)
		{
			return EsiParser.Instance.Parse(phrase, maxLength);
		}

		public EsiPhrase(byte[] buffer)
			: this(buffer, false)
		{
		}

		/// <summary>
		/// The buffer length must be even. Bytes i and i+1 form word i/2, decoded with BitConverter
		/// when littleEndian is true and with BigEndianConverter otherwise.
		/// </summary>
		public EsiPhrase(byte[] buffer, bool littleEndian)
		{
			if (buffer.Length % WordSize != 0)
			{
				throw new DataMisalignedException();
			}
			m_data = new ushort[buffer.Length / 2];
			for (int i = 0; i < buffer.Length; i += WordSize)
			{
				m_data[i / 2] = (littleEndian ? BitConverter.ToUInt16(buffer, i) : BigEndianConverter.ToUInt16(buffer, i));
			}
		}

		public byte[] GetBytes()
		{
			return GetBytes(false);
		}
        
        /// <summary>
        /// Inverse of the byte constructor: word i fills bytes 2i and 2i+1 using the same choice of
        /// byte order.
        /// </summary>
        public byte[] GetBytes(bool littleEndian)
		{
			byte[] result = new byte[m_data.Length * WordSize];
			for (int i = 0; i < m_data.Length; i++)
			{
				Buffer.BlockCopy(littleEndian ? BitConverter.GetBytes(m_data[i]) : BigEndianConverter.GetBytes(m_data[i]), 0, result, i * 2, 2);
			}
			return result;
		}

        public ushort[] ToUInt16Array()
        {
            return FastArray.Clone(m_data);
        }

		public int[] ToInt32Array()
		{
			int[] result = new int[m_data.Length];
			for (int i = 0; i < m_data.Length; i++)
			{
				result[i] = m_data[i];
			}
			return result;
		}

        public override string ToString()
        {
			return EsiParser.Instance.GetPhrase(this);
		}

        /// <summary>
        /// Compares word by word, so phrases padded to different lengths are unequal even when
        /// every extra slot is NoWord.
        /// </summary>
        public static bool operator ==(EsiPhrase a, EsiPhrase b)
        {
            if ((object)a == null || (object)b == null)
			{
				return false;
			}
            bool Result = true;
            ushort[] aWords = a.ToUInt16Array();
            ushort[] bWords = b.ToUInt16Array();
            if (aWords.Length == bWords.Length)
            {
                for (int i = 0; i < aWords.Length; i++)
                {
                    if (aWords[i] != bWords[i])
                    {
                        Result = false;
                        break;
                    }
                }
            }
            else
            {
                Result = false;
            }
            return Result;
        }

        public static bool operator !=(EsiPhrase a, EsiPhrase b)
        {
			return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Null or an object that is not an EsiPhrase is never equal.
            return obj is EsiPhrase && this == (EsiPhrase)obj;
        }

        /// <summary>
        /// XORs the hashes of the words, so equal phrases hash alike, order is ignored and a
        /// repeated word cancels out; [5, 5] hashes like the empty phrase. A value with no array
        /// hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            int Result = 0;
            if (m_data != null)
            {
                foreach (ushort w in m_data)
                {
                    Result ^= w.GetHashCode();
                }
            }
            return Result;
        }

        public static void ReloadVocabulary()
        {
			EsiParser.Instance.ReadVocabularyFile();
        }

        /// <summary>
        /// The argument is opened as a file, and its entries are added to a freshly reloaded
        /// built-in vocabulary.
        /// </summary>
        public static void ReloadVocabulary(string CustomVocabFolder)
        {
			EsiParser.Instance.ReadVocabularyFile(CustomVocabFolder);
        }

    }
}
