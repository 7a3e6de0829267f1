using UnityEngine;
using VacuumShaders.CurvedWorld;

public class SkillController : MonoBehaviour {
	[HideInInspector]
	public RunPlayer _Owner;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
