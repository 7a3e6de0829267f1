/*
 * Creates trigger instances under this object, and also runs in edit mode. CreateTrigger starts a
 * coroutine that scans found_asset for the first prefab whose TriggerCheck type matches the
 * requested type. It writes the attribute and index onto that prefab, then instantiates it as a
 * child. The copy gets the given local position, Euler rotation and name. Position returns the
 * local position moved toward zero on x by half the grid width, Columns * TileWidth / 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[ExecuteInEditMode]
public class Triggers : MonoBehaviour
{
	public  Road road;
    public int index;
    public int attrib;

    public int Rows = 3;
    public int Columns = 48;
    public float TileWidth = 2.0f;
    public float TileHeight = 1.0f;

    [HideInInspector]
    public UnityEngine.Vector3 MarkerPosition;
	
    public GameObject[] found_asset;
	
    [HideInInspector]
    public string[] names;
	
	[HideInInspector]
    public string[] counts;


    /// <summary>
    /// The constructor replaces the field defaults with 3 columns and 48 rows, swapping the
    /// initializer values.
    /// </summary>
    public Triggers()
    {
        Columns = 3;
        Rows = 48;
    }

	public Vector3 Position
	{
		get
		{
			// With 3 columns of width 2 the offset is 3, so an x of -10 gives -7 and an x of 10
			// gives 7.
			if (this.transform.localPosition.x < 0) 
			{
				return new Vector3(this.transform.localPosition.x + Columns * TileWidth / 2, this.transform.localPosition.y, this.transform.localPosition.z);
			}
			else
			{
				return new Vector3(this.transform.localPosition.x - Columns * TileWidth / 2, this.transform.localPosition.y, this.transform.localPosition.z);	
			}
		}
	}
	


    void Awake()
    {
        Initialize();
    }

    public void Initialize()
    {
    }

	public void CreateTrigger(int attrib, int index, int type, Vector3 pos, Vector3 rot, string name)
	{
		StartCoroutine(CreateTriggerCoroutine(attrib, index, type, pos, rot, name));
	}	
	
	public IEnumerator CreateTriggerCoroutine(int attrib, int index, int type, Vector3 pos, Vector3 rot, string name)
	{
		GameObject found_asset_one = null;
		foreach (GameObject asset in found_asset)
		{
			TriggerCheck trigger_check = asset.GetComponent<TriggerCheck>();
			if (trigger_check != null)
			{
				if ((int)trigger_check.triggerType == type)
				{
					// These values are written onto the prefab itself before Instantiate, so the
					// new copy starts with them.
					trigger_check._Attrib = attrib;
					trigger_check._ID = index;
					found_asset_one = asset;
					break;
				}
			}
			else
				RMDebug.LogError("* check TriggerCheck script is on " + name);
		}

		GameObject Trigger = Instantiate(found_asset_one, Vector3.zero, Quaternion.identity) as GameObject;
        Trigger.transform.parent = this.transform;
        Trigger.transform.localPosition = pos;
        Trigger.transform.localRotation = Quaternion.Euler(rot);
        Trigger.name = name;

        // All work happens before this first yield, so the trigger already exists when
        // CreateTrigger returns.
        yield return null;
	}




}
