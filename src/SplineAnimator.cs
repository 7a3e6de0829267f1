/*
 * Moves and turns its object along a spline on each physics step. Elapsed time, scaled by speed
 * and shifted by offSet, becomes a spline parameter that the chosen wrap mode keeps in 0..1.
 */
using UnityEngine;

public class SplineAnimator : MonoBehaviour
{
	public Spline			spline;
	public float			offSet;
	public float			passedTime;
	public float			speed				= 1;
	public WrapMode			wrapMode			= WrapMode.Once;

	void FixedUpdate ()
	{
		passedTime			+= Time.deltaTime * speed;
		transform.position	= spline.GetPositionOnSpline( WrapValue( passedTime + offSet, 0, 1, wrapMode ) );
		
		transform.rotation	= spline.GetOrientationOnSpline( WrapValue( passedTime + offSet, 0, 1, wrapMode ) );
	}
	
	/// <summary>
	/// Once and ClampForever hold at the ends, Default and Loop repeat, and PingPong bounces back.
	/// For example v = 1.3 gives 1, 0.3 or 0.7. Any other mode returns v unchanged.
	/// </summary>
	float WrapValue ( float v, float start, float end, WrapMode wMode)
	{
		switch ( wMode )
		{
			case WrapMode.Once:
			case WrapMode.ClampForever:
					return Mathf.Clamp(v, start, end);
			
			case WrapMode.Default:
			case WrapMode.Loop:
					return Mathf.Repeat( v, ( end - start ) ) + start;

			case WrapMode.PingPong:
					return Mathf.PingPong( v, ( end - start ) ) + start;
		}
		return v;
	}
}
