/*
 * Instantiates found_asset prefabs as children of this object. Unlike Golds and Obstacles, it sets
 * world position and rotation, so pos and rot are world-space values. Position moves local x
 * toward zero by half of Columns times TileWidth.
 */
using UnityEngine;


[ExecuteInEditMode]
public class Items : MonoBehaviour {
	
	public Road road;
	public int index;
	
	
	
	[HideInInspector]
	public Vector3 MarkerPosition;

	public int Rows = 3;
	public int Columns = 48;
	public GameObject [] found_asset;

	[HideInInspector]
	public string[] names;
	[HideInInspector]
	public string[] counts;

	
	
	public float TileWidth = 2;
	public float TileHeight = 1;
	// Use this for initialization
    public Items()
    {
	
		// Runs after the field initializers, leaving 3 columns and 48 rows. With TileWidth 2,
		// Position then shifts x by 3.
		Columns = 3;
		Rows = 48;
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
	

	public void CreateItems(int type, Vector3 pos, Vector3 rot, string name)
	{
		
		var Item = Instantiate(this.found_asset[type] ,pos, Quaternion.identity) as GameObject;
		
		Item.transform.parent = this.transform;
		
		
		Item.transform.position = pos;
		Item.transform.rotation = Quaternion.Euler(rot);
		Item.name = name;
	}

}
