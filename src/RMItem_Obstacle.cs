/*
 * Runs an obstacle's colliders and movement. Start marks the item as an Obstacle. setupCollider
 * replaces the mesh collider with a trigger box for most subtypes, or moves the whole hierarchy to
 * the "Prab" layer for subtypes 10, 13 and 15. For moving kinds, setupSensor hooks a child
 * RMItemSensor's OnSensored callback to OnTriggerSensored. Control therefore runs setupCollider →
 * setupSensor → sensor fires → iTween moves the obstacle relative to where it stands.
 */
using UnityEngine;
public class RMItem_Obstacle : RMItem
{
	/// <summary>
	/// This class reads only MoveRightLeft and MoveForward; every other value gets no sensor and no
	/// movement here.
	/// </summary>
	public enum EMoveType
	{
		Fixed,
		Fixed_Big,
		Fixed_Choice,
		MoveRightLeft,
		MoveForward,
		Destroy,
		Fast,
		Slow,
		Spring,
		Max
	}

	public		GameObject		_rootBody;
	public		ObstacleTypeCheck	_obstacleType;

	public		EMoveType		_MoveType;

    void OnEnable()
    {
    }

	public override void Start ()
	{
		_Type		= EType.Obstacle;
	}

	/// <summary>
	/// Each move is an iTween.MoveBy, so it is added to the current position. For MoveRightLeft,
	/// rail -1 slides +4 on x with an ease-in cubic and rail 0 slides 2 units left or right. Any
	/// other rail slides -4. Each of these takes 1 second. MoveForward travels 30 units toward -z
	/// over 2 seconds.
	/// </summary>
	void OnTriggerSensored()
	{
		if (_MoveType == EMoveType.MoveRightLeft)
		{
            Vector3 vec3Dir = new Vector3(1.0f, 0.0f, 0.0f);
            if(getRailNum() == -1)
            {
                iTween.MoveBy(gameObject, iTween.Hash("time", 1f, "delay", 0, "easetype", "easeincubic" , "amount", vec3Dir * 4.0f, "oncomplete", "", "oncompletetarget", this.gameObject));
            }
            else if(getRailNum() == 0)
            {
                // The integer overload of Random.Range excludes its upper bound, so this yields 0
                // or 1 and gives an even chance of -1 or +1.
                float halfR = Random.Range(0, 2) == 0 ? -1.0f : 1.0f;
                iTween.MoveBy(gameObject, iTween.Hash("time", 1f, "delay", 0, "easetype", "linear", "amount", vec3Dir * 2.0f * halfR, "oncomplete", "", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveBy(gameObject, iTween.Hash("time", 1f, "delay", 0, "easetype", "easeincubic" , "amount", vec3Dir * -4.0f, "oncomplete", "", "oncompletetarget", this.gameObject));
            }
        }
        else if (_MoveType == EMoveType.MoveForward)
		{
            iTween.MoveBy(gameObject, iTween.Hash("time", 2f, "delay", 0, "easetype", "linear", "amount", new Vector3(0.0f, 0.0f, -30.0f), "oncomplete", "", "oncompletetarget", this.gameObject));

		}
	}

	void OnTriggerEnter(Collider col)
	{


	}

	void OnTriggerExit(Collider col)
	{
	}

	void OnCollisionEnter(Collision col)
	{
	}

	/// <summary>
	/// Every branch except 10/13/15 swaps the mesh collider for a trigger box. Only the first three
	/// branches go on to setupSensor, so obstacles in the final else never move whatever their
	/// _MoveType.
	/// </summary>
	public override void setupCollider ()
	{
		if(_SubType == 0 || _SubType == 4)
		{ // fix
			MeshCollider meshCollider = GetComponent<MeshCollider>();
			if (meshCollider)
			{
				// Unity destroys the component only after the current update, so it still exists
				// for the rest of this call.
				DestroyObject(meshCollider);
			}
			
			// Adds a box only when none is present, so repeated calls don't stack boxes. A box
			// already on the prefab keeps its own isTrigger setting.
			if (this.GetComponent<BoxCollider>() == null)
			{
				BoxCollider collider = this.gameObject.AddComponent<BoxCollider>();		
				collider.isTrigger = true;
			}

			// This plain child has no RMItemSensor, so setupSensor does not find it and creates
			// its own "Sensor" child for moving types.
			GameObject newObj = new GameObject("Sensor");
			newObj.transform.parent = this.gameObject.transform;
			newObj.transform.localPosition = Vector3.zero;
			
			setupSensor();
		}
		else if(_SubType == 1)
		{ // big fix
			MeshCollider meshCollider = GetComponent<MeshCollider>();
			if (meshCollider)
			{
				DestroyObject(meshCollider);
			}
			
			if (this.GetComponent<BoxCollider>() == null)
			{
				BoxCollider collider = this.gameObject.AddComponent<BoxCollider>();		
				collider.isTrigger = true;
			}
			
			setupSensor();
		}
		else if(_SubType == 2 || _SubType == 3 || _SubType == 5 || _SubType==12)
        {
			MeshCollider meshCollider = GetComponent<MeshCollider>();
			if (meshCollider)
			{
				DestroyObject(meshCollider);
			}
			
			if (this.GetComponent<BoxCollider>() == null)
			{
				BoxCollider collider = this.gameObject.AddComponent<BoxCollider>();		
				collider.isTrigger = true;
			}
			
			setupSensor();
		}
        else if(_SubType == 10 || _SubType == 13 || _SubType == 15)
        {
            // GetComponentsInChildren includes this object's own transform, so the root changes
            // layer too.
            Transform[] transList = gameObject.GetComponentsInChildren<Transform>();
            foreach(Transform trans in transList)
            {
                trans.gameObject.layer = LayerMask.NameToLayer("Prab");
            }
        }
        else
		{		
			MeshCollider meshCollider = GetComponent<MeshCollider>();
			if (meshCollider)
			{
				DestroyObject(meshCollider);
			}
			
			if (this.GetComponent<BoxCollider>() == null)
			{
				BoxCollider collider = this.gameObject.AddComponent<BoxCollider>();		
				collider.isTrigger = true;
			}
		}
	}

	/// <summary>
	/// Does something only for the two moving types. It reuses an RMItemSensor found on this object
	/// or an active child, and otherwise builds one. Assigning OnSensored with = replaces any
	/// earlier callback. Either way the sphere trigger's radius is set from the inherited
	/// _sensingRange.
	/// </summary>
	void setupSensor()
	{
		RMItemSensor sensor = gameObject.GetComponentInChildren<RMItemSensor>();
		if(_MoveType == EMoveType.MoveRightLeft || _MoveType == EMoveType.MoveForward)
        {
			if(sensor == null)
			{
				GameObject newObj = new GameObject("Sensor");
				newObj.transform.parent = this.gameObject.transform;
				newObj.transform.localPosition = Vector3.zero;
				RMItemSensor itemSensor = newObj.AddComponent<RMItemSensor>();
				itemSensor.OnSensored = OnTriggerSensored;
				SphereCollider collider = newObj.AddComponent<SphereCollider>();
				collider.radius = _sensingRange;
				collider.isTrigger = true;
			}
			else
			{
				sensor.OnSensored = OnTriggerSensored;
				SphereCollider collider = sensor.gameObject.GetComponent<SphereCollider>();
				if(collider == null)
				{
					collider = sensor.gameObject.AddComponent<SphereCollider>();
				}

				collider.radius = _sensingRange;
				collider.isTrigger = true;
			}
		}
	}
}
