namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Identifies the property of an <see cref="UltraMaskedEdit"/> that changed (the PropId of a PropChangeInfo).
	/// </summary>
	public enum PropertyIds
	{
		AllowShiftingAcrossSections,
		Appearance,
		AutoSize,
		BorderStyle,
		ClipMode,
		DataMode,
		DisplayMode,
		DisplayStyle,
		EditAs,
		FormatString,
		InputMask,
		InsertMode,
		MaskLiteralsAppearance,
		MaxValue,
		MinValue,
		NonAutoSizeHeight,
		NullText,
		Nullable,
		PadChar,
		Padding,
		PromptChar,
		PromptCharacterAppearance,
		ReadOnly,
		Sections,
		SelectAllBehavior,
		SelectedText,
		SpinButtonDisplayStyle,
		SpinButtonIntervalSettings,
		SpinButtonStyle,
		SpinIncrement,
		SpinWrap,
		TabNavigation,
	}
}
