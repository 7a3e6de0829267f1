/*
 * Reports runners touching an NPC-type obstacle collider to ObstacleEvent as Contact messages
 * carrying the runner's id, routed to the player or non-player channel by the entering collider's
 * tag. Contacts are ignored before the game starts, while paused, for the owner itself, and for
 * stunned, attacking or dead runners. The recent set, emptied per runner by ForgetCharacter,
 * limits how often OnTriggerStay repeats a report.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReactCollider : MonoBehaviour
{
	public ObstaclesType obsType;
	public RunPlayer _owner;
	private HashSet<RunPlayer> recent = new HashSet<RunPlayer>();
	void OnTriggerEnter(Collider other)
	{
		if(!InGameManager.instance.bGameStart || InGameManager.instance.IsGamePaused())
			return;

		ColliderMessage _msg = new ColliderMessage();
		_msg.colType = ColliderType.Contact;
		_msg.message = 0;
		_msg.type = obsType;
		_msg.colObject = gameObject;

		FrontCollider otherCol = other.GetComponent<FrontCollider>();
		if(otherCol != null)
		{
			if(obsType == ObstaclesType.NPC)
			{
				RunPlayer otherPlayer = otherCol.Player.GetComponent<RunPlayer>();
				if( otherPlayer != null && otherPlayer.id != _owner.id && !otherPlayer.bStun)
				{
					if( otherPlayer.animator.isState( RunPlayerAnimation.attackState ) || otherPlayer._isDie )
						return;
						
					// Enter always reports, but registering the runner keeps OnTriggerStay quiet
					// for the next second.
					if( recent.Add( otherPlayer ) )
						StartCoroutine( ForgetCharacter( otherPlayer ) );
					_msg._id = otherPlayer.id;
	
					if( other.CompareTag( "Player" ) )
					{
						ObstacleEvent.Instance.ObstacleEventFirePC( "PLAYER", _msg );
					}
					else if( other.CompareTag( "NPC" ) )
					{
						ObstacleEvent.Instance.ObstacleEventFireNPC( "NONPLAYER", _msg );
					}
				}
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
		if( !InGameManager.instance.bGameStart || InGameManager.instance.IsGamePaused() )
			return;
		
		FrontCollider otherCol = other.GetComponent<FrontCollider>();
		if( otherCol != null )
		{
			if( obsType == ObstaclesType.NPC )
			{
				RunPlayer otherPlayer = otherCol.Player.GetComponent<RunPlayer>();
				// Stay reports only a runner not yet registered: one that enters at 0 s and stays
				// 2.5 s is reported on enter, then again at about 1 s and 2 s, each time after
				// ForgetCharacter has removed it.
				if( !recent.Add( otherPlayer ) ) return;
				StartCoroutine( ForgetCharacter( otherPlayer ) );
				
				if( otherPlayer != null && otherPlayer.id != _owner.id && !otherPlayer.bStun)
				{
					if( otherPlayer.animator.isState( RunPlayerAnimation.attackState ) || otherPlayer._isDie )
						return;
				
					ColliderMessage _msg = new ColliderMessage();
					_msg.colType = ColliderType.Contact;
					_msg.message = 0;
					_msg.type = obsType;
					_msg.colObject = gameObject;
					_msg._id = otherPlayer.id;
				
					if( other.CompareTag( "Player" ) )
					{
						ObstacleEvent.Instance.ObstacleEventFirePC( "PLAYER", _msg );
					}
					else if( other.CompareTag( "NPC" ) )
					{
						ObstacleEvent.Instance.ObstacleEventFireNPC( "NONPLAYER", _msg );
					}
				}
			}
		}
	}

	/// <summary>
	/// Forgets the runner after one second so a runner still in contact can trigger again.
	/// </summary>
	private IEnumerator ForgetCharacter( RunPlayer player )
	{
		yield return new WaitForSeconds( 1.0f );
		recent.Remove( player );
	}

}
