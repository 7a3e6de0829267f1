/*
 * Instantiates an entry of found_asset as a child of this object, places it by local position and
 * Euler rotation, and names it. CreateObstacles starts CreateObstaclesCoroutine, which does all of
 * this before its only yield, so the obstacle exists as soon as CreateObstacles returns. Position
 * gives the local position with x moved toward zero by half of Columns times TileWidth.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Obstacles : MonoBehaviour {

	public Road road;
    public int index;

	
	
	public int Rows = 3;
	public int Columns = 48;
	public GameObject [] found_asset;
	
	
	
	[HideInInspector]
	public string[] names;
	[HideInInspector]
	public string[] counts;

	[HideInInspector]
	public Vector3 MarkerPosition;

	public float TileWidth = 2;
	public float TileHeight = 1;

	// Use this for initialization
    public Obstacles()
    {
		// Runs after the field initializers, leaving 3 columns and 48 rows. With TileWidth 2,
		// Position shifts x by 3, so 5 becomes 2 and -5 becomes -2.
		Columns = 3;
		Rows = 48;
    }



	void Awake () {
		Initialize ();
	}

    public void Initialize()
    {
       
    }

    public Vector3 Position
    {
        get
        {
            if (this.transform.localPosition.x < 0)
                return new Vector3(this.transform.localPosition.x + this.Columns * this.TileWidth / 2, this.transform.localPosition.y, this.transform.localPosition.z);
            else
                return new Vector3(this.transform.localPosition.x - this.Columns * this.TileWidth / 2, this.transform.localPosition.y, this.transform.localPosition.z);
        }
    }

	

	public void CreateObstacles(int type, Vector3 pos, Vector3 rot, string name)
	{
        StartCoroutine(this.CreateObstaclesCoroutine(type, pos, rot, name));
       
	}
	
	public IEnumerator CreateObstaclesCoroutine(int type, Vector3 pos, Vector3 rot, string name)
    {
        var Obstacle = Instantiate(this.found_asset[type], Vector3.zero, Quaternion.identity) as GameObject;
		
		Obstacle.transform.parent = this.transform;

       
		Obstacle.transform.localPosition = pos;
        Obstacle.transform.localRotation = Quaternion.Euler(rot);
		Obstacle.name = name;


        yield return null;

	}


}
