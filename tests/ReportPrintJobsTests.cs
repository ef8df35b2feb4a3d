using System;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ValreVex.AutoPilot.Framework.Smtp;
using ValreVex.AutoPilot.Reports;
using ValreVex.RemoteControls.ArcSolo;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// Jobs 26 and 27: printing a report and e-mailing it as PDF. Mono's PrintDocument prints through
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
            string path = Path.Combine(Path.GetTempPath(), "Levels" + Guid.NewGuid().ToString("N") + ".report");
            report.Save(path);
            return ReportFactory.CreateReport(path);
        }

        /// <summary>Job 26: Print sends the report's pages to the default printer.</summary>
        [Fact]
        public void PrintSendsTheReportPagesToTheDefaultPrinter()
        {
            IReport report = NewReport();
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
        }

        /// <summary>
        /// Job 27: a scheduled e-mail sends the report as a PDF attachment through the SMTP queue;
        /// the report shows a meter of a unit made as the ARC Solo wizard makes it, once connected
        /// to the stand-in unit.
        /// </summary>
        [Fact]
        public void EmailReportSendsThePdfToTheSmtpServer()
        {
            var standIn = new ArcSoloStandIn();
            ArcSoloSite site = standIn.Connect(standIn.Made("Report " + Guid.NewGuid().ToString("N").Substring(0, 8)));
            IReport report = NewReport();
            report.TelemetryChannels.Add(new OrderedReportChannel(site.Units[0].MeterChannels[0], 0));
            report.AutoPrintSettings.EmailAddresses.Add("ops@example.com");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task<string> received = Task.Run(() => SmtpTests.ReceiveOneMessage(listener));
            try
            {
                SmtpManager.Initialize(new SmtpSettings("127.0.0.1", port, "autopilot@example.com", false, false, "", ""));
                Task email = Task.Run(() => ReportPrintingService.EmailReport(report));
                Assert.True(email.Wait(TimeSpan.FromSeconds(60)), "writing the PDF did not finish");
                email.GetAwaiter().GetResult();

                Assert.True(received.Wait(TimeSpan.FromSeconds(30)), "no mail arrived");
                Assert.Contains("RCPT TO:<ops@example.com>", received.Result);
                Assert.Contains("Subject: AutoPilot Report: Daily Levels", received.Result);
                Assert.Contains("application/pdf", received.Result);
                Assert.Contains("JVBERi0", received.Result); // base64 of the attachment's "%PDF-" header
            }
            finally
            {
                listener.Stop();
                standIn.Dispose();
            }
        }
    }
}
