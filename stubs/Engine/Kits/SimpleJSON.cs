// Stand-in for the SimpleJSON script: the scripts only import the SimpleJSON namespace and call none of it.
namespace SimpleJSON
{
	// Keeps the namespace in the assembly.
	internal static class ImportedOnly
	{
	}
}
