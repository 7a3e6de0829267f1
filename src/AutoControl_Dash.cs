/*
 * Makes a runner dash whenever a player is detected ahead, and otherwise falls back to the base
 * control.
 */
using UnityEngine;

public class AutoControl_Dash : AutoCotrol {

	public static AutoControl_Dash CreateComponent(GameObject owner){
		AutoControl_Dash _component = owner.GetComponent<AutoControl_Dash> ();
		if( _component == null ){
			_component = owner.AddComponent<AutoControl_Dash> ();
		}
		return _component;
	}
	
	void OnEnable(){
		PC = this.GetComponent<NPCController> ();
		if (PC == null) {
			PC = this.GetComponent<PlayerController> ();
		}
	}
	
	void OnDisable(){
	}
	
	protected virtual void Update (){
		base.Update ();
	}

	protected override void CheckFront ()
	{
		base.CheckFront ();
		
		
		if(InGameManager.instance._Mode == GALBENO.PACKET.eGAME_METHOD.NORMAL || InGameManager.instance._Mode == GALBENO.PACKET.eGAME_METHOD.ITEM)
		{
			bfrontCenterPC = Physics.Linecast (startCenter, endCenter, out frontCenterPC, 1 << LayerMask.NameToLayer ("Player"));
			bfrontLeftPC = Physics.Linecast (startLeft, endLeft, out frontLeftPC, 1 << LayerMask.NameToLayer ("Player"));
			bfrontRightPC = Physics.Linecast (startRight, endRight, out frontRightPC, 1 << LayerMask.NameToLayer ("Player"));
		}
	}

	protected override void ControlLogic ()
	{
		// Any of the three hits returns early, so the base logic is skipped even when PC is being
		// attacked and no dash is set.
		if (bfrontCenterPC || bfrontLeftPC || bfrontRightPC) {
			if(!PC._isBeingAttacked)
				aiInput = ControlDirection.Dash;
			return;
		}else{
			base.ControlLogic ();
		}
	}
}
