/*
 * Raises the intensity of the light tagged CharacterLight while this object is inside an
 * InShadowTrigger collider, and restores it on exit. The base intensity is read once at Start, so
 * both trigger handlers work from that snapshot rather than from the light's live value.
 */
using UnityEngine;

public class inShadowStateSender : MonoBehaviour {

	public GameObject myCharacterLight=null;
	protected float curLightIntensity;
	protected float curShadowStrength;
	[HideInInspector]
	public float destLightIntensity=1.2f;
	
	// Use this for initialization
	void Start () {
		FindCharacetrLight();
	}
	
	void OnTriggerEnter (Collider inShadowTrigger) {
		// Colliders without this tag leave the light unchanged.
		if(inShadowTrigger.gameObject.tag=="InShadowTrigger"){
			// The product is applied to the light only, so every entry gives the same boost: base 2 with 1.2 gives 2.4.
			myCharacterLight.GetComponent<Light>().intensity=curLightIntensity*destLightIntensity;
			Debug.Log("TriggerEntered state Current light intensity"+myCharacterLight.GetComponent<Light>().intensity);
		
		}
	}
	void OnTriggerExit (Collider inShadowTrigger) {
		if(inShadowTrigger.gameObject.tag=="InShadowTrigger"){
				// Restores the Start snapshot, so any intensity change made elsewhere while inside
				// is overwritten.
				myCharacterLight.GetComponent<Light>().intensity=curLightIntensity;
			Debug.Log("Trigger Exited state Current light intensity"+myCharacterLight.GetComponent<Light>().intensity);
		}
		
	}
	
	void FindCharacetrLight(){
		myCharacterLight = (GameObject)GameObject.FindWithTag("CharacterLight");
		curLightIntensity=myCharacterLight.GetComponent<Light>().intensity;
		curShadowStrength=myCharacterLight.GetComponent<Light>().shadowStrength;
	}
}
