/*
 * One output page of laid-out content. Compositions are added to it and then drawn in insertion
 * order, after which the section's page number is overlaid. Page-number text is built from three
 * values placed into a template as {0}, {1} and {2}: this page's number, its section's last page
 * number, and the last page number of the report's final section. Section must be assigned before
 * Draw or FormattedNumber is called, because both dereference it without a check.
 */
using System;

using Infragistics.Documents.Reports;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Projection
{
	#region ProjectionPage Class

	internal class ProjectionPage : IProjectionPage
	{
		#region Fields

		/// <summary>
		/// Horizontal distance from the page edge used when placing left- or right-aligned numbers.
		/// </summary>
		private const float DrawPageNumberOffset = 20f;

		private Section.Section _section;
		private int _absoluteIndex;
		/// <summary>
		/// Position within the section. Index 0 is where SkipFirst suppresses the number, and the
		/// parity of RelativeIndex + 1 selects mirrored placement when the section flips.
		/// </summary>
		private int _relativeIndex;
		private int _number;
		private float _width;
		private float _height;
		private CompositionCollection _compositions;

		#endregion // Fields

		#region Constructor

		public ProjectionPage ( float width, float height )
		{
			_width = width;
			_height = height;

			_compositions = new CompositionCollection ();
		}

		#endregion // Constructor

		#region Properties

		#region Public

		public int AbsoluteIndex
		{
			get
			{
				return _absoluteIndex;
			}

			set
			{
				_absoluteIndex = value;
			}
		}

		public CompositionCollection Compositions
		{
			get
			{
				return _compositions;
			}
		}

		public float Height
		{
			get
			{
				return _height;
			}
		}

		public int Number
		{
			get
			{
				return _number;
			}

			set
			{
				_number = value;
			}
		}

		public int RelativeIndex
		{
			get
			{
				return _relativeIndex;
			}

			set
			{
				_relativeIndex = value;
			}
		}

		public Section.Section Section
		{
			get
			{
				return _section;
			}

			set
			{
				_section = value;
			}
		}

		public float Width
		{
			get
			{
				return _width;
			}
		}

		#endregion // Public

		#endregion // Properties

		#region Methods

		#region Public

		/// <summary>
		/// Sets the back-reference to this page before adding, so the composition knows its page as
		/// soon as it is in the list.
		/// </summary>
		public Composition AddComposition ()
		{
			Composition composition = new Composition ();

			composition.Page = this;
			_compositions.Add ( composition );

			return composition;
		}

		public void Draw ( Graphics.IGraphics graphics )
		{
			foreach(Composition composition in _compositions)
			{
				composition.Draw ( graphics );
			}

			// Drawn last so the number sits above all composition content.
			DrawPageNumber ( graphics );
		}

		private void DrawPageNumber ( Graphics.IGraphics graphics )
		{
			PageNumbering pageNumbering = _section.PageNumbering;

			if ( pageNumbering == null )
			{
				return;
			}

			if ( _relativeIndex == 0 && pageNumbering.SkipFirst )
			{
				return;
			}

			graphics.Font = pageNumbering.Style.Font;
			graphics.Brush = pageNumbering.Style.Brush;

			string s = FormattedNumber ( true );

			float x = pageNumbering.OffsetX;
			float y = pageNumbering.OffsetY;

			switch ( pageNumbering.Alignment.Horizontal )
			{
				case Alignment.Left:
					// With Flip on, pages where RelativeIndex + 1 is even mirror the left
					// placement to the right edge. For example, width 612, text width 30 and
					// OffsetX 10 give x = 10 + 612 - 20 - 30 - 20 = 552. The text then ends 30
					// from the right, matching the unflipped x of 10 + 20 = 30.
					if(_section.Flip == true && (RelativeIndex + 1) % 2 == 0)
					{
						x += _width - DrawPageNumberOffset - graphics.GetStringWidth (s) - (pageNumbering.OffsetX * 2f);
					}
					else
					{
						x += DrawPageNumberOffset;
					}
					break;

				case Alignment.Center:
					// OffsetX still applies on top of true centering.
					x += (_width - graphics.GetStringWidth (s)) / 2;
					break;

				case Alignment.Right:
					if(_section.Flip == true && (RelativeIndex + 1) % 2 == 0)
					{
						x += DrawPageNumberOffset - (pageNumbering.OffsetX * 2f);
					}
					else
					{
						x += _width - DrawPageNumberOffset - graphics.GetStringWidth (s);
					}
					break;
			}

			switch ( pageNumbering.Alignment.Vertical )
			{
				case Alignment.Bottom:
					// Bottom places the text so that ascent plus descent ends at the page height
					// plus OffsetY. Top and Middle leave y at OffsetY alone.
					y += _height - (graphics.FontMetrics.Ascent + graphics.FontMetrics.Descent);
					break;

				case Alignment.Top:
					break;

				case Alignment.Middle:
					break;
			}

			graphics.DrawString ( x, y, s );
		}

		/// <summary>
		/// Plain number only: the template is "{0}" and the section's format is kept.
		/// </summary>
		public string FormattedNumber ()
		{
			return FormattedNumber ( false );
		}

		/// <summary>
		/// advanced uses the section's resolved template. Without PageNumbering the result is
		/// always a decimal page number.
		/// </summary>
		public string FormattedNumber( bool advanced )
		{
			PageNumbering pageNumbering = _section.PageNumbering;

			if ( pageNumbering != null )
			{
				if ( advanced )
				{
					return FormattedNumber ( pageNumbering.Format, pageNumbering.TemplateResolved );
				}
				else
				{
					return FormattedNumber ( pageNumbering.Format, "{0}" );
				}
			}
			else
			{
				return FormattedNumber ( PageNumberFormat.Decimal, "{0}" );
			}
		}

		public string FormattedNumber ( PageNumberFormat format, string template )
		{
			int v0 = _number;
			int v1 = _section.LastPageNumber;
			int v2 = _section.Report.Sections[_section.Report.Sections.Count - 1].LastPageNumber;

			return FormattedNumber ( format, template, v0, v1, v2 );
		}

		#endregion // Public

		/// <summary>
		/// A null template yields an empty string, and a format not handled below also yields an
		/// empty string. With template "Page {0} of {2}", Decimal format and values 3, 5, 10, the
		/// result is "Page 3 of 10".
		/// </summary>
		private static string FormattedNumber ( PageNumberFormat format, string template, int v0, int v1, int v2 )
		{
			string s = "";

			if(template == null)
			{
				return string.Empty;
			}

			switch ( format )
			{
				case PageNumberFormat.Decimal:
					s = string.Format ( template, v0.ToString (), v1.ToString (), v2.ToString () );
					break;

				case PageNumberFormat.SmallLetters:
					s = string.Format ( template, Converter.ToLetterNumber ( v0 ), Converter.ToLetterNumber ( v1 ), Converter.ToLetterNumber ( v2 ) );
					break;

				case PageNumberFormat.BigLetters:
					s = string.Format ( template, Converter.ToLetterNumber ( v0 ).ToUpper (), Converter.ToLetterNumber ( v1 ).ToUpper (), Converter.ToLetterNumber ( v2 ).ToUpper () );
					break;

				case PageNumberFormat.SmallRoman:
					s = string.Format ( template, Converter.ToRomanNumber ( v0 ), Converter.ToRomanNumber ( v1 ), Converter.ToRomanNumber ( v2 ) );
					break;

				case PageNumberFormat.BigRoman:
					s = string.Format ( template, Converter.ToRomanNumber ( v0 ).ToUpper (), Converter.ToRomanNumber ( v1 ).ToUpper (), Converter.ToRomanNumber ( v2 ).ToUpper () );
					break;
			}

			return s;
		}

		#endregion // Methods
	}

	#endregion // ProjectionPage Class
}
