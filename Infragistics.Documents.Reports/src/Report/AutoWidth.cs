namespace Infragistics.Documents.Reports.Report
{
	using System;

	/// <summary>
	/// Class representing a width of decorated block.
	/// </summary>
    /// <exclude/>
	sealed public class AutoWidth : Width
	{
		/// <summary>
		/// AutoWidth is a stateless singleton, so Type checks can compare by type and every block
		/// shares one instance.
		/// </summary>
		private static readonly AutoWidth instance = new AutoWidth();

		/// <summary>
		/// The private constructor makes Instance the only way to get an AutoWidth.
		/// </summary>
		AutoWidth()
		{
		}

		/// <summary>
		/// Gets instance of <see cref="AutoWidth"/>.
		/// </summary>
		public static AutoWidth Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Gets a value representing the type of the width.
		/// </summary>
		internal override WidthType Type
		{
			get { return WidthType.Auto; }
		}
	}
}
