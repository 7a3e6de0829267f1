// Stand-in for the engine's UnityEngine.Rendering: the shadow casting modes of a renderer.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1 }
}
