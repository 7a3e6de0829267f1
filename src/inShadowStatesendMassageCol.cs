/*
 * Whenever any collider enters or leaves this trigger, asks the Player-tagged object to SetColor
 * true or false; no error is raised if nothing receives it.
 */
using UnityEngine;

public class inShadowStatesendMassageCol : MonoBehaviour {
	
	void OnTriggerEnter(Collider col){
		GameObject.FindWithTag("Player").SendMessage("SetColor",true,SendMessageOptions.DontRequireReceiver);
	}
	void OnTriggerExit(Collider col){
		GameObject.FindWithTag("Player").SendMessage("SetColor",false,SendMessageOptions.DontRequireReceiver);
	}
}
