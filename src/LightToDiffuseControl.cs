/*
 * Tints this object's material by the CharacterLight color times connectColor; SetColor, reached
 * by name through SendMessage, switches between that tint and one scaled by attenVal.
 */
using UnityEngine;

public class LightToDiffuseControl : MonoBehaviour {

	public GameObject characterLight=null;
	private Material mat=null;
	public float attenVal=0.0f;
	public Color connectColor=Color.white;
	
	// Use this for initialization
	void Start () {
		characterLight=GameObject.Find("CharacterLight");
		mat = GetComponent<Renderer>().material;
		mat.color = characterLight.GetComponent<Light>().color*connectColor;
	}
	void SetColor(bool setColor){
		Color curColor = characterLight.GetComponent<Light>().color;
		if(setColor){
			// Scaling multiplies alpha too: attenVal 0.5 with white light and color gives
			// (0.5,0.5,0.5,0.5).
			mat.color = characterLight.GetComponent<Light>().color*(connectColor*attenVal);
		}else{
			mat.color = curColor*connectColor;
		}
	}
}
