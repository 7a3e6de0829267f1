/*
 * Spawns prefabs from found_asset as children of this object, placed in its local space. If asked,
 * it swaps each active descendant of a new instance for a pooled item from the "Items" pool.
 * CreateGolds only starts CreateGoldsCoroutine, which does all its work before its single yield,
 * so the spawn is complete when CreateGolds returns. Shadow casting is then turned off on the
 * MeshRenderer of every active descendant.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;

[ExecuteInEditMode]
public class Golds : MonoBehaviour {

	public Road road;
    public int index;

	[HideInInspector]
	public Vector3 MarkerPosition;
	public int Rows = 5;
	public int Columns = 48;
	public GameObject [] found_asset;

	[HideInInspector]
	public string[] names;
	[HideInInspector]
	public string[] counts;

	
	
	public float TileWidth = 1;
	public float TileHeight = 1;
	// Use this for initialization
    public Golds()
    {

        // Field initializers run before this body, so a new instance ends with 5 columns and 48
        // rows, not the 48 and 5 written above.
        Columns = 5;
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
            // Moves local x toward zero by half of Columns times TileWidth. For example, with
            // Columns 5 and TileWidth 1, x = -10 gives -7.5 and x = 4 gives 1.5. Zero takes the
            // second branch.
            if (this.transform.localPosition.x < 0)
                return new Vector3(this.transform.localPosition.x + this.Columns * this.TileWidth / 2, this.transform.localPosition.y, this.transform.localPosition.z);
            else
                return new Vector3(this.transform.localPosition.x - this.Columns * this.TileWidth / 2, this.transform.localPosition.y, this.transform.localPosition.z);
        }
    }
	public void CreateGolds(int type, Vector3 pos, Vector3 rot, string name, string replaceItem = "")
	{
        StartCoroutine(CreateGoldsCoroutine(type, pos, rot, name, replaceItem));
	}
	public IEnumerator CreateGoldsCoroutine(int type, Vector3 pos, Vector3 rot, string name, string replaceItem) {

        // Created at the origin and moved only after parenting, so pos and rot are read in this
        // object's local space.
        var Golds = Instantiate(this.found_asset[type], Vector3.zero, Quaternion.identity) as GameObject;
		
        Golds.transform.parent = this.transform;
		
	
        Golds.transform.localPosition = pos;
        Golds.transform.localRotation = Quaternion.Euler(rot);
		Golds.name = name;


        if (!string.IsNullOrEmpty(replaceItem))
        {
            var pool = PoolManager.Pools["Items"];
            var list = Golds.GetComponentsInChildren<Transform>();
            
            // Skip(1) drops the instance's own root, which GetComponentsInChildren lists first, so
            // only descendants are replaced.
            foreach (Transform obs in list.Skip(1).ToList())
            {
       
                
                Transform inst = pool.Spawn(pool.prefabs[replaceItem]);
               
                inst.parent = Golds.transform;
                inst.localPosition = new Vector3(obs.gameObject.transform.localPosition.x, obs.gameObject.transform.localPosition.y, obs.gameObject.transform.localPosition.z);
                inst.localEulerAngles = new Vector3(obs.gameObject.transform.localEulerAngles.x, obs.gameObject.transform.localEulerAngles.y, obs.gameObject.transform.localEulerAngles.z);
                obs.gameObject.SetActive(false);
                inst.gameObject.SetActive(true);
            }
        }


        // Runs after the swap, so the pooled items now parented here are included, while the
        // deactivated originals are skipped.
        foreach (Transform obs in Golds.GetComponentsInChildren<Transform>().Skip(1).ToList())
        {
            var mr = obs.gameObject.GetComponent<MeshRenderer>();
            if(mr)
                mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        yield return null;
	}
}
