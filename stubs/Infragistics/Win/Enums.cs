// Stand-in for the Infragistics core (Infragistics.Win enumerations): written from the callers in parts
// 032 and 033, not the maker's code.
using System;

namespace Infragistics.Win
{
	public enum EmbeddableElementDisplayStyle { Default = 0, Standard, Office2007, VisualStudio2005, Office2010 }

	public enum ScaleImage { OnlyWhenNeeded = 0, Always, Never, OnlyWhenAssemblyTargeted96 }

	public enum SaveSettingsFormat { Binary = 0, Xml }

	public enum GlowOrientation { Top = 0, Bottom, Left, Right }

	public enum TextRenderingMode { Default = 0, GDI, GDIPlus }
}
