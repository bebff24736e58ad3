// Stand-in for Unity's UI namespace UnityEngine.UI: the game imports the namespace but uses nothing from it.
namespace UnityEngine.UI
{
	// A namespace reaches metadata only with a type in it.
	internal static class NamespaceMarker { }
}
