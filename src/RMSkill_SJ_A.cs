/*
 * Slows NPCs that come near the owner while the skill runs. Each update measures every NPC's
 * distance on the x/z plane. An NPC that is in range and not too far behind gets a per-NPC effect
 * and reduced animation and move speed; any other NPC has its effect hidden and its speed
 * restored. On exit all NPCs get normal speeds back and every effect is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RMSkill_SJ_A : RMSkill {

    public float _attackRange = 35.0f;
    /// <summary>
    /// Maps an NPC id to the effect created for it, so each NPC gets at most one effect, reused by
    /// toggling it active.
    /// </summary>
    private Dictionary<int, GameObject> _dic_effect = new Dictionary<int, GameObject>();

	
	public RMSkill_SJ_A() {
	}
	
	private void Awake() {
		_strEffect = "Effect/EFX_Slow";
		_fSkillOffsetY = 0.2f;
	}
	
	protected override void onEnter() {
		_Owner.animator.Skill();
	}
	
	protected override void onExit() {
		NPCController npc = null;
		// Restores run animation speed and normal movement speed for every NPC on exit.
		for (int i = 0; i < InGameManager.instance._NPCPlayers.Count; ++i) {
			npc = InGameManager.instance._NPCPlayers[i];
			npc.animator.setSpeed (GameConnector.Instance.mParameters.AniSpeed_Run);
			npc.SetSpeed( GameConnector.Instance.mParameters.Speed_normal );
		}

        // The dictionary is cleared after destroying its effects so a later activation builds
        // fresh ones.
        foreach ( GameObject effect in _dic_effect.Values ) {
            Destroy(effect);
        }
        _dic_effect.Clear();
	}
	
	protected override void onUpdate() {
		
		NPCController npc = null;
		for (int i = 0; i < InGameManager.instance._NPCPlayers.Count; ++i) {
			npc = InGameManager.instance._NPCPlayers[i];
			
			Vector3 dist = npc.gameObject.transform.position - _Owner.gameObject.transform.position;
			// Ignores height. An NPC at dx 20, dz 25 is sqrt(400 + 625) ≈ 32 units away, which is
			// inside the default range of 35.
			float dist_npcPlayer = Mathf.Sqrt (Mathf.Pow (dist.x, 2) + Mathf.Pow (dist.z, 2));
			
			// dist.z > -3 excludes NPCs more than 3 units behind the owner on z, even when they
			// are close.
			if (dist_npcPlayer < _attackRange && dist.z > -3.0f) {
                if ( !_dic_effect.ContainsKey(npc.id) ) {
                    GameObject eff_skill = Instantiate( ResourceLoader.Instance.LoadObjectFromResources( _strEffect ) ) as GameObject;
			        eff_skill.transform.parent = npc.gameObject.transform;
			        eff_skill.transform.localPosition = new Vector3( 0.0f, _fSkillOffsetY, 0.0f );
                    eff_skill.transform.eulerAngles = new Vector3( npc.CharactorRot.localEulerAngles.x, 
                                                                    npc.CharactorRot.localEulerAngles.y,
                                                                    npc.CharactorRot.localEulerAngles.z );
                    _dic_effect[npc.id] = eff_skill;;
                }
                _dic_effect[npc.id].SetActive(true);
                npc.animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Slow);
                // Halves the normal move speed; for example, a normal speed of 8 becomes 4.
                npc.SetSpeed( GameConnector.Instance.mParameters.Speed_normal * 0.5f );
			}
			else {
                // Only an NPC that already has an effect needs it hidden; NPCs never in range have
                // no entry.
                if ( _dic_effect.ContainsKey(npc.id) ) {
                    _dic_effect[npc.id].SetActive(false);
                }
                npc.animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
                npc.SetSpeed( GameConnector.Instance.mParameters.Speed_normal );
			}

		}
	}
}
