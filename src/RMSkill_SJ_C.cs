/*
 * On enter, plays the skill animation and creates one effect parented to the owner with the
 * owner's character angles; on exit it destroys the effect.
 */
using UnityEngine;

public class RMSkill_SJ_C : RMSkill {

	
	public RMSkill_SJ_C() {
	}
	
	private void Awake() {
		// Appends rather than assigns, keeping any earlier value of _strEffect in front.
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
