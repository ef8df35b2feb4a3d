using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Text;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.Report.Text.Atoms;
using Infragistics.Documents.Reports.Report.Text.Blocks;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Utils;
using System;

namespace Infragistics.Documents.Reports.Report.Text
{
    public interface IText
    {
        void AddContent(char ch);
        void AddContent(char ch, Style style);
        void AddContent(char ch, Hyperlink hyperlink);
        void AddContent(char ch, Style style, Hyperlink hyperlink);
        void AddContent(char[] text);
        void AddContent(char[] text, Style style);
        void AddContent(char[] text, Hyperlink hyperlink);
        void AddContent(char[] text, Style style, Hyperlink hyperlink);
        void AddContent(string text);
        void AddContent(string text, Style style);
        void AddContent(string text, Hyperlink hyperlink);
        void AddContent(string text, Style style, Hyperlink hyperlink);
        void AddContent(Graphics.Image image);
        void AddContent(Graphics.Image image, Size size);
        void AddContent(Graphics.Image image, Infragistics.Documents.Reports.Report.Indents indents);
        void AddContent(Graphics.Image image, ImageAlignment alignment);
        void AddContent(Graphics.Image image, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment);
        void AddContent(Graphics.Image image, Size size, ImageAlignment alignment);
        void AddContent(Graphics.Image image, Size size, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment);
        void AddContent(Graphics.Image image, Size size, ImageAlignment alignment, Hyperlink hyperlink);
        void AddContent(Graphics.Image image, Size size, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment, Hyperlink hyperlink);
        void AddDateTime(string format);
        void AddDateTime(string format, Style style);
        void AddDateTime(string format, Hyperlink hyperlink);
        void AddDateTime(string format, Style style, Hyperlink hyperlink);
        void AddLeader(LeaderFormat format);
        void AddLeader(LeaderFormat format, Style style);
        void AddLeader(LeaderFormat format, Hyperlink hyperlink);
        void AddLeader(LeaderFormat format, Style style, Hyperlink hyperlink);
        void AddMergeCode(string name);
        void AddMergeCode(string name, Style style);
        void AddMergeCode(string name, Hyperlink hyperlink);
        void AddMergeCode(string name, Style style, Hyperlink hyperlink);
        void AddPageNumber(PageNumberFormat format);
        void AddPageNumber(PageNumberFormat format, Style style);
        void AddPageNumber(PageNumberFormat format, Hyperlink hyperlink);
        void AddPageNumber(PageNumberFormat format, Style style, Hyperlink hyperlink);
        void AddTarget(string name);
        void AddTarget(string name, string caption);
        TextAlignment Alignment { get; set; }
        void ApplyPattern(TextPattern pattern);
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        string Caption { get; set; }
        void Clear();
        FirstLetter FirstLetter { get; set; }
        TextHeading Heading { get; set; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        Indents Indents { get; set; }
        float Interval { get; set; }
        bool KeepSolid { get; set; }
        TextLineNumbering LineNumbering { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        Style Style { get; set; }
        Style StyleResolved { get; }
        Tabs Tabs { get; set; }
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
