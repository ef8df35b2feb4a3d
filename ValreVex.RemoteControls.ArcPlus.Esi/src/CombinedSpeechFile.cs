/*
 * Packs a list of files into one container file, and unpacks a container into a new temporary
 * folder. TryOpen and TrySave wrap Open and Save in a loop that offers Retry or Cancel in a
 * message box. The container starts with a table of 32-bit slots. Slot 0 holds the total length
 * and slot 1 the file count; then come one name offset per file, one data offset per file, and a
 * final offset where the trailing CRC sits. Save writes zeroed slots first and fills each one
 * through InsertIndexValue as it appends the matching data, then patches in the CRC. Open checks
 * the CRC and the offsets before it extracts each file by name.
 */
using System;
using System.Text;
using System.IO;
using ValreVex.Core;
using System.Windows.Forms;

namespace ValreVex.RemoteControls.ArcPlus.Esi
{
	public static class CombinedSpeechFile
	{

		/// <summary>
		/// Calls Open until it succeeds or the user picks Cancel, which rethrows the exception
		/// behind the prompt; each Retry calls Open again, so it creates another temporary folder.
		/// </summary>
		public static string TryOpen(string Filename)
		{
			string Result;
			while (true)
			{
				try
				{
					Result = Open(Filename);
				}
				catch (Exception ex)
				{
					if (MessageBox.Show(ex.Message, "Error opening file", MessageBoxButtons.RetryCancel) == System.Windows.Forms.DialogResult.Cancel)
					{
						throw ex;
					}
					else
					{
						continue;
					}
				}
				break;
			}
			return Result;
		}

