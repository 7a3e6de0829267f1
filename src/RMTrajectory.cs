/*
 * Moves _itemTr along a curve from _startTr to _endTr while _isTouch is set, computing each
 * frame's point with Util.CalculateBezierPoint and a control point _c fixed in Start at _height
 * above the item's scene position. Collision callbacks from RMItem_Trajectory set _isTouch, and
 * RMItem_Gourd's HP-zero callback marks the item to be destroyed instead of reset when it arrives.
 * _c is taken from the item's position before Start moves it to _startTr, so that order matters.
 */
using UnityEngine;
using System.Collections;

public class RMTrajectory : MonoBehaviour {
	public Transform _itemTr;
	public Transform _startTr;
	public Transform _endTr;
	public Transform _hitTarget;
	public float _speed = 0.3f;
	public float _height;
	
	public bool _isTouch;

	Vector3 _a, _b, _c;

	float _deltatT;

	bool _isBreak;

	// Use this for initialization
	void Start () {
		_c = _itemTr.position + new Vector3(0,_height,0);
		_itemTr.position = _startTr.position;

		RMItem_Trajectory _itemTrajectory = _itemTr.GetComponent<RMItem_Trajectory>();
		if(_itemTrajectory) {
			_itemTrajectory.OnCollision = OnCollision;
		}

		RMItem_Gourd _itemGourd = _itemTr.GetComponent<RMItem_Gourd>();
		if(_itemGourd) {
			_itemGourd.OnHPZero = OnHPZero;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(_startTr && _endTr && _isTouch) {
			_a = _startTr.position;
			_b = _endTr.position;
			if(_itemTr) {
				// _deltatT/_speed is the curve parameter: with _speed 0.3, after 0.15 s the item
				// is evaluated at 0.5.
				_itemTr.position = Util.CalculateBezierPoint(_deltatT/_speed,_a,_b,_c);
				_deltatT += Time.deltaTime;
				
				// Arrival is a distance under one unit. The item is then destroyed if flagged, or
				// otherwise sent back to the start, and _deltatT resets for the next flight.
				if(Vector3.Distance(_itemTr.position,_endTr.position) < 1) {
					_isTouch = false;
					_deltatT = 0.0f;
					if(_isBreak) {
						DestroyImmediate(_itemTr.gameObject);
					}
					else {
						_itemTr.position = _startTr.position;
					}
				}
			}
		}
	}

	Vector3 makeArc(Vector3 start,Vector3 end,float height,float t) {
		if(Mathf.Abs(start.y-end.y) < 0.1f) {
			Vector3 travel = end-start;
			Vector3 result = start + t * travel;
			result.y += Mathf.Sin(t*Mathf.PI)*height;
			return result;
		}
		
		Vector3 travel2 = end-start;
		Vector3 level = end - new Vector3(start.x,end.y,start.z);
		Vector3 right = Vector3.Cross(travel2, level);
		Vector3 up = Vector3.Cross(right, travel2);
		
		if(end.y > start.y) {
			up = -up;
		}
		
		Vector3 result2 = start + t * travel2;
        result2 += (Mathf.Sin(t*Mathf.PI) * height) * up.normalized;
        
        return result2;
	}

	IEnumerator makeArc() {
		_deltatT = 0.0f;
		_a = _startTr.position;
		_b = _endTr.position;
		float arcDist = (_b-_a).magnitude;
		while(_deltatT < _speed) {
			Vector3 pos = Vector3.Lerp(_a,_b,_deltatT/_speed);
			pos.y += Mathf.Sin(Mathf.PI * (_deltatT/_speed)) * arcDist;
			_itemTr.position = pos;
			
			_deltatT += Time.deltaTime;

			yield return null;
		}

		_itemTr.position = _b;
	}

	///////////////////////////// Delegate callback
	void OnCollision(GameObject obj) {
		// Expects the collider two levels below its controller. A sliding player starts the flight
		// and any other player state stops it. A sliding NPC starts it, and other NPC states leave
		// it unchanged. Anything else clears it.
		PlayerController _player = obj.transform.parent.parent.GetComponent<PlayerController>();
		if(_player) {
			if(_player.animator.isState(RunPlayerAnimation.slidingState)) {
				_isTouch = true;
			}
			else {
				_isTouch = false;
			}

			return;
		}

		NPCController _npc = obj.transform.parent.parent.GetComponent<NPCController>();
		if(_npc) {
			if(_npc.animator.isState(RunPlayerAnimation.slidingState)) {
				_isTouch = true;
			}

			return;
		}

		_isTouch = false;
	}

	void OnHPZero(GameObject obj) {
		_isBreak = true;
	}

}
