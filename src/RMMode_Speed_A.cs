/*
 * Speed mode with no behaviour beyond RMMode; CreateComponent returns the owner's existing
 * component or adds one, so repeated calls give the same instance.
 */
using UnityEngine;

public class RMMode_Speed_A : RMMode
{
    public static RMMode_Speed_A CreateComponent(GameObject owner)
    {
        RMMode_Speed_A c = owner.GetComponent<RMMode_Speed_A>();
        if (c == null)
        {
            c = owner.AddComponent<RMMode_Speed_A>();
        }
        return c;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    void OnDestroy()
    {
        
    }
    
    public override void OnStartGame()
    {
        
    }

    protected override void Start()
    {
        base.Start();
    }
	
	// Update is called once per frame
	protected override void Update ()
    {
    
	}
}
