// Stand-in for the SimpleJSON library's namespace: the game imports the namespace but uses nothing from it.
namespace SimpleJSON
{
	// A namespace reaches metadata only with a type in it.
	internal static class NamespaceMarker { }
}
