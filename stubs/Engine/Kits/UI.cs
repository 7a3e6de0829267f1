// Stand-in for the engine's uGUI module: the scripts only import UnityEngine.UI and use none of its types.
namespace UnityEngine.UI
{
	// Keeps the namespace in the assembly.
	internal static class ImportedOnly
	{
	}
}
