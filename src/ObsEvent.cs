/*
 * String constants for obstacle event names; PC and NPC are the dispatch ids that trigger scripts
 * use.
 */
using UnityEngine;


public class ObsEvent{
	public const string DAMAGE = "DAMAGE";
	public const string SIDE = "SIDE";
	public const string PASS = "PASS";
	public const string DEFEAT = "DEFEAT";
	public const string PC = "PLAYER";
	public const string NPC = "NONPLAYER";
	public const string PCTrigger = "PCTrigger";
	public const string NPCTrigger = "NPCTrigger";
}
