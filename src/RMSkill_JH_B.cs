/*
 * Plays the owner's skill animation on enter and creates one effect attached to the owner, using
 * _strEffect and _fSkillOffsetY; on exit it destroys that effect. _enchanted_time is not read
 * here.
 */
using UnityEngine;

public class RMSkill_JH_B : RMSkill {

    [HideInInspector]
    public float _enchanted_time;

	
	public RMSkill_JH_B() {
	}
	
	private void Awake() {
		// Appends to the value _strEffect already holds rather than replacing it, so the loaded
		// path is the earlier value followed by this string.
		_strEffect += "Effect/EFX_Shield";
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
