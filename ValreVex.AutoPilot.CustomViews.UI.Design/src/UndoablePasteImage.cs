namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
	/// <summary>
	/// Undoes the paste of an image as a picture: undo removes the picture and redo adds it back
	/// from the snapshot taken when it was pasted (the reverse of <see cref="UndoableDelete" />).
	/// </summary>
	public class UndoablePasteImage : UndoableDelete
	{
		public UndoablePasteImage(CustomViewComponentBase component, CustomViewEditor editor) : base(component, editor)
		{
		}

		protected override void PerformUndo()
		{
			base.PerformRedo();
		}

		protected override void PerformRedo()
		{
			base.PerformUndo();
		}

		public override string ToString()
		{
			return "Paste " + TargetDisplayName;
		}

		public override string ToGeneralString(int count)
		{
			return string.Format("Paste {0} images", count);
		}
	}
}
