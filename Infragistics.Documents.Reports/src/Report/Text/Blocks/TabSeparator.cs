/*
 * Separator unit for a tab. It carries a settable LeaderFormat that defaults to Spaces, and its
 * Reset sets its width back to zero.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    internal class TabSeparator : Separator, ISeparator
    {
        private LeaderFormat _leader;

        public TabSeparator(Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            _leader = LeaderFormat.Spaces;
        }

        public LeaderFormat Leader
        {
            get { return _leader; }
            set { _leader = value; }
        }
        SeparatorType ISeparator.Type
        {
            get { return SeparatorType.Tab; }
        }

        public override void Reset()
        {
            // The width drops to 0 on reset, unlike Leader, which falls back to its fixed width.
            _width = 0;
        }
    }
}
