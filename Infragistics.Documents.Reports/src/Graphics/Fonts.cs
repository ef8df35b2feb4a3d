/*
 * Holds fifteen shared Font objects, five families each in a regular, bold and italic form at size
 * 12, built once and handed out by static getters. The static constructor creates every font and
 * then calls Seal on each. The runtime runs it before any getter returns, so no caller ever gets
 * an unsealed or null font. Each getter returns the same instance on every call, so all callers
 * share one object per property.
 */
namespace Infragistics.Documents.Reports.Graphics
{
    public static class Fonts
    {
        private static Font              _fontArial;
        private static Font              _fontArialBold;
        private static Font              _fontArialItalic;
        private static Font              _fontImpact;
        private static Font              _fontImpactBold;
        private static Font              _fontImpactItalic;
        private static Font              _fontTahoma;
        private static Font              _fontTahomaBold;
        private static Font              _fontTahomaItalic;
        private static Font              _fontTimesNewRoman;
        private static Font              _fontTimesNewRomanBold;
        private static Font              _fontTimesNewRomanItalic;
        private static Font              _fontVerdana;
        private static Font              _fontVerdanaBold;
        private static Font              _fontVerdanaItalic;

        /// <summary>
        /// All fifteen fonts are created before any Seal call. Adding a font needs a field, a line
        /// in each of the two blocks below, and a getter.
        /// </summary>
        static Fonts()
        {
            // Fonts built with two arguments get no style argument. The bold and italic ones pass
            // FontStyle.Bold or FontStyle.Italic, and none of them combines both.
            _fontArial               = new Font("Arial",             12f);
            _fontArialBold           = new Font("Arial",             12f, FontStyle.Bold);
            _fontArialItalic         = new Font("Arial",             12f, FontStyle.Italic);
            _fontImpact              = new Font("Impact",            12f);
            _fontImpactBold          = new Font("Impact",            12f, FontStyle.Bold);
            _fontImpactItalic        = new Font("Impact",            12f, FontStyle.Italic);
            _fontTahoma              = new Font("Tahoma",            12f);
            _fontTahomaBold          = new Font("Tahoma",            12f, FontStyle.Bold);
            _fontTahomaItalic        = new Font("Tahoma",            12f, FontStyle.Italic);
            _fontTimesNewRoman       = new Font("Times New Roman",   12f);
            _fontTimesNewRomanBold   = new Font("Times New Roman",   12f, FontStyle.Bold);
            _fontTimesNewRomanItalic = new Font("Times New Roman",   12f, FontStyle.Italic);
            _fontVerdana             = new Font("Verdana",           12f);
            _fontVerdanaBold         = new Font("Verdana",           12f, FontStyle.Bold);
            _fontVerdanaItalic       = new Font("Verdana",           12f, FontStyle.Italic);
            
            // Every field set above must also be sealed here; a field missed in this block would
            // be handed out without Seal ever being called on it.
            _fontArial.Seal();
            _fontArialBold.Seal();
            _fontArialItalic.Seal();
            _fontImpact.Seal();
            _fontImpactBold.Seal();
            _fontImpactItalic.Seal();
            _fontTahoma.Seal();
            _fontTahomaBold.Seal();
            _fontTahomaItalic.Seal();
            _fontTimesNewRoman.Seal();
            _fontTimesNewRomanBold.Seal();
            _fontTimesNewRomanItalic.Seal();
            _fontVerdana.Seal();
            _fontVerdanaBold.Seal();
            _fontVerdanaItalic.Seal();
        }

        /// <summary>
        /// Returns the shared instance from the static constructor, not a copy.
        /// </summary>
        public static Font Arial
        {
            get { return _fontArial; }
        }

        public static Font ArialBold
        {
            get { return _fontArialBold; }
        }

        public static Font ArialItalic
        {
            get { return _fontArialItalic; }
        }

        public static Font Impact
        {
            get { return _fontImpact; }
        }

        public static Font ImpactBold
        {
            get { return _fontImpactBold; }
        }

        public static Font ImpactItalic
        {
            get { return _fontImpactItalic; }
        }

        public static Font Tahoma
        {
            get { return _fontTahoma; }
        }

        public static Font TahomaBold
        {
            get { return _fontTahomaBold; }
        }

        public static Font TahomaItalic
        {
            get { return _fontTahomaItalic; }
        }

        public static Font TimesNewRoman
        {
            get { return _fontTimesNewRoman; }
        }

        public static Font TimesNewRomanBold
        {
            get { return _fontTimesNewRomanBold; }
        }

        public static Font TimesNewRomanItalic
        {
            get { return _fontTimesNewRomanItalic; }
        }

        public static Font Verdana
        {
            get { return _fontVerdana; }
        }

        public static Font VerdanaBold
        {
            get { return _fontVerdanaBold; }
        }

        public static Font VerdanaItalic
        {
            get { return _fontVerdanaItalic; }
        }
    }
}
