using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework.Smtp;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Reports;
using ValreVex.RemoteControls.ArcSolo;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// Printing a report and e-mailing it as PDF. Mono's PrintDocument prints through
    /// CUPS, so these need a default printer (.ci/test.sh sets up the CUPS-PDF queue "PDF").
    /// </summary>
    [Collection("Smtp")]
    public class ReportPrintJobsTests
    {
        private static IReport NewReport()
        {
            IReport report = ReportFactory.CreateReport();
            report.Title = "Daily Levels";
            report.DateFilterMode = ReportDateFilter.RecentData;
            report.DateFilterUnits = ReportTimeUnits.Hours;
            report.DateFilterValue = 6;
            // An event logged for one of the report's sites prints in its row's columns.
            report.DatabaseSelect = ReportDatabaseSelect.Archive;
            report.DatabaseArchivePath = Path.Combine(ViewsTests.TempFolder(), "Log.db");
            ViewsTests.LogDatabase(report.DatabaseArchivePath, new[] { new ArcEventLog { Timestamp = DateTime.UtcNow.AddMinutes(-5), SiteId = 7, NetworkName = "Devices", EventMessage = "Door opened" } });
            report.Sites.Add(new ReportSite("Devices", 7));
            string path = Path.Combine(Path.GetTempPath(), "Levels" + Guid.NewGuid().ToString("N") + ".report");
            report.Save(path);
            return ReportFactory.CreateReport(path);
        }

        private static int LastCupsJob()
        {
            using (Process lpstat = Process.Start(new ProcessStartInfo("lpstat", "-W all -o") { UseShellExecute = false, RedirectStandardOutput = true }))
                return Regex.Matches(lpstat.StandardOutput.ReadToEnd(), @"-(\d+) ").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// Print sends the report's pages, page footer included, to the default printer; a landscape report
        /// previews and prints on landscape pages, each with every column and its page number.
        /// </summary>
        [Fact]
        public void PrintSendsTheReportPagesToTheDefaultPrinter()
        {
            IReport report = NewReport();
            report.Title = "Levels " + Guid.NewGuid().ToString("N").Substring(0, 8); // tells this job's PDF from others
            report.PageFooterText = "Checked by the night shift";
            // Three channels (values 1..., 2..., 3...) over two pages.
            report.Orientation = ReportOrientation.Landscape;
            DateTime utc = DateTime.UtcNow.AddMinutes(-30);
            ViewsTests.LogDatabase(report.DatabaseArchivePath, Enumerable.Range(0, 150).Select(i => (ILogItem)new TelemetryLog { Timestamp = utc.AddSeconds(i / 3 * 10), NetworkName = "Devices", SiteId = 7, ChannelNumber = i % 3, MeterName = "Level", MeterValue = 1000 * (i % 3 + 1) + i / 3 }));
            for (int c = 0; c < 3; c++)
                report.TelemetryChannels.Add(new OrderedReportChannel { NetworkName = "Devices", SiteId = 7, ChannelNumber = c, Position = c });
            var preview = new PreviewPrintController();
            using (var document = new PrintDocument { PrintController = preview })
                ReportPrintingService.Print(report, document);
            Assert.Equal(2, preview.GetPreviewPageInfo().Count(p => p.Image.Width > p.Image.Height));
            DateTime started = DateTime.Now.AddSeconds(-2);
            int pages = 0;
            using (var document = new PrintDocument())
            {
                Assert.True(document.PrinterSettings.IsValid, "no default printer");
                Task print = Task.Run(() =>
                {
                    document.PrintPage += (s, e) => pages++;
                    ReportPrintingService.Print(report, document);
                });
                Assert.True(print.Wait(TimeSpan.FromSeconds(60)), "printing did not finish");
                print.GetAwaiter().GetResult();
            }
            Assert.True(pages >= 1);

            // CUPS-PDF writes the printed pages to ~/PDF.
            string text = "";
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            for (int i = 0; i < 120 && !text.Contains(report.Title); i++, Thread.Sleep(500))
                foreach (string pdf in Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf") : new string[0])
                    try
                    {
                        if (File.GetLastWriteTime(pdf) > started && !text.Contains(report.Title))
                            text = Regex.Replace(ReportLibraryTests.ExtractText(pdf), @"[^\S\f]+", " ");
                    }
                    catch (Xunit.Sdk.XunitException) { } // a PDF still being written
            Assert.Contains(report.Title, text);
            Assert.Matches(@"\w \[unknown\] Door opened", text); // time, site and message in their columns
            Assert.Contains(DateTime.Today.ToLongDateString() + " Page 1 " + report.PageFooterText, text);
            string[] onPage = text.Split('\f');
            for (int n = 1; n <= 2; n++)
                Assert.Matches(@"\b30\d\d .* Page " + n + " ", onPage[n - 1]);
        }

        /// <summary>
        /// A scheduled e-mail sends the report as a PDF attachment through the SMTP queue, printing nothing;
        /// the report shows a meter of a unit made as the ARC Solo wizard makes it, once connected
        /// to the stand-in unit. Its schedule page shows the next time it writes, and a report given
        /// no frequency is not sent again within the hour.
        /// </summary>
        [Fact]
        public void EmailReportSendsThePdfToTheSmtpServer()
        {
            var standIn = new ArcSoloStandIn();
            ArcSoloSite site = standIn.Connect(standIn.Made("Report " + Guid.NewGuid().ToString("N").Substring(0, 8)));
            IReport report = NewReport();
            report.TelemetryChannels.Add(new OrderedReportChannel(site.Units[0].MeterChannels[0], 0));
            report.AutoPrintSettings.EmailAddresses.Add("ops@example.com");
            NavigatorJobsTests.OnSta(() =>
            {
                using (var form = new Form())
                {
                    var page = new ValreVex.AutoPilot.Controls.ReportScheduler();
                    form.Controls.Add(page);
                    form.Show();
                    page.LoadReport(report.AutoPrintSettings);
                    DateTimePicker next = page.Controls.OfType<DateTimePicker>().Single();
                    Assert.Equal(next.Value.ToString("g"), next.Text);
                    page.WriteSettings(report.AutoPrintSettings);
                }
            });
            report.AutoPrintSettings.SetNextPrintTime(); // as PrintService does once it is sent
            Assert.True(report.AutoPrintSettings.NextPrintTime > DateTime.Now.AddHours(1));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task<string> received = Task.Run(() => SmtpTests.ReceiveOneMessage(listener));
            try
            {
                SmtpManager.Initialize(new SmtpSettings("127.0.0.1", port, "autopilot@example.com", false, false, "", ""));
                int lastJob = LastCupsJob();
                Task email = Task.Run(() => ReportPrintingService.EmailReport(report));
                Assert.True(email.Wait(TimeSpan.FromSeconds(60)), "writing the PDF did not finish");
                email.GetAwaiter().GetResult();
                Assert.Equal(lastJob, LastCupsJob()); // writing the PDF prints nothing

                Assert.True(received.Wait(TimeSpan.FromSeconds(30)), "no mail arrived");
                Assert.Contains("RCPT TO:<ops@example.com>", received.Result);
                Assert.Contains("Subject: AutoPilot Report: Daily Levels", received.Result);
                Assert.Contains("application/pdf", received.Result);
                // The attachment (base64 from its "%PDF-" header) holds the logged event's time, site and message apart.
                string pdf = Path.Combine(ViewsTests.TempFolder(), "Report.pdf");
                File.WriteAllBytes(pdf, Convert.FromBase64String(Regex.Replace(Regex.Match(received.Result, "JVBERi0[A-Za-z0-9+/=\\s]*").Value, @"\s", "")));
                Assert.Matches(@"\d +\[unknown\] +Door opened", ReportLibraryTests.ExtractText(pdf));
            }
            finally
            {
                listener.Stop();
                standIn.Dispose();
            }
        }
    }
}
