/*
 * Annot is a link annotation: a required rectangle and a required action, each checked for null.
 * TryMerge lets a caller widen an existing annotation instead of adding a second one for the same
 * action. Write then emits the annotation as a numbered indirect object whose /A entry refers to
 * the action by its id, so the action must have its id assigned before this is written.
 * AnnotCollection is a plain list of these annotations.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Atoms;

#endregion // Using directives

namespace Infragistics.Documents.Reports.PDF
{
	#region Annot Class

	internal class Annot : Object
	{
		#region Member Variables

		private Graphics.Rectangle _rectangle;
		private Action _action;

		#endregion // Member Variables

		#region Constructor

		public Annot(Graphics.Rectangle rectangle, Action action)
		{
			if (rectangle == null)
				throw new ArgumentNullException("rectangle");

			if (action == null)
				throw new ArgumentNullException("action");

			_rectangle = rectangle;
			_action = action;
		} // Annot

		#endregion // Constructor

		#region Public methods

		/// <summary>
		/// Merges only when the action is the same (compared with ==), Y and Height match exactly,
		/// and the spans touch or overlap horizontally. Edges are scaled by 1000, truncated, and
		/// the right edges get one extra unit of tolerance. Example: the existing box is X=10, W=5,
		/// so left1=10000 and right1=15001; the new box is X=15.0005, W=3, so left2=15000 and
		/// right=18001. Both tests pass, and the union spans 10 to 18.0005. On false, the stored
		/// rectangle is unchanged.
		/// </summary>
		public bool TryMerge(Graphics.Rectangle rectangle, Action action)
		{
			if (rectangle == null)
				throw new ArgumentNullException("rectangle");

			if (action == null)
				throw new ArgumentNullException("action");

			bool merged = false;
			if (_action == action)
			{
				if (_rectangle.Y == rectangle.Y &&
					_rectangle.Height == rectangle.Height)
				{
					int right = (int)((rectangle.X + rectangle.Width) * 1000) + 1;
					int left1 = (int)(_rectangle.X * 1000);
					int left2 = (int)(rectangle.X * 1000);
					int right1 = (int)((_rectangle.X + _rectangle.Width) * 1000) + 1;
					if (right >= left1 && left2 <= right1)
					{
						_rectangle = _rectangle.Union(rectangle);
						merged = true;
					} // if
				} // _rectangle ==
			} // _action ==
			return merged;
		} // TryMerge

		#endregion // Public methods

		#region Protected methods

		/// <summary>
		/// The dictionary has one entry per line. A Border of three zeros draws no border, and H /N
		/// turns off click highlighting.
		/// </summary>
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');

			Dictionary dict = new Dictionary();
			dict.WrapBound = 1;
			dict.Add(new Name("Type"), new Name("Annot"));
			dict.Add(new Name("Subtype"), new Name("Link"));
			dict.Add(new Name("Rect"), new PDF.Atoms.Rectangle(_rectangle));

			PDF.Atoms.Array border = new PDF.Atoms.Array();
			border.Add(new Real(0));
			border.Add(new Real(0));
			border.Add(new Real(0));

			dict.Add(new Name("Border"), border);
			dict.Add(new Name("H"), new Name("N"));

			dict.Add(new Name("A"), new Reference(_action));
			dict.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		} // Write

		#endregion // Protected methods
	} // Annot

	#endregion // Annot Class

	#region AnnotCollection Class

	internal class AnnotCollection : List<Annot>
	{
	} // AnnotCollection

	#endregion // AnnotCollection Class
} // namespace Infragistics.Documents.Reports.PDF
