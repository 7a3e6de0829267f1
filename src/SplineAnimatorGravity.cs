/*
 * Pushes a rigidbody along the vector GetShortestConnection returns from its position, with an
 * inverse-square force scaled by mass.
 */
using UnityEngine;

public class SplineAnimatorGravity : MonoBehaviour {
	
	public Spline			spline;
	public float			gravityConstant		= 9.81f;
	public int				iterations			= 5;
	
	void FixedUpdate ()
	{
		if ( ( GetComponent<Rigidbody>() == null ) || ( spline == null ) )
			return;
		
		Vector3 dir							= spline.GetShortestConnection( GetComponent<Rigidbody>().position, iterations );
		// dir times |dir|^-3 is a unit direction over distance squared, so at distance 2 the force
		// is 9.81 * mass / 4.
		GetComponent<Rigidbody>().AddForce( dir * ( Mathf.Pow( dir.magnitude, -3 ) * gravityConstant * GetComponent<Rigidbody>().mass ) );
	}
	
}
