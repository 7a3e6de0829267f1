/*
 * When the left mouse button goes down, casts a ray from the main camera up to 100 units against
 * the NPC layer and hands the first returned hit not tagged Sensor to OnPicked.
 */
using UnityEngine;

public class RMPicking : MonoBehaviour {

	public delegate void onPicked(GameObject pickedObj);
	public onPicked OnPicked;
		
	private int iTouchStateFlag;
		
	void Start () {
		iTouchStateFlag = 0;
	}
		
	// Update is called once per frame
	void Update () {
		if(iTouchStateFlag == 0) {
			if (Input.GetMouseButtonDown(0)) {
				// Set before the raycast so that holding the button never picks again until it is
				// released.
				iTouchStateFlag = 1;
				
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit[] hit = Physics.RaycastAll (ray, 100, 1 << LayerMask.NameToLayer ("NPC"));
				if(hit.Length>0) {
					foreach(RaycastHit h in hit) {
						if(h.transform.gameObject.CompareTag("Sensor")) continue;
						Debug.Log("* Picked : " + h.transform.name);
						if(OnPicked != null) {
							OnPicked(h.transform.gameObject);
							break;
						}
					}
				}
			}
		}
		
		if (Input.GetMouseButtonUp(0)) {
			iTouchStateFlag = 0;
		}
	}
}
