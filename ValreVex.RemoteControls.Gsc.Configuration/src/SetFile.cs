using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text;
using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Provides the base functionality for all set file types.
    /// </summary>
    public abstract class SetFile
    {
        /// <summary>
        /// An array containing the possible set file names as string values.
        /// </summary>
        public static readonly string[] FileNames = new[]
        {
            "S01",
            "S02",
            "S03",
            "S04",
            "S05",
            "S06",
            "M00",
            "S08",
            "S09",
            "S10",
            "S11",
            "V01",
            "A00",
            "C00",
            "PC0",
            "FG1"
        };

        /// <summary>
        /// The reader skips this many bytes before the file count, so it must match the alias text
        /// plus the trailing space written by SaveToFile.
        /// </summary>
        private const Int32 ArchiveFileHeaderSize = 15;

        /// <summary>
        /// Gets the name of this set file.
        /// </summary>
        public abstract SetFileName Name { get; }

        /// <summary>
        /// Creates a new set file of a specific type from a byte buffer.
        /// </summary>
        /// <param name="fileName">The type of set file to create.</param>
        /// <param name="buffer">A buffer of bytes representing the set file.</param>
        public static SetFile CreateSetFile(SetFileName fileName, byte[] buffer)
        {
            try
            {
                // Stays null for GLinkFirmware and unknown names, so callers can receive null
                // without an exception.
                SetFile file = null;

                // Any exception from a constructor, such as reading past a short buffer, is
                // rethrown below as CorruptSetFileException.
                switch (fileName)
                {
                    case SetFileName.UnitName:
                        file = new SiteUnitName(buffer);
                        break;
                    case SetFileName.Dialout:
                        file = new Dialout(buffer);
                        break;
                    case SetFileName.Security:
                        file = new Users(buffer);
                        break;
                    case SetFileName.Meters:
                        file = new Meters(buffer);
                        break;
                    case SetFileName.Status:
                        file = new Status(buffer);
                        break;
                    case SetFileName.Commands:
                        file = new Commands(buffer);
                        break;
                    case SetFileName.Macros:
                        file = new Macros(buffer);
                        break;
                    case SetFileName.TimedEvents:
                        file = new TimedEvents(buffer);
                        break;
                    case SetFileName.Mutes:
                        file = new Mutes(buffer);
                        break;
                    case SetFileName.PhoneListMapping:
                        file = new PhoneListMapping(buffer);
                        break;
                    case SetFileName.PhoneList:
                        file = new PhoneLists(buffer);
                        break;
                    case SetFileName.VoiceInterface:
                        file = new VoiceInterface(buffer);
                        break;
                    case SetFileName.AlarmQueue:
                        file = new AlarmQueue(buffer);
                        break;
                    case SetFileName.CaptureQueue:
                        file = new CaptureQueue(buffer);
                        break;
                    case SetFileName.DisplaySettings:
                        file = new DisplaySettings(buffer);
                        break;
                    case SetFileName.GLinkFirmware:
                        //Not Handled
                        break;
                    default:
                        break;
                }

                return file;
            }
            catch (Exception ex)
            {
                // The cast indexes FileNames by enum position, so SetFileName and FileNames must
                // stay in the same order.
                throw new CorruptSetFileException(FileNames[(Int32) fileName], ex);
            }
        }

        /// <summary>
        /// Gets the friendly name of a set file
        /// </summary>
        /// <param name="fileName">The type of the set file.</param>
        public static String GetSetFileFriendlyName(SetFileName fileName)
        {
            // Built lazily on first call; two threads arriving together could both build it, which
            // only costs a duplicate build.
            if (s_setFileFriendlyNames == null)
            {
                s_setFileFriendlyNames = new Dictionary<SetFileName, String>();

                s_setFileFriendlyNames.Add(SetFileName.UnitName, "Unit name");
                s_setFileFriendlyNames.Add(SetFileName.Dialout, "Dialout settings");
                s_setFileFriendlyNames.Add(SetFileName.Security, "User list");
                s_setFileFriendlyNames.Add(SetFileName.Meters, "Meter channels");
                s_setFileFriendlyNames.Add(SetFileName.Status, "Status channels");
                s_setFileFriendlyNames.Add(SetFileName.Commands, "Command channels");
                s_setFileFriendlyNames.Add(SetFileName.Macros, "Macros");
                s_setFileFriendlyNames.Add(SetFileName.TimedEvents, "Timed events");
                s_setFileFriendlyNames.Add(SetFileName.Mutes, "Channel muting");
                s_setFileFriendlyNames.Add(SetFileName.PhoneListMapping, "Selective alarm dialout");
                s_setFileFriendlyNames.Add(SetFileName.PhoneList, "Phone lists");
                s_setFileFriendlyNames.Add(SetFileName.VoiceInterface, "Voice settings");
                s_setFileFriendlyNames.Add(SetFileName.AlarmQueue, "Alarms");
                s_setFileFriendlyNames.Add(SetFileName.CaptureQueue, "Captures");
                s_setFileFriendlyNames.Add(SetFileName.DisplaySettings, "Display settings");
                s_setFileFriendlyNames.Add(SetFileName.GLinkFirmware, "G-Link Firmware");
            }

            // Names without an entry, such as Invalid, fall back to the enum member name.
            if (s_setFileFriendlyNames.ContainsKey(fileName) == false)
            {
                return fileName.ToString();
            }

            return s_setFileFriendlyNames[fileName];
        }

        /// <summary>
        /// Gets the setfile name for a string file name.
        /// </summary>
        /// <param name="fileName">The string file name representing the setfile.</param>
        public static SetFileName GetSetFileName(String fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");

            // Matching ignores case and surrounding spaces, so "s01 " maps to UnitName.
            fileName = fileName.ToUpper();
            fileName = fileName.Trim();

            SetFileName name = SetFileName.Invalid;

            for (int i = 0; i < FileNames.Length; i++)
            {
                if (FileNames[i] == fileName)
                {
                    // The position in FileNames is cast straight to SetFileName, which relies on
                    // both lists sharing order.
                    name = (SetFileName) i;
                }
            }

            // Invalid is one past the last file name, so it marks a name that matched nothing.
            if (name == SetFileName.Invalid)
            {
                throw new ArgumentException("Invalid set file name", "fileName");
            }

            return name;
        }

        /// <summary>
        /// Saves a set file to disk.
        /// </summary>
        /// <param name="alias">The alias of the unit the set file pertains to.</param>
        /// <param name="file">The set file to save.</param>
        /// <param name="path">The path of the file to save to.</param>
        public static void SaveToFile(GscAlias alias, SetFile file, String path)
        {
            SetFileCollection files = new SetFileCollection();
            files.Add(file);
            SaveToFile(alias, files, path);
        }

        /// <summary>
        /// Saves a set file to disk.
        /// </summary>
        /// <param name="alias">The alias of the unit the set file pertains to.</param>
        /// <param name="files">The set file to save.</param>
        /// <param name="path">The path of the file to save to.</param>
        public static void SaveToFile(GscAlias alias, SetFileCollection files, String path)
        {
            if (alias == null) throw new ArgumentNullException("alias");
            if (files == null) throw new ArgumentNullException("files");

            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    String header = alias.ToFullString() + " ";
                    writer.Write(Encoding.UTF8.GetBytes(header));
                    writer.Write(0); //reserved
                    // The count includes only IWritable files, matching the entries the loop below
                    // actually writes.
                    writer.Write((UInt16)CountWritable(files));
                    foreach (SetFile file in files)
                    {
                        IWritable writable = file as IWritable;
                        if (writable == null)
                        {
                            continue;
                        }
                        // Each name in FileNames is three ASCII characters, so it takes exactly
                        // three bytes as the reader expects.
                        writer.Write(Encoding.UTF8.GetBytes(FileNames[(Int32) file.Name]));
                        byte[] buffer = writable.GetBytes();
                        writer.Write(buffer.Length);
                        writer.Write(buffer);
                    }
                    // The whole archive is built in memory first, so nothing is written to disk if
                    // any GetBytes call throws.
                    File.WriteAllBytes(path, stream.ToArray());
                }
            }
        }


        /// <summary>
        /// Counts the files that the archive writer will emit, skipping those that cannot be
        /// serialized.
        /// </summary>
        private static Int32 CountWritable(ICollection<SetFile> files)
        {
            Int32 count = 0;

            foreach (SetFile file in files)
            {
                if (file is IWritable)
                {
                    count++;
                }
            }
            return count;
        }


        /// <summary>
        /// Reads a set of set files from disk.
        /// </summary>
        /// <param name="path">The path of the file to read from.</param>
        public static SetFileCollection ReadFromFile(String path)
        {
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
            {
                return ReadFromStream(stream);
            }
        }

        /// <summary>
        /// Reads a set of set files from a readable, seekable stream.
        /// </summary>
        /// <param name="s">The stream to read from.</param>
        public static SetFileCollection ReadFromStream(Stream s)
        {
            SetFileCollection files = new SetFileCollection();
            using (BinaryReader br = new BinaryReader(s))
            {
                try
                {
                    // Jumps past the alias, its space and the reserved Int32 to the UInt16 file
                    // count.
                    s.Position = 13;
                    UInt16 numberOfFiles = br.ReadUInt16();
                    for (Int32 i = 0; i < numberOfFiles; ++i)
                    {
                        String fileName = ReadString(br, 3);
                        Int32 fileSize = br.ReadInt32();
                        Byte[] buffer = new Byte[fileSize];
                        // The return value of Read is not checked, so a truncated entry leaves
                        // trailing zero bytes in the buffer.
                        br.Read(buffer, 0, fileSize);
                        // A null result from CreateSetFile makes Add throw, which is reported as a
                        // format error.
                        SetFile sf = SetFile.CreateSetFile(SetFile.GetSetFileName(fileName), buffer);
                        files.Add(sf);
                    }
                }
                catch (Exception ex)
                {
                    // Every failure, including CorruptSetFileException and duplicate names in the
                    // collection, surfaces as FormatException.
                    throw new FormatException("Invalid file format.", ex);
                }
            }

            return files;
        }

        private static String ReadString(BinaryReader br, Int32 size)
        {
            Byte[] buffer = new Byte[size];
            // A short read means the stream ended before the full field.
            if (br.Read(buffer, 0, size) != size)
            {
                throw new FormatException();
            }

            return Encoding.UTF8.GetString(buffer);
        }

        /// <summary>
        /// Reads an alias from alias file.
        /// </summary>
        /// <param name="path">The path of the file to read from.</param>
        /// <returns>The alias stored at the start of the file.</returns>
        public static GscAlias ReadAlias(String path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            
            using (BinaryReader br = new BinaryReader(fs))
            {
                UInt32 value;
                // The alias is read as the first eight characters, parsed as a hexadecimal value.
                if (UInt32.TryParse(ReadString(br, 8), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value))
                {
                    return new GscAlias(value);
                }
                throw new System.FormatException();
            }
        }

        /// <summary>
        /// Indicates whether this setfile is solely a default set file.
        /// </summary>
        public bool IsDefault { get; set; }

        private static Dictionary<SetFileName, String> s_setFileFriendlyNames = null;
    }

    /// <summary>
    /// Provides a keyed collection of set files.
    /// </summary>
    public class SetFileCollection : KeyedCollection<SetFileName, SetFile>
    {
        /// <summary>
        /// Gets the key for an item in the collection. A set file's name is its key.
        /// </summary>
        /// <param name="item">The item to get the key from.</param>
        protected override SetFileName GetKeyForItem(SetFile item)
        {
            if (item == null) throw new ArgumentNullException("item");

            return item.Name;
        }

        /// <summary>
        /// Adds an item to the collection, overwriting it if it already exists.
        /// </summary>
        /// <param name="item">The set file to add.</param>
        public void AddOrReplace(SetFile item)
        {
            if (item == null) throw new ArgumentNullException("item");
            // KeyedCollection.Add throws on a duplicate key, so the existing file is removed
            // first.
            if (this.Contains(item.Name))
            {
                this.Remove(item.Name);
            }

            this.Add(item);
        }
    }
}
