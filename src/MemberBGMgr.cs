/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class MemberBGMgr : MonoBehaviour {

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}
}
