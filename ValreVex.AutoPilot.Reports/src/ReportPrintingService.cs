/*
 * Static entry points that attach a ReportPrinter to a PrintDocument and then print, preview,
 * email or save the report as PDF. The quick-print path loads a report on the calling thread,
 * prints it on a thread-pool thread through a delegate, and logs any failure in the completion
 * callback. Emailing first renders the report to a uniquely named temporary PDF, then queues a
 * message that carries it as an attachment.
 */
using System;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

using ValreVex.Core.ApplicationEvents;
using ValreVex.AutoPilot.Framework.Smtp;


namespace ValreVex.AutoPilot.Reports
{
    /// <summary>
    /// Provides access to the built-in report printing system.
    /// </summary>
    /// 
    public static class ReportPrintingService
    {
        /// <summary>
        /// Matches QuickPrint so it can run through BeginInvoke; the delegate travels as the async
        /// state so EndQuickPrint can call EndInvoke on it.
        /// </summary>
        private delegate void QuickPrintHandler(IReport report);


        #region -- Traditional Print Methods --

        public static void Print(IReport report, PrintDocument document)
        {
            // The ReportPrinter is not kept; the Print call relies on what its constructor sets up
            // on the document.
            new ReportPrinter(report, document);
            document.Print();
        }


        public static void Print(string fileName, PrintDocument document)
        {
            IReport report = ReportFactory.CreateReport(fileName);
            Print(report, document);
        }


        public static void Print(IReport report, PrintDocument document, PrintPreviewControl previewControl)
        {
            new ReportPrinter(report, document);
            // Clearing Document before assigning it makes the control take up the document anew
            // even when the same one was already shown.
            previewControl.Document = null;
            previewControl.Document = document;
        }


        public static void Preview(IReport report, PrintDocument document, PrintPreviewControl previewControl)
        {
            new ReportPrinter(report, document);
            previewControl.Document = document;
            previewControl.InvalidatePreview();
        }

        #endregion


        #region -- Quick Print Methods --

        /// <summary>
        /// Loads a report from a file and sends it to the printer asynchronously.
        /// </summary>
        /// <param name="fileName">The file that contains the report to print.</param>
        /// 
        public static IAsyncResult BeginQuickPrint(string fileName)
        {
            // Loading happens on the caller's thread, so a missing file gives a blank report that
            // is still printed.
            IReport report = ReportFactory.CreateReport(fileName);
            QuickPrintHandler handler = QuickPrint;
            return handler.BeginInvoke(report, EndQuickPrint, handler);
        }


        /// <summary>
        /// Sends a report directly to the printer.
        /// </summary>
        /// <param name="report">The report to print.</param>
        /// <exception cref="ArgumentNullException">The specified report is null.</exception>
        /// 
        public static void QuickPrint(IReport report)
        {
            if (report == null)
                throw new ArgumentNullException("report");

            using (PrintDocument document = new PrintDocument())
            {
                // Copies, collation and, when one is named, the printer are taken from the
                // report's auto-print settings.
                report.AutoPrintSettings.SetPrinterSettings(document.PrinterSettings);
                using (ReportPrinter printer = new ReportPrinter(report, document))
                {
                    printer.SelfDestruct = false;
                    printer.Print();
                    // Polls until printing ends so the using blocks do not dispose the printer or
                    // document mid-job, and so the method returns only after printing.
                    while (printer.IsPrinting) { Thread.Sleep(1); }
                }
            }
        }

        #endregion


