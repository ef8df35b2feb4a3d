// Stand-in (not the maker's code): the program names this namespace in two using lines and uses none of its types.
namespace Infragistics.Documents.Excel
{
	internal static class NamespaceMarker { }
}
