// Stand-in for MarchingBytes' object pool namespace: the game imports the namespace but uses nothing from it.
namespace MarchingBytes
{
	// A namespace reaches metadata only with a type in it.
	internal static class NamespaceMarker { }
}
