using System; 



#pragma warning disable 1591

/// <summary>
/// Centralized place for constants used in multiple controls.
/// </summary>
internal class AssemblyRef
{
	/// <summary>
	/// Prefix used for the majority of assembles. The only one that does not use it is the .Design assembly.
	/// </summary>
	internal const string AssemblyPrefix = "Infragistics";

    
    /// <summary>
    /// Must match the embedded resource base name, which stays in the original namespace rather
    /// than the assembly prefix.
    /// </summary>
    public const string BaseResourceName = "Infragistics.Win.UltraWinDock.strings";


	/// <summary>
	/// Full strong name so the designer assembly can be loaded by name; must change with any
	/// version or key change.
	/// </summary>
	public const string Design = "Infragistics.Win.v11.1.Design, Version=11.1.20111.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

	
	/// <summary>
	/// Kept equal to the assembly name so serialization binding resolves to this assembly.
	/// </summary>
	internal const string BinderAssemblyName = "Infragistics.Win.UltraWinDock";
	internal const string AssemblyName = "Infragistics.Win.UltraWinDock";
	internal const string AssemblyProduct = "Infragistics.Win.UltraWinDock";
	internal const string AssemblyDescriptionBase = "Infragistics UltraDockManager Component class library";
	internal const string Configuration = "Release";
	internal const string ProductTitleSuffix = "";

    public AssemblyRef()
	{
	}
}

#pragma warning restore 1591
