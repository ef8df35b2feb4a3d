using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MimeKit;
using ValreVex.AutoPilot.Framework.Smtp;
using Xunit;

namespace ValreVex.Tests
{
    [Collection("Smtp")]
    public class SmtpTests
    {
        [Fact]
        public void AlarmMessageNamesTheUnitAsSenderAndEveryRecipient()
        {
            var settings = new MailMessageSettings("Tower 3", new[] { "ops@example.com", "noc@example.com" }, "Alarm", "High temperature");
            MimeMessage message = settings.ToMailMessage(new System.Net.Mail.MailAddress("autopilot@example.com", "AutoPilot"));

            var from = Assert.IsType<MailboxAddress>(Assert.Single(message.From));
            Assert.Equal("Tower 3", from.Name);
            Assert.Equal("autopilot@example.com", from.Address);
            Assert.Equal(new[] { "ops@example.com", "noc@example.com" }, message.To.Mailboxes.Select(m => m.Address));
            Assert.Equal("Alarm", message.Subject);
            Assert.Equal("High temperature", message.TextBody);
        }

        [Fact]
        public void QueuedMessageReachesTheSmtpServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task<string> received = Task.Run(() => ReceiveOneMessage(listener));
            try
            {
                SmtpManager.Initialize(new SmtpSettings("127.0.0.1", port, "autopilot@example.com", false, false, "", ""));
                Assert.True(SmtpManager.IsReady());
                SmtpManager.QueueMessage(new MailMessageSettings("ops@example.com", "Site offline", "Tower 3 stopped answering."));

                Assert.True(received.Wait(TimeSpan.FromSeconds(20)));
                Assert.Contains("RCPT TO:<ops@example.com>", received.Result);
                Assert.Contains("Subject: Site offline", received.Result);
                Assert.Contains("Tower 3 stopped answering.", received.Result);
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>Answers one SMTP session as a plain server would and returns what the client sent (the e-mail job tests use it too).</summary>
        internal static string ReceiveOneMessage(TcpListener listener)
        {
            var log = new StringBuilder();
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                writer.WriteLine("220 localhost ready");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    log.AppendLine(line);
                    string command = line.ToUpperInvariant();
                    if (command.StartsWith("EHLO") || command.StartsWith("HELO"))
                    {
                        writer.WriteLine("250 localhost");
                    }
                    else if (command.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go ahead");
                        while ((line = reader.ReadLine()) != null && line != ".")
                        {
                            log.AppendLine(line);
                        }
                        writer.WriteLine("250 queued");
                    }
                    else if (command.StartsWith("QUIT"))
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    else
                    {
                        writer.WriteLine("250 ok");
                    }
                }
            }
            return log.ToString();
        }
    }
}
