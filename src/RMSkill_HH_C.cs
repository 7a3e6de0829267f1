/*
 * Plays the owner's skill animation on enter and creates one effect from _strEffect, parented to
 * the owner at height _fSkillOffsetY. On exit it destroys that effect. The path and offset are
 * left untouched by Awake.
 */
using UnityEngine;

public class RMSkill_HH_C : RMSkill {

	public RMSkill_HH_C() {
	}
	
	private void Awake() {

	}
	
	protected override void onEnter() {
		_Owner.animator.Skill();

		// The null check keeps a repeated onEnter from creating a second effect while one is still
		// held.
		if ( _Eff_skill == null )
		{
			_Eff_skill = Instantiate( ResourceLoader.Instance.LoadObjectFromResources( _strEffect ) ) as GameObject;
			_Eff_skill.transform.parent = _Owner.gameObject.transform;
			_Eff_skill.transform.localPosition = new Vector3( 0.0f, _fSkillOffsetY, 0.0f );
			_Eff_skill.transform.eulerAngles = new Vector3( _Owner.CharactorRot.localEulerAngles.x, 
															_Owner.CharactorRot.localEulerAngles.y,
															_Owner.CharactorRot.localEulerAngles.z );
		}
	}
	
	protected override void onExit() {
        Destroy(_Eff_skill);
	}
	
	protected override void onUpdate() {

	}
}
