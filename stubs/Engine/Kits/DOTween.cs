// Stand-in for the DOTween kit: the scripts only import DG.Tweening and call none of it.
namespace DG.Tweening
{
	// Keeps the namespace in the assembly.
	internal static class ImportedOnly
	{
	}
}
