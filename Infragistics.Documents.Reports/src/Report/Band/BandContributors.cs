/*
 * Defines three band section elements (divider, footer and header), each a Group that adds one
 * stored flag and reports its own element type. They reuse Group's content, layout and measuring
 * unchanged, and override only the visitor walk and the type tag.
 */
using System;


namespace Infragistics.Documents.Reports.Report.Band
{
	#region BandDivider

	/// <summary>
	/// Divider section; Inner is a plain flag, false until set, and nothing in this file reads it.
	/// </summary>
	internal class BandDivider : Group, IBandDivider
	{
		#region Fields

		private bool _inner;

		#endregion  //Fields


		#region Contributors: Constructors

		public BandDivider (Report report) : base (report)
		{
		}

		#endregion  //Contributors: Constructors


		#region Contributors: Properties

		public bool Inner
		{
			get
			{
				return this._inner;
			}
			set
			{
				this._inner = value;
			}
		}

		#endregion  //Contributors: Properties


		#region Contributors: Methods

		/// <summary>
		/// Visits in pre-order: the visitor sees the divider, then each child in content order,
		/// then Exit. Declaring it here resolves the Process and Exit overloads against BandDivider
		/// rather than Group.
		/// </summary>
		public override void Process (Visitor visitor)
		{
			visitor.Process (this);
			foreach (Element element in this._content)
			{
				element.Process (visitor);
			}
			visitor.Exit (this);
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.BandDivider;
			}
		}

		#endregion  //Contributors: Methods
	}

	#endregion  //BandDivider


	#region BandFooter

	internal class BandFooter : Group, IBandFooter
	{
		#region Fields

		private bool _repeat;

		#endregion  //Fields


		#region Contributors: Constructors

		public BandFooter (Report report) : base (report)
		{
		}

		#endregion  //Contributors: Constructors


		#region Contributors: Properties

		/// <summary>
		/// Plain stored flag, false until set; this file never reads it.
		/// </summary>
		public bool Repeat
		{
			get
			{
				return this._repeat;
			}
			set
			{
				this._repeat = value;
			}
		}

		#endregion  //Contributors: Properties


		#region Contributors: Methods

		/// <summary>
		/// Same enter, children, exit order as the divider, with overloads resolved against
		/// BandFooter.
		/// </summary>
		public override void Process (Visitor visitor)
		{
			visitor.Process (this);
			foreach (Element element in this._content)
			{
				element.Process (visitor);
			}
			visitor.Exit (this);
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.BandFooter;
			}
		}

		#endregion  //Contributors: Methods
	}

	#endregion  //BandFooter


	#region BandHeader

	internal class BandHeader : Group, IBandHeader
	{
		#region Fields

		private bool _repeat;

		#endregion  //Fields


		#region Contributors: Constructors

		public BandHeader (Report report) : base (report)
		{
		}

		#endregion  //Contributors: Constructors


		#region Contributors: Properties

		/// <summary>
		/// Plain stored flag, false until set; this file never reads it.
		/// </summary>
		public bool Repeat
		{
			get
			{
				return this._repeat;
			}
			set
			{
				this._repeat = value;
			}
		}

		#endregion  //Contributors: Properties


		#region Contributors: Methods

		/// <summary>
		/// Same enter, children, exit order, with overloads resolved against BandHeader.
		/// </summary>
		public override void Process (Visitor visitor)
		{
			visitor.Process (this);
			foreach (Element element in this._content)
			{
				element.Process (visitor);
			}
			visitor.Exit (this);
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.BandHeader;
			}
		}

		#endregion  //Contributors: Methods
	}

	#endregion  //BandHeader
}
