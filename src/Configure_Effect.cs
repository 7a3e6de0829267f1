/*
 * Marks a GameObject with an effect kind chosen in the Inspector.
 */
using UnityEngine;

public class Configure_Effect : MonoBehaviour {
	public enum EType
	{
		None = 0,
		OnGround,
	}
	public EType EffectType;
}
