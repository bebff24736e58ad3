// Stand-in for the Zen.Assets library namespace: the game imports the namespace but uses nothing from it.
namespace Zen.Assets
{
	// A namespace reaches metadata only with a type in it.
	internal static class NamespaceMarker { }
}
