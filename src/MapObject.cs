/*
 * Init fills names with the name of each GameObjectList entry, in the same order, only once.
 * m_Init makes later calls return early, so later edits to the list are not reflected in names.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class MapObject : MonoBehaviour {

	[HideInInspector]
	public string[] names;
	public GameObject[] GameObjectList;
    private bool m_Init;

	// Use this for initialization
    public MapObject()
    {


    }

	public void Init()
    {
        if (m_Init)
            return;
        this.names = new string[this.GameObjectList.Length];
        for (var count = 0; count < this.GameObjectList.Length; count++)
        {
            this.names[count] = this.GameObjectList[count].name;
        }
        m_Init = true;
    }
}
