using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ionic.Zip;
using Xunit;
using ZaltaTra;

namespace ValreVex.Tests
{
    public class ZaltaTraTests
    {
        // Intel HEX data records (type 00) holding the given bytes, then the end-of-file record.
        private static string HexFile(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            for (int offset = 0; offset < data.Length; offset += 16)
            {
                byte[] chunk = data.Skip(offset).Take(16).ToArray();
                int sum = chunk.Length + (offset >> 8) + (offset & 0xFF) + chunk.Sum(b => b);
                sb.AppendFormat(":{0:X2}{1:X4}00{2}{3:X2}\r\n", chunk.Length, offset, string.Concat(chunk.Select(b => b.ToString("X2"))), (byte)-sum);
            }
            sb.Append(":00000001FF\r\n");
            return sb.ToString();
        }

        private static uint Crc32(byte[] data, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        // An MPFS image: header, a nonzero count, a body, and the "<CRC32= \r\n0x........" trailer
        // over every byte before the '<'.
        private static byte[] MpfsFile(int bodyLength, bool rightCrc)
        {
            List<byte> bytes = new List<byte> { 0x4D, 0x50, 0x46, 0x53, 0x02, 0x01, 0x03, 0x00 };
            for (int i = 0; i < bodyLength; i++)
                bytes.Add((byte)(i * 7));
            uint crc = Crc32(bytes.ToArray(), bytes.Count) ^ (rightCrc ? 0u : 1u);
            bytes.AddRange(Encoding.ASCII.GetBytes("<CRC32= \r\n0x" + crc.ToString("X8") + ">\r\n\0\0\0\0\0\0\0"));
            return bytes.ToArray();
        }

        private static int FreePort(SocketType type)
        {
            using (Socket s = new Socket(AddressFamily.InterNetwork, type, type == SocketType.Stream ? ProtocolType.Tcp : ProtocolType.Udp))
            {
                s.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)s.LocalEndPoint).Port;
            }
        }

        private static Process StartServer(string file, string arguments)
        {
            return Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
        }

