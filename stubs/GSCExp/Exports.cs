// Stand-in for the native GSCExp.DLL (README): GZCompressString and GZDecompressString with the
// native exports' signatures, doing gzip compression with System.IO.Compression. As a native DLL
// would, it owns each result buffer (unmanaged memory) until the same thread's next call.
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace GSCExp
{
    public static class Exports
    {
        [ThreadStatic]
        private static IntPtr t_lastOutput;

        /// <summary>Compresses inputLength bytes of inputValue; outputValue points to outputLength bytes.</summary>
        public static bool GZCompressString(byte[] inputValue, out IntPtr outputValue, uint inputLength, out uint outputLength)
        {
            outputValue = IntPtr.Zero;
            outputLength = 0;
            if (inputValue == null || inputLength > inputValue.Length)
            {
                return false;
            }
            var output = new MemoryStream();
            using (var gzip = new GZipStream(output, CompressionMode.Compress, true))
            {
                gzip.Write(inputValue, 0, (int)inputLength);
            }
            return Hand(output.ToArray(), out outputValue, out outputLength);
        }

        /// <summary>Decompresses inputLength bytes of gzip data; false when they are not gzip data.</summary>
        public static bool GZDecompressString(byte[] inputValue, out IntPtr outputValue, uint inputLength, out uint outputLength)
        {
            outputValue = IntPtr.Zero;
            outputLength = 0;
            if (inputValue == null || inputLength > inputValue.Length)
            {
                return false;
            }
            var output = new MemoryStream();
            try
            {
                using (var gzip = new GZipStream(new MemoryStream(inputValue, 0, (int)inputLength), CompressionMode.Decompress))
                {
                    gzip.CopyTo(output);
                }
            }
            catch (InvalidDataException)
            {
                return false;
            }
            catch (IOException)
            {
                // Mono reports damaged or short gzip data as an IOException.
                return false;
            }
            return Hand(output.ToArray(), out outputValue, out outputLength);
        }

        private static bool Hand(byte[] data, out IntPtr outputValue, out uint outputLength)
        {
            if (t_lastOutput != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(t_lastOutput);
            }
            t_lastOutput = Marshal.AllocHGlobal(Math.Max(data.Length, 1));
            Marshal.Copy(data, 0, t_lastOutput, data.Length);
            outputValue = t_lastOutput;
            outputLength = (uint)data.Length;
            return true;
        }
    }
}
