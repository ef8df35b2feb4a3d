using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

using System.Resources;
using System.Reflection;
using Infragistics.Shared;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyDescription("Enables the use of UltraDockManager")]

[assembly: AssemblyDelaySign(ShippedToGacVersionInfo.IsSigned && ShippedToGacVersionInfo.DelaySigned)]

namespace Infragistics.Shared
{
	/// <summary>
	/// How the assembly is signed. It is built without a strong-name key, so it is neither signed
	/// nor delay-signed.
	/// </summary>
	internal static class ShippedToGacVersionInfo
	{
		internal const bool IsSigned = false;
		internal const bool DelaySigned = false;
	}
}
