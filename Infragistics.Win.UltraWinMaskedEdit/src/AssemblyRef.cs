/// <summary>
/// Holds compile-time string constants naming this assembly, its product, description, build
/// configuration and resource base name, plus one assembly-qualified design-time reference string.
/// </summary>
internal class AssemblyRef
{
	internal const string AssemblyName = "Infragistics.Win.UltraWinMaskedEdit";
	
	internal const string AssemblyProduct = "Infragistics.Win.UltraWinMaskedEdit";
	
	internal const string AssemblyDescriptionBase = "Infragistics MaskedEdit Control class library";

	internal const string Configuration = "Release";
    
    internal const string ProductTitleSuffix = "";
    
	/// <summary>
	/// SR splits this on semicolons and creates one ResourceManager per non-blank entry; with no
	/// semicolon here, a single manager results.
	/// </summary>
	public const string BaseResourceName = "Infragistics.Win.UltraWinMaskedEdit.strings";

	private const string AssemblyPrefix = "Infragistics";

	public const string Design = "Infragistics.Win.v16.2.Design, Version=16.2.20162.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
}
