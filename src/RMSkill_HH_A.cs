/*
 * Plays the owner's skill animation and turns auto-play on for the owner on enter and off on exit,
 * destroying any effect object on exit. Awake sets an effect path and offset, but onEnter here
 * creates no effect.
 */
using UnityEngine;

public class RMSkill_HH_A : RMSkill {

	public RMSkill_HH_A() {
	}
	
	private void Awake() {
		_strEffect = "Effect/EFX_Dash";
		_fSkillOffsetY = 0.0f;
	}
	
	protected override void onEnter() {
		_Owner.animator.Skill();

		Util.SetAutoPlay(_Owner.gameObject, true);
    }

	protected override void onExit() {
        Util.SetAutoPlay(_Owner.gameObject, false);
        if (_Eff_skill) {
			Destroy(_Eff_skill);
		}
	}
	
	protected override void onUpdate() {
		if (_Eff_skill) {
			// Turns any existing effect to match the owner's character angles, with yaw reduced by
			// 90 degrees (a yaw of 180 becomes 90). It is re-applied on each update.
			_Eff_skill.transform.eulerAngles = new Vector3( _Owner.CharactorRot.localEulerAngles.x,
															_Owner.CharactorRot.localEulerAngles.y - 90.0f,
															_Owner.CharactorRot.localEulerAngles.z );
		}
	}
}
