namespace Infragistics.Documents.Reports.PDF.Operators
{
	using System;

	using Infragistics.Documents.Reports.Graphics;

	/// <summary>
	/// The <see cref="StateOperator"/> implements save and restore graphics state.
	/// </summary>
	internal class StateOperator : Operator
	{
		/// <summary>
		/// Applies the PDF extended graphic state from a specified @<see cref="ExtGState"/>.
		/// </summary>
		/// <param name="state">is the PDF extended graphics @<see cref="ExtGState"/>.</param>
		public void Apply(ExtGState state)
		{
			if (state == null)
				throw new ArgumentNullException("state");

			// The name is written with a leading slash and has to match an entry in the page's
			// ExtGState resources.
			if (_active) {
				_writer.Write("/");
				_writer.Write(state.ResourceName);
				_writer.Write(" gs ");
				_writer.Write((Byte)0x0A);
				_empty = false;
			}
		}

		/// <summary>
		/// Restores the graphics state.
		/// </summary>
		public void Restore()
		{
			if (_active) {
				// Each Q must pair with an earlier q in the same content stream; an unbalanced
				// restore breaks the graphics state nesting.
				_writer.Write("Q ");
				_writer.Write((Byte)0x0A);
				_empty = false;
			}
		}

		/// <summary>
		/// Saves the current graphics state.
		/// </summary>
		public void Save()
		{
			if (_active)
			{
				_writer.Write("q ");
				_writer.Write((Byte)0x0A);
				_empty = false;
			}
		}

		/// <summary>
		/// Transforms the environment by specifying a transformation matrix.<para>
		/// Acceptable opeartor arguments are:
		/// Specifies the transformation matrix. the matrix is in the form of: { a b 0, c d 0, e f 1 }</para>
		/// </summary>
		/// <param name="matrix">specifies the transformation matrix because current transformation matrix is redefined and initialized by new cm operator.</param>
		public void Transform(Matrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");

			if (_active) {
				// The operands follow the cm order a b c d e f. The new matrix is combined with
				// the current one rather than replacing it, so Save should come first if it has to
				// be undone.
				_writer.Write(matrix.M11);
				_writer.Write(" ");
				_writer.Write(matrix.M12);
				_writer.Write(" ");
				_writer.Write(matrix.M21);
				_writer.Write(" ");
				_writer.Write(matrix.M22);
				_writer.Write(" ");
				_writer.Write(matrix.OffsetX);
				_writer.Write(" ");
				_writer.Write(matrix.OffsetY);
				_writer.Write(" cm ");
				_writer.Write((Byte)0x0A);
				_empty = false;
			}
		}
	}
}
