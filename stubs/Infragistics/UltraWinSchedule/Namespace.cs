// Stand-in (not the maker's code): the program names this namespace in a using line and uses none of its types.
namespace Infragistics.Win.UltraWinSchedule
{
	internal static class NamespaceMarker { }
}
