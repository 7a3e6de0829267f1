/*
 * Holds the settings and collision side of the shutter: its public stats are read by
 * RMSKill_Shutter in Awake, and SetStart sets user and target and parents the box under the user.
 * Once the shutter enables the box collider, players and NPCs entering get a Stop message with
 * IGNORE_3 and on leaving one with IGNORE_4, InBox is set while they stay, and each is added to
 * m_CollisionList. OnDestroy clears InStop and InBox on every runner recorded there.
 * playSound_Start plays a sound and spawns a dust effect under m_EffectRoot.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class RMSKill_ShutterBox : MonoBehaviour {
    // 이펙트 연결
    public GameObject m_EffectRoot;
    
    private bool m_LineOnOff = false;

    // 스텟
    public float m_MoveTime = 3.0f;
    public float m_MoveSpeed = 1.0f;
    public float m_Life = 2.0f;

    /// <summary>
    /// Set by SetStart; RMSKill_Shutter reads m_Target when the intro clip ends, so SetStart must
    /// run before then.
    /// </summary>
    [HideInInspector]
    public GameObject m_User   = null;
    [HideInInspector]
    public GameObject m_Target = null;

    private Shader m_ShaderOutLine = null;
    private Shader m_ShaderBasic = null;
    private Color m_LineColor = Color.white;
    private float m_LineTime = 1.0f;
    [HideInInspector]
    private List<RunPlayer> m_CollisionList = new List<RunPlayer>();

    // ================================================================================================================

    void Awake() {
        // Stays off until RMSKill_Shutter enables it at the end of the slide.
        GetComponent<BoxCollider>().enabled = false;
        m_ShaderOutLine = Shader.Find("ALVOVIK/Curve/ALVOVIK Mobile Diffuse vertexLit OutLine(One Directional Lights)");
        m_ShaderBasic = Shader.Find("ALVOVIK/Curve/ALVOVIK Mobile Diffuse vertexLit (One Directional Lights)");
    }

    /// <summary>
    /// Parents the box to the user at zero offset so it follows the user during the intro clip.
    /// </summary>
    public void SetStart(GameObject user, GameObject target) {
        m_User      = user;
        m_Target    = target;

        transform.parent = m_User.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }
    
	// ================================================================================================================

    void OnDestroy() {
        // Runners destroyed in the meantime compare equal to null under Unity's check and are
        // skipped.
        foreach(RunPlayer _player in m_CollisionList) {
            if(_player) {
                _player.InStop = false;
                _player.InBox = false;
                SetShader(_player.PooledObject, false);
            }
        }
    }

    // ================================================================================================================

	void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            if (other.gameObject.transform.root.GetComponent<PlayerController>()){
              
                PlayerController _Owner = other.gameObject.transform.root.GetComponent<PlayerController>();
                ColliderMessage msg = new ColliderMessage();
                msg.colType = ColliderType.Stop;
                msg.type = ObstaclesType.IGNORE_3;
                ObstacleEvent.Instance.ObstacleEventFirePC("PLAYER", msg);

                m_CollisionList.Add(other.gameObject.transform.root.GetComponent<PlayerController>() as RunPlayer);

                SetShader(_Owner.PooledObject, true);
            }           
        }

        if(other.CompareTag("NPC")) {
            if ( other.gameObject.transform.root.GetComponent<NPCController>()){
              
                NPCController _Owner = other.gameObject.transform.root.GetComponent<NPCController>();
                ColliderMessage msg = new ColliderMessage();
                msg.colType = ColliderType.Stop;
                msg._id = _Owner.id;
                msg.type = ObstaclesType.IGNORE_3;
                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", msg);

                m_CollisionList.Add(other.gameObject.transform.root.GetComponent<NPCController>() as RunPlayer);

                SetShader(_Owner.PooledObject, true);
            }
        }
	}

	/// <summary>
	/// Sets InBox on every physics step while inside; the exit handler does not clear it, only
	/// OnDestroy does.
	/// </summary>
	void OnTriggerStay(Collider other) {
        if(other.CompareTag("Player")) {
            PlayerController _Owner = other.gameObject.transform.root.GetComponent<PlayerController>();
            if(_Owner!=null && _Owner.InBox == false) {
                _Owner.InBox = true;
            }
        }
        else if(other.CompareTag("NPC")) {
            NPCController _Owner = other.gameObject.transform.root.GetComponent<NPCController>();
            if(_Owner!=null && _Owner.InBox == false) {
                _Owner.InBox = true;
            }
        }
	}

	void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player")) {
            if (other.gameObject.transform.root.GetComponent<PlayerController>()) {
                PlayerController _Owner = other.gameObject.transform.root.GetComponent<PlayerController>();
                ColliderMessage _msg = new ColliderMessage();
                _msg.colType = ColliderType.Stop;
                _msg.type = ObstaclesType.IGNORE_4;
                ObstacleEvent.Instance.ObstacleEventFirePC("PLAYER", _msg);

               // Exit also adds the runner, so OnDestroy reaches it even if it was never recorded
               // on entry.
               m_CollisionList.Add( other.gameObject.transform.root.GetComponent<PlayerController>() as RunPlayer);

                SetShader(_Owner.PooledObject, false);
            }
        }

        if(other.CompareTag("NPC")) {
            if (other.gameObject.transform.root.GetComponent<NPCController>()) {
                NPCController _Owner = other.gameObject.transform.root.GetComponent<NPCController>();
                ColliderMessage _msg = new ColliderMessage();
                _msg.colType = ColliderType.Stop;
                _msg._id = _Owner.id;
                _msg.type = ObstaclesType.IGNORE_4;
                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", _msg);

                m_CollisionList.Add( other.gameObject.transform.root.GetComponent<NPCController>() as RunPlayer);

                SetShader(_Owner.PooledObject, false);
            }
        }
	}
    
    void SetShader(GameObject obj, bool set) {
    }

	// ================================================================================================================
    
    public void playSound_Start()
    {
        // Plays the start sound at the box, then spawns the dust effect only if the Effect pool
        // has that prefab; otherwise nothing else happens.
        SoundPlayer.Instance.PlaySound("ingame_item_effect_02", 1.0f, transform.position, 0.0f);

        SpawnPool effectPool = PoolManager.Pools["Effect"];

        if (effectPool.prefabs.ContainsKey("effect_dust_04"))
        {
            Transform effect = effectPool.Spawn(effectPool.prefabs["effect_dust_04"], Vector3.zero, Quaternion.identity);
            // Parenting under m_EffectRoot with zero offsets makes the dust follow the effect
            // root.
            effect.gameObject.transform.parent = m_EffectRoot.transform;
            effect.gameObject.transform.localPosition = Vector3.zero;
            effect.gameObject.transform.localRotation = Quaternion.identity;
            effect.gameObject.SetActive(true);

            ParticleSystem particle = effect.gameObject.GetComponent<ParticleSystem>();
            if (particle != null)
            {
                particle.Play();
            }
        }
    }
}
