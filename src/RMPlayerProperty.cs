/*
 * Holds one character's live stats, copied from a CharacterInfoConnector when Info is set.
 * _eventTable has one listener slot for each EProperty, but only the HP setter invokes its slot.
 * It passes _Owner and the new HP. The other properties are plain storage. Listeners come either
 * from the func_register_HP event, which adds to the slot, or from registerListner, which replaces
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RMPlayerProperty 
{
	[HideInInspector]		public		RunPlayer			_Owner;

	private						CharacterInfoConnector _Property;

	public						eCharacterType			_Type;
	public 						CharacterStat           _Stat;
	public                     CharacterSkill          _Skill;

	[HideInInspector]
	public delegate void onChangeProperty(RunPlayer owner, float val);

	public enum EProperty
	{
		Speed, 					
		HP,						
		Attack,					
		DashSpeed,				
		Lucky,                  
		AttackRange,            
		DashTime,               
		ActionCount
	}

	protected					float				_HP;
	protected					float				_MaxHP;
	protected					short				_ActionCount;
	protected					short				_MaxActionCount;

	private Dictionary<EProperty, onChangeProperty> _eventTable = new Dictionary<EProperty, onChangeProperty>();

	/// <summary>
	/// Fills every key up front so the indexer reads in the HP setter and the event accessors never
	/// miss. Adding a delegate to a null slot yields just that delegate.
	/// </summary>
	public RMPlayerProperty()
	{
		_eventTable.Add(EProperty.Speed, null);
		_eventTable.Add(EProperty.HP, null);
		_eventTable.Add(EProperty.Attack, null);
		_eventTable.Add(EProperty.DashSpeed, null);
		_eventTable.Add(EProperty.Lucky, null);
		_eventTable.Add(EProperty.AttackRange, null);
		_eventTable.Add(EProperty.DashTime, null);
		_eventTable.Add(EProperty.ActionCount, null);
	}

	/// <summary>
	/// add and remove combine and split delegates in the HP slot under a lock on the table, so
	/// several HP listeners can coexist.
	/// </summary>
	public event onChangeProperty func_register_HP
	{
		add
		{
			lock (_eventTable)
			{
				_eventTable[EProperty.HP] += value;
			}
		}
		remove
		{
			lock (_eventTable)
			{
				_eventTable[EProperty.HP] -= value;
			}
		}
	}

	/// <summary>
	/// Plain assignment without the lock: it replaces every delegate already in that slot,
	/// including ones added through func_register_HP. Passing null clears the slot.
	/// </summary>
	public void registerListner(EProperty prop, onChangeProperty func)
	{
		_eventTable[prop] = func;
	}

	/// <summary>
	/// The setter dereferences value at once, so assigning null throws. When Stat is null the
	/// numeric properties keep their earlier values. ActionCount and MaxActionCount are never set
	/// here.
	/// </summary>
	public CharacterInfoConnector	Info { 
		get { return _Property; }
		set {
			_Property       = value;
			_Type 			= value.CharacterType;
			_Stat			= value.Stat;
			_Skill		    = value.ActiveSkill;

			if(_Stat != null)
			{
				Speed			= _Stat.Speed;
				// Assigns MaxHP first, then HP. Only HP fires the listener: with Stat.HP 100, both
				// become 100 and listeners get (_Owner, 100). _Owner may still be null if it has
				// not been set.
				HP				= MaxHP = _Stat.HP;
				Attack			= _Stat.Attack;
				DashSpeed		= _Stat.DashSpeed;
				Lucky			= _Stat.Lucky;
				AttackRange     = _Stat.Range;
				DashTime		= _Stat.DashTime;
				
				RMDebug.Log ( 
				             "* Character is " + this._Type +
				             ", Speed : " + Speed +
				             ", HP : " + HP +
				             ", Attack : " + Attack +
				             ", DashSpeed : " + DashSpeed +
				             ", Lucky : " + Lucky +
				             ", AttackRange : " + AttackRange +
				             ", DashTime : " + DashTime);
			}
		}
	}

#region Property
	public	float		Speed			{ get; set; }
    public  float       SkillLevel      { get; set; }

    public	float		HP		
	{ 
		get { return this._HP; }
		set { 
			_HP = value;

			onChangeProperty func;
			// Reads the slot once into a local, so the delegate checked for null is the one that
			// gets called.
			if((func = _eventTable[EProperty.HP]) != null)
			{
				func(_Owner, _HP);
			}
		}    
	}

	public	float		MaxHP
	{ 
		get { return this._MaxHP; }
		set { 
			this._MaxHP = value;
		}    
	}

	public	short		ActionCount
	{ 
		get { return this._ActionCount; }
		set { 
			this._ActionCount = value;
		}    
	}

	public	short		MaxActionCount
	{ 
		get { return this._MaxActionCount; }
		set { 
			this._MaxActionCount = value;
		}    
	}

	public	float		Attack			{ get; set; }
	public	float		AttackRange		{ get; set; }
	public  float		DashSpeed		{ get; set; }
	public  float		DashTime		{ get; set; }
	public  float		Lucky	    	{ get; set; }

	#endregion
}
