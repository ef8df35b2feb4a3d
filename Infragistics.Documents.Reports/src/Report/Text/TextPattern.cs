/*
 * Holds a reusable set of paragraph settings and copies them onto an IText through Apply. The
 * constructor sets the default text style, Normal heading and Left alignment, a zero interval, and
 * new tabs, borders and margins. Indents, paddings and background start null and are created only
 * when their getters are read.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text
{
    public class TextPattern
    {
        #region Members

        Style _style;
        TextHeading _heading;
        TextAlignment _alignment;
        float _interval;
        Indents _indents;
        Tabs _tabs;
        Borders _borders;
        Margins _margins;
        Paddings _paddings;
        Background _background;

        #endregion
        #region Constructors

        public TextPattern()
        {
            _style = Text.DefaultStyle;
            _heading = TextHeading.Normal;
            _alignment = TextAlignment.Left;
            _tabs = new Tabs();
            _borders = new Borders();
            _margins = new Margins();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Alignment, Borders, Style and Tabs reject null with ArgumentNullException. Margins,
        /// Indents, Paddings and Background accept null.
        /// </summary>
        public TextAlignment Alignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _alignment = value;
            }
        }

        /// <summary>
        /// Reading Background creates one if none is set, so a null assigned through the setter is
        /// replaced on the next read.
        /// </summary>
        public Background Background
        {
            get
            {
                if (_background == null)
                {
                    _background = new Background();
                }
                return _background;
            }
            set
            {
                _background = value;
            }
        }

        public Borders Borders
        {
            get
            {
                return _borders;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _borders = value;
            }
        }

        public TextHeading Heading
        {
            get
            {
                return _heading;
            }
            set
            {
                _heading = value;
            }
        }

        /// <summary>
        /// Same lazy creation as Background: reading creates an Indents object if none is set.
        /// </summary>
        public Indents Indents
        {
            get
            {
                if (_indents == null)
                {
                    _indents = new Indents();
                }
                return _indents;
            }
            set
            {
                _indents = value;
            }
        }

        public float Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                _interval = value;
            }
        }

        /// <summary>
        /// Same lazy creation as Background: reading creates a Paddings object if none is set.
        /// </summary>
        public Paddings Paddings
        {
            get
            {
                if (_paddings == null)
                {
                    _paddings = new Paddings();
                }
                return _paddings;
            }
            set
            {
                _paddings = value;
            }
        }

        /// <summary>
        /// Unlike Borders and Tabs, Margins accepts null. It has no lazy creation, so a null set
        /// here stays null and Apply passes it on.
        /// </summary>
        public Margins Margins
        {
            get
            {
                return _margins;
            }
            set
            {
                _margins = value;
            }
        }

        public Style Style
        {
            get
            {
                return _style;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _style = value;
            }
        }

        public Tabs Tabs
        {
            get
            {
                return _tabs;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _tabs = value;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Throws for a null text before changing anything. Apply reads the fields rather than the
        /// getters, so indents, paddings or background that were never read or set are assigned as
        /// null. Each setting is handed to the text's setter as this pattern's own object.
        /// </summary>
        public void Apply(IText text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            text.Style = _style;
            text.Heading = _heading;
            text.Alignment = _alignment;
            text.Interval = _interval;
            text.Indents = _indents;
            text.Tabs = _tabs;
            text.Borders = _borders;
            text.Margins = _margins;
            text.Paddings = _paddings;
            text.Background = _background;
        }

        #endregion
    }
}