		/// <summary>
		/// Returns true once Save succeeds; after an exception the user can retry, and Cancel
		/// returns false instead of throwing.
		/// </summary>
		public static bool TrySave(string Filename, string[] Files)
		{
			bool Result;
			while (true)
			{
				try
				{
					if (Save(Filename, Files))
					{
						Result = true;
						break;
					}
				}
				catch (Exception ex)
				{
					if (MessageBox.Show(ex.Message, "Error saving file", MessageBoxButtons.RetryCancel) == System.Windows.Forms.DialogResult.Cancel)
					{
						Result = false;
						break;
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// Smallest length accepted from slot 0; Open rejects anything shorter as holding no data.
		/// </summary>
		const int MinimumFileSize = 4 * 3;
		const int SizeOfCrc = 4;
		const int SizeOfFileSize = 4;
		/// <summary>
		/// Slot number of the first name offset, because slots 0 and 1 hold the length and the file
		/// count.
		/// </summary>
		const int StartOfIndexes = 2;
		const int SizeOfIndex = 4;

		/// <summary>
		/// Example with a.wav (10 bytes) and b.wav (20 bytes): the seven slots take 28 bytes and
		/// the names fill bytes 28 to 39. The data of a.wav starts at 40, b.wav at 50 and the CRC
		/// at 70, so slot 0 holds 74.
		/// </summary>
		public static string Open(string Filename)
		{
			string TempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(TempFolder);
			byte[] fileBytes = File.ReadAllBytes(Filename);
			using (MemoryStream stream = new MemoryStream(fileBytes))
			{
				using (BinaryReader reader = new BinaryReader(stream))
				{
					// Slot 0 gives the total length with the CRC included, and the check below
					// covers only that many bytes.
					uint structureSize = reader.ReadUInt32();
					if (structureSize < MinimumFileSize)
					{
						throw new IOException("File is corrupt.  No data found.");
					}
					try
					{
						// Save stores the complement of the CRC of everything before the last four
						// bytes, then requires the CRC of the whole file to be uint.MaxValue. This
						// repeats that test, and any exception raised during it is reported as the
						// same mismatch.
						if (Crc32.CalculateCrc(fileBytes, 0, (int)(structureSize)) != uint.MaxValue)
						{
							throw new IOException("File is corrupt.  CRC does not match.");
						}
					}
					catch (Exception)
					{
						throw new IOException("File is corrupt.  CRC does not match.");
					}
					uint count = reader.ReadUInt32();
					// Each file needs at least two 4-byte slots, so a count whose slots alone
					// would pass the end of the file is refused before any array is sized from it;
					// the long cast keeps the product from overflowing.
					if ((long)count * 2 * SizeOfIndex > fileBytes.Length)
					{
						throw new IOException("File is corrupt.  Invalid file count.");
					}
					uint[] Lengths = new uint[count];
					uint[] Indexes = new uint[count + 1];
					// In the layout Save writes, these first count values are the name offsets;
					// the names themselves are read sequentially further down.
					for (long i = 0; i < count; i += 1)
					{
						Lengths[i] = reader.ReadUInt32();
					}
					// The count + 1 values here are the start of each file's data followed by the
					// start of the CRC, so entry i+1 minus entry i is the length of file i.
					for (long i = 0; i < (count + 1); i += 1)
					{
						Indexes[i] = reader.ReadUInt32();
					}
					string[] Filenames = new string[count];
					for (long i = 0; i < count; i += 1)
					{
						char nextChar;
						StringBuilder baseFilename = new StringBuilder();
						// Names are null-terminated bytes stored right after the slot table, and
						// BinaryReader decodes them as UTF-8 by default, which matches the ASCII
						// that Save writes. After the last name the reader sits at the first data
						// offset, and the copy loop depends on that.
						while ((nextChar = reader.ReadChar()) != '\0')
						{
							baseFilename.Append(nextChar);
						}
						Filenames[i] = baseFilename.ToString();
					}
					for (long i = 0; i < count; i += 1)
					{
						// Offsets must not decrease and must stay within the bytes read, so every
						// length computed below is non-negative and in range.
						if (Indexes[i + 1] < Indexes[i] || Indexes[i + 1] > fileBytes.Length)
						{
							throw new IOException("File is corrupt.  Invalid file index.");
						}
					}
					for (long i = 0; i < count; i += 1)
					{
						// Directory parts of stored names are dropped, and CreateNew throws when
						// two packed files share a name.
						using (FileStream extractedFile = File.Open(Path.Combine(TempFolder, Path.GetFileName(Filenames[i])), FileMode.CreateNew))
						{
							byte[] bytes = new byte[Indexes[i + 1] - Indexes[i]];
							// Reads in order from the current position rather than seeking to
							// Indexes[i], so the files must lie back to back, as Save writes them.
							reader.Read(bytes, 0, bytes.Length);
							extractedFile.Write(bytes, 0, bytes.Length);
						}
					}
				}
			}
			return TempFolder;
		}

		/// <summary>Combines multiple files into one.</summary>
		/// <param name="Files">Must also include the path, relative or full.</param>
		/// <returns>True once the combined file has been written and verified.</returns>
		private static bool Save(string Filename, string[] Files)
		{
			if (Filename == null)
			{
				throw new ArgumentException("Filename must not be null.");
			}

			if (Files == null)
			{
				throw new ArgumentException("Files must not be null.");
			}

			// Opening each input first makes a missing or unreadable file throw before the output
			// is created or truncated.
			foreach (string fn in Files)
			{
				using (File.OpenRead(fn)) { }
			}
			using (FileStream ofstream = File.Open(Filename, FileMode.Create, FileAccess.Write))
			{
				// Placeholder for slot 0, the total length, which is filled in last.
				ofstream.Write(new byte[4], 0, 4);
				ofstream.Write(BitConverter.GetBytes(Files.Length), 0, 4);

				// Reserves 2N + 1 slots for the N name offsets, the N data offsets and the CRC
				// offset, for example 5 slots for two files.
				FillInDummyIndexes(ofstream, Files.Length + Files.Length + 1);

				for (int i = 0; i < Files.Length; i += 1)
				{
					// Stores the current end of the stream in this file's slot, so the slot points
					// at the name about to be written.
					InsertIndexValue(ofstream, StartOfIndexes + i);
					// Encoding.ASCII turns each non-ASCII character into '?'; the single zero byte
					// written after the name is the terminator Open reads up to.
					byte[] bytes = Encoding.ASCII.GetBytes(Path.GetFileName(Files[i]));
					ofstream.Write(bytes, 0, bytes.Length);
					ofstream.Write(new byte[1], 0, 1);
				}

				for (int i = 0; i < Files.Length; i += 1)
				{
					InsertIndexValue(ofstream, StartOfIndexes + Files.Length + i);
					byte[] bytes = File.ReadAllBytes(Files[i]);
					ofstream.Write(bytes, 0, bytes.Length);
				}

				// The last slot marks where the CRC starts, which is also where the final file's
				// data ends.
				InsertIndexValue(ofstream, StartOfIndexes + (2 * Files.Length));
				uint Crc = 0;
				ofstream.Write(BitConverter.GetBytes(Crc), 0, 4);

				// Slot 0 now gets the full length, with the four CRC bytes included.
				InsertIndexValue(ofstream, 0);
			}

			// compute CRC
			byte[] TheFile = File.ReadAllBytes(Filename);
			// Storing the complement of the CRC of every byte before the last four is what lets
			// this method and Open expect uint.MaxValue over the whole file.
			byte[] FileMinusCrc = new byte[TheFile.Length - SizeOfCrc];
			Array.Copy(TheFile, 0, FileMinusCrc, 0, FileMinusCrc.Length);
			uint CrcValue = ~Crc32.CalculateCrc(FileMinusCrc);

			// OpenWrite does not truncate, so seeking four bytes back from the end overwrites only
			// the zeroed CRC placeholder.
			using (FileStream f = File.OpenWrite(Filename))
			{
				f.Seek(-SizeOfCrc, SeekOrigin.End);
				f.Write(BitConverter.GetBytes(CrcValue), 0, 4);
			}
			// Reads the written file back to confirm the stored CRC; a mismatch throws, and
			// TrySave turns that into a retry prompt.
			if (Crc32.CalculateCrc(File.ReadAllBytes(Filename)) != uint.MaxValue)
			{
				throw new IOException("File system error.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>Writes the correct value to the index in the header, and 
		///     resets the stream postion back to the end.
		/// </summary>
		private static void InsertIndexValue(Stream Stream, int Index)
		{
			// Every write appends, so the current position is the end of the stream. It goes into
			// byte offset 4 × Index, and the stream then returns to the end so later writes keep
			// appending.
			int currentPosition = (int)(Stream.Position);
			Stream.Seek(4 * Index, SeekOrigin.Begin);
			Stream.Write(BitConverter.GetBytes(currentPosition), 0, 4);
			Stream.Seek(0, SeekOrigin.End);
		}

		private static void FillInDummyIndexes(Stream stream, int FillInDummyIndexes)
		{
			for (int i = 0; i < FillInDummyIndexes; i += 1)
			{
				stream.Write(new byte[4], 0, 4);
			}
		}
	}
}
