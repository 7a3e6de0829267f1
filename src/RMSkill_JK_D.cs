/*
 * While active, swaps the global target-check delegate for a skill variant and computes skill
 * damage from the character's stats. On exit it restores the delegate that matches the game mode.
 * onPicked logs the damage for a picked object and zeroes _Duration when that object belongs to an
 * NPC.
 */
using UnityEngine;

public class RMSkill_JK_D : RMSkill {

    private RMPicking _pickControl;
    public float _recogDist = 100.0f;

	
	public RMSkill_JK_D() {
	}

    public float getAttackDamage()
    {
        float attackDamage = GameConnector.Instance.mCharacterInfo.Stat.Attack;
        CharacterSkill skill = GameConnector.Instance.mCharacterInfo.ActiveSkill;
        // Computes Attack + (Attack / ValueY) × (Level × ValueZ). For example, Attack 100, ValueY
        // 50, Level 3 and ValueZ 10 give 100 + 2 × 30 = 160. ValueY must be nonzero.
        float finalDamage = attackDamage + (attackDamage / (float)skill.ValueY) * (float)( skill.Level * skill.ValueZ );
        return finalDamage;
    }
	
	protected override void onEnter() {
		_Owner.animator.Skill();
        // Overwrites the shared static delegate, so target checks everywhere use the skill rule
        // until onExit replaces it.
        InGameDelegates.OnCheckTargetCondition = new InGameDelegates.onCheckTargetCondition( InGameManager.instance.OnCheckTargetCondition_Skill_KS );
	}
	
	protected override void onExit() {
        DestroyImmediate( _pickControl );

        // ITEM mode gets the item check; every other mode gets the normal check.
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
        // Expects the picked object to sit two levels below the object that may carry
        // NPCController.
        GameObject pickedObjParent = pickedObj.transform.parent.parent.gameObject;

        NPCController msg = pickedObjParent.GetComponent<NPCController>();
        if (msg) {
            _Duration = 0.0f;
        }
    }
}
