using System;
using System.IO;
using System.Security.Cryptography;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Encrypts the bytes of one object with its object key: RC4 for the default cipher, AES-128
	/// in CBC mode with a random IV written in front for AES.
	/// </summary>
	internal static class Cipher
	{
		public static MemoryStream Encrypt(MemoryStream data, byte[] key, CipherType cipher)
		{
			byte[] input = data.ToArray();
			if (cipher == CipherType.AES)
			{
				using (Aes aes = Aes.Create())
				{
					aes.Key = key;
					aes.Mode = CipherMode.CBC;
					aes.Padding = PaddingMode.PKCS7;
					aes.GenerateIV();
					using (ICryptoTransform transform = aes.CreateEncryptor())
					{
						byte[] encrypted = transform.TransformFinalBlock(input, 0, input.Length);
						MemoryStream result = new MemoryStream();
						result.Write(aes.IV, 0, aes.IV.Length);
						result.Write(encrypted, 0, encrypted.Length);
						return result;
					}
				}
			}
			return new MemoryStream(RC4(input, key));
		}

		private static byte[] RC4(byte[] input, byte[] key)
		{
			byte[] s = new byte[256];
			for (int i = 0; i < 256; i++)
				s[i] = (byte)i;
			for (int i = 0, j = 0; i < 256; i++)
			{
				j = (j + s[i] + key[i % key.Length]) & 0xFF;
				byte t = s[i]; s[i] = s[j]; s[j] = t;
			}
			byte[] output = new byte[input.Length];
			for (int n = 0, i = 0, j = 0; n < input.Length; n++)
			{
				i = (i + 1) & 0xFF;
				j = (j + s[i]) & 0xFF;
				byte t = s[i]; s[i] = s[j]; s[j] = t;
				output[n] = (byte)(input[n] ^ s[(s[i] + s[j]) & 0xFF]);
			}
			return output;
		}
	}

	/// <summary>
	/// Holds the document key and derives from it the key of the object being written.
	/// </summary>
	internal class Encryptor
	{
		private PdfDocument _document;
		private byte[] _documentKey;
		private byte[] _key;

		public Encryptor(PdfDocument document, byte[] documentKey)
		{
			_document = document;
			_documentKey = documentKey;
			_key = documentKey;
		}

		public PdfDocument Document
		{
			get { return _document; }
		}

		public byte[] Key
		{
			get { return _key; }
		}

		/// <summary>
		/// The object key: MD5 of the document key, the object number's three low bytes and a
		/// zero generation (plus "sAlT" for AES), cut to the document key's length plus five.
		/// </summary>
		public void UpdateKey(int id)
		{
			bool aes = _document.Cipher == CipherType.AES;
			byte[] input = new byte[_documentKey.Length + 5 + (aes ? 4 : 0)];
			Buffer.BlockCopy(_documentKey, 0, input, 0, _documentKey.Length);
			int n = _documentKey.Length;
			input[n] = (byte)id;
			input[n + 1] = (byte)(id >> 8);
			input[n + 2] = (byte)(id >> 16);
			if (aes)
			{
				input[n + 5] = 0x73; input[n + 6] = 0x41; input[n + 7] = 0x6C; input[n + 8] = 0x54;
			}
			byte[] hash;
			using (MD5 md5 = MD5.Create())
				hash = md5.ComputeHash(input);
			int length = Math.Min(_documentKey.Length + 5, 16);
			_key = new byte[length];
			Buffer.BlockCopy(hash, 0, _key, 0, length);
		}
	}

	/// <summary>
	/// The encryption dictionary. Publishing refuses encryption, so none is made.
	/// </summary>
	internal class Encrypt : Object
	{
	}
}
