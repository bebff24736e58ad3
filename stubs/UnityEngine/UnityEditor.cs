// Stand-in for Unity's editor namespace UnityEditor: the game imports the namespace but uses nothing from it.
namespace UnityEditor
{
	// A namespace reaches metadata only with a type in it.
	internal static class NamespaceMarker { }
}
