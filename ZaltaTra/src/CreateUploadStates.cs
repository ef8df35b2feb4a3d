/*
 * Turns a firmware file (HEX, BIN, or a ZIP holding either or both) into an ordered list of upload
 * steps for one device, or returns null with a message in Error. Create picks a path by extension;
 * ZIP contents are first extracted to the temp folder. HEX files yield a TFTP upload named after a
 * product string scanned from the file's data records, followed by reboot and ping waits. BIN
 * files must pass IsMpfsFile, which checks a header and a CRC, before an FTP web page upload is
 * queued. The product-name scan keeps its progress in static fields that are reset at the start of
 * each FindProductName call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Crc32 = Force.Crc32.Crc32Algorithm;
using Tftp.Net;
using Ionic.Zip;
using System.Windows.Forms;
using System.Linq;
using ZaltaTra.UploadStates;

namespace ZaltaTra
{
    public static class CreateUploadStates
    {
        /// <summary>
        /// A whole-file CRC in this list lets a BIN file pass IsMpfsFile when it has no embedded
        /// CRC trailer. Entries are 8-character uppercase hex strings, in the form GetFileCRC32
        /// produces.
        /// </summary>
        private static readonly string[] KnownCrcTable = new string[]{ "0CA2EAD3",
                                                                "8584EF88",
                                                                "1ADBD3BF",
                                                                "4D28FF38",
                                                                "D3D77981",
                                                                "478A2A22",
                                                                "ED88BC15",
                                                                "531AED6E",
                                                                "C7CEA71F",
                                                                "AA43F9E1",
                                                                "2C9212E1",
                                                                "96377823",
                                                                "2C9212E1",
                                                                "18A69786"  };

        /// <summary>
        /// Filled in by FindProductNull while FindProductName scans, then returned by it.
        /// </summary>
        private static string m_ProductName;
        enum SearchState
        {
            FindProductTag,
            FindProductNull
        }

        /// <summary>
        /// Number of leading characters of matchString matched so far by FindProductTag. It lives
        /// across calls and across HEX lines, so a tag split over two records is still found.
        /// </summary>
        private static int matchIndex;
        private const string matchString = "PRODUCT:";
        const string BinFileFormatError = "Web Pages BIN file format error.  Please verify the correct type of unit is selected and the correct ZIP or BIN file has been downloaded from www.vendor.example/downloads.";

        public static List<UploadStateBase> Create(string IPAddress, string Username, string Password, string Filename, int tftpPort, int ftpPort, out string Error)
        {
            // Stays empty on success, so callers can rely on a non-null list having no message.
            Error = "";

            if (!File.Exists(Filename))
            {
                Error = "File not found.";
                return null;
            }

            // The extension is upper-cased, so ".hex" and ".Hex" take the same path as ".HEX".
            switch (Path.GetExtension(Filename).ToUpper())
            {
                case ".HEX":
                    return GetUploadStatesForHexFile(IPAddress, Filename, tftpPort, false, ref Error);
                case ".BIN":
                    return GetUploadStatesForBinFile(IPAddress, ftpPort, Username, Password, Filename, false, ref Error);
                case ".ZIP":
                    return GetUploadStatesFromZipFile(IPAddress, tftpPort, ftpPort, Username, Password, Filename, ref Error);
                default:
                    Console.WriteLine(Path.GetExtension(Filename).ToUpper());
                    Error = Path.GetExtension(Filename).ToUpper() + " is not a valid file extension.  The file must be a HEX, BIN or ZIP.";
                    return null;
            }
        }

        /// <summary>
        /// Passes true for AddCleanUpState on the single-file paths, so the temp copies extracted
        /// here get deleted after upload. Files the user picked directly get no cleanup step.
        /// </summary>
        private static List<UploadStateBase> GetUploadStatesFromZipFile(string IPAddress, int tftpPort, int ftpPort, string Username, string Password, string Filename, ref string Error)
        {
            Console.WriteLine("zip file");
            string TempPath = Path.GetTempPath();
            string HexFilename = "";
            string BinFilename = "";
            // The extension arguments must be upper case, because FindFileInZip compares them
            // against upper-cased entry extensions.
            BinFilename = FindFileInZip(Filename, TempPath, ".BIN");
            HexFilename = FindFileInZip(Filename, TempPath, ".HEX");
            if (!String.IsNullOrEmpty(BinFilename) && !String.IsNullOrEmpty(HexFilename))
                return GetUploadStatesForHexAndBinFile(IPAddress, tftpPort, ftpPort, HexFilename, BinFilename, Username, Password, ref Error);
            else if (!String.IsNullOrEmpty(HexFilename))
                return GetUploadStatesForHexFile(IPAddress, HexFilename, tftpPort, true, ref Error);           
            else if (!String.IsNullOrEmpty(BinFilename))
                return GetUploadStatesForBinFile(IPAddress, ftpPort, Username, Password, BinFilename, true, ref Error);
            return null;
        }

        /// <summary>
        /// Extracts the first entry whose extension matches and returns its path under TempPath,
        /// overwriting any earlier copy, or returns null if no entry matches.
        /// </summary>
        static string FindFileInZip(string Filename, string TempPath, string Extension)
        {
            using (ZipFile zip = Ionic.Zip.ZipFile.Read(Filename))
            {
                // Entries land straight in TempPath, without their folder, where the returned name points.
                zip.FlattenFoldersOnExtract = true;
                foreach (ZipEntry zipEntry in zip)
                {
                    if (Path.GetExtension(zipEntry.FileName).ToUpper() == Extension)
                    {
                        zipEntry.Extract(TempPath, ExtractExistingFileAction.OverwriteSilently);
                        // GetTempPath ends with a separator, so plain concatenation gives a valid
                        // path.
                        return TempPath + Path.GetFileName(zipEntry.FileName);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the BIN paths call this, because only the FTP steps need credentials.
        /// </summary>
        private static bool IsCredentialsFilledIn(string Username, string Password, ref string Error)
        {
            if (String.IsNullOrEmpty(Username) || String.IsNullOrEmpty(Password))
            {
                Error = "Username and password must be filled in.";
                return false;
            }
            return true;
        }

        private static List<UploadStateBase> GetUploadStatesForBinFile(string IPAddress, int ftpPort, string Username, string Password, string Filename, bool AddCleanUpState, ref string Error)
        {
            List<UploadStateBase> states = new List<UploadStateBase>();
            if (!IsCredentialsFilledIn(Username, Password, ref Error))
                return null;

            if (!IsMpfsFile(Filename, ref Error))
                return null;

            states.Add(new UploadWebPage(IPAddress, ftpPort, Username, Password, Filename));

            if (AddCleanUpState)
                states.Add(new CleanUpTempFiles(null, Filename));

            return states;
        }

        private static List<UploadStateBase> GetUploadStatesForHexAndBinFile(string IPAddress, int tftpPort, int ftpPort, string HexFilename, string BinFilename, string Username, string Password, ref string Error)
        {
            List<UploadStateBase> states = new List<UploadStateBase>();

            if (!IsCredentialsFilledIn(Username, Password, ref Error))
                return null;

            // IsMpfsFile may leave Error empty when the user declines the prompt, so the format
            // message is set here in every failure case.
            if (!IsMpfsFile(BinFilename, ref Error))
            {
                Error = BinFileFormatError;
                return null;
            }

            // Runs outside the try block, so a HEX file that cannot be opened or parsed throws to
            // the caller instead of becoming "Hex file Error!".
            string ProductName = FindProductName(HexFilename);
            try
            {
                // Credentials are checked over FTP before the TFTP step flashes anything. Then the
                // device reboots and answers pings again before the web pages go over FTP. The
                // cleanup step comes last and deletes both extracted files.
                states.Add(new CheckCredentials(IPAddress, ftpPort, Username, Password));
                // The product name read from the HEX file is the file name of the TFTP transfer.
                states.Add(new UploadTftp(new TftpClient(IPAddress, tftpPort).Upload(ProductName), HexFilename));
                states.Add(new WaitForReboot());
                states.Add(new WaitForPings(IPAddress, new GarrezoPing()));
                states.Add(new UploadWebPage(IPAddress, ftpPort, Username, Password, BinFilename));
                states.Add(new CleanUpTempFiles(HexFilename, BinFilename));
            }
            catch (SocketException e)
            {
                Error = "Unable to resolve host.";
                return null;
            }
            catch (Exception e)
            {
                Error = "Hex file Error!";
                return null;
            }

            return states;
        }


        /// <summary>
        /// Used both for a directly chosen HEX file and for one extracted from a ZIP. Only the ZIP
        /// case asks for a cleanup step.
        /// </summary>
        private static List<UploadStateBase> GetUploadStatesForHexFile(string IPAddress, string Filename, int tftpPort, bool AddCleanUpState, ref string Error)
        {
            List<UploadStateBase> states = new List<UploadStateBase>();

            string productName = FindProductName(Filename);
            try
            {
                states.Add(new UploadTftp(new TftpClient(IPAddress, tftpPort).Upload(productName), Filename));
                states.Add(new WaitForReboot());
                states.Add(new WaitForPings(IPAddress, new GarrezoPing()));
                if (AddCleanUpState)
                    states.Add(new CleanUpTempFiles(Filename, null));
            }
            catch (SocketException e)
            {
                Error = "Unable to resolve host.";
                return null;
            }
            catch (Exception e)
            {
                Error = "Hex file Error!";
                return null;
            }

            return states;
        }

        /// <summary>
        /// Reads bytes from Intel HEX data records, looking for "PRODUCT:" and collecting the
        /// characters after it up to the first NUL byte. If nothing was collected, either because
        /// the tag was missing or because a NUL came right after it, the result is "Unknown". If
        /// the file ends before a NUL, whatever was collected is returned.
        /// </summary>
        private static string FindProductName(string Filename)
        {
            SearchState mCurrentSearchState = SearchState.FindProductTag;
            StreamReader sr = new StreamReader(Filename);
            m_ProductName = "";
            // Clears what a previous call left in the shared fields.
            matchIndex = 0;

            string line;

            while ((line = sr.ReadLine()) != null)
            {
                // Only Intel HEX data records, with record type "00" at characters 7 and 8, are
                // scanned. Other record types, and empty or shorter lines, carry no product text.
                if (line.Length > 8 && line[7] == '0' && line[8] == '0')
                {
                    // Each data byte is two hex characters starting at index 9, and the final pair
                    // is the record checksum, so it is skipped. For a 19-character line holding
                    // four data bytes, i takes 9, 11, 13 and 15, and characters 17 and 18 are not
                    // read.
                    for (int i = 9; i < line.Length - 2; i += 2)
                    {
                        // A pair that is not valid hex makes Convert.ToByte throw. Callers catch
                        // that exception only when it happens later, inside their own try blocks.
                        char c = Convert.ToChar(Convert.ToByte(line.Substring(i, 2), 16));

                        switch (mCurrentSearchState)
                        {
                            case SearchState.FindProductTag:
                                if (FindProductTag(c))
                                    mCurrentSearchState = SearchState.FindProductNull;

                                break;
                            case SearchState.FindProductNull:
                                if (FindProductNull(c))
                                {
                                    if (m_ProductName == "")
                                        m_ProductName = "Unknown";
                                    sr.Close();
                                    return m_ProductName;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            sr.Close();

            if (m_ProductName == "")
                m_ProductName = "Unknown";

            return m_ProductName;
        }

        /// <summary>
        /// Returns true at the terminating NUL. Any other character is appended to the product
        /// name.
        /// </summary>
        private static bool FindProductNull(char cData)
        {
            if (cData == '\0')
                return true;
            else
                m_ProductName += cData;
            return false;
        }

        /// <summary>
        /// Advances matchIndex on each character that matches the next tag character and returns
        /// true once all eight have matched. A mismatch resets matchIndex to zero.
        /// </summary>
        private static bool FindProductTag(char cData)
        {
            if (cData != matchString[matchIndex])
            {
                matchIndex = 0;
                return false;
            }
            else
            {
                matchIndex++;
                if (matchIndex == matchString.Length)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Reads count bytes from the current position of fs and returns their CRC-32 as uppercase
        /// hex. Disposing the BinaryReader also closes fs.
        /// </summary>
        private static string CalcFileCRC32toCount(FileStream fs, long count)
        {
            Crc32 crc32 = new Crc32();
            String hash = String.Empty;
            using (BinaryReader fr = new BinaryReader(fs))
            {
                // The count is cast to Int32, so this assumes the CRC-covered part of the file
                // fits in that range.
                byte[] t = fr.ReadBytes((Int32)count);
                foreach (byte b in crc32.ComputeHash(t, 0, (Int32)count))
                {
                    hash += b.ToString("x2").ToUpper();
                }
            }
            return hash;
        }

        /// <summary>
        /// Hashes from the stream's current position to its end, and formats each hash byte as two
        /// uppercase hex digits.
        /// </summary>
        private static string GetFileCRC32(FileStream fs)
        {
            Crc32 crc32 = new Crc32();
            String hash = String.Empty;

            foreach (byte b in crc32.ComputeHash(fs))
            {
                hash += b.ToString("x2").ToUpper();
            }
            return hash;
        }

        /// <summary>
        /// Accepts a BIN file that has the fixed 6-byte signature and a nonzero 16-bit value after
        /// it (read little-endian by BinaryReader). The file must then pass one of three checks: a
        /// CRC trailer near the end that matches the preceding bytes, a whole-file CRC found in
        /// KnownCrcTable, or the user choosing Yes at the prompt.
        /// </summary>
        private static bool IsMpfsFile(String Filename, ref string Error)
        {
            long current;
            String crc32 = String.Empty;

            try
            {
                using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        byte[] ba = br.ReadBytes(6);

                        if (!ba.SequenceEqual(new byte[] { 0x4D, 0x50, 0x46, 0x53, 0x02, 0x01 }))
                        {
                            Error = BinFileFormatError;
                            return false;
                        }

                        // A file shorter than 8 bytes makes ReadUInt16 throw, and the catch below
                        // turns that into "Bin file Error!".
                        if (br.ReadUInt16() == 0)
                        {
                            Error = BinFileFormatError;
                            return false;
                        }

                        // Searches the 10 bytes starting 37 bytes before the end for the trailer's
                        // opening byte. A file shorter than 37 bytes makes Seek throw.
                        fs.Seek(-37, SeekOrigin.End);
                        for (int i = 0; i < 10; i++)
                        {
                            ba = br.ReadBytes(1);
                            if (ba[0] == 0x3C)
                            {
                                // Position has already moved past the marker, so subtracting one
                                // gives the marker's offset. That offset is also the number of
                                // bytes the CRC covers: a marker at offset 1000 means bytes 0
                                // through 999 are hashed.
                                current = fs.Position - 1;
                                ba = br.ReadBytes(11);
                                if (ba.SequenceEqual(new byte[] { 0x43, 0x52, 0x43, 0x33, 0x32, 0x3D, 0x20, 0x0D, 0x0A, 0x30, 0x78 }))
                                {
                                    ba = br.ReadBytes(8);
                                    // The stored CRC is compared character by character against
                                    // uppercase hex, so it only matches if written in uppercase.
                                    string crc32FromFile = Encoding.UTF8.GetString(ba);
                                    fs.Seek(0, SeekOrigin.Begin);
                                    crc32 = CalcFileCRC32toCount(fs, current);
                                    if (crc32FromFile.SequenceEqual(crc32))
                                        return true;
                                    Error = BinFileFormatError;
                                    return false;
                                }
                            }
                        }
                        // Reached only when no trailer matched in the searched window, so the
                        // whole file is hashed instead.
                        current = fs.Length;
                        fs.Seek(0, SeekOrigin.Begin);
                        crc32 = GetFileCRC32(fs);

                        foreach (String s in KnownCrcTable)
                        {
                            if (s.SequenceEqual(crc32))
                                return true;
                        }

                        // A modal prompt appears here, so this validation blocks until the user
                        // answers.
                        if (MessageBox.Show("Continue upload anyway?", "Could not validate .bin file", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            return true;
                        return false;
                    }
                }
            }
            catch (SocketException e)
            {
                Error = "Unable to resolve host.";
                return false;
            }
            catch (Exception e)
            {
                Error = "Bin file Error!";
                return false;
            }
        }
    }
}
