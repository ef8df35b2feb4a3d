/*
 * Holds the formatting for one table-of-contents level: text style, indents and leader, defaulting
 * to the shared default text style, a new Indents and dots. Item measurement reads Style.Font and
 * all four indents, so both setters reject null.
 */
using System;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report;

namespace Infragistics.Documents.Reports.Report.TOC
{
	internal class Level : ILevel
	{
		private Style									_style;
		private Indents									_indents;
		private LeaderFormat							_leader;
		
		public Level() :
			base()
		{
			this._style = Text.Text.DefaultStyle;
			this._indents = new Indents();
			this._leader = LeaderFormat.Dots;
		}
		
		public LeaderFormat Leader
		{
			get { return this._leader; }
			set { this._leader = value; }
		}
	
		public Indents Indents
		{
			get { return this._indents; }
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				
				this._indents = value;
			}
		}
		
		public Style Style
		{
			get { return this._style; }
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				
				this._style = value;
			}
		}
	}
}
