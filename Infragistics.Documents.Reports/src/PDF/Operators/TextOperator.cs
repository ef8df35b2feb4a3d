/*
 * Writes the PDF text operators for one run of text output inside a BT/ET block. SetFont,
 * SetFillColor, SetFillPattern, SetCharSpacing and SetPosition only store values and raise apply
 * flags. OutText then writes only the state that changed since the last call, followed by the
 * string itself. Bold and italic that the chosen font lacks are faked by scaling and skewing the
 * text matrix. Open must run before OutText has any effect, and Close ends the text object.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Atoms;
using Infragistics.Documents.Reports.PDF.Operators;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.PDF.Operators
{
	internal class TextOperator : Operator
	{
		private Font		_font;
		private string	_fontName;
		private float		_fontSize;
		private bool		_bold;
		private bool		_italic;

		/// <summary>
		/// This is the font reference index of the last Tf written. The value -1 means no font has
		/// been selected yet.
		/// </summary>
		private int			_referenceIndex;

		private Matrix	_matrix;
		private float		_posX;
		private float		_posY;

		private float		_fillR;
		private float		_fillG;
		private float		_fillB;

		private Pattern _fillPattern;

		private float	_charSpacing;
	
		private bool	_applyFont;
		private bool	_applyMatrix;
		private bool	_applyFillColor;
		private bool	_applyFillPattern;
		private bool	_applyCharSpacing;

		#region Constructor

		public TextOperator():
			base()
		{
			_referenceIndex	= -1;
			// The matrix starts as the identity with y negated (M22 -1). M11 and M21 are later
			// used for simulated bold and italic, and the offsets hold the position.
			_matrix					= new Matrix(1, 0, 0, -1, 0, 0);
		}
		
		#endregion

		#region Properties

		public Matrix Matrix
		{
			get { return _matrix; }
		}
		
		#endregion

		#region Methods

		public void ForceApplyFont()
		{
			_applyFont = true;
		}

		public void ForceApplyMatrix()
		{
			_applyMatrix = true;
		}

		public void OutText(string text)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			// Nothing is written outside an open text object or before SetFont. Pending apply
			// flags stay set for a later call.
			if (!_active || _font == null)
				return;

			int length = text.Length;

			// An empty string, or a single space or control character, writes nothing. The pending
			// state changes wait for the next visible text.
			if (length == 0 || (length == 1 && text[0] <= 0x20))
				return;

			// Fill Pattern/Color
			#region if (_applyFillPattern) {...}

			if (_applyFillPattern)
			{
				_writer.Write("/Pattern cs ");
				_writer.Write("/");
				_writer.Write(_fillPattern.ResourceName());
				_writer.Write(" scn ");
				_applyFillPattern = false;
			}
			
			if (_applyFillColor)
			{
				_writer.Write(_fillR);
				_writer.Write(" ");
				_writer.Write(_fillG);
				_writer.Write(" ");
				_writer.Write(_fillB);
				_writer.Write(" rg ");
				_applyFillColor = false;
			}

			#endregion // if (_applyFillPattern) {...}

			// Char Spacing
			#region if (_applyCharSpacing) {...}

			if (_applyCharSpacing)
			{
				// The spacing is divided by the horizontal scale because Tc is scaled by the text
				// matrix. For example, spacing 1.15 under a bold M11 of 1.15 is written as 1.
				_writer.Write(_charSpacing / _matrix.M11);
				_writer.Write(" Tc ");
				_applyCharSpacing = false;
			}

			#endregion // if (_applyCharSpacing) {...}
			
			// Matrix/Position
			#region if (_applyMatrix) {...} else {...}

			if (_applyMatrix)
			{
				_writer.Write(_matrix.M11);
				_writer.Write(" ");
				_writer.Write(_matrix.M12);
				_writer.Write(" ");
				_writer.Write(_matrix.M21);
				_writer.Write(" ");
				_writer.Write(_matrix.M22);
				_writer.Write(" ");
				_writer.Write(_matrix.OffsetX);
				_writer.Write(" ");
				_writer.Write(_matrix.OffsetY);
				// Tm sets the whole matrix including the position, so no Td follows in this
				// branch.
				_writer.Write(" Tm ");
				_applyMatrix = false;
			}
			else
			{
				// Td moves relative to the previous line start in text space, so the page-space
				// delta is undone by the scale and the italic skew. Example: M11 1.15, M22 -1, M21
				// 0.35, delta (23, -10) gives y 10 and x (23 - 3.5) / 1.15 = 16.957.
				float offsetX = _matrix.OffsetX - _posX;
				float offsetY = _matrix.OffsetY - _posY;
				offsetY /= _matrix.M22;
				offsetX -= offsetY * _matrix.M21;
				offsetX /= _matrix.M11;
				offsetX = Convert.ToInt32(offsetX * 1000) / 1000F;
				offsetY = Convert.ToInt32(offsetY * 1000) / 1000F;
				_writer.Write(offsetX);
				_writer.Write(" ");
				_writer.Write(offsetY);
				_writer.Write(" Td ");
			}
			
			// The current position becomes the line start that the next Td is measured from.
			_posX = _matrix.OffsetX;
			_posY = _matrix.OffsetY;

			#endregion // if (_applyMatrix) {...} else {...}
	
			bool show = false;

			bool cidFontRendering = _font.EnableCIDFontRendering;

			for (int i = 0; i < length; i++)
			{
				char c = text[i];
					
				// CID rendering, or any character above 0xff, switches the shared font to embedded
				// and subset.
				if (cidFontRendering || c > 0xff)
				{
					_font.Embed = true;
					_font.Subset = true;
				}

				int charCode = 0;
				
				if (!cidFontRendering)
					charCode = _font.CharCode(c);

				// The check runs for every character, after CharCode. If the font's reference
				// index changes partway through, the open string is closed and the new resource is
				// selected with Tf.
				if (_applyFont || _referenceIndex != _font.ReferenceIndex)
				{
					_applyFont			= false;
					_referenceIndex	= _font.ReferenceIndex;

					// An open string must be ended with Tj before Tf can be written.
					if (show)
					{
						_writer.Write(cidFontRendering ? "> Tj " : ") Tj ");
						show = false;
					}
		
					_writer.Write("/");
					_writer.Write(_font.ResourceName());
					_writer.Write(" ");
					_writer.Write(_fontSize);
					_writer.Write(" Tf ");
				}

				// Hex strings are used for CID glyph ids and literal strings otherwise. The
				// closing delimiter must match the opening one.
				if (!show)
				{
            _writer.Write(cidFontRendering ? "<" : "(");
            show = true;
				}
				
				if (cidFontRendering)
				{
					// Each glyph id is written as at least four hex digits, zero-padded on the
					// left. The character is also passed to the font for its CID rendering data.
					_writer.Write(Converter.ToHex((int)_font.GlyphId(c)).PadLeft(4, '0'));
					_font.WriteOutCIDFontRenderingInformation(c);
				}
				else if (_font.Symbolic)
					_writer.Write("\\" + Converter.ToOctal(_font.CharCode(c)));
				else
				{
					// Delimiters and the backslash are escaped inside a literal string.
					if (charCode == '(' || charCode == ')' || charCode == '\\')
						_writer.Write("\\");
					_writer.Write((char)charCode);		
				}
			}

      // The last open string is closed here, so every opened string ends with Tj.
      if (show)
			{
				_writer.Write(cidFontRendering ? "> Tj " : ") Tj ");
				show = false;
			}

			// Marks that this operator has written content.
			_empty = false;
		}

		public void SetCharSpacing(float value)
		{
			_charSpacing		= value;
			_applyCharSpacing	= true;
		}

		public void SetFillColor(float r, float g, float b)
		{
			_fillR					= r;
			_fillG					= g;
			_fillB					= b;
			_applyFillColor	= true;
			// Color and pattern rule each other out, and the last setter wins.
			_applyFillPattern	= false;
		}
		
		public void SetFillPattern(Pattern pattern)
		{
			if (pattern == null)
				throw new ArgumentNullException("pattern");
			
			// The fill stays pending until OutText writes the pattern color space and its resource
			// name.
			_fillPattern			= pattern;
			_applyFillPattern	= true;
			_applyFillColor		= false;
		}

		public void SetFont(Font font)
		{
			if (font == null)
				throw new ArgumentNullException("font");

			// A change of name, size, reference index, bold or italic each forces a new Tf.
			if (_fontName == null || _fontName != font.Name)
			{
				_fontName		= font.Name;
				_applyFont	= true;
			}
			
			if (_fontSize != font.Size)
			{
				_fontSize			= font.Size;
				_applyFont		= true;
			}

			if (_referenceIndex != font.ReferenceIndex)
			{
				_referenceIndex	= font.ReferenceIndex;
				_applyFont			= true;
			}

			FontStyle style	= font.Style;
			bool bold				= (style & FontStyle.Bold) == FontStyle.Bold;
			bool italic			= (style & FontStyle.Italic) == FontStyle.Italic;
			
			FontStyle isStyle	= font.InternalStyle;
			bool isBold				= (isStyle & FontStyle.Bold) == FontStyle.Bold;
			bool isItalic			= (isStyle & FontStyle.Italic) == FontStyle.Italic;

			// Bold
			#region if (..{...}

			if (_bold != bold)
			{
				_bold				= bold;
				_applyFont	= true;
			}

			// Bold is simulated only when the requested style has Bold but the font's own style
			// does not. The text is then widened to 1.15 times its width.
			if (_bold && !isBold && _matrix.M11 == 1)
			{
				_matrix.M11		= 1.15F;
				_applyMatrix	= true;
			}

			// A font that is itself bold needs no widening, so the scale goes back to 1.
			if (_bold && isBold && _matrix.M11 != 1)
			{
				_matrix.M11		= 1;
				_applyMatrix	= true;
			}

			if (!_bold && _matrix.M11 != 1)
			{
				_matrix.M11		= 1;
				_applyMatrix	= true;
			}

			#endregion // if (_bold != bold) {...}
			// Italic
			#region if (..{...}

			if (_italic != italic)
			{
				_italic				= italic;
				_applyFont		= true;
			}

			// Italic is simulated by a horizontal skew of 0.35 when the font itself is not italic.
			if (_italic && !isItalic && _matrix.M21 == 0)
			{
				_matrix.M21		= 0.35F;
				_applyMatrix	= true;
			}

			if (_italic && isItalic && _matrix.M21 != 0)
			{
				_matrix.M21		= 0;
				_applyMatrix	= true;
			}

			if (!_italic && _matrix.M21 != 0)
			{
				_matrix.M21		= 0;
				_applyMatrix	= true;
			}

			#endregion // if (_italic != italic) {...}

			// The font is stored last. Until the first SetFont call, OutText returns early.
			_font = font;
		}

		/// <summary>
		/// The position is rounded to three decimals. It is written at the next OutText call, as a
		/// full Tm if the matrix changed and otherwise as a Td from the last line start.
		/// </summary>
		public void SetPosition(float x, float y)
		{
			_matrix.OffsetX	= Convert.ToInt32(x * 1000) / 1000F;
			_matrix.OffsetY	= Convert.ToInt32(y * 1000) / 1000F;
		}

		/// <summary>
		/// Close and Open each check _active, so repeated calls write BT or ET only once.
		/// </summary>
		public override void Close()
		{
			if (_active)
			{
				_writer.Write((byte)0x0a);
				_writer.Write("ET");
				_writer.Write((byte)0x0a);
				_active = false;
			}
		}

		public override void Open()
		{
			if (!_active)
			{
				_writer.Write((byte)0x0a);
				_writer.Write("BT");
				_writer.Write((byte)0x0a);
				_active = true;
			}
		}

		#endregion
	}
}
