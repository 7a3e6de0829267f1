/*
 * On enter, plays the skill animation, attaches an effect to the owner and launches nearby
 * obstacles. It reaches the current Road through the waypoint's grandparent, scans every obstacle
 * item on that road and skips four move types. Any item within _attackRange is made to fly off
 * with an impulse, a spin and blinking. On exit it destroys the effect.
 */
using UnityEngine;

public class RMSkill_JK_A : RMSkill {

    public float _attackRange = 10.0f;
	
	public RMSkill_JK_A() {
	}
	
	private void Awake() {
		_strEffect = "Effect/EFX_kim_Skill";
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

        // Assumes the waypoint sits two levels below a GameObject carrying the Road component.
        Road currentRoad = _Owner.wayPoint.transform.parent.parent.gameObject.GetComponent< Road >();
        foreach ( Obstacles obstacle in currentRoad.obstacles ) {
            RMItem_Obstacle[] obsItems = obstacle.gameObject.GetComponentsInChildren<RMItem_Obstacle>();
            foreach ( RMItem_Obstacle item in obsItems ) {
                // Fixed_Big, Slow, Fast and Spring obstacles are left in place; all other move
                // types are eligible.
                if ( item._MoveType == RMItem_Obstacle.EMoveType.Fixed_Big ||
                     item._MoveType == RMItem_Obstacle.EMoveType.Slow ||
                     item._MoveType == RMItem_Obstacle.EMoveType.Fast ||
                     item._MoveType == RMItem_Obstacle.EMoveType.Spring )
                     continue;
                // This is a full 3D distance. With the default range of 10, an item 6 units ahead
                // and 8 to the side (distance 10) is not hit, since the test is strictly less
                // than.
                if ( Vector3.Distance( item.transform.position, _Owner.gameObject.transform.position ) < _attackRange ) {
    				item._Type = RMItem.EType.BrowAway;
    				
    				// A Rigidbody is added when missing, so the item can be pushed even if it had
    				// no physics before.
    				Rigidbody rigid = item._rootBody.GetComponent<Rigidbody>();
    				if ( rigid == null ){
    					rigid = item._rootBody.AddComponent<Rigidbody>();
    				}
    				
    				if ( rigid ){
    					item._Type = RMItem.EType.BrowAway;
    					rigid.mass = 1.0f;
    					// The impulse is twice the shield's: 20 along the owner's forward x/z and
    					// 20 upward.
    					rigid.AddForce( _Owner.Forward.x * 20.0f, 20.0f, _Owner.Forward.z * 20.0f, ForceMode.Impulse);
    					rigid.AddTorque( new Vector3( 1, 1, 1 ), ForceMode.Impulse );
    				    StartCoroutine( Util.DoBlinks( 1.0f, 2, 0.05f, item._rootBody, true ) );
    				}
                }
            }
        }

	}
	
	protected override void onExit() {
		Destroy(_Eff_skill);
	}

	protected override void onUpdate() {

	}
}
