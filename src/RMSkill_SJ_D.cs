/*
 * On enter, plays the skill animation, attaches an effect to the owner and sets the owner's
 * REVIVAL_FORCE status flag. On exit it clears the flag and destroys the effect.
 */
using UnityEngine;

public class RMSkill_SJ_D : RMSkill {

	
	public RMSkill_SJ_D() {
	}
	
	private void Awake() {
		// Appends to the value already in _strEffect instead of replacing it.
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
            // Sets the flag only when a new effect is created, so an onEnter with an effect
            // already held leaves the status unchanged. The OR keeps all other flags.
            _Owner.CharacterStatus |= RunPlayer.EStatus.REVIVAL_FORCE;
		}
	}
	
	protected override void onExit() {
        // Clears only REVIVAL_FORCE; the AND with its complement leaves every other status bit as
        // it was.
        _Owner.CharacterStatus &= ~RunPlayer.EStatus.REVIVAL_FORCE;
		Destroy(_Eff_skill);
	}
	
	protected override void onUpdate() {

	}
}
