/*
 * Word is a text unit whose characters live in a CharBuffer that starts empty. MixedWord also
 * holds a list of bricks, each a Block with its own style, hyperlink and character buffer, so
 * parts of one word can carry different styles and hyperlinks. Each class reports its own UnitType
 * so callers can tell the two apart.
 */
using Infragistics.Documents.Reports.Utils;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    internal class Word : Unit
    {
        #region Members

        /// <summary>
        /// Protected so that MixedWord can replace the buffer created by this class's constructor.
        /// </summary>
        protected CharBuffer _text;

        #endregion
        #region Constructors

        public Word(Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            _text = new CharBuffer();
        }

        #endregion
        #region Properties

        public override UnitType Type
        {
            get
            {
                return UnitType.Word;
            }
        }

        public CharBuffer Text
        {
            get
            {
                return _text;
            }
        }

        #endregion
    }

    internal class MixedWord : Word
    {
        #region Members

        BrickCollection _bricks;

        #endregion
        #region Constructors

        /// <summary>
        /// Starts with an empty buffer and an empty brick list.
        /// </summary>
        public MixedWord(Style style, Hyperlink hyperlink)
            : this(style, hyperlink, new CharBuffer())
        {
        }

        /// <summary>
        /// The base constructor first creates an empty buffer, which this constructor then replaces
        /// with text. The brick list starts empty.
        /// </summary>
        public MixedWord(Style style, Hyperlink hyperlink, CharBuffer text)
            : base(style, hyperlink)
        {
            _text = text;
            _bricks = new BrickCollection();
        }

        #endregion
        #region Properties

        public override UnitType Type
        {
            get
            {
                return UnitType.MixedWord;
            }
        }

        public BrickCollection Bricks
        {
            get
            {
                return _bricks;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Brick inherits width, height and ascent from Block. It adds a style, a hyperlink and a
        /// text buffer, all fixed at construction.
        /// </summary>
        public class Brick : Block
        {
            #region Members

            Style _style;
            Hyperlink _hyperlink;
            CharBuffer _text;

            #endregion
            #region Constructors

            /// <summary>
            /// Starts the brick with an empty text buffer.
            /// </summary>
            public Brick(Style style, Hyperlink hyperlink)
                : this(style, hyperlink, new CharBuffer())
            {
            }

            public Brick(Style style, Hyperlink hyperlink, CharBuffer text)
            {
                _style = style;
                _hyperlink = hyperlink;
                _text = text;
            }

            #endregion
            #region Properties
            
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

            public CharBuffer Text
            {
                get
                {
                    return _text;
                }
            }

            #endregion
        }

        /// <summary>
        /// A named list of bricks with no added behavior.
        /// </summary>
        public class BrickCollection : List<Brick>
        {
            #region Constructors

            public BrickCollection()
            {
            }

            #endregion
        }

        #endregion
    }
}
