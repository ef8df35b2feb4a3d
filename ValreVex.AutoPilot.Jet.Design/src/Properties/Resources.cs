using System.Drawing;

namespace ValreVex.AutoPilot.Jet.Design.Properties
{
    /// <summary>
    /// The Jet designer's toolbar images. Their resources are missing, so each is a blank 16x16
    /// placeholder.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap Copy { get { return Blank(); } }

        internal static Bitmap Cut { get { return Blank(); } }

        internal static Bitmap Delete { get { return Blank(); } }

        internal static Bitmap DeleteCalendar { get { return Blank(); } }

        internal static Bitmap ErrorConfiguration { get { return Blank(); } }

        internal static Bitmap Help { get { return Blank(); } }

        internal static Bitmap NewCalendar { get { return Blank(); } }

        internal static Bitmap NewFile { get { return Blank(); } }

        internal static Bitmap OpenArcPlusFlowchart { get { return Blank(); } }

        internal static Bitmap OpenArcSoloFlowchart { get { return Blank(); } }

        internal static Bitmap OpenFlowchart { get { return Blank(); } }

        internal static Bitmap Paste { get { return Blank(); } }

        internal static Bitmap PathLine { get { return Blank(); } }

        internal static Bitmap Print { get { return Blank(); } }

        internal static Bitmap PrintPreview { get { return Blank(); } }

        internal static Bitmap Properties { get { return Blank(); } }

        internal static Bitmap Redo { get { return Blank(); } }

        internal static Bitmap Save { get { return Blank(); } }

        internal static Bitmap SaveAll { get { return Blank(); } }

        internal static Bitmap Schedule_Flowchart { get { return Blank(); } }

        internal static Bitmap StraightLine { get { return Blank(); } }

        internal static Bitmap Toolbox { get { return Blank(); } }

        internal static Bitmap Undo { get { return Blank(); } }

        internal static Bitmap calendar { get { return Blank(); } }
    }
}
