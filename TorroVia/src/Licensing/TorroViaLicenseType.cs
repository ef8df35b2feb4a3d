/*
 * License categories are numbered from one, so the zero default matches no named type.
 */
namespace TorroVia.Licensing
{
	public enum TorroViaLicenseType
	{
		Full = 1,
		Trial = 2,
		Beta = 3
	}
}
