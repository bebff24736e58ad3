// Stand-in for the Stores SDK namespace: the game imports the namespace but uses nothing from it.
namespace Stores
{
	// A namespace reaches metadata only with a type in it.
	internal static class NamespaceMarker { }
}
