using System;
using System.Drawing;


namespace ValreVex.AutoPilot.Reports
{
    /// <summary>
    /// A helper class that contains all the fonts that are used in report printing.
    /// </summary>
    /// 
    internal class ReportPrinterFonts : IDisposable
    {
        public Font Row { get; private set; }
        public Font Title { get; private set; }
        public Font Header { get; private set; }
        public Font Footer { get; private set; }
        public Font SectionHeader { get; private set; }
        public Font ContinuedSectionHeader { get; private set; }
        public Font ColumnHeader { get; private set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="ReportPrinterFonts"/> class.
        /// </summary>
        /// 
        public ReportPrinterFonts(IReport report)
        {
            // Every font on the report must be non-null. If one CreateFont call throws, the fonts
            // already created are not disposed.
            Row = report.RowFont.CreateFont();
            Title = report.TitleFont.CreateFont();
            Header = report.HeaderFont.CreateFont();
            Footer = report.FooterFont.CreateFont();
            SectionHeader = report.SectionHeaderFont.CreateFont();
            ContinuedSectionHeader = report.ContinuedSectionHeaderFont.CreateFont();
            ColumnHeader = report.ColumnHeaderFont.CreateFont();
        }


        #region -- IDisposable Methods --

        /// <summary>
        /// Releases all resources.
        /// </summary>
        /// 
        public void Dispose()
        {
            // Disposes every font this object created, so none of these fonts may be used after
            // the printer fonts are disposed.
            Row.Dispose();
            Title.Dispose();
            Header.Dispose();
            Footer.Dispose();
            SectionHeader.Dispose();
            ContinuedSectionHeader.Dispose();
            ColumnHeader.Dispose();
        }

        #endregion
    }
}
