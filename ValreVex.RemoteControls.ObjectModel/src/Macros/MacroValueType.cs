#region using directives
#endregion

namespace ValreVex.RemoteControls.ObjectModel.Macros
{
	/// <summary>
	///     Macro equation value types.
	/// </summary>
	/// <remarks>
	///     For internal use only.
	/// </remarks>
	public enum MacroValueType
	{
		/// <summary>
		/// Values are explicit so the numbering stays fixed for every consumer; Invalid sits at
		/// 0xFF, apart from the four real kinds.
		/// </summary>
		Meter	= 0x0,
		Status	= 0x1,
		Variable= 0x2,
		Constant= 0x3,
		Invalid	= 0xFF,

		// Names the ARC Solo macros use for the first two.
		MeterValue = Meter,
		StatusState = Status,
	}
}
