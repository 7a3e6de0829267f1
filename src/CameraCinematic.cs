/*
 * Plays scripted camera moves in two forms: iTween paths loaded from iTweenPath components on this
 * object, and animated camera rigs instantiated per CameraType. Play starts a path, iTween calls
 * onstart_transition, which sets Active to stop CameraController, and at the end, or on a tap
 * after the 2-second cancel window, oncomplete_transition fades out, shows the mission window and
 * fades back in. fadeIn clears the state and then either plays the next queued path when PlayAll
 * started the sequence or raises OnComplete with null. CameraPlay parents the main camera to a rig
 * under the player while a coroutine waits for the rig's animation to finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ObjectStructs;

public class CameraCinematic : MonoBehaviour
{
	/// <summary>
	/// Last argument table built by Play, kept so that TutorialStart can restart the same move.
	/// </summary>
	public Hashtable SavehHt;
    public delegate void onComplete(string path);
    public event onComplete OnComplete;

    private Vector3 _offsetHeight = new Vector3(0.0f, 2.0f, 0.0f);
    private Vector3 _storePos = Vector3.zero;
    private Quaternion _storeRot = Quaternion.identity;
    private string _pathName = string.Empty;
    /// <summary>
    /// Filled by loadScenamatics; PlayAll and fadeIn dequeue from it and nothing re-enqueues, so
    /// the sequence runs once per load.
    /// </summary>
    private Queue _pathQueue = new Queue();

    private iTweenPath _currCinematic = null;
    private Dictionary<string, iTweenPath> _dictPath = new Dictionary<string, iTweenPath>();
    private bool _activate = false;
    /// <summary>
    /// _isCanceled blocks both new Play calls and tap skipping; it is set when a path starts and
    /// cleared when _cancelTimer fires or fadeIn runs.
    /// </summary>
    private bool _isCanceled = false;
    private bool _isPlayable = false;
    private bool _playAll = false;
    private GameObject _objLookat = null;
    private RMConstTimer _cancelTimer = null;

    // 루트 트랜스폼
    private GameObject m_CameraObject = null;

	/// <summary>
	/// Setting Active also toggles CameraController's _canMove, handing the camera between the
	/// cinematic and the follow camera.
	/// </summary>
	public bool Active
	{
		get { return _activate; }
		set
		{ 
			_activate = value;
			if (_activate == true)
			{
				CameraController.instance._canMove = false;
			}
			else
			{
                CameraController.instance._canMove = true;
			}
		}
	}
	
    public bool IsPlayable
    {
        get { return _isPlayable; }
        set { _isPlayable = value; }
    }
    
    /// <summary>
    /// Set to the latest instance in Awake; Instance falls back to finding or adding the component
    /// on InGameManager's object.
    /// </summary>
    static CameraCinematic _instance = null;

    // Get Instance and Constuctor
    void Awake()
    {
        _instance = this;
        useGUILayout = false;

        loadScenamatics();
    }

    private void loadScenamatics()
    {
        // 모든 trans를 로드하고 Queue에 담음
        _dictPath.Clear();
        _pathQueue.Clear();

        // Duplicate pathName values keep only the last path in the dictionary, while every path
        // still goes into the queue.
        Component[] paths = this.gameObject.GetComponents(typeof(iTweenPath));
        foreach (iTweenPath path in paths)
        {
            _dictPath[path.pathName] = path;
            _pathQueue.Enqueue(path);
        }
    }

    public iTweenPath Path(string name)
    {
        // The dictionary indexer throws KeyNotFoundException for a name that was not loaded.
        return _dictPath[name];
    }

    public static CameraCinematic Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = InGameManager.instance.gameObject.GetComponent<CameraCinematic>();
                if (_instance == null)
                {
                    _instance = InGameManager.instance.gameObject.AddComponent<CameraCinematic>();
                }
            }

            return _instance;
        }
    }

    void Update()
    {
        if (_cancelTimer != null)
        {
            // Two seconds after a path starts, taps are accepted again for skipping.
            if (_cancelTimer.checkFireTime())
            {
                _isCanceled = false;
                _cancelTimer = null;
            }
        }
    }

    void LateUpdate()
    {
        // Active 시 카메라 컨트롤
        if (_currCinematic != null && _activate == true)
        {
            if (_currCinematic.lookAtObj == null)
			{
                return;
			}
			else
			{
				// Each frame re-aims the camera at the look object raised by _offsetHeight, then
				// eases its rotation toward the unraised look direction at 0.1 times frame time.
				iTween.MoveUpdate(_currCinematic.targetObj, iTween.Hash("looktarget", _currCinematic.lookAtObj.transform.position + _offsetHeight, "looktime", 0.0f));
                Quaternion desiredRotQ = Quaternion.LookRotation(_currCinematic.lookAtObj.transform.position - _currCinematic.targetObj.transform.position);
                _currCinematic.targetObj.transform.rotation = Quaternion.Slerp(_currCinematic.targetObj.transform.rotation, desiredRotQ, Time.deltaTime * 0.1f);
			}
            
            if (_isCanceled == false)
		    {
                // && binds tighter than ||, so this means an ended first touch or a left mouse
                // release. Skipping sets _isCanceled first so it cannot fire twice, stops the
                // tween and runs the same end sequence as a normal finish.
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0))
			    {
					InGameManager.instance.bGameStart = true;
                    _isCanceled = true;
                    iTween.Stop(_currCinematic.targetObj);
				    oncomplete_transition();
			    }
		    }
        }
    }

    public void PlayAll(GameObject objLookat)
    {
        _playAll = true;
        _objLookat = objLookat;

        // PlayAll only starts the first path; _playAll makes fadeIn continue with the rest of the
        // queue.
        if (_pathQueue.Count > 0)
        {
            iTweenPath path = _pathQueue.Dequeue() as iTweenPath;
            if (path != null)
            {
                path.targetObj = Camera.main.gameObject;
                path.lookAtObj = objLookat;
            }

            Play(path.pathName, false);
        }
        else
        {
            RMDebug.Log("No Cinematic clips");
        }
    }


    public void Play(string name, bool islocal, GameObject lookAtObj = null , bool has_complete_callback = true , bool isPlayable = false)
    {
        // Refused while a path is active or during the cancel window, so calls made then are
        // dropped, not queued.
        if (_activate || _isCanceled)
        {
            return;
        }

        _currCinematic = _dictPath[name];
		_isPlayable = isPlayable;
        if (_currCinematic != null)
        {
            _currCinematic.targetObj = Camera.main.gameObject;
            if (lookAtObj == null)
			{
                _currCinematic.lookAtObj = this.gameObject;
			}
			else
			{
				_currCinematic.lookAtObj = lookAtObj;
			}
            _pathName = name;

            Hashtable ht = new Hashtable();

            ht.Add("path", _currCinematic.nodes.ToArray());
            ht.Add("time", _currCinematic._time);
            ht.Add("speed", _currCinematic._speed);
            ht.Add("delay", _currCinematic._delay);
            ht.Add("easetype", _currCinematic._easetype);
            ht.Add("looptype", _currCinematic._looptype);
            ht.Add("onstart", "onstart_transition");
            ht.Add("onstarttarget", this.gameObject);


            // Without the complete callback, the fade, mission window and OnComplete do not follow
            // the path's end.
            if (has_complete_callback == true)
            {
                ht.Add("oncomplete", "oncomplete_transition");
                ht.Add("oncompletetarget", this.gameObject);
            }

            ht.Add("movetopath", false);
			ht.Add("islocal", islocal);			

			SavehHt = ht;
            iTween.MoveTo(_currCinematic.targetObj, ht);
        }
        else
        {
            RMDebug.Log("No Cinematic : " + name);
        }
    }

	public void TutorialStart()
	{
		iTween.MoveTo(_currCinematic.targetObj, SavehHt);
	}
	
	void onstart_transition()
	{
		Active = true;
		// Setting _isCanceled here makes the first 2 seconds unskippable until _cancelTimer clears
		// it.
		_isCanceled = true;
        _storePos = Camera.main.transform.position;
        _storeRot = Camera.main.transform.rotation;
        _cancelTimer = new RMConstTimer(2.0f);
    }

    void oncomplete_transition()
    {
        // Chain: fade out over 1 s, fadeOut then fades in over 1 s, and fadeIn finishes the
        // cinematic.
        FadeEffect.instance.FadeOut(fadeOut, 1.0f);
        SingleObject<InGameUIMgr>.instance.ShowMissionWindow();
    }

    void fadeOut()
    {
        FadeEffect.instance.FadeIn(fadeIn, 1.0f);
    }

	public void fadeIn()
	{
		Active = false;
        _isCanceled = false;
        _isPlayable = true;

		if(_pathQueue.Count > 0 && _playAll)
        {
            iTweenPath path = _pathQueue.Dequeue() as iTweenPath;
            if (path != null)
            {
				// Play stores the new path's name in _pathName first, so OnComplete receives the
				// name of the path that is now starting.
				Play(path.pathName, false);
				CameraCinematic.onComplete tmp;
				// The handler is copied under a lock and then checked for null, so the value
				// tested is the value invoked.
				lock(this)
				{
					tmp = OnComplete;
				}

				if (tmp != null)
				{
					tmp(_pathName);
				}
            }

        }
        else
        {
            CameraCinematic.onComplete tmp;
            lock (this)
            {
                tmp = OnComplete;
            }

            if (tmp != null)
            {
                tmp(null);
            }

			_currCinematic = null;
			// Without arguments this stops every iTween in the scene, not only the camera's.
			iTween.Stop();
		}
	}

    public void CameraPlay(CameraType type , bool play_end = false)
    {
        // An earlier rig is torn down first: its PlayEnd coroutine is stopped and the camera goes
        // back under the player.
        if (m_CameraObject)
        {
            StopAllCoroutines();

            Camera.main.transform.parent = InGameManager.instance.Player.transform;
            DestroyObject(m_CameraObject);
            m_CameraObject = null;
        }

        CameraController.instance._canMove = false;


        GameObject instance = null;

        switch (type)
        {
            case CameraType.CameraStart:
            {
                instance = GameObject.Instantiate(InGameManager.instance.m_CameraStart) as GameObject;
            }
            break;
            case CameraType.CameraClear:
            {
                instance = GameObject.Instantiate(InGameManager.instance.m_CameraClear) as GameObject;
                
            }
            break;
            case CameraType.CameraNameplateDie:
            {
                instance = GameObject.Instantiate(InGameManager.instance.m_CameraNameplateDie) as GameObject;
                
            }
            break;
            case CameraType.CameraObstacleDie:
            {
                instance = GameObject.Instantiate(InGameManager.instance.m_CameraObstacleDie) as GameObject;
            }
            break;
        }

        // The rig is named after its type; isPlayingCamera and NpcCheck compare against the name
        // CameraStart.
        instance.name = type.ToString();

        // The rig sits at the origin of the player's PlayerRotation child, and the camera sits at
        // the rig's origin turned 180 degrees about the up axis.
        Transform parent = InGameManager.instance.Player.transform.FindChild("PlayerRotation");

        instance.transform.parent = parent;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localRotation = Quaternion.identity;
            
		Camera.main.transform.parent = instance.transform;
		Camera.main.transform.localPosition = Vector3.zero;
        Camera.main.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);

        m_CameraObject = instance;

        StartCoroutine(PlayEnd(play_end));
    }

    /// <summary>
    /// Polls once per frame until the rig's Animation stops, hiding NPCs in view meanwhile. With
    /// play_end true, the rig and the disabled follow camera are left in place after the animation
    /// ends.
    /// </summary>
    IEnumerator PlayEnd(bool play_end)
    {
        while (true)
        {
            Animation anim = m_CameraObject.GetComponent<Animation>();

            if (anim.isPlaying == false)
                break;

            NpcCheck();

            yield return 0;
        }


        if (play_end == false)
        {
            CameraController.instance._canMove = true;
            Camera.main.transform.parent = InGameManager.instance.Player.transform;
            DestroyObject(m_CameraObject);
            m_CameraObject = null;
        }
    }

    /// <summary>
    /// True only while the start rig exists. In every other case it also triggers
    /// oncomplete_transition, so each false result starts a fade and shows the mission window.
    /// </summary>
    public bool isPlayingCamera()
    {
        if (m_CameraObject)
        {
            if (m_CameraObject.name == "CameraStart")
            {
                return true;
            }
        }


        oncomplete_transition();
        return false;
    }

    void NpcCheck()
    {
        if (m_CameraObject.name == "CameraStart")
        {
            return;
        }


        RaycastHit hit;

        // Casts 100 units forward on the NPC layer only; the first NPC hit has every renderer
        // under its root disabled, and nothing here re-enables them.
        bool res = Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 100.0f, 1<<LayerMask.NameToLayer("NPC"));
        
        if (res)
        {
            Renderer[] renderers = hit.collider.transform.root.GetComponentsInChildren<Renderer>();

            foreach (Renderer render in renderers)
            {
                render.enabled = false;
            }
        }
    }

}
