/*
 * Plays the owner's skill animation on enter and, if no effect is held, loads the effect at
 * _strEffect and attaches it to the owner with a vertical offset and the owner's character angles.
 * On exit it destroys the effect.
 */
using UnityEngine;

public class RMSkill_HH_D : RMSkill {

	public RMSkill_HH_D() {
	}
	
	private void Awake() {

	}
	
	protected override void onEnter() {
		_Owner.animator.Skill();

		if ( _Eff_skill == null )
		{
			_Eff_skill = Instantiate( ResourceLoader.Instance.LoadObjectFromResources( _strEffect ) ) as GameObject;
			// Parenting to the owner makes the effect follow the owner's movement; the local
			// position then offsets it only on the y axis.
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
