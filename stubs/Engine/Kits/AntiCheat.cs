// Stand-in for the CodeStage AntiCheat kit: the scripts only import CodeStage.AntiCheat.Detectors, so it holds no detector.
namespace CodeStage.AntiCheat.Detectors
{
	// Keeps the namespace in the assembly.
	internal static class ImportedOnly
	{
	}
}
