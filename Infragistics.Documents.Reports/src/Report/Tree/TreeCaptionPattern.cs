/*
 * Holds caption formatting that Apply copies onto a tree caption: layout, alignment, borders,
 * margins, paddings and background. Layout defaults to vertical, and alignment and borders are
 * created up front. Background, paddings and margins are created on first read of their
 * properties.
 */
using System;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Tree
{
	public class TreeCaptionPattern
	{
		private Layout							_layout;
		private ContentAlignment				_alignment;
		private Borders							_borders;
		private Margins							_margins;
		private Paddings						_paddings;
		private Background						_background;
		
		public TreeCaptionPattern() :
			base()
		{
			this._layout = Infragistics.Documents.Reports.Report.Layout.Vertical;
			this._alignment = new ContentAlignment();
			this._borders = new Borders();
		}
		
		public ContentAlignment Alignment
		{
			get
			{
				return this._alignment;
			}
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				
				this._alignment = value;
			}
		}
		
		public Background Background
		{
			get
			{
				// Created on first read, so the getter returns null only after null was set.
				if ( this._background == null )
				{
					this._background = new Background();
				}
				
				return this._background;
			}
			set { this._background = value; }
		}
		
		public Borders Borders
		{
			get
			{
				return this._borders;
			}
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				
				this._borders = value;
			}
		}
		
		public Layout Layout
		{
			get
			{
				return this._layout;
			}
			set
			{
				this._layout = value;
			}
		}
		
		public Paddings Paddings
		{
			get
			{
				if ( this._paddings == null )
				{
					this._paddings = new Paddings();
				}
				
				return this._paddings;
			}
			set
			{
				this._paddings = value;
			}
		}

		public Margins Margins
		{
			get
			{
				if ( this._margins == null )
				{
					this._margins = new Margins();
				}
				
				return this._margins;
			}
			set
			{
				this._margins = value;
			}
		}
		
		/// <summary>
		/// Apply reads the fields, not the properties, so margins, paddings and background that
		/// were never read or set are passed on as null; alignment and borders cannot be null
		/// because their setters reject it.
		/// </summary>
		public void Apply( ICaption caption )
		{
			if ( caption == null )
				throw new ArgumentNullException( "caption" );
			
			caption.Layout = this._layout;
			caption.Alignment = this._alignment;
			caption.Borders = this._borders;
			caption.Margins = this._margins;
			caption.Paddings = this._paddings;
			caption.Background = this._background;
		}
	}
}
