/*
 * Base component for game modes; it takes the InGameManager from its own GameObject and offers
 * virtual hooks whose defaults all return true. PCSpawn and NPCSpawn load a prefab asynchronously,
 * instantiate it at a position and call Spawn on its controller.
 */
using UnityEngine;
using System.Collections;

public class RMMode : MonoBehaviour
{
    protected InGameManager GameMgr;

    protected PlayerController _curr_player = null;
    protected NPCController _curr_npc = null;

    protected int _npcID = 0;

    protected virtual void Awake()
    {
        GameMgr = gameObject.GetComponent<InGameManager>();
    }

    protected virtual void Start()
    { 
    }

    // Update is called once per frame
    protected virtual void Update()
    {
    }

    /// <summary>
    /// Same signature as RMMapManager's onChangeMap delegate, so an override can be assigned to
    /// OnChangeMap.
    /// </summary>
    public virtual bool OnChangeMap(int mapTo)
    {
        return true;
    }
    public virtual bool OnChangeMapFinish(int mapTo)
    {
        return true;
    }
    public virtual bool onFinishMode(bool isSuccess)
    {
        return true;
    }
    public virtual bool onPlayerDead()
    {
        return true;
    }
    public virtual bool onNpcDead()
    {
        return true;
    }

    public virtual void OnRevival()
    {
    }
    public virtual void OnStartGame()
    {
    }

    /// <summary>
    /// Yielding the request waits for the load to finish; the fixed-update wait then moves
    /// instantiation to the next physics step.
    /// </summary>
    protected IEnumerator PCSpawn(Vector3 pos, float idleTime)
    {
        ResourceRequest request = Resources.LoadAsync<GameObject>("ETC/Player");
        yield return request;
        yield return new WaitForFixedUpdate();

        GameObject oPlayer = Instantiate(request.asset) as GameObject;
        oPlayer.transform.position = pos;
        oPlayer.name = "Player";
        oPlayer.SetActive(true);

        _curr_player = oPlayer.GetComponent<PlayerController>();
        _curr_player.Spawn("Player", GameConnector.Instance.mCharacterInfo.CharacterType.GetHashCode(), pos, AutoCotrol.AIType.Basic, true, idleTime);
    }

    protected IEnumerator NPCSpawn(eCharacterType charType, Vector3 pos, float idleTime,AutoCotrol.AIType aiType = AutoCotrol.AIType.Dash)
    {
        ResourceRequest request = Resources.LoadAsync<GameObject>("ETC/NPC");
        yield return request;
        yield return new WaitForFixedUpdate();

        GameObject oPlayer = Instantiate(request.asset) as GameObject;
        oPlayer.transform.position = pos;
        oPlayer.name = "NPC";
        oPlayer.SetActive(true);

        _curr_npc = oPlayer.GetComponent<NPCController>();
        _curr_npc.Spawn("NPC", (int)charType, pos, aiType, true, idleTime);

        // Ids count up from 0 per mode component: the first NPC gets 0 and the next gets 1.
        // _curr_npc holds only the latest one.
        _curr_npc.id = _npcID++;
		InGameManager.instance._NPCPlayers.Add (_curr_npc);
    }
}
