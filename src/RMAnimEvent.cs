/*
 * Relays per-id sound, hit, effect and self-destroy requests from the character's object to its
 * owning RunPlayer, the sound player and CharacterBaseData. CreateComponent assigns the owner, and
 * until then PlaySound plays at the origin while Hit and PlayEffect do nothing.
 */
using UnityEngine;

public class RMAnimEvent : MonoBehaviour {

	[HideInInspector] public RunPlayer _Owner;
	private CharacterBaseData _C_Data;
	/// <summary>
	/// Reuses an existing component on the object instead of adding a second one, then rebinds it
	/// to the given runner.
	/// </summary>
	public static RMAnimEvent CreateComponent(GameObject owner, RunPlayer player)
	{
		RMAnimEvent component = owner.GetComponent<RMAnimEvent>();
		if(component == null)
			component = owner.AddComponent<RMAnimEvent>();

		component._Owner = player;
		return component;
	}
	 	
	void Awake()
	{
		_C_Data = gameObject.GetComponent<CharacterBaseData>();
	}

	public void PlaySound(int id)
	{
		Vector3 v = Vector3.zero;
		if(_Owner != null)
		v = _Owner.CharactorPos.position;
		SoundPlayer.Instance.PlaySound( id, 1f, v , 0F );
	}

	/// <summary>
	/// The hit lands on the owner's AttackTarget only if every guard passes: both are alive, the
	/// target's Aim state is Attack, it is grounded, not already in damage, not stopped or boxed,
	/// and in the same lane. AttackTarget is cleared at the end, so one target assignment yields at
	/// most one hit.
	/// </summary>
	public void Hit(int id)
	{
		if(_Owner == null) return;
		
		if(_Owner._isDie) return;
		
		if(_Owner.AttackTarget == null)
		{
			return;
		}
		//투명화인 넘한테는 데미지 액션을 하지 말아야함...
		if( _Owner.AttackTarget.Aim.AttackAimState != AimState.Attack )
			return;

		if(_Owner.AttackTarget.bInAir)
			return;
		
		if(_Owner.AttackTarget.animator.isState(RunPlayerAnimation.damageState ))
			return;
		
		if( _Owner.AttackTarget.InStop || _Owner.AttackTarget.InBox )
			return;

		if( _Owner.AttackTarget._isDie)
			return;

		if(_Owner.curLane != _Owner.AttackTarget.curLane)
			return;

		// Distance matters only when the owner is ahead: beyond Combat_LockRange the hit is
		// dropped unless the mission tutorial is on.
		if( _Owner.RunningLength > _Owner.AttackTarget.RunningLength )
		{
			if( Mathf.Abs( _Owner.RunningLength - _Owner.AttackTarget.RunningLength ) > GameConnector.Instance.mParameters.Combat_LockRange)
			{
				if( ! UserData.isMissionTutorial )	return;
			}
		}

		if(_Owner.CompareTag("Player"))
		{
			//데스 리젠까지 해주면서 가는것이 아니라.  죽이는 놈, 죽여지는 놈을 대강 세팅만 해줌.
			_Owner.AttackTarget.SetAttacker(_Owner);

			_Owner.PlayAttack(_Owner.AttackTarget, 100.0f);
		}
		else
		{
			_Owner.AttackTarget.SetAttacker(_Owner);

			float _critical = _Owner.GetPassiveSkillValue(PassiveSkill.Critical);

			if (_critical > 0)
			{
				// Integer Random.Range excludes its upper bound, so the roll is 1 to 100, and a
				// Critical value of 25 succeeds on rolls 1 to 25, a 25% chance.
				int _randomValue = Random.Range(1, 101); // 1 이상 101 미만의 값.
				if (_randomValue <= (int)_critical)
				{
					_Owner.AttackTarget.SetCritical(true);
					_Owner.ShowPassiveSkillAlarm(34503);
				}
			}
			_Owner.AttackTarget.SendMessage("onAttacked", 10f);
		}

		_Owner.AttackTarget = null;
	}

	public void PlayEffect(int id)
	{
		if(_Owner == null) return;

		if(_C_Data != null)
		{
			_C_Data.playEffect(id, _Owner);
		}
	}

	public void Die()
	{
		Destroy(gameObject);
	}

}
