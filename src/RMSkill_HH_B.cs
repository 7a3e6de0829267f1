/*
 * On enter, plays the owner's skill animation and, if no effect exists yet, instantiates the one
 * at _strEffect as a child of the owner, raised by _fSkillOffsetY. On exit, destroys it. Awake
 * leaves the path and offset as they were.
 */
using UnityEngine;

public class RMSkill_HH_B : RMSkill {

	public RMSkill_HH_B() {
	}
	
	private void Awake() {

	}
	
	protected override void onEnter() {
		_Owner.animator.Skill();

		if ( _Eff_skill == null )
		{
			_Eff_skill = Instantiate( ResourceLoader.Instance.LoadObjectFromResources( _strEffect ) ) as GameObject;
			_Eff_skill.transform.parent 		= _Owner.gameObject.transform;
			_Eff_skill.transform.localPosition 	= new Vector3( 0.0f, _fSkillOffsetY, 0.0f );
			// Copies the owner's character local angles into the effect's world angles once, at
			// creation; nothing here updates them afterwards.
			_Eff_skill.transform.eulerAngles 	= new Vector3(  _Owner.CharactorRot.localEulerAngles.x, 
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
