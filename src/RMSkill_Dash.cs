/*
 * An RMSkill whose Start and Update bodies are empty.
 */
using UnityEngine;

public class RMSkill_Dash : RMSkill
{
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
}
