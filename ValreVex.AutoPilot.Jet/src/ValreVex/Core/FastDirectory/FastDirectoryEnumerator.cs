using System;
using System.Collections.Generic;
using System.IO;

namespace ValreVex.Core.FastDirectory
{
    /// <summary>A file found in a folder: its full path and last write time.</summary>
    public class FileData
    {
        public FileData(FileInfo info)
        {
            Path = info.FullName;
            LastWriteTime = info.LastWriteTime;
        }

        public string Path { get; private set; }

        public DateTime LastWriteTime { get; private set; }
    }

    /// <summary>Lists the files of a folder and its subfolders.</summary>
    public static class FastDirectoryEnumerator
    {
        /// <summary>The files under path that match searchPattern; none when the folder is missing.</summary>
        public static IEnumerable<FileData> EnumerateFiles(string path, string searchPattern)
        {
            DirectoryInfo directory = new DirectoryInfo(path);
            if (!directory.Exists)
            {
                yield break;
            }
            foreach (FileInfo file in directory.EnumerateFiles(searchPattern, SearchOption.AllDirectories))
            {
                yield return new FileData(file);
            }
        }
    }
}
