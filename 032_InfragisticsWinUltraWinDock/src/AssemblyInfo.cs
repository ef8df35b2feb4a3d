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
