/*
 * Base class for pattern resources. The index produces the resource name, and the matrix starts as
 * new Matrix(), can be replaced through the setter, and is written by subclasses.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	internal class Pattern : Object
	{
		protected int _index;
		protected Matrix _matrix;

		#region Constructor

		public Pattern(int index):
			base()
		{
			_index	= index;
			_matrix	= new Matrix();
		}

		#endregion

		#region Properties

		public Matrix Matrix
		{
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_matrix = value;
			}
		}

		#endregion

		#region 	Methods

		/// <summary>
		/// The name is "P" plus the index. For example, index 3 gives "P3".
		/// </summary>
		public string ResourceName()
		{
			return "P" + _index.ToString();
		}

		#endregion
	}
}
