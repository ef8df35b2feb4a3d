/*
 * Keeps a disk copy of each set file per alias, in a folder chosen by Initialize, and hands a copy
 * back only when its stored modification time equals the one the caller gives. Until Initialize
 * has run, Update does nothing and Read returns null. Each cache file holds the TimeF bytes of the
 * modification time, then an Int32 data length, then the set file bytes, and Read parses it in
 * that order.
 */
using System;
using System.IO;
using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc
{
    public static class CacheManager
    {
        private static string s_path;
        private static bool s_initialized;

        public static void Initialize(string applicationPath, string cacheFolderName)
        {
            // The application folder must already exist and the folder name must not be null; the
            // cache folder itself is created by the other overload.
            if (!Directory.Exists(applicationPath))
                throw new DirectoryNotFoundException();

            if (cacheFolderName == null)
                throw new ArgumentNullException("cacheFolderName");

            Initialize(Path.Combine(applicationPath, cacheFolderName));
        }

        public static void Initialize(string path)
        {
            s_path = path;

            // A missing folder is created here, so Update can write into it without checking.
            if (!Directory.Exists(s_path))
                Directory.CreateDirectory(s_path);

            s_initialized = true;
        }

        public static void Update(GscAlias alias, SetFile setFile, DateTime modifiedTime)
        {
            string fileName;
            IWritable writableSetFile;

            if (setFile == null)
                throw new ArgumentNullException("setFile");

            if (alias == null)
                throw new ArgumentNullException("alias");

            if (!s_initialized)
                return;

            fileName = GetFileName(alias, setFile.Name);
            writableSetFile = setFile as IWritable;

            // Set files that do not implement IWritable are not cached.
            if (writableSetFile != null)
            {
                byte[] data;

                data = writableSetFile.GetBytes();

                using (MemoryStream ms = new MemoryStream())
                {
                    using (BinaryWriter writer = new BinaryWriter(ms))
                    {
                        TimeF timeF;

                        timeF = new TimeF(modifiedTime);
                        writer.Write(timeF.GetBytes());
                        // BinaryWriter writes a byte array with no length prefix, so the length is
                        // written first and Read knows how many bytes follow.
                        writer.Write(data.Length);
                        writer.Write(data);

                        File.WriteAllBytes(fileName, ms.ToArray());
                    }
                }
            }
        }

        public static SetFile Read(GscAlias alias, SetFileName setFile, DateTime lastModified)
        {
            string fileName;
            TimeF cachedFileDate;
            int dataLength;
            byte[] data;
            SetFile setFileObject;

            if (alias == null)
                throw new ArgumentNullException("alias");

            if (!s_initialized)
                return null;

            fileName = GetFileName(alias, setFile);
            setFileObject = null;

            if (File.Exists(fileName))
            {
                // An unreadable, truncated or corrupt cache file is treated like a miss and yields
                // null.
                try
                {
                    using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(fileName)))
                    {
                        using (BinaryReader reader = new BinaryReader(ms))
                        {
                            // The time comes from the first 6 bytes; if it differs from
                            // lastModified, the cache is stale and null is returned.
                            cachedFileDate = new TimeF(reader.ReadBytes(6), 0);

                            if (cachedFileDate.DateValue == lastModified)
                            {
                                dataLength = reader.ReadInt32();
                                data = reader.ReadBytes(dataLength);

                                setFileObject = SetFile.CreateSetFile(setFile, data);
                            }
                        }
                    }
                }
                catch (IOException)
                {
                }
                catch (CorruptSetFileException)
                {
                }
                catch (ArgumentOutOfRangeException)
                {
                }
            }

            return setFileObject;
        }

        private static string GetFileName(GscAlias alias, SetFileName setFile)
        {
            // Names the file from the alias's full string, an underscore, the SetFile.FileNames
            // entry indexed by the enum value, and .dat.
            return Path.Combine(s_path, alias.ToFullString() + "_" + SetFile.FileNames[(int)setFile] + ".dat");
        }
    }
}
