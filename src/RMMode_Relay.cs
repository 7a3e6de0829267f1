/*
 * Runs a relay race mode in which the player side and the NPC side each work through a queue of
 * characters. When one runner falls, the next in that queue spawns at the same spot. Both current
 * runners lose a fixed amount of HP each time a timer fires, based on the highest-level character
 * across both queues. The game ends when the NPC queue runs out no earlier than the player's, or
 * when an NPC is first to reach the goal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RMMode_Relay : RMMode
{
    /// <summary>
    /// These are static so CreateComponent can hand the queues over before the new component's
    /// Awake reads them. OnDestroy clears them.
    /// </summary>
    private static List<CharacterInfoConnector> _prop_players = null;
    private static List<CharacterInfoConnector> _prop_npcs = null;
    private static float _descHP;
    private int _npcIndex;
    private int _pcIndex;
    private RMConstTimer _hp_Decreaser;

    List<RunPlayer> _goalInOrder = new List<RunPlayer>();

    public RMMode_Relay()
    {
    }

    public static RMMode_Relay CreateComponent( GameObject owner, List<CharacterInfoConnector> lst_players, List<CharacterInfoConnector> lst_npcs )
    {
        // Scans both queues for the highest Level, keeping the first on ties, and pools each
        // character type along the way.
        CharacterInfoConnector maxLevel  = null ;
        int maxLevelVal = int.MinValue;
        foreach( var p in lst_players)
        {
            if( p.Level > maxLevelVal)
            {
                maxLevelVal = p.Level ;
                maxLevel = p;
            }
            InGameManager.instance.spawnToPool("Char", (int)p.CharacterType);
        }
        foreach( var p in lst_npcs)
        {
            if( p.Level > maxLevelVal)
            {
                maxLevelVal = p.Level ;
                maxLevel = p;
            }
            InGameManager.instance.spawnToPool("Char", (int)p.CharacterType);
        }

        RMMode_Relay.  _prop_players = lst_players;
        RMMode_Relay.  _prop_npcs    = lst_npcs   ;
        // For example, a top HP of 1200 drains 20 per timer firing, so with the 1f timer from
        // Start it lasts 60 firings.
        RMMode_Relay._descHP         = maxLevel.Stat.HP / 60f;

        // An existing component is reused. The statics are assigned before AddComponent because
        // Awake starts spawnInit, which indexes them.
        var component = owner.GetComponent<RMMode_Relay>();
        if( component == null )
        {
            component = owner.AddComponent<RMMode_Relay>();
        }
        return component;
    }

    protected override void Awake()
    {
        base.Awake();         
        StartCoroutine( spawnInit() );
    }

    private IEnumerator spawnInit()
    {
        // Spawns run one after another: the player goes in the right lane at x 2, then the NPC in
        // the left lane at x −2, both 10 ahead with a 2-second idle.
        yield return StartCoroutine( changePC (new Vector3(2f, 0f, +10f), 2f));
        _curr_player.curLane= RunPlayer.CurLane.Right ;

        yield return StartCoroutine( changeNPC(new Vector3(-2f, 0f, +10f), 2f));
        _curr_npc.curLane   = RunPlayer.CurLane.Left  ;
        
        _curr_player.playCinematic("start_r");      //show cinematic menually
    }

    void OnDestroy()
    {
        RMMode_Relay._prop_players  = null;
        RMMode_Relay._prop_npcs     = null;
        _hp_Decreaser               = null;
    }

    protected override void Start()
    {
        _hp_Decreaser = new RMConstTimer( 1f );
        base.Start();
    }

    public override void OnStartGame()
    {
        // Restarting the timer at game start delays the first drain by a full interval.
        _hp_Decreaser.Reset();
    }

    protected override void Update()
    {
        if( _hp_Decreaser.checkFireTime() && InGameManager.instance.bGameStart )
        {
            if( _curr_player != null) _curr_player.Prop.HP -= _descHP;
            if( _curr_npc    != null) _curr_npc   .Prop.HP -= _descHP;
        }
    }

    public override bool onFinishMode(bool isSuccess)
    {
        Debug.Log("*** Relay MODE FINISHED : "+isSuccess);
        return true;
    }

    public override bool onPlayerDead()
    {
        // _pcIndex counts runners already spawned, so equality means the queue is spent and true
        // is returned. Otherwise the next runner replaces this one in place with no idle.
        if( _pcIndex == _prop_players.Count )       
        {
            return       true;                          //mission 성공에 대한 판정은 아래 onNpcDead에서 처리.
        }
        StartCoroutine( changePC( _curr_player.CharactorPos.position, 0f));
        return false;
    }

    public override bool onNpcDead()
    {
        if( _npcIndex == _prop_npcs.Count )
        {
            // For example, with 3 NPCs all used and only 2 player runners spawned, the NPC side is
            // out first and the game ends.
            if( _npcIndex >= _pcIndex )
            {
                InGameManager.instance.EndGame();
            }
            return true;
        }
        StartCoroutine( changeNPC(_curr_npc.CharactorPos.position ,0f) );
        return false;
    }

    private IEnumerator changePC(Vector3 pos, float idletime)
    {
        if( _curr_player != null)
        {
            GameObject.Destroy(_curr_player.gameObject);
        }
        GameConnector.Instance.mCharacterInfo = _prop_players[_pcIndex] ;
        yield return StartCoroutine( PCSpawn(pos, idletime));
        // Every replacement player after the first starts in god mode.
        if( _pcIndex != 0)
        {
            _curr_player.startGODMode() ;
        }
        // The index is incremented after spawning, so the next change reads the next unused entry.
        _pcIndex++;
        yield return null ;
    }

    private IEnumerator changeNPC(Vector3 pos, float idletime)
    {
        if( _curr_npc != null)
        {
            // The old NPC is marked dead and plays its death animation rather than being
            // destroyed, unlike the old player.
            _curr_npc._isDie = true ;
            _curr_npc.animator.ObstacleDie();
        }
        yield return StartCoroutine( NPCSpawn(_prop_npcs[_npcIndex].CharacterType, pos, idletime, AutoCotrol.AIType.Dash));
        _curr_npc.setupStatus(_prop_npcs[_npcIndex]);
        _npcIndex++;
        yield return null ;
    }

    public void checkGoalinStatus(RunPlayer player)
    {
        // Only an NPC arriving first ends the game with its success animation. Every arrival is
        // recorded in order.
        if (_goalInOrder.Count == 0 && player is NPCController)
        {
            InGameManager.instance.EndGame();
            _curr_npc.animator.Success();
        }

        _goalInOrder.Add(player);
    }
}
