/*
 * Plays the owner's skill animation on enter and, if no effect is held, attaches the effect from
 * _strEffect to the owner at _fSkillOffsetY; on exit it destroys the effect.
 */
using UnityEngine;

public class RMSkill_JK_B : RMSkill {

	
	public RMSkill_JK_B() {
	}
	
	private void Awake() {
		// Appends rather than assigns, so any path already in _strEffect comes first.
		_strEffect += "Effect/EFX_kim_Skill";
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
