/*
 * Plain data record holding an integer type, a RunPlayer lane, two GameObjects and a float, all
 * set by the constructor.
 */
using UnityEngine;

public class Interests
{
	public int 								_type;
	public RunPlayer.CurLane				_lane;
	public GameObject						_gameObject;
	public GameObject						_colObj;
	public float							_val;
		
	public Interests(int type, RunPlayer.CurLane lane, GameObject obj, GameObject col, float val)
	{	
		_type		= type;
		_lane		= lane;
		_gameObject = obj;
		_colObj		= col;
		_val		= val;
	}
}
