// Stand-in for the Infragistics core (Infragistics.Win enumerations): written from the callers in
// Infragistics.Win.UltraWinDock and Infragistics.Win.UltraWinMaskedEdit, not the maker's code.
using System;

namespace Infragistics.Win
{
	public enum EmbeddableElementDisplayStyle { Default = 0, Standard, Office2007, VisualStudio2005, Office2010 }

	public enum ScaleImage { OnlyWhenNeeded = 0, Always, Never, OnlyWhenAssemblyTargeted96 }

	public enum SaveSettingsFormat { Binary = 0, Xml }

	public enum GlowOrientation { Top = 0, Bottom, Left, Right }

	public enum TextRenderingMode { Default = 0, GDI, GDIPlus }
}

namespace Infragistics.Win
{
	/// <summary>An integer that may be left at its default.</summary>
	[Serializable]
	public struct DefaultableInteger
	{
		private readonly int value;
		private readonly bool hasValue;

		public DefaultableInteger(int value)
		{
			this.value = value;
			this.hasValue = true;
		}

		public static readonly DefaultableInteger Default = new DefaultableInteger();

		public bool IsDefault { get { return !this.hasValue; } }

		public int Value { get { return this.value; } }

		public static implicit operator DefaultableInteger(int value) { return new DefaultableInteger(value); }

		public override string ToString() { return this.IsDefault ? "Default" : this.value.ToString(); }
	}
}
