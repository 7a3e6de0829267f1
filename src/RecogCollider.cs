/*
 * Gives an auto-played runner its sensor: a sphere trigger sized to Combat_SensingRange gathers
 * nearby obstacles, runners and item boxes into _interests, and OnTriggerStay feeds them to the
 * owner's AutoControl_Npc. OnTriggerEnter adds entries, OnTriggerExit removes them, and
 * OnTriggerStay prunes vanished ones, recomputes signed distances and picks the highest-aggro
 * runner as AttackTarget. Four RMConstTimer instances gate how often each kind of sensor update is
 * sent. The onTargeted, onLocked and onTargetReleased methods keep at most one of the owner's two
 * targeting flags set.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody)), RequireComponent(typeof(SphereCollider))]
public class RecogCollider : MonoBehaviour {

	public ObstaclesType		obsType;
	private RunPlayer			_owner;
	private AutoControl_Npc		_actor;
	public List<Interests>		_interests = new List<Interests>();
	private RMConstTimer		_updater;
	private RMConstTimer		_updater_front;
	private RMConstTimer		_updater_back;
	private RMConstTimer		_updater_agro;


	void Awake()
	{
		// The runner is looked up on this object's grandparent, so the sensor must sit two levels
		// below the RunPlayer.
		_owner = gameObject.transform.parent.parent.gameObject.GetComponent<RunPlayer>();
		_actor = _owner.AI as AutoControl_Npc;

		gameObject.GetComponent<SphereCollider>().radius = GameConnector.Instance.mParameters.Combat_SensingRange;

		// Each timer interval is the reciprocal of its configured rate, so an AI_Update_FPS of 10
		// gives 0.1 seconds.
		_updater = new RMConstTimer(1f / GameConnector.Instance.mParameters.AI_Update_FPS);
		_updater_front = new RMConstTimer(1f / GameConnector.Instance.mParameters.AI_Update_Front_FPS);
		_updater_back = new RMConstTimer(1f / GameConnector.Instance.mParameters.AI_Update_Back_FPS);
		_updater_agro = new RMConstTimer(1f / GameConnector.Instance.mParameters.AI_Update_Ugro_FPS);
	}

	void OnDestroy()
	{
		_updater = _updater_front = _updater_back = null;
		_updater_agro = null;
		_interests.Clear();
		_interests = null;    
	}

	public void onTargeted()
	{
		// Clearing the locked flag before setting TARGETED keeps the two flags from being set
		// together.
		_owner.CharacterStatus &= ~RunPlayer.EStatus.TARGETEDANDLOCKED;
		_owner.CharacterStatus |= RunPlayer.EStatus.TARGETED;
	}

	public void onLocked()
	{
		_owner.CharacterStatus &= ~RunPlayer.EStatus.TARGETED;
		_owner.CharacterStatus |= RunPlayer.EStatus.TARGETEDANDLOCKED;
	}

	public void onTargetReleased()
	{
		_owner.CharacterStatus &= ~RunPlayer.EStatus.TARGETEDANDLOCKED;
		_owner.CharacterStatus &= ~RunPlayer.EStatus.TARGETED;
	}

	void OnTriggerEnter( Collider other )
	{
		if (!_owner.AutoPlay || InGameManager.instance.IsGamePaused())
		{
			return;
		}

		// Obstacles are classified first, and player or NPC react colliders are checked only when
		// the object has no ObstacleTypeCheck.
		ObstacleTypeCheck _obstacle = other.GetComponent<ObstacleTypeCheck>();
		if( _obstacle != null )
		{
			RunPlayer.CurLane lane = RunPlayer.CurLane.Center;
			// The lane comes from the sign of the parent's x position: positive is Right, negative
			// is Left, exactly 0 stays Center.
			if(_obstacle.transform.parent.position.x > 0)
			{
				lane = RunPlayer.CurLane.Right;
			}

			else if(_obstacle.transform.parent.position.x < 0)
			{
				lane = RunPlayer.CurLane.Left;
			}

			if (_obstacle.type == ObstaclesType.OnFast)
			{
				// The first Interests argument codes the kind: 1 fast, 2 slow, 3 slide-defeat, 4
				// jump-defeat, while player runners reuse 3, NPC runners 4 and item boxes their id
				// 9996. The float.MaxValue is only a starting _val, replaced in OnTriggerStay by a
				// signed distance.
				_interests.Add( new Interests( 1, lane, _obstacle.gameObject , other.gameObject, float.MaxValue ) );
			}
			else if (_obstacle.type == ObstaclesType.OnSlow)
			{
				_interests.Add( new Interests( 2, lane, _obstacle.gameObject, other.gameObject, float.MaxValue ) );
			}
			else if (_obstacle.type == ObstaclesType.ASlidingDefeat)
			{
				_interests.Add( new Interests( 3, lane, _obstacle.gameObject, other.gameObject, float.MaxValue ) );
			}
			else if (_obstacle.type == ObstaclesType.AJumpDefeat)
			{
				_interests.Add( new Interests( 4, lane, _obstacle.gameObject, other.gameObject, float.MaxValue ) );
			}
		}
		else if( other.CompareTag("Player") && other.GetComponent<ReactCollider>() != null )	// 일반 공격 범위.
		{
			// The runner owning a react collider is likewise found two levels up.
			RunPlayer otherPlayer = other.transform.parent.parent.gameObject.GetComponent<RunPlayer>();
			if(otherPlayer != null && !otherPlayer._isDie && _owner.id != otherPlayer.id)
			{
				_interests.Add( new Interests( 3, otherPlayer.curLane, otherPlayer.gameObject, other.gameObject, float.MaxValue ) );
			}
		}
		else if( other.CompareTag("NPC") && other.GetComponent<ReactCollider>() != null )	// 일반 공격 범위.
		{
			// NPCs are sensed only by owners whose id is below 1000.
			if(_owner.id < 1000) // 유저 캐릭이라면
			{
				RunPlayer otherPlayer = other.transform.parent.parent.gameObject.GetComponent<RunPlayer>();
				if(otherPlayer != null && !otherPlayer._isDie && _owner.id != otherPlayer.id)
				{
					_interests.Add( new Interests( 4, otherPlayer.curLane, otherPlayer.gameObject, other.gameObject, float.MaxValue ) );
				}
			}
		} 
		else //그래도 아니다.아이템박스는 별도로 체크.(Player의 Component 개념이므로)
		{

			TriggerCheck m_BoxCheck = other.GetComponent<TriggerCheck>(); 
			if(m_BoxCheck != null)
			{
				RunPlayer.CurLane _lane = RunPlayer.CurLane.Center;
				if(m_BoxCheck.transform.position.x > 0)
				{
					_lane = RunPlayer.CurLane.Right;
				}
				
				else if(m_BoxCheck.transform.position.x < 0)
				{
					_lane = RunPlayer.CurLane.Left;
				}	
				if (m_BoxCheck.triggerType == TriggersType.Custom)
				{
					switch(m_BoxCheck._ID)
					{
						case 9996:
					        _interests.Add( new Interests( 9996, _lane, m_BoxCheck.gameObject , other.gameObject, float.MaxValue ) );
							break;
					}
				}
					
			}
		}
	}

	void OnTriggerExit( Collider other )
	{

		if (!_owner.AutoPlay || InGameManager.instance.IsGamePaused())
		{
			return;
		}

		// Every listed runner loses both targeting flags whenever anything leaves, not only the
		// one whose collider exits, while only entries matching the leaving collider are removed.
		for (int i = 0; i < _interests.Count; i++) 
		{
			var _tempUser = _interests[i];
			RunPlayer _user = _tempUser._gameObject != null ? _tempUser._gameObject.GetComponent<RunPlayer>() : null;

			if (_user != null) {
				_user.CharacterStatus &= ~RunPlayer.EStatus.TARGETED;
				_user.CharacterStatus &= ~RunPlayer.EStatus.TARGETEDANDLOCKED;
			}

			if (_interests[i]._colObj.Equals (other.gameObject)) {
				_interests.Remove (_interests[i]);
			}
				
		}
	}

	void OnTriggerStay( Collider other )
	{
		if(!_owner)
			return;
		
		if(!_owner.animator)
			return;

		// Sensing pauses while the owner is in a damage or jump state, slipped or stunned.
		if( (_owner.animator.isState(RunPlayerAnimation.itemDamageState) 
			|| _owner.animator.isState(RunPlayerAnimation.damageState) 
			|| _owner.animator.isState(RunPlayerAnimation.damage2State) 
			|| _owner.animator.isState(RunPlayerAnimation.jumpState)
			|| (( _owner.CharacterStatus & RunPlayer.EStatus.SLIPPED ) != 0)
			|| ((_owner.CharacterStatus & RunPlayer.EStatus.STUNNED) != 0)
			)
		  )
			return;

		if( !_owner.AutoPlay || !InGameManager.instance.bGameStart || InGameManager.instance.IsGamePaused() )
			return;

		// The AI is re-read each frame, so sensing stops whenever the owner's AI is not an
		// AutoControl_Npc.
		_actor = _owner.AI as AutoControl_Npc;
		if(_actor == null)
			return;

		int _aggro = -1;
		Interests _find = null;
		for( int i = 0; i < _interests.Count; ++i )
		{
			var iter = _interests[i];
			if(iter._gameObject == null || !iter._gameObject.activeInHierarchy)
			{
				// Stepping i back after RemoveAt makes the entry that slid into slot i the next
				// one checked.
				_interests.RemoveAt(i);
				--i;
				continue;
			}

			// _val becomes the distance, negated for objects behind: a runner 5 units behind gets
			// -5, and later branches tell front from back by the sign.
			iter._val = Vector3.Distance(transform.position,_interests[i]._gameObject.transform.position);

			RunPlayer _temp = iter._gameObject.GetComponent<RunPlayer>();
			if( _owner.IsFront(iter._gameObject) == false)
			{
				iter._val *= -1;
			}
			else if(_temp !=null)
			{
				// Live runners in front are reported every frame, while a dead one skips the rest
				// of this entry.
				if(_temp._isDie) continue;
				_actor.update_sensor_front_target(iter);
			}


			// Lane refresh, aggro choice and per-kind sensor updates run only when _updater fires,
			// and front and back user updates are further gated by their own timers.
			if(_updater.checkFireTime())
			{

				if(_temp != null)
				{
					if(_temp._isDie) continue;
					iter._lane = _temp.curLane;
					// The strict comparison keeps the first runner among equal aggro values, and
					// since _aggro starts at -1 a runner with aggro 0 can be found but is rejected
					// after the loop.
					if(_aggro < _owner.getAgro(_temp.id))
					{
						_find = iter;
						_aggro = _owner.getAgro(_temp.id);
 					}
					if(iter._val < 0f)
					{
						if(_updater_back.checkFireTime())
						{
							_actor.update_sensor_back_user(iter);
						}
					}
					else
					{
						if(_updater_front.checkFireTime())
						{
							_actor.update_sensor_front_user(iter);
						}
					}
				}
				else if(iter._val > 0f)
				{
					// Non-runner entries count only in front, with _val above 0, and are
					// dispatched by obstacle type or, failing that, as item box 9996.
					ObstacleTypeCheck _obstacle = iter._gameObject.GetComponent<ObstacleTypeCheck>();
					if(_obstacle != null)
					{
						switch(_obstacle.type)
						{
						case ObstaclesType.OnFast:
							_actor.update_sensor_front_fast(iter);
							break;
						case ObstaclesType.OnSlow:
							_actor.update_sensor_front_slow(iter);
							break;
						case ObstaclesType.AJumpDefeat:
							_actor.update_sensor_front_defeat_jump(iter);
							break;
						case ObstaclesType.ASlidingDefeat:
							_actor.update_sensor_front_defeat_slide(iter);
							break;

						default:
							break;		
						}
					}
						else
						{
							TriggerCheck _box = iter._gameObject.GetComponent<TriggerCheck>(); 
							if(_box != null && _box.triggerType == TriggersType.Custom)
							{
								switch(_box._ID)
								{
								case 9996:
									_actor.update_sensor_itembox(iter);
									break;
								default:
									break;
							}
						    }
					    }
				}

				
				
			}
		}

		// The target changes only when the aggro timer fires and the best aggro found is positive.
		if(_updater_agro.checkFireTime() && _find != null && _aggro > 0)
		{
		_owner.AttackTarget = _find._gameObject.GetComponent<RunPlayer>( );
		_actor.update_sensor_hightst_aggro_user(_find);
		}
	}
}
