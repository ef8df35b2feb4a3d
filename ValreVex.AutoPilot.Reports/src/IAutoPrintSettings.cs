/*
 * Describes scheduled delivery of a report: printing to a named printer with copy count and
 * collation, emailing to a list of addresses, and the last and next run times with a frequency.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing.Printing;

namespace ValreVex.AutoPilot.Reports
{
	public interface IAutoPrintSettings
	{
		bool EnablePrinting { get; set; }
		string PrinterName { get; set; }
		int Copies { get; set; }
		bool Collated { get; set; }
		DateTime NextPrintTime { get; set; }
		DateTime LastPrintTime { get; set; }
		int Frequency { get; set; }
        bool EnableEmailing { get; set; }
        Collection<String> EmailAddresses { get; set; }
        bool EnableAny { get; }
        void SetNextPrintTime();
        void SetPrinterSettings(PrinterSettings printer);
	}
}
