/*
 * Swaps the global target-check delegate to a skill rule while active and restores the
 * mode-appropriate rule on exit. It also derives skill damage from the character's attack and
 * active-skill values, and onPicked zeroes _Duration when a picked object belongs to an NPC.
 */
using UnityEngine;

public class RMSkill_KS_A : RMSkill {

    private RMPicking _pickControl;
    public float _recogDist = 100.0f;

	
	public RMSkill_KS_A() {
	}

    public float getAttackDamage()
    {
        float attackDamage = GameConnector.Instance.mCharacterInfo.Stat.Attack;
        CharacterSkill skill = GameConnector.Instance.mCharacterInfo.ActiveSkill;
        // Damage is Attack + (Attack / ValueY) × Level × ValueZ. For example, Attack 80, ValueY
        // 40, Level 2 and ValueZ 5 give 80 + 2 × 10 = 100. The Level × ValueZ product is taken
        // before the float cast.
        float finalDamage = attackDamage + (attackDamage / (float)skill.ValueY) * (float)( skill.Level * skill.ValueZ );
        return finalDamage;
    }
	
	protected override void onEnter() {
		_Owner.animator.Skill();
        InGameDelegates.OnCheckTargetCondition = new InGameDelegates.onCheckTargetCondition( InGameManager.instance.OnCheckTargetCondition_Skill_KS );
	}
	
	protected override void onExit() {
        DestroyImmediate( _pickControl );

        // Restores the check for the current mode: the item check in ITEM mode, the normal check
        // otherwise.
        if ( InGameManager.instance._Mode == global::GALBENO.PACKET.eGAME_METHOD.ITEM ) {
            InGameDelegates.OnCheckTargetCondition = new InGameDelegates.onCheckTargetCondition( InGameManager.instance.OnCheckTargetCondition_Item );
        }
        else {
            InGameDelegates.OnCheckTargetCondition = new InGameDelegates.onCheckTargetCondition( InGameManager.instance.OnCheckTargetConditionNormal );
        }
	}

    private void onPicked(GameObject pickedObj) {

        float attackDamage = GameConnector.Instance.mCharacterInfo.Stat.Attack;
        CharacterSkill skill = GameConnector.Instance.mCharacterInfo.ActiveSkill;
        float finalDamage = attackDamage + (attackDamage / (float)skill.ValueY) * (float)( skill.Level * skill.ValueZ );

        Debug.Log( "* Picked(Skill) : " + pickedObj.name + ", Damage : " + finalDamage );
        GameObject pickedObjParent = pickedObj.transform.parent.parent.gameObject;

        NPCController msg = pickedObjParent.GetComponent<NPCController>();
        // Setting _Duration to zero is the only effect of a pick on an NPC; the computed damage is
        // only logged.
        if (msg) {
            _Duration = 0.0f;
        }
    }
}
