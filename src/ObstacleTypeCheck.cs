/*
 * Sorts ObstaclesType values into barricade and hurdle groups with static switch lookups; the type
 * field only stores a per-object setting.
 */
using UnityEngine;

public class ObstacleTypeCheck : MonoBehaviour {
	public ObstaclesType type;

	public static bool IsBarricade(ObstaclesType obsType)
	{
		// A barricade is either an action barricade or a moving one.
		if(IsBarricadeAction(obsType) || IsBarricadeMove(obsType))
			return true;
		else return false;
	}

	public static bool IsBarricadeAction(ObstaclesType obsType)
	{

		// Only the four action-barricade values return true; any other value falls to default and
		// returns false.
		switch(obsType)
		{
		case ObstaclesType.ABarricadeActionL:               
		case ObstaclesType.ABarricadeActionR:               
		case ObstaclesType.ABarricadeActionLG:               
		case ObstaclesType.ABarricadeActionRG:  
			return true;
		default:	
			return false;	
		}
	}

	public static bool IsBarricadeMove(ObstaclesType obsType)
	{
				
		switch(obsType)
		{
		case ObstaclesType.ABarricadeMove:
        case ObstaclesType.ABarricadeMoveL2:
        case ObstaclesType.ABarricadeMoveR2:
            return true;
        default:	
			return false;	
		}
	}

	public static bool IsHurdleAction(ObstaclesType obsType)
	{
		
		// Hurdles are separate from barricades, so IsBarricade never covers these four values.
		switch(obsType)
		{
		case ObstaclesType.AHurdleActionL:
		case ObstaclesType.AHurdleActionR:
		case ObstaclesType.AHurdleActionLG:
		case ObstaclesType.AHurdleActionRG:
			return true;
		default:	
			return false;	
		}
	}
}
