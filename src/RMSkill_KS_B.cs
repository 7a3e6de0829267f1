/*
 * Built with its owner passed in. On enter it plays the skill animation and attaches one effect
 * from _strEffect to the owner; on exit it destroys that effect.
 */
using UnityEngine;

public class RMSkill_KS_B : RMSkill {

	
	/// <summary>
	/// Stores the owner so onEnter can reach its animator, transform and character angles.
	/// </summary>
	public RMSkill_KS_B(PlayerController owner) {
		_Owner = owner;
		// Appending an empty string leaves _strEffect unchanged.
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
