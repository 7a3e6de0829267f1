/*
 * Takes its owner in the constructor, then on enter plays the skill animation and creates one
 * effect under the owner at _fSkillOffsetY; on exit it destroys it.
 */
using UnityEngine;

public class RMSkill_KS_C : RMSkill {

	
	/// <summary>
	/// Keeps the owner for later use by onEnter.
	/// </summary>
	public RMSkill_KS_C(PlayerController owner) {
		_Owner = owner;
		// Appending an empty string does not change _strEffect.
		_strEffect += "";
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