        public static void EmailReport(IReport report)
        {
            string pdfName = GetTempPdfName(report.FileName);
            SaveToPdf(report, pdfName);

            // Example: an empty title and a file named Daily.rpt give the subject AutoPilot
            // Report: Daily.
            string subject = string.IsNullOrEmpty(report.Title) ?
                Path.GetFileNameWithoutExtension(report.FileName) :
                report.Title;
            subject = "AutoPilot Report: " + subject;

            if (report.AutoPrintSettings.EmailAddresses.Count > 0)
            {
                MailMessageSettings settings = new MailMessageSettings(
                    report.AutoPrintSettings.EmailAddresses, subject, string.Empty, pdfName);
                // Asks for the temporary PDF attachment to be deleted once the message is sent.
                settings.DeleteAttachmentsAfterSending = true;
                string name = settings.ToAddressList();

                SmtpManager.QueueMessage(settings);

                ApplicationLog.WriteFormattedEntry(EventLogEntryType.Information, "Report {0} emailed to {1}.",
                    Path.GetFileNameWithoutExtension(report.FileName),
                    name);
            }
            else
            {
                ApplicationLog.WriteFormattedEntry(EventLogEntryType.Warning, "Report {0} not emailed. No valid email addresses found.",
                    Path.GetFileNameWithoutExtension(report.FileName));
            }
        }


        public static void SaveToPdf(IReport report, string pdfPath, PrintDocument document, PrintPreviewControl previewControl)
        {
            // The printer built with pdfPath is not kept; the preview is invalidated so the
            // control redraws from the document.
            new ReportPrinter(report, document, pdfPath);
            previewControl.InvalidatePreview();
        }


        #region -- Private Helper Methods --

        private static void EndQuickPrint(IAsyncResult result)
        {
            try
            {
                QuickPrintHandler handler = (QuickPrintHandler)result.AsyncState;
                handler.EndInvoke(result);
            }
            catch (Exception ex)
            {
                // Exceptions from QuickPrint surface on EndInvoke and are logged here instead of
                // being lost on the worker thread.
                ApplicationLog.WriteEntry(ex, "Error printing report.");
            }
        }


        private static void SaveToPdf(IReport report, string fileName)
        {
            // This temporary file only receives the print-to-file output and is deleted once the
            // job is done.
            string tempFile = Path.GetTempFileName();

            using (PrintDocument document = new PrintDocument())
            {
                // The print output goes to a throwaway temp file so that no physical printer is
                // used; the PDF itself is written by ReportPrinter to fileName. Mono sends the job to
                // the printer even then, so the pages are drawn as for a preview, which prints nothing.
                document.PrinterSettings.PrintToFile = true;
                document.PrinterSettings.PrintFileName = tempFile;
                document.PrintController = new PreviewPrintController();

                using (ReportPrinter printer = new ReportPrinter(report, document, fileName))
                {
                    printer.SelfDestruct = false;
                    printer.Print();
                    while (printer.IsPrinting) { Thread.Sleep(1); }
                }
            }

            // Up to ten delete attempts, 100 ms apart; i reaches 0 only when all ten failed, which
            // is the case logged below.
            int i = 10;
            while (i > 0)
            {
                try
                {
                    File.Delete(tempFile);
                    break;
                }
                catch
                {
                    i--;
                    Thread.Sleep(100);
                }
            }

            if (i == 0)
                ApplicationLog.WriteEntry(EventLogEntryType.Error, "Unable to delete temporary file: " + tempFile);
        }


        /// <summary>
        /// Builds name_yyyy-MM-dd_HHmm.pdf in the temp folder; since the stamp has minute
        /// precision, an existing file adds a counter, so when Daily_&lt;stamp&gt;.pdf is taken the
        /// result is Daily_&lt;stamp&gt;_1.pdf.
        /// </summary>
        private static string GetTempPdfName(string reportFile)
        {
            string path = Path.GetTempPath();
            string fileName = Path.GetFileNameWithoutExtension(reportFile);
            string runDateTime = DateTime.Now.ToString("yyyy-MM-dd_HHmm");
            string result = "";

            int i = 0;
            while (true)
            {
                result = fileName + "_" + runDateTime;
                if (i > 0)
                    result += "_" + i.ToString();
                result += ".pdf";

                result = Path.Combine(path, result);
                if (!File.Exists(result))
                    break;

                i++;
            }

            return result;
        }

        #endregion
    }
}
