/*
 * Defines the inline units used in text layout. Unit holds the style, hyperlink and extra width
 * that every unit shares. Frame extends it for inline objects with indents, an alignment and a
 * vertical position that can be changed. CharFrame and ImageFrame are the frames defined here.
 * Each reports its kind through an explicit IFrame.Type, while the inherited UnitType is Frame for
 * both, so callers first tell frames from other units and then split them by frame type.
 * FrameCollection is a plain list of frames.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    /// <summary>
    /// Base for laid-out text units. ExtraWidth is added space kept apart from the measured Width.
    /// </summary>
    internal abstract class Unit : Block
    {
        #region Members

        protected Style _style;
        protected Hyperlink _hyperlink;
        /// <summary>
        /// Defaults to 0 until assigned through ExtraWidth; this class never reads it itself, so
        /// only code that asks for ExtraWidth sees the added space.
        /// </summary>
        protected float _extraWidth;

        #endregion
        #region Constructors

        /// <summary>
        /// Stores both references as given, with no null check; the public Style and Hyperlink
        /// properties have no setters, so outside code cannot replace them later.
        /// </summary>
        public Unit(Style style, Hyperlink hyperlink)
        {
            _style = style;
            _hyperlink = hyperlink;
        }

        #endregion
        #region Properties

        public float ExtraWidth
        {
            get
            {
                return _extraWidth;
            }
            set
            {
                _extraWidth = value;
            }
        }

        public Hyperlink Hyperlink
        {
            get
            {
                return _hyperlink;
            }
        }

        public Style Style
        {
            get
            {
                return _style;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Does nothing by default; subclasses that keep layout state override it.
        /// </summary>
        public virtual void Reset()
        {
        }

        #endregion

        /// <summary>
        /// Each concrete unit reports its kind here; Frame fixes it to UnitType.Frame for all
        /// frames below it.
        /// </summary>
        public abstract UnitType Type
        {
            get;
        }
    }

    /// <summary>
    /// Inline non-text object, such as a char or an image, placed with its own indents and
    /// alignment; Y is its vertical position, set during layout.
    /// </summary>
    internal abstract class Frame : Unit
    {
        #region Members

        protected Infragistics.Documents.Reports.Report.Indents _indents;
        protected FrameAlignment _alignment;

        /// <summary>
        /// Defaults to 0 until layout assigns Y, so a frame read before layout reports a vertical
        /// position of 0.
        /// </summary>
        protected float _y;

        #endregion
        #region Constructors

        public Frame(Style style, Hyperlink hyperlink, Infragistics.Documents.Reports.Report.Indents indents, FrameAlignment alignment)
            : base(style, hyperlink)
        {
            _indents = indents;
            _alignment = alignment;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Chars and images both report UnitType.Frame, so code switching on UnitType must also
        /// check IFrame.Type to tell them apart.
        /// </summary>
        public override UnitType Type
        {
            get
            {
                return UnitType.Frame;
            }
        }

        public FrameAlignment Alignment
        {
            get
            {
                return _alignment;
            }
        }

        public Infragistics.Documents.Reports.Report.Indents Indents
        {
            get
            {
                return _indents;
            }
        }

        public float Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
            }
        }

        #endregion
    }

    internal class CharFrame : Frame, IFrame
    {
        #region Members

        char _value;

        #endregion
        #region Constructors

        /// <summary>
        /// Char frames are always left-aligned.
        /// </summary>
        public CharFrame(Style style, Hyperlink hyperlink, char value, Infragistics.Documents.Reports.Report.Indents indents)
            : base(style, hyperlink, indents, FrameAlignment.Left)
        {
            _value = value;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Implemented explicitly, so it is reached only through an IFrame reference; on a
        /// CharFrame variable, Type resolves to the inherited UnitType property instead.
        /// </summary>
        FrameType IFrame.Type
        {
            get
            {
                return FrameType.Char;
            }
        }

        public char Value
        {
            get
            {
                return _value;
            }
        }

        #endregion
    }

    internal class ImageFrame : Frame, IFrame
    {
        #region Members

        Infragistics.Documents.Reports.Graphics.Image _value;

        #endregion
        #region Constructors

        /// <summary>
        /// Image frames always use the default text style; only the hyperlink, indents and
        /// alignment come from the caller.
        /// </summary>
        public ImageFrame(Hyperlink hyperlink, Infragistics.Documents.Reports.Graphics.Image value, Infragistics.Documents.Reports.Report.Indents indents, FrameAlignment alignment)
            : base(Text.DefaultStyle, hyperlink, indents, alignment)
        {
            _value = value;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Explicit like the CharFrame version, so a cast to IFrame is needed to read
        /// FrameType.Image.
        /// </summary>
        FrameType IFrame.Type
        {
            get
            {
                return FrameType.Image;
            }
        }

        public Infragistics.Documents.Reports.Graphics.Image Value
        {
            get
            {
                return _value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Adds no behavior to List&lt;Frame&gt;, so order, duplicates and null entries follow the
    /// usual List rules.
    /// </summary>
    internal class FrameCollection : List<Frame>
    {
        #region Constructors

        public FrameCollection()
        {
        }

        #endregion
    }
}
