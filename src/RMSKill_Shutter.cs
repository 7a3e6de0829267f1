/*
 * Drives a shutter obstacle through the states kept in m_AniState: an intro clip while the box
 * hangs on its user, a timed slide along a road spline, then installation, a loop lasting m_Life
 * seconds, and an end clip followed by destruction of the box. Awake copies timing from the
 * RMSKill_ShutterBox two parents up and hides meshes and the trigger. Update moves between states
 * when the current clip stops and counts down the life. FixedUpdate moves the object during the
 * slide and, when the move time runs out, shows it and turns its colliders on. GetCurrentPos and
 * CheckNewWay find the road beneath it with downward line casts on the Ground layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RMSKill_Shutter : MonoBehaviour {
    /// <summary>
    /// Animation on the box; its transform also serves as CharactorPos and CharactorRot, so moving
    /// it moves the visible shutter. While it is null, both update loops return at once.
    /// </summary>
    private Animation   m_Animation	    = null;
    /// <summary>
    /// State changes: -2 to -1 in Update when the intro clip stops, -1 to 0 in FixedUpdate when
    /// m_MoveTime passes zero, 0 to 1 when the Start clip stops, 1 to 2 when m_Life passes zero,
    /// and in 2 Out is started once the End clip stops.
    /// </summary>
    private int 		m_AniState		= 0; // -2:등장 -1:이동 0:설치  1:유지  2:사라짐

    /// <summary>
    /// Seconds of sliding in state -1, counted down by the fixed step; with 3.0 s and a 0.02 s step
    /// that is 150 physics steps.
    /// </summary>
    private float 		m_MoveTime		= 3.0f;
	/// <summary>
	/// Road distance per second; FowardMove multiplies it by the fixed step, so 1.0 gives 0.02
	/// units per step at 0.02 s.
	/// </summary>
	private	float	    m_MoveSpeed	    = 1.0f;
    /// <summary>
    /// Seconds spent in the loop state; it is also passed to the UI countdown cast to int, so 2.7
    /// shows as 2.
    /// </summary>
    private float       m_Life          = 2.0f;
    
    /// <summary>
    /// Road segment being followed; moveTM is the position parameter on it, advanced in place by
    /// RoadUnit.Move through ref.
    /// </summary>
    private RoadUnit wayPoint = null;
    private float moveTM = 0f;
    private Transform CharactorPos;
    private Transform CharactorRot;

    /// <summary>
    /// Grandparent object holding the RMSKill_ShutterBox, the Animation and the box collider; Out
    /// destroys it, taking this object with it.
    /// </summary>
    private GameObject m_Box        = null;
    
    // ================================================================================================================

    void Awake() {
        // Parent에 정보가 있다.
        m_Box               = transform.parent.parent.gameObject;

        // The grandparent must carry RMSKill_ShutterBox or the next lines fail; the values are
        // copied once, so later changes on the box are not seen here.
        RMSKill_ShutterBox  shutter = m_Box.GetComponent<RMSKill_ShutterBox>();

        m_MoveTime          = shutter.m_MoveTime;
        m_MoveSpeed         = shutter.m_MoveSpeed;
        m_Life              = shutter.m_Life;

        m_Animation         = m_Box.GetComponent<Animation>();
        // Intro clip; when it stops, Update detaches the box and moves into the slide state.
        m_Animation.Play("DroneShotLong");

        m_AniState          = -2;

        // Rot, Pos	
        CharactorRot = CharactorPos = m_Animation.transform;

        // Meshes stay hidden through the intro and the slide and are enabled again when the move
        // time runs out.
        foreach(MeshRenderer _renderer in transform.parent.GetComponentsInChildren<MeshRenderer>()) {
            _renderer.enabled = false;
        }

        // 콜라이더 끔
        GetComponent<BoxCollider>().enabled = false;

        // Resets the trigger to its parent's origin so the collider lines up with the box.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// The flag is written straight to Renderer.enabled, so passing true shows the renderers and
    /// false hides them.
    /// </summary>
    void RenderHide(Transform t, bool hide) {
        foreach(Renderer r in t.GetComponentsInChildren<Renderer>()) {
            r.enabled = hide;
        }
    }

    /// <summary>
    /// Only state -1 does anything here; running on the physics step keeps the slide distance the
    /// same per step.
    /// </summary>
    void FixedUpdate() {

        if(m_Animation == null) {
            return;
        }
		
        if(m_AniState == -1)		// Start 전 이동
		{
            Vector3 pos;
            // wayPoint is null when no road was found at the end of the intro; the object then
            // stays put while the timer still runs down.
            if (wayPoint != null) {
                pos = FowardMove();
                // Lifts the shutter 0.1 above the road point.
                CharactorPos.localPosition = pos + new Vector3(0.0f, 0.1f, 0.0f);
            }

            m_MoveTime -= Time.fixedDeltaTime;
			if (m_MoveTime < 0.0f) {
                RenderHide(m_Animation.transform, true);
                // Animation 시작
                m_Animation.Play("Start");
                m_MoveTime      = 0.0f;
                m_Animation.Play();
                m_AniState      = 0;

                foreach(MeshRenderer _renderer in transform.parent.GetComponentsInChildren<MeshRenderer>()) {
                    _renderer.enabled = true;
                }

                // 콜라이더 켬
                GetComponent<BoxCollider>().enabled = true;
                // Both the shutter's own trigger and the box collider are enabled, so
                // RMSKill_ShutterBox starts receiving trigger events from here on.
                m_Box.GetComponent<BoxCollider>().enabled = true;

                // Rot, Pos 갱신
                float tm = 0;
                RoadUnit w;
                // Samples the road again at the final spot and takes one more step so the
                // installed shutter sits on and faces along the road.
                if (GetCurrentPos(out w, out tm))
                {
                  
                    wayPoint = w;
                    moveTM = tm;
                }
                if (wayPoint != null) {
                    pos = FowardMove();
                    m_Animation.transform.localPosition = pos + new Vector3(0.0f, 0.1f, 0.0f);
                }

                // Starts the UI countdown with the whole seconds of m_Life.
                StartCoroutine( SingleObject<InGameUIMgr>.instance.ShutterTimeCount((int)m_Life));
            }
		}
    }

	void  Update  ()
	{
		if (m_Animation == null) {
			return;
		}
				
        // State changes below wait for the current clip to stop; the life countdown after this
        // block runs every frame.
        if(!m_Animation.isPlaying) {
            if(m_AniState == -2) {
                m_AniState          = -1;

                RenderHide(m_Animation.transform, false);

                // Detaches from the user; with no parent, localPosition and localRotation are
                // world values, so the box lands exactly on the target's pose.
                m_Box.transform.parent          = null;
                m_Box.transform.localPosition   = m_Box.GetComponent<RMSKill_ShutterBox>().m_Target.transform.position;
                m_Box.transform.localRotation   = m_Box.GetComponent<RMSKill_ShutterBox>().m_Target.transform.rotation;

                float tm = 0;
                RoadUnit w;
                // If no road is found here, wayPoint stays null, and the slide in state -1 is
                // skipped.
                if (GetCurrentPos(out w, out tm))
                {                
                    wayPoint = w;
                    moveTM = tm;
                }
                else
                {
                    Debug.Log("Shutter Error!!!");
                }
            }
            else if(m_AniState == 0) {
                // Start clip has ended, so the looping clip takes over and the life countdown
                // begins.
                m_Animation.Play("Loop");
                m_AniState = 1;
            }
            else if(m_AniState == 2) {
                StartCoroutine(Out());
            }
        }

        if(m_AniState == 1) {
            // Counts life down by smoothed frame time; 2.0 s lasts about 120 frames at 60 fps.
            m_Life              -= Time.smoothDeltaTime;

            if(m_Life < 0.0f) {
                m_Life          = 0.0f;
                m_AniState      = 2;
                // Once this clip stops, Update starts Out.
                m_Animation.Play("End");
            }
        }
	}

    /// <summary>
    /// Turns off the shutter's trigger, after one second the box collider, and after another second
    /// destroys the box and everything under it.
    /// </summary>
    IEnumerator Out() {
        GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        m_Box.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        DestroyObject(m_Box.gameObject);
    }

    // ================================================================================================================
	// Player 충돌

	void OnTriggerEnter(Collider other) {
        // Player contact sends a Stop message with IGNORE_1; the NPC branch below adds the NPC id,
        // which the player message does not carry.
        if (other.CompareTag("Player")) {
            if(other.gameObject.transform.root.GetComponent<PlayerController>()) {
                PlayerController _Owner = other.gameObject.transform.root.GetComponent<PlayerController>();
                ColliderMessage msg = new ColliderMessage();
                msg.colType = ColliderType.Stop;
                msg.type = ObstaclesType.IGNORE_1;
                ObstacleEvent.Instance.ObstacleEventFirePC("PLAYER", msg);
            }            
        }

        if(other.CompareTag("NPC")) {
            if(other.gameObject.transform.root.GetComponent<NPCController>()) {
                NPCController _Owner = other.gameObject.transform.root.GetComponent<NPCController>();
                ColliderMessage msg = new ColliderMessage();
                msg.colType = ColliderType.Stop;
                msg._id = _Owner.id;
                msg.type = ObstaclesType.IGNORE_1;
                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", msg);
            }
        }
	}

    // 충돌 끝
    void OnTriggerExit(Collider other) {
        // Leaving sends the same Stop message with IGNORE_2 in place of IGNORE_1.
        if(other.CompareTag("Player")) {
            if(other.gameObject.transform.root.GetComponent<PlayerController>()) {
                PlayerController _Owner = other.gameObject.transform.root.GetComponent<PlayerController>();
                ColliderMessage msg = new ColliderMessage();
                msg.colType = ColliderType.Stop;
                msg.type = ObstaclesType.IGNORE_2;
                ObstacleEvent.Instance.ObstacleEventFirePC("PLAYER", msg);
            }
        }

        if(other.CompareTag("NPC")) {
            if(other.gameObject.transform.root.GetComponent<NPCController>()) {
                NPCController _Owner = other.gameObject.transform.root.GetComponent<NPCController>();
                ColliderMessage msg = new ColliderMessage();
                msg.colType = ColliderType.Stop;
                msg._id = _Owner.id;
                msg.type = ObstaclesType.IGNORE_2;
                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", msg);
            }
        }
    }

    // 포지션 갱신
    public bool GetCurrentPos(out RoadUnit newWay, out float newTf) {
        // These defaults are what callers get when it returns false.
        newWay = null;
        newTf = 0.0f;

        RaycastHit hit;
        Vector3 start = new Vector3(CharactorPos.transform.position.x, 1.0f, CharactorPos.transform.position.z);
        Vector3 end = new Vector3(CharactorPos.transform.position.x, -10.0f, CharactorPos.transform.position.z);
        if (Physics.Linecast(start, end, out hit, 1 << LayerMask.NameToLayer("Ground"))) {
            if (hit.collider.transform.parent.name.Contains("Center")) {
                newWay = hit.collider.transform.parent.GetComponent<RoadUnit>();
                newTf = newWay.GetNearestPoint(hit.point);
                return true;
            }            
        }

        Vector3 offset = CharactorRot.transform.right * 2f;
        if (Physics.Linecast(start -offset, end - offset, out hit, 1 << LayerMask.NameToLayer("Ground"))) {
            if (hit.collider.transform.parent.name.Contains("Center")) {
                newWay = hit.collider.transform.parent.GetComponent<RoadUnit>();
                newTf = newWay.GetNearestPoint(hit.point);
                return true;
            }
        }

        if (Physics.Linecast(start + offset, end + offset, out hit, 1 << LayerMask.NameToLayer("Ground"))) {
            if (hit.collider.transform.parent.name.Contains("Center")) {
                newWay = hit.collider.transform.parent.GetComponent<RoadUnit>();
                newTf = newWay.GetNearestPoint(hit.point);
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Advances along wayPoint by one fixed step's distance and turns the object to the road
    /// tangent; when Move sets dir to -1 it looks for another road ahead and, on success, returns a
    /// point on that road.
    /// </summary>
    private Vector3 FowardMove() {
        float dis = m_MoveSpeed * Time.fixedDeltaTime;
        int dir = 1;
        Vector3 pos = wayPoint.Move(ref moveTM, ref dir, dis);
        // Rotation is set before CheckNewWay so its forward probe uses the updated heading.
        CharactorRot.forward = wayPoint.GetTangent(moveTM);

        if (dir == -1)
        {
            Vector3 newPos = Vector3.zero;
            if (CheckNewWay(dir, out newPos))
            {
                pos = newPos;
                dir = 1;
            }
            else
            {
                RMDebug.Log("have no way!!!");
            }
        }
        return pos;
    }

    /// <summary>
    /// Casts from 1 above to 10 below the object, one unit ahead along its forward; unlike
    /// GetCurrentPos it accepts any RoadUnit on the hit collider's parent, with no name check. On
    /// success it replaces wayPoint and moveTM; otherwise it returns the current world position and
    /// FowardMove keeps the point that Move returned.
    /// </summary>
    private bool CheckNewWay(int dir, out Vector3 newPos)
    {
        RoadUnit w = null;
        float tm = 0.0f;
        
        Vector3 start = new Vector3(CharactorPos.position.x, CharactorPos.position.y + 1.0f, CharactorPos.position.z) + CharactorRot.forward * 1.0f;
        Vector3 end = new Vector3(CharactorPos.position.x, CharactorPos.position.y - 10.0f, CharactorPos.position.z) + CharactorRot.forward * 1.0f;
        RaycastHit hit;
        if (Physics.Linecast(start, end, out hit, 1 << LayerMask.NameToLayer("Ground")))
        {
            w = hit.collider.transform.parent.GetComponent<RoadUnit>();
            if (w)
            {
                tm = w.GetNearestPoint(hit.point);
                wayPoint = w;
                moveTM = tm;
                newPos = wayPoint.Interpolate(moveTM);
                return true;
            }
            else
            {
                newPos = CharactorPos.position;
                return false;
            }
        }
        else
        {
            newPos = CharactorPos.position;
            return false;
        }
    }
}
