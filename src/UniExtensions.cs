using UnityEngine;

namespace UniExtensions
{
	public static class TransformExtensions
	{
		/// <summary>
		/// Puts the transform back at its parent's origin: no offset, no turn, unit scale.
		/// </summary>
		public static void Identity(this Transform transform)
		{
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one;
		}
	}
}
