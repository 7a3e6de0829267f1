/*
 * Plays the owner's skill animation on enter and, if no effect is held, attaches one from
 * _strEffect to the owner at _fSkillOffsetY; on exit it destroys that effect.
 */
using UnityEngine;

public class RMSkill_SJ_B : RMSkill {

	
	public RMSkill_SJ_B() {
	}
	
	private void Awake() {
		// Appends to the existing _strEffect value, so the loaded path begins with whatever it
		// held before.
		_strEffect += "Effect/EFX_Slow";
	}
	
	protected override void onEnter() {
		_Owner.animator.Skill();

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