        private static void WaitForTcp(int port)
        {
            for (int i = 0; i < 150; i++)
            {
                try
                {
                    using (TcpClient c = new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        [Fact]
        public void ZipUploadsFirmwareOverTftpAndWebPagesOverFtp()
        {
            string root = Path.Combine(Path.GetTempPath(), "zaltatra-" + Guid.NewGuid().ToString("N"));
            string tftpRoot = Path.Combine(root, "tftp"), ftpRoot = Path.Combine(root, "ftp");
            Directory.CreateDirectory(tftpRoot);
            Directory.CreateDirectory(ftpRoot);
            int tftpPort = FreePort(SocketType.Dgram), ftpPort = FreePort(SocketType.Stream);
            // tftpd-hpa and pyftpdlib on 127.0.0.1 only, stopped at the end by their process ids.
            Process tftpd = StartServer("/usr/sbin/in.tftpd", string.Format("-L -a 127.0.0.1:{0} -c -p -u root -s {1}", tftpPort, tftpRoot));
            Process ftpd = StartServer("/usr/bin/python3", string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -w -u unit -P secret -d {1}", ftpPort, ftpRoot));
            try
            {
                WaitForTcp(ftpPort);
                // Firmware naming its product after "PRODUCT:"; its HEX text takes several TFTP blocks.
                byte[] firmware = Enumerable.Range(0, 1300).Select(i => (byte)(i % 251)).ToArray();
                byte[] tag = Encoding.ASCII.GetBytes("PRODUCT:ZT100\0");
                Array.Copy(tag, 0, firmware, 600, tag.Length);
                byte[] hex = Encoding.ASCII.GetBytes(HexFile(firmware));
                byte[] pages = MpfsFile(5000, true);
                string zipName = Path.Combine(root, "update.zip");
                // ZaltaTra unpacks into the temp folder under the entries' names: names of this run alone.
                string id = Guid.NewGuid().ToString("N");
                using (ZipFile zip = new ZipFile())
                {
                    zip.AddEntry("fw/zt-firmware-" + id + ".hex", hex);
                    zip.AddEntry("zt-pages-" + id + ".bin", pages);
                    zip.Save(zipName);
                }

                string error;
                List<UploadStateBase> states = CreateUploadStates.Create("127.0.0.1", "unit", "secret", zipName, tftpPort, ftpPort, out error);
                Assert.Equal("", error);
                Assert.Equal(new[] { "Checking credentials...", "Uploading application...", "Waiting for reboot...", "Waiting for pings...", "Uploading web pages...", "Cleaning up temporary files..." },
                    states.Select(s => s.Name).ToArray());

                string failure = null;
                foreach (UploadStateBase state in states)
                    state.Error += (s, e) => failure = failure ?? state.Name + " " + e.Data;
                UploadThread upload = new UploadThread(states);
                ManualResetEvent done = new ManualResetEvent(false);
                bool completed = false;
                float lastOverall = 0;
                upload.Progress += (s, e) => lastOverall = e.OverallProgress;
                upload.Complete += (s, e) => { completed = true; done.Set(); };
                upload.Error += (s, e) => done.Set();
                // A failing step shows its message in a box first: the wait below ends then.
                upload.Start();
                done.WaitOne(TimeSpan.FromSeconds(180));
                Assert.True(completed, "the upload failed: " + failure);
                Assert.True(lastOverall > 0.8f);

                Assert.Equal(hex, File.ReadAllBytes(Path.Combine(tftpRoot, "ZT100")));
                Assert.Equal(pages, File.ReadAllBytes(Path.Combine(ftpRoot, "WebPages.bin")));
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "zt-firmware-" + id + ".hex")));
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "zt-pages-" + id + ".bin")));
            }
            finally
            {
                foreach (Process p in new[] { tftpd, ftpd })
                {
                    try { p.Kill(); p.WaitForExit(5000); } catch (InvalidOperationException) { }
                }
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void WebPagesAreRefusedWithoutCredentialsOrWithAWrongCrc()
        {
            string bin = Path.Combine(Path.GetTempPath(), "zaltatra-" + Guid.NewGuid().ToString("N") + ".bin");
            try
            {
                string error;
                File.WriteAllBytes(bin, MpfsFile(3000, false));
                Assert.Null(CreateUploadStates.Create("127.0.0.1", "unit", "", bin, 69, 21, out error));
                Assert.Equal("Username and password must be filled in.", error);

                Assert.Null(CreateUploadStates.Create("127.0.0.1", "unit", "secret", bin, 69, 21, out error));
                Assert.StartsWith("Web Pages BIN file format error.", error);

                File.WriteAllBytes(bin, MpfsFile(3000, true));
                List<UploadStateBase> states = CreateUploadStates.Create("127.0.0.1", "unit", "secret", bin, 69, 21, out error);
                Assert.Equal(new[] { "Uploading web pages..." }, states.Select(s => s.Name).ToArray());
            }
            finally
            {
                File.Delete(bin);
            }
        }

        [Fact]
        public void HexFileWithoutProductTagAndATrailingEmptyLineIsPlanned()
        {
            string hex = Path.Combine(Path.GetTempPath(), "zaltatra-" + Guid.NewGuid().ToString("N") + ".hex");
            try
            {
                string error;
                File.WriteAllText(hex, HexFile(new byte[40]) + "\r\n");
                List<UploadStateBase> states = CreateUploadStates.Create("127.0.0.1", "", "", hex, 69, 21, out error);
                Assert.Equal("", error);
                Assert.Equal(new[] { "Uploading application...", "Waiting for reboot...", "Waiting for pings..." }, states.Select(s => s.Name).ToArray());
            }
            finally
            {
                File.Delete(hex);
            }
        }
    }
}
