using System;
using System.Collections.ObjectModel;
using System.Drawing.Printing;


namespace ValreVex.AutoPilot.Reports
{
    /// <summary>
    /// Stores print settings for automatic report printing and emailing.
    /// </summary>
    /// 
    [Serializable]
    public class AutoPrintSettings : IAutoPrintSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether automatic printing is enabled.
        /// </summary>
        /// <value><c>true</c> if printing is enabled; otherwise, <c>false</c>.</value>
        /// 
        public bool EnablePrinting { get; set; }


        /// <summary>
        /// Gets or sets the name of the automatic printer.
        /// </summary>
        /// <value>The name of the printer.</value>
        /// 
        public string PrinterName { get; set; }


        /// <summary>
        /// Gets or sets the number of copies to print.
        /// </summary>
        /// <value>The number of copies.</value>
        /// 
        public int Copies { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether to collate the printed output.
        /// </summary>
        /// <value><c>true</c> if the output should be collated; otherwise, <c>false</c>.</value>
        /// 
        /// 
        public bool Collated { get; set; }


        /// <summary>
        /// Gets or sets the next time when the automatic print will occur.
        /// </summary>
        /// <value>The next print time.</value>
        /// 
        public DateTime NextPrintTime { get; set; }


        /// <summary>
        /// Gets or sets the last time when the automatic print occurred.
        /// </summary>
        /// <value>The last print time.</value>
        /// 
        public DateTime LastPrintTime { get; set; }


        /// <summary>
        /// Gets or sets the number of minutes to wait between automatic prints.
        /// </summary>
        /// <value>The print frequency in minutes.</value>
        /// 
        public int Frequency { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether email is enabled for automatic reporting.
        /// </summary>
        /// <value><c>true</c> if emailing is enabled; otherwise, <c>false</c>.</value>
        /// 
        public bool EnableEmailing { get; set; }


        /// <summary>
        /// Gets or sets the collection of addresses which will receive
        /// automatically emailed reports.
        /// </summary>
        /// <value>The addresses to receive emailed reports.</value>
        /// 
        public Collection<string> EmailAddresses { get; set; }


        #region -- Convenience Properties --

        /// <summary>
        /// Gets a value indicating whether any of the automatic features are enabled.
        /// </summary>
        /// <value><c>true</c> if printing or emailing is enabled; otherwise, <c>false</c>.</value>
        /// 
        public bool EnableAny
        {
            get { return EnablePrinting || EnableEmailing; }
        }


        #endregion


        #region -- Constructors --

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoPrintSettings"/> class.
        /// </summary>
        /// 
        public AutoPrintSettings()
        {
            PrinterName = "";
            this.Copies = 1;
            this.NextPrintTime = DateTime.MinValue;
            // LastPrintTime starts at MaxValue and NextPrintTime at MinValue. The first
            // SetNextPrintTime call therefore advances from MinValue in Frequency steps.
            this.LastPrintTime = DateTime.MaxValue;
            this.EmailAddresses = new Collection<string>();
        }

        #endregion


        #region -- Interface Methods --

        /// <summary>
        /// Sets the next print time.
        /// </summary>
        /// 
        public void SetNextPrintTime()
        {
            // A frequency of zero or less would make the loop below run forever, so scheduling is
            // skipped instead.
            if (Frequency <= 0)
                return;

            // The time advances by whole Frequency steps until it reaches the future, so the
            // schedule keeps its phase. Starting from MinValue with a small Frequency can take a
            // very large number of iterations.
            while (NextPrintTime < DateTime.Now)
            {
                NextPrintTime = NextPrintTime.AddMinutes(Frequency);
            }
        }


        /// <summary>
        /// Sets the printer settings.
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <exception cref="ArgumentNullException">The specified printer settings are null.</exception>
        /// 
        public void SetPrinterSettings(PrinterSettings printer)
        {
            if (printer == null)
                throw new ArgumentNullException("printer");

            printer.Collate = Collated;
            // A Copies value above short.MaxValue wraps when cast to short.
            printer.Copies = (short)Copies;

            // An empty PrinterName keeps the document's default printer.
            if (!string.IsNullOrEmpty(PrinterName))
                printer.PrinterName = PrinterName;
        }
        
        #endregion
    }
}
