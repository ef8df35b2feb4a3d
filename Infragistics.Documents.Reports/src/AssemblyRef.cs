/// <summary>
/// Holds compile-time string constants that describe the assembly; the string-resource loader
/// splits the base resource name on semicolons and builds one resource manager per non-empty part.
/// </summary>
internal class AssemblyRef
{
	public const string BaseResourceName = "Infragistics.Documents.Reports.strings";
	private const string AssemblyPrefix = "Infragistics";
	internal const string AssemblyName = "Infragistics.Documents.Reports.v16.2";
	internal const string AssemblyProduct = "Infragistics.Documents.Reports";
	internal const string AssemblyDescriptionBase = "Infragistics.Documents.Reports class library";
	internal const string Configuration = "Release";
	internal const string ProductTitleSuffix = "";
}
