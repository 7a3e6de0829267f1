/*
 * Runs one in-game session: it resets per-run state, builds the runners for the stage's game
 * method, and then drives targeting, ranking, timers, pausing and end-of-run ranking. Start is a
 * coroutine that clears the lists and counters, registers the trigger and UI callbacks, and begins
 * loading a map. It then waits until a raycast finds ground before spawning through initPlayer or
 * initMode and setting the missions. After that, Update runs the tutorial exits and then, unless
 * paused, checkAttackTarget, checkRank, checkSubTitle and CheckTimerOnBattle on shared lists:
 * m_Players for targeting, _NPCPlayers for pause and speed broadcasts, _RankingSorted for distance
 * rank, and m_CharacterRecord for mission results. Pause, Freeze and the tutorials share
 * bGamePaused, bGameStart and Time.timeScale, and CheckMissionRank ranks the records once, guarded
 * by m_EndGame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GALBENO.PACKET;

/// <summary>
/// One instance is expected per scene: Awake and Start store it in _instance, the instance property
/// finds or creates it, and OnDestroy clears it. Other classes reach the session through that
/// property.
/// </summary>
public class InGameManager : MonoBehaviour
{
	#region enums, const value
	/*-------------------------------------------------------*/
/** @brief 게임 진행 타입
//게임 모드 정의\n
MODE_0 : 일반한 방법\n
MODE_1 : 아이템먹으면 강해지기\n
MODE_2 : 새로찾아진 찾은 3군데 돌아오기\n
MODE_3 : 스피드 경쟁하기\n
MODE_4 : 그 아이템은 던진다.(일단 스킵하세요)\n
MODE_5 : 의자에 앉았다 일어섰다를 한다거나 블록을 밀어버린다 등의행동이 발생된다.(일단 스킵하세요)\n */
        /*-------------------------------------------------------*/
	public enum EGameMode
	{
		Ganeral,
		Item,
		Find,
		Speed,
		Network,
		Max
	}
    private const float _startupTime = 2.0f;
    #endregion
    #region Global values

    /// <summary>
    /// Total gold for the run: GainMoney adds to it scaled by m_goldRange, and
    /// PlusChallengeRewardGold adds to it unscaled, so it can exceed iMoneyGameCount.
    /// </summary>
    private int iMoneyCount = 0;
    /// <summary>
    /// Gold picked up during play only; challenge rewards are not added here.
    /// </summary>
    private int iMoneyGameCount = 0;
    /// <summary>
    /// Gold counted toward the current challenge; ChallengeGoldReset sets it back to zero between
    /// challenges, while the other two counters keep growing.
    /// </summary>
    private int ChallengeGoldCount = 0;
    /// <summary>
    /// Set only by EndLine and read through GameOver; Start does not clear it, so it stays true on
    /// a retry.
    /// </summary>
    private bool bGameOver = false;
    /// <summary>
    /// When true, Update returns after its tutorial checks and skips targeting, ranking, subtitles
    /// and the battle timer.
    /// </summary>
    private bool bGamePaused = false;
    private bool _isLockedOn = false;
    private bool _isTargetedOn = false;
	/// <summary>
	/// True between the start of play and a pause, tutorial stop or EndGame; CheckTimerOnBattle
	/// counts down only while it is set.
	/// </summary>
	[HideInInspector]
    public bool bGameStart = false;
	/// <summary>
	/// Turns on the per-frame targeting pass in Update; set by OnStartGame, by test mode, and at
	/// once for the endless-run tutorial.
	/// </summary>
	[HideInInspector]
	public bool _isMissioStart = false;
	 
	/// <summary>
	/// Shared result record for the current run, replaced in Start and onRetry and cleared in
	/// OnDestroy. GainMoney and postProcessAfterAttack write into it, so they need Start to have
	/// run first.
	/// </summary>
	public static RMGameRecord Record;
	/// <summary>
	/// Many methods use this without a null check, for example OnClickPause, checkRank, setSpeeds
	/// and GetMaxActionCount, so it must be set before play begins.
	/// </summary>
	[HideInInspector]
	public PlayerController Player;							///플레이어

	/// <summary>
	/// Awake creates groups 1 and 3; InitNPC puts the first mission rival in group 1 and the second
	/// in group 3.
	/// </summary>
	private PlayerGroup _playerGroup = new PlayerGroup();

	/// <summary>
	/// Created lazily by checkAttackTarget when a target is locked and removed by onPicked after a
	/// pick, so a new one is added only when the field is null.
	/// </summary>
	private RMPicking _pickControl;							///좌표 계산 구해주는 툴
	/// <summary>
	/// A 10 s timer made in OnStartGame; checkSubTitle uses it once for the first-place message and
	/// then sets it back to null.
	/// </summary>
	private RMConstTimer _timer_subTitle = null;			///타이틀 표시 쿨타임

	/// <summary>
	/// Progress counter for MissionType0; it rises by one on each matching event and returns to 0
	/// when the goal is reached.
	/// </summary>
	private int _mission_value_base = 0;
	/// <summary>
	/// Running count of attacked runners; postProcessAfterAttack increments it and copies it into
	/// Record.Npc_KillCount.
	/// </summary>
	private int _tot_npc_caughtNum = 0;
	/// 추격자 전용

	[HideInInspector]
	public NPCController _chasePlayer;						///추격자
	/// <summary>
	/// chaser_Appear sets this so the chaser enters only once per session; nothing in this class
	/// clears it.
	/// </summary>
	[HideInInspector]
    public bool _is_chaser_spawned = false;					///추격자 스폰됐는가?
    /// <summary>
    /// The goal marker from onItemGoal; OnDestroy destroys it with the manager.
    /// </summary>
    private GameObject _objGoal;							///구될때 표시할 구 3차원 오브젝트
	
	/// NPC 전용
	[HideInInspector]
	public List<GameObject> CharactorList;
	/// <summary>
	/// Read through GetBootsCount; this class never changes it.
	/// </summary>
	[HideInInspector]
    public int BootsCount = 0;
    public int ChallengeBootsCount = 0;
    /// <summary>
    /// The active mode component. TEAM sets it to RMMode_Relay and startBossMode sets it to
    /// RMMode_Boss. onHPChange, OnRevival and OnStartGame skip it when null, but onPlayerDead calls
    /// it directly.
    /// </summary>
    private RMMode _rmMode = null;			///게임 모드
	#endregion
	#region Members

    /// 등수
    private int _curr_rank = 0;//현재 내 등수
    private QuizMission m_CurQuizMission;
    private int m_AnswerCount;
    private int m_AnswerMaxCount = 5;
    /// <summary>
    /// Out count at which a mission character is eliminated. The ranking checks compare m_OutCount
    /// against it, and it also caps the quiz character index at 2.
    /// </summary>
    private int m_MissionCharacterMaxCount = 3;
    private int m_QuizCharacterCount;

    /// <summary>
    /// One record per mission runner, added by AddCharacterRecord only in mission modes and matched
    /// by GameObject. ProcessCheckRank orders these records to decide the winner.
    /// </summary>
    public List<CharacterRecord> m_CharacterRecord = new List<CharacterRecord>();
	public bool m_FinishQuizMode;

    /// <summary>
    /// Scratch distance for checkAttackTarget: set to 0 for each runner, then raised to the largest
    /// RunningLength seen among its living rivals.
    /// </summary>
    private float _tmp_dist = float.MaxValue;
    /// <summary>
    /// Holds the living rival with the greatest RunningLength as seen from the PlayerController,
    /// whether that rival is ahead or behind.
    /// </summary>
    private RunPlayer _nearestTarget;

    /// <summary>
    /// Highest name plate step, returned by GetMaxPlateStep.
    /// </summary>
    private short m_PlateMaxStep = 4;
    /// <summary>
    /// Maps a character index to its four name plate textures; InitNameTexture fills it.
    /// </summary>
    public Dictionary<int, List<Texture2D>> m_lstNameTexture = new Dictionary<int, List<Texture2D>>();

    /// <summary>
    /// Speed table row for the endless run, chosen in Start by league, or league 0 in test mode.
    /// </summary>
    private GALBENO.PACKET.MTB_UNLIMIT_SPEED_MST m_InfinitySpeed;
    private eCharacterType m_CharacterTypeOnInfinityMode;
    /// <summary>
    /// Three quiz-mode character slots, read at m_CurrentCharaterIndex.
    /// </summary>
    eCharacterType[] m_CharacterTypeOnQuizMode = new eCharacterType[3];
    /// <summary>
    /// Upper bound (exclusive) for the random character picks in InitNPC.
    /// </summary>
    private int m_CharacterListCount = 7;

    /// <summary>
    /// Advanced by UpdateCharacterTypeIndexOnQuizMode and held at m_MissionCharacterMaxCount - 1,
    /// so it never runs past the three-slot array.
    /// </summary>
    private int m_CurrentCharaterIndex;

    /// <summary>
    /// InitNPC fills it with the player first and then the two rivals. checkAttackTarget, the
    /// tutorial helpers and CheckQuizState walk it.
    /// </summary>
    public List<RunPlayer> m_Players = new List<RunPlayer>();

    public bool m_CharacterTest; //캐릭터 퀴즈미션 테스트용 변수
    public int m_CharacterTestIndex; //캐릭터 퀴즈미션 테스트용 변수

    /// <summary>
    /// Whether the player won the mission. ProcessCheckRank and SetMissionModeWin set it, and
    /// EndGame reads it to pick the NPCs' success or fail animation.
    /// </summary>
    private bool m_MissionModeWin;
    private bool m_ProcessPlayerWin;

    #region 일반모드에서 튜토리얼 처리
    /// <summary>
    /// Step counter for CheckTutorialOnInfinity and CheckTutorialOnQuiz; each handled tutorial
    /// trigger advances it by one.
    /// </summary>
    public int m_TutorialCount;
    public TutorialState m_TutorialState;
    #endregion
    #region 도전 모드
    private ChallengeInfo m_CurChallengeInfo;
    /// <summary>
    /// Highest challenge grade. Once m_CurChallengeRank reaches it, m_OverChallengeMaxRank switches
    /// SetNextChallengeInfo to random grades.
    /// </summary>
    private int m_MaxChallengeRank = 10;
    private int m_CurChallengeRank;
	private bool m_OverChallengeMaxRank;
    #endregion
    #region 카메라 연출
    public GameObject m_CameraStart;
	public GameObject m_CameraClear;
	public GameObject m_CameraNameplateDie;
	public GameObject m_CameraObstacleDie;
	#endregion
    /// <summary>
    /// Latch set by CheckMissionRank so the end-of-run ranking runs only once.
    /// </summary>
    private bool m_EndGame;
    /// <summary>
    /// Cleared at every Start and filled through AddOutCharacter.
    /// </summary>
    public List<GALBENO.PACKET.OutCharacter> m_lstOutCharacter = new List<GALBENO.PACKET.OutCharacter>();
    /// <summary>
    /// Every NPC created by this class. Pause, resume, speed and start broadcasts go through this
    /// list, and index 0 and 1 back GetNPC1Distance and GetNPC2Distance.
    /// </summary>
    [HideInInspector]
    public List<NPCController> _NPCPlayers = new List<NPCController>();						///NPC
	/// <summary>
	/// checkRank writes each runner's distance here by key and reads the player's position in
	/// ascending order.
	/// </summary>
	[HideInInspector]
    public Dictionary<int /* 달린 사람 인덱스 */, float /* 달린 정도? */> _RankingSorted = new Dictionary<int, float>();			///등수 정보 pair를 담는다. (0 == Player, 1~N == NPC)
    /// <summary>
    /// Player rank counted from the front, computed as _RankingSorted.Count - _curr_rank. With
    /// three entries and the player farthest, the position is 2, so the rank is 1.
    /// </summary>
    [HideInInspector]
    public int _my_rank = int.MaxValue;
	/// <summary>
	/// Objects destroyed by IDestroyAfterStartGame 3 s after the start of play.
	/// </summary>
	[HideInInspector]
	public List<GameObject> _npcTrivials = new List<GameObject>();

    /// <summary>
    /// Character count InitNameTexture falls back to when SceneMgr has no models.
    /// </summary>
    private int m_RunningmanCount = 22;

    /// <summary>
    /// Holds m_BattleLimitTime split into minutes and seconds; SetBattleElapsedTime keeps it in
    /// step.
    /// </summary>
    private BattleElapsedTime m_BattleElapsedTime = new BattleElapsedTime();

    /// <summary>
    /// Whole seconds left in a battle, taken from the game parameters in Start and counted down by
    /// CheckTimerOnBattle.
    /// </summary>
    private int m_BattleLimitTime;
    /// <summary>
    /// Accumulates frame time until one second has passed for the battle countdown.
    /// </summary>
    private float m_DeltaTime;
    /// <summary>
    /// Copy of the stage's game method, set in initMode; it stays MAX until then, which
    /// checkSubTitle sees as not SPEED.
    /// </summary>
    public GALBENO.PACKET.eGAME_METHOD _Mode = GALBENO.PACKET.eGAME_METHOD.MAX;								///주어진 모드
    public string _MapName = string.Empty;											///주어진 맵 이름
    /// <summary>
    /// Type indices of NPCs that OnCheckTargetCondition_Item treats as passable rather than as
    /// obstacles.
    /// </summary>
    [HideInInspector]
    public List<int> _passTarget = new List<int>();									///넘어갈 수 있는 장애물 인덱스
	/// <summary>
	/// NPC spawn requests queued by createNPC; only the SPEED branch of initMode reads them.
	/// </summary>
	[HideInInspector]
    public List<NpcCreationInformation> _lstNpcCreation = new List<NpcCreationInformation>();	///NPC생성정보들
    /// <summary>
    /// Next NPC id. It starts at 1 because key 0 in _RankingSorted is the player, and it is shared
    /// by InitNPC, the SPEED setup and NPCSpawn.
    /// </summary>
    private int npcIndex = 1;
    /// <summary>
    /// spawnCount and spawn form a spawn window: with spawn at 1, only the first NPCSpawn call
    /// before a reset places an NPC.
    /// </summary>
    private int spawnCount = 0;
    private int spawn = 1;
    /// <summary>
    /// Set while Freeze has the time slowed, so a pause that stops it can restore the time.
    /// </summary>
    private bool m_isFreezing = false;
    /// <summary>
    /// Chaser HP captured when it appears. float.MaxValue means no capture, and in that state the
    /// check in onHPChange cannot pass.
    /// </summary>
    private float _saveHP = float.MaxValue;

    /// <summary>
    /// Two mission slots, checked together by checkMission; initMission fills slot 0, and slot 1
    /// keeps the enum default.
    /// </summary>
    private eMissionType[] _mission_type = new eMissionType[2];
	private int[] _mission_value = new int[2];
	private int[] _mission_value_ex = new int[2];
    /// <summary>
    /// Gold multiplier set by SetGainGoldAmount. GainMoney truncates it to int, so 1.9 counts as 1.
    /// </summary>
    private float m_goldRange = 1f;

    #region 미션 판정에 관련된 설정
    #endregion

    #endregion
	#region Properties
	// SingleTon pattern
    private static InGameManager _instance = null;
    /// <summary>
    /// Returns the stored instance. Failing that, it searches the scene, and failing that it
    /// creates a new GameObject with the component. After OnDestroy clears the field, the next
    /// access can create a fresh manager.
    /// </summary>
    public static InGameManager instance
    {
        get {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(InGameManager)) as InGameManager;

                if (_instance == null)
                {
                    GameObject go = new GameObject("InGameManager");
                    _instance = go.AddComponent(typeof(InGameManager)) as InGameManager;
                }
            }
            return _instance;
        }
    }

    public RMMode GameMode
    {
		get { return _rmMode; }
        set { _rmMode = value; }
    }

    /// <summary>
    /// Refreshed each frame by checkAttackTarget while targeting runs.
    /// </summary>
    public RunPlayer NearestTarget
    {
        get { return _nearestTarget; }
    }

    public List<GALBENO.PACKET.OutCharacter> GetOutCharacterList()
    {
        return m_lstOutCharacter;
    }

    public void AddOutCharacter(OutCharacter character)
    {
        m_lstOutCharacter.Add(character);
    }

    public void SetMissionModeWin(bool win)
    {
        m_MissionModeWin = win;
    }

    public bool GetMissionModeWin()
    {
        return m_MissionModeWin;
    }

    public GALBENO.PACKET.MTB_UNLIMIT_SPEED_MST GetInfinitySpeed()
    {
        return m_InfinitySpeed;
    }
    #endregion
    /// <summary>
    /// _instance is set first so that code running from the preloads can reach this manager. The
    /// groups made here must exist before InitNPC adds members.
    /// </summary>
    void Awake()
    {
        _instance = this;
        PreLoadCharactorModels();

        InitNameTexture();

        _playerGroup.createGroup(1);
        _playerGroup.createGroup(3);
    }
    void OnEnable()
    {
        // Frees memory each time the component is enabled; PauseGame restarts the same pass after
        // stopping coroutines.
        StartCoroutine(disposeGarbage());
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Forces a managed collection, then polls Unity's asset unload once per frame until it reports
    /// done.
    /// </summary>
    IEnumerator disposeGarbage()
    {
        // garbage
        System.GC.Collect();
        AsyncOperation async = Resources.UnloadUnusedAssets();
        while (!async.isDone)
        {
            yield return 0;
        }

        if (async.isDone)
        {
        }
    }

    void OnCinematicComplete(string path)
    {
		Debug.Log("** cinematic path is " + path);
    }

    #region [캐릭터 모델 프리로딩]
    /// <summary>
    /// A negative chaser or boss index in the stage info means there is nothing to preload.
    /// </summary>
    private void PreLoadCharactorModels()
    {
        if (GameConnector.Instance.mStageInfo.Chaser_idx >= 0)
        {
            spawnToPool("Char", GameConnector.Instance.mStageInfo.Chaser_idx);
        }
        if (GameConnector.Instance.mStageInfo.boss_id >= 0)
        {
            spawnToPool("Char", GameConnector.Instance.mStageInfo.boss_id);
        }
    }

    public void spawnToPool(string poolName, int index)
    {
    }
    #endregion

    #region [Event Handlers]
    /// <summary>
    /// Removes the trigger listener so TriggerEvent no longer calls into this destroyed object, and
    /// clears the static record and instance for the next scene.
    /// </summary>
    void OnDestroy()
    {
        TriggerEvent.Instance.removeEventListener("TRIGGER", HandleTrigger);
        Destroy(_objGoal);
        Record = null;    
        _timer_subTitle = null;
        _instance = null;
        SoundPlayer.Instance.StopSound();
    }//OnDestroy()

	//트리거 이벤트 핸들러
    private void HandleTrigger(CEvent e)
    {
        // Dispatches on the trigger's type. For spawn triggers, msg.message carries the Vector3
        // spawn position and msg._id the custom id or character index.
        TriggerMessage msg = (TriggerMessage)e.data;
        
        // Goal triggers are handled elsewhere and are ignored here.
        if (msg.triType == TriggersType.GoleTrigger)
        {
			return;
		 }
		else if (msg.triType == TriggersType.StartTrigger)
		{
			// The map timer starts on every StartTrigger. In the endless run the player's timer is
			// set, then its start speed, then its time checking.
			RMMapManager.Instance.StartInfinityMapTimer();

            if (RMMapManager.instance.m_Infinity_mode)
            {
                PlayerController player = GameObject.FindObjectOfType<PlayerController>();
                if (player != null)
                {
                    player.InitInfinityModeTimer();
                    player.SetStartSpeedOnInfinityMode();
                    player.EnableCheckTimeOnInfinityMode();
                }
            }
        }
		else if (msg.triType == TriggersType.BossTrigger)
		{
            startBossMode();
		}
        else if (msg.triType == TriggersType.Custom)
        {
            // Custom ids: 5302 starts the boss, 5400 to 5427 spawn the character at id - 5400, and
            // 9800 advances the tutorial. Other ids do nothing.
            switch (msg._id)
            {
                case 5302:
                    startBossMode();
                    break;
                    
                case 5400:
                case 5401:
                case 5402:
                case 5403:
                case 5404:
                case 5405:
                case 5406:
                case 5407:
                case 5408:
                case 5409:
                case 5410:
                case 5411:
                case 5412:
                case 5413:
                case 5414:
                case 5415:
                case 5416:
                case 5417:
                case 5418:
                case 5419:
                case 5420:
                case 5421:
                case 5422:
                case 5423:
                case 5424:
                case 5425:
                case 5426:
                case 5427:
                    {
                        // The id maps straight to a character index, so 5403 spawns type 3 at the
                        // message position.
                        eCharacterType index = (eCharacterType)(msg._id - 5400);
                        StartCoroutine(NPCSpawn(index, (Vector3)msg.message, AutoCotrol.AIType.New, msg.triType));
                    }
                    break;

                case 9800:
                    CheckTutorial();
                    break;
            }
        }
        else if ((msg.triType >= TriggersType.MissionCharactor1 && msg.triType <= TriggersType.NPC6Trigger) ||
		         (msg.triType == TriggersType.NPC_SelectTrigger))
        {
            // Start value used when no case below sets the index.
            eCharacterType index = eCharacterType.YooJaeSeok_Original;
            Vector3 pos = (Vector3)msg.message;
			switch (msg.triType)
			{
                case TriggersType.MissionCharactor1:
                    // The stage's sub-mission character, which TriggerCheck pools for this trigger;
                    // the mission values are typed by _mission_type (slot 0 holds item 9998).
                    index = GameConnector.Instance.mStageInfo.SubMission1 != null ? (eCharacterType)GameConnector.Instance.mStageInfo.SubMission1.ValueX : eCharacterType.Max;
                    break;

                case TriggersType.MissionCharactor2:
                    index = GameConnector.Instance.mStageInfo.SubMission2 != null ? (eCharacterType)GameConnector.Instance.mStageInfo.SubMission2.ValueX : eCharacterType.Max;
                    break;

                case TriggersType.NPCRandomTrigger:
                    // The int overload of Random.Range excludes its upper bound, so this gives 0
                    // to 27, all of which pass the < 28 check below.
                    index = (eCharacterType)UnityEngine.Random.Range(0, 28);
                    break;

                // The seven fixed NPC triggers each map to one original character type.
                case TriggersType.NPC0Trigger:
                    index = eCharacterType.YooJaeSeok_Original;
                    break;
                case TriggersType.NPC1Trigger:
                    index = eCharacterType.KimJongKuk_Original;
                    break;
                case TriggersType.NPC2Trigger:
                    index = eCharacterType.LeeKwangSoo_Original;
                    break;
                case TriggersType.NPC3Trigger:
                    index = eCharacterType.SongJiHyo_Original;
                    break;
                case TriggersType.NPC4Trigger:
                    index = eCharacterType.Gary_Original;
                    break;
                case TriggersType.NPC5Trigger:
                    index = eCharacterType.HaHa_Original;
                    break;
                case TriggersType.NPC6Trigger:
                    index = eCharacterType.JiSeokJin_Original;
                    break;
            }
            if (msg.triType == TriggersType.NPC_SelectTrigger)
            {
                // A select trigger takes its character index from msg._id, overriding the switch
                // above.
                index = (eCharacterType)msg._id;
            }
            // Indices of 28 and above are dropped without spawning: a mission trigger of a stage
            // without its sub-mission.
            if ((int)index < 28)
            {
                StartCoroutine(NPCSpawn(index, pos, AutoCotrol.AIType.New, msg.triType));
            }
        }
    }//HandleTrigger()

	/// <summary>
	/// Runs once as Unity's coroutine Start and again from onRetry. Each pass resets run state,
	/// chooses the map load by test flag and game method, waits for ground, then spawns runners,
	/// sets missions and starts music.
	/// </summary>
	IEnumerator Start()
	{
        //테스트 모드
        var test_mode = false;

        // The TestMode preference works once: it is cleared and saved here, so the next scene load
        // starts normally.
        if (UnityEngine.PlayerPrefs.GetInt("TestMode") == 1)
        {
            UnityEngine.PlayerPrefs.SetInt("TestMode", 0);
            UnityEngine.PlayerPrefs.Save();

            PlayerController.TestMode = true;

            _isMissioStart = true;
            UserData.isInfinityTutorial = false;
            UserData.isMissionTutorial = false;

            // Test runs use a one-entry character list holding type 0; initPlayer reads index 0 of
            // it.
            GameConnector.Instance.GameInfo.CharacterType = new System.Collections.Generic.List<int>();
            GameConnector.Instance.GameInfo.CharacterType.Add(0);

            test_mode = true;
        }

        // Set to true on every path, not only in test mode: OBSTACLE_MST_DIC is never filled, so
        // obstacle hits damage through the TestMode branch of ObstacleEventHandler, and the passive
        // slots that TestMode skips (mCharacterInfo.PassiveSkill1/2) are never set.
        PlayerController.TestMode = true;  //이미션 모드 전용
        // Reasserted here because onRetry reruns this method on the same object.
        _instance = this;
        SoundPlayer.Instance.StopSound();

        // Replaces the previous record so stats from an earlier attempt do not carry over.
        Record = null;
        Record = new RMGameRecord();

        RMDebug.Initialize();

        ///다시하기 체크 위해 기록들 초기화
        #region clear history info

        m_Players.Clear();
        m_CharacterRecord.Clear();
        m_lstOutCharacter.Clear();

        _NPCPlayers.Clear();
        _RankingSorted.Clear();
        _passTarget.Clear();
        _lstNpcCreation.Clear();

        #endregion
        #region callbacks
        registerCallback();
        #endregion
        #region information init
        iMoneyCount = 0;
        iMoneyGameCount = 0;
        ChallengeGoldCount = 0;
        _mission_value_base = 0;
        _tot_npc_caughtNum = 0;

        // Restores normal time in case a freeze or tutorial step left it scaled.
        Time.timeScale = 1f;
        Destroy(SoundPlayer._envBgm);
        Destroy(SoundPlayer._outBgm);
        #endregion
        #region init player & mode
        if (test_mode)
        {
            // A nonzero InfinityMap preference loads that endless-run theme. Otherwise a nonzero
            // BakMap preference switches the stage to CRASHGOURD. Both preferences are cleared
            // after use.
            var map_select = UnityEngine.PlayerPrefs.GetInt("InfinityMap");
            Debug.Log("map select = " + map_select);

            if (map_select != 0)
            {   //무한맵인 경우
                UnityEngine.PlayerPrefs.SetInt("InfinityMap", 0);
                UnityEngine.PlayerPrefs.Save();

                StartCoroutine(RMMapManager.Instance.StartInfinityLoadMap(map_select));
                // Test runs take the league 0 speed row.
                var temp_meta_speed_mst = MetaData.instance.mMetaUnlimitData.meta_unlimit_speed_list.Find(p => p.speed_umode_league == 0);

                this.m_InfinitySpeed = temp_meta_speed_mst;
            }
            else
            {   //무한맵이 아닌 경우
                var bak_map = UnityEngine.PlayerPrefs.GetInt("BakMap");
                Debug.Log("Bak map select = " + bak_map);

                if (bak_map != 0)
                {
                    GameConnector.Instance.mStageInfo.MethdType = GALBENO.PACKET.eGAME_METHOD.CRASHGOURD;
                    UnityEngine.PlayerPrefs.SetInt("BakMap", 0);
                    UnityEngine.PlayerPrefs.Save();
                }
            }
        }
        else if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY)
        {
            // Outside the tutorial the theme map loads asynchronously. In hell mode the league 99
            // speed row is tried first and the user's league is the fallback; otherwise the user's
            // league is used directly.
            if (!UserData.isInfinityTutorial)
            {
                int mapTheme = (int)GameConnector.Instance.GameInfo.ThemeType;

                StartCoroutine(RMMapManager.Instance.StartInfinityLoadMap(mapTheme));
                if (UserData.isInfinityHellMode)
                {
                    this.m_InfinitySpeed = MetaData.instance.mMetaUnlimitData.meta_unlimit_speed_list.Find(p => p.speed_umode_league == 99);
                    // 리그타입에 리그 최대값이 들어있지 않을 땐 현재 유저 리그를 세팅한다.
                    if (this.m_InfinitySpeed == null)
                    {
                        this.m_InfinitySpeed = MetaData.instance.mMetaUnlimitData.meta_unlimit_speed_list.Find(p => p.speed_umode_league == (int)GameConnector.Instance.MissionRunUserInfo.User.league);
                    }
                }
                else
                {
                    this.m_InfinitySpeed = MetaData.instance.mMetaUnlimitData.meta_unlimit_speed_list.Find(p => p.speed_umode_league == (int)GameConnector.Instance.MissionRunUserInfo.User.league);
                }
            }
            else
            {
                // The endless-run tutorial loads its own map through ILoadMap, and targeting is
                // enabled at once.
                _isMissioStart = true;
                StartCoroutine(ILoadMap());
            }
        }
        else if (instance.IsMissionMode())
        {
            // Battles take their time limit from the parameters, and the display is filled before
            // the first countdown tick.
            if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.BATTLE)
            {
                m_BattleLimitTime = GameConnector.Instance.mParameters.Game_Battle_Limit_Time;
                SetBattleElapsedTime();
            }

            StartCoroutine(ILoadMap());
        }

        // Casts a line from (0,1,5) down to (0,-10,0.5) on the Ground layer each frame; the map
        // loads in separate coroutines, and Start does not continue until this hit.
        while (true)
        {
            Vector3 start = new Vector3(0, 1, 5);
            Vector3 target = new Vector3(0, -10, 0.5f);
            RaycastHit hitInfo;

            if (Physics.Linecast(start, target, out hitInfo, 1 << LayerMask.NameToLayer("Ground")))
            {
                break;
            }
            yield return null;
        }
        // Test mode adds an audio listener to the "Game" object and spawns only the player; every
        // other path goes through initMode.
        if (test_mode)
        {
            GameObject.Find("Game").AddComponent<AudioListener>();
            initPlayer();
        }
        else
        {
            initMode();
        }
        // Runs after spawning, so the mission slots are set before any mission event from play.
        initMission();
        #endregion

        #region IngameBGM

        SoundPlayer.Instance.Mute(false);
        SoundPlayer.Instance.PlayMusic("BGM/ingame_play_bgm", true, false, true, 15.0f);
        #endregion
        // Seeds from whole seconds since launch, so two retries within the same second share a
        // seed.
        UnityEngine.Random.seed = (int)Time.time;
        
        if (!test_mode)
        {
            // Hides the 3D loading scene once the map and runners exist.
            SingleObject<SceneMgr>.instance.SceneList[(int)eScene.Loading3D].SetActive(false);
        }

        if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY)
        {
            AchievementProcess.Instance.CountAchievement(AchievementType.InfinityModePlay, 1, 0);
        }
        AchievementProcess.Instance.CountAchievement(AchievementType.PlayRun, 1, 0);

        yield return 0;
    }

    /// <summary>
    /// The trigger listener is added to a list, while the three UI handlers are assigned outright
    /// and replace any earlier ones.
    /// </summary>
    private void registerCallback()
    {
        /** 게임 관련 콜백 */
        TriggerEvent.Instance.addEventListener("TRIGGER", HandleTrigger);

        InGameUIManager_EventHandlers.OnClickPause = new InGameUIManager_EventHandlers.onClickPause(OnClickPause);
        InGameUIManager_EventHandlers.OnClickResume = new InGameUIManager_EventHandlers.onClickResume(OnClickResume);
        InGameUIManager_EventHandlers.OnInGameStart = new InGameUIManager_EventHandlers.onInGameStart(OnStartGame);
    }

    /// <summary>
    /// Pauses first, then notifies the player, the chaser (when active) and every NPC through
    /// SendMessage.
    /// </summary>
    private void OnClickPause()
    {
        SoundPlayer.Instance.PlaySound("ingame_pause_effect_01");
        PauseGame(true);
        Player.gameObject.SendMessage("OnClickPause");
        if (_chasePlayer != null && _chasePlayer.isActiveAndEnabled)
        {
            _chasePlayer.gameObject.SendMessage("OnClickPause");
        }
        foreach (NPCController npc in _NPCPlayers)
        {
            npc.gameObject.SendMessage("OnClickPause");
        }
    }

    /// <summary>
    /// Resumes the flags and animations, then notifies the player, the active chaser, and only
    /// those NPCs that are active and enabled.
    /// </summary>
    private void OnClickResume()
    {
        ResumGame();
        SoundPlayer.Instance.Mute(false);
        Player.gameObject.SendMessage("OnClickResume");
        if (_chasePlayer != null && _chasePlayer.isActiveAndEnabled)
        {
            _chasePlayer.gameObject.SendMessage("OnClickResume");
        }
        foreach (NPCController npc in _NPCPlayers)
        {
            if (npc.isActiveAndEnabled)
            {
                npc.gameObject.SendMessage("OnClickResume");
            }
        }
    }

    /// <summary>
    /// Forwards to the mode; without a mode nothing happens.
    /// </summary>
    public void OnRevival()
    {
        if (_rmMode != null)
        {
            _rmMode.OnRevival();
        }
    }

	void OnLevelWasLoaded(int level)
    {
        switch(Application.loadedLevelName)
        {
            case "InGame":
            {
            }
            break;
        }
    }
    #endregion
    /// <summary>
    /// The tutorial-end checks run first, even while paused, so a click on the final tutorial
    /// screen still works. The per-frame game systems run only when not paused.
    /// </summary>
    void Update()
    {
        // IsMissionMode holds INFINITY too, whose tutorial end is the branch below.
        if (instance.IsMissionMode() && GameConnector.Instance.mStageInfo.MethdType != GALBENO.PACKET.eGAME_METHOD.INFINITY)
        {
            // At the final tutorial step a click either leaves to the main scene, when replaying
            // from settings, or requests the one-time early reward.
            if (UserData.isMissionTutorial && SingleObject<TutorialMgr>.instance.CurMissionTutorial == TutorialMgr.eMissionTutorialStep.Max)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (UserData.isSettingTutorial)
                    {
                        // The flag is cleared but set again when the encrypted preference key is
                        // missing, so the tutorial is not marked done unless that key exists.
                        UserData.isMissionTutorial = false;

                        if (!EncryptedPlayerPrefs.HasKey("isMissionTutorial"))
                        {
                            UserData.isMissionTutorial = true;
                        }

                        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
                    }
                    else
                    {
                        if (SingleObject<InGameUIMgr>.instance.Tutorial.isExecute)
                        {
                            return;
                        }

                        // isEarlyRewardReq is set before the request is sent, which keeps further
                        // clicks from sending a second request while one is pending.
                        if (SingleObject<SceneMgr>.instance.isEarlyRewardReq)
                        {
                            return;
                        }

                        if (!UserData.instance.UserInfo.user.user_reward.battle_tutorial)
                        {
                            LoadingCircle.instance.Show();

                            SingleObject<SceneMgr>.instance.isEarlyRewardReq = true;

                            NetManager.Instance.netproto.EarlyRewardReq(GALBENO.PACKET.eEARLY_REWARD.BATTLE_TUTO, () =>
                            {
                                SingleObject<InGameUIMgr>.instance.OpenEarlyRewardWindow(GALBENO.PACKET.eEARLY_REWARD.BATTLE_TUTO);

                                UserData.instance.UserInfo.user.user_reward.battle_tutorial = true;
                            });
                        }
                    }
                }
            }
            else if (UserData.isMissionTutorial && SingleObject<TutorialMgr>.instance.CurMissionTutorial >= TutorialMgr.eMissionTutorialStep.STEP_6)
            {
                // From STEP_6 until the last step only targeting runs, and Update returns early,
                // skipping pause, rank, subtitle and timer checks.
                checkAttackTarget();
                return;
            }
        }
        else if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY && UserData.isInfinityTutorial && SingleObject<TutorialMgr>.instance.CurInfinityTutorial == TutorialMgr.eInfinityTutorialStep.Max)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (UserData.isSettingTutorial)
                {
                    UserData.isInfinityTutorial = false;

                    if (!EncryptedPlayerPrefs.HasKey("isInfinityTutorial"))
                    {
                        UserData.isInfinityTutorial = true;
                    }

                    SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
                }
                else
                {
                    if (SingleObject<InGameUIMgr>.instance.Tutorial.isExecute)
                    {
                        return;
                    }

                    if (SingleObject<SceneMgr>.instance.isEarlyRewardReq)
                    {
                        return;
                    }

                    if (!UserData.instance.UserInfo.user.user_reward.run_tutorial)
                    {
                        LoadingCircle.instance.Show();

                        SingleObject<SceneMgr>.instance.isEarlyRewardReq = true;

                        NetManager.Instance.netproto.EarlyRewardReq(GALBENO.PACKET.eEARLY_REWARD.RUN_TUTO, () =>
                        {
                            SingleObject<InGameUIMgr>.instance.OpenEarlyRewardWindow(GALBENO.PACKET.eEARLY_REWARD.RUN_TUTO);

                            UserData.instance.UserInfo.user.user_reward.run_tutorial = true;
                        });
                    }
                }
            }
        }

        // Everything below stops while paused.
        if (bGamePaused) return;

        if (_isMissioStart)
        {
            checkAttackTarget();
        }
        checkRank();
        checkSubTitle();
        CheckTimerOnBattle();
    }

    /// <summary>
    /// Counts the battle limit down one second at a time while the battle is running. At zero it
    /// hands over to CheckMissionRank, whose m_EndGame latch stops a second ranking.
    /// </summary>
    void CheckTimerOnBattle()
    {
        if (bGameStart && !GetEndGame() && GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.BATTLE)
        {
            if (m_BattleLimitTime > 0)
            {
                // The accumulator resets to 0 rather than subtracting a second, so the extra
                // fraction is dropped: with 0.3 s frames a tick comes every fourth frame (1.2 s).
                m_DeltaTime += Time.deltaTime;
                if (m_DeltaTime >= 1f)
                {
                    m_DeltaTime = 0f;
                    --m_BattleLimitTime;
                    if (m_BattleLimitTime <= 0)
                    {
                        m_BattleLimitTime = 0;

                        CheckMissionRank();
                    }
                }
                // Refreshes the minute and second display every frame while time remains.
                SetBattleElapsedTime();
            }
        }
    }

    /// <summary>
    /// Only SPEED and mission modes show rank subtitles.
    /// </summary>
    void checkSubTitle()
    {
        if (_Mode == GALBENO.PACKET.eGAME_METHOD.SPEED || instance.IsMissionMode())
        {
            // A larger number is a worse rank, so a rise from 1 to 2 between frames sends
            // Rank_Down.
            if (_my_rank < _RankingSorted.Count - _curr_rank)        //밀렸음
            {
                checkSituation((int)InGameMessages.Rank_Down);
            }
            _my_rank = _RankingSorted.Count - _curr_rank;
            // After the 10 s timer fires and the player is in first place (Count - _curr_rank ==
            // 1), Rank_Down2 is sent once and the timer is dropped.
            if (_timer_subTitle != null && _timer_subTitle.checkFireTime() && _RankingSorted.Count - _curr_rank == 1)
            {
                checkSituation((int)InGameMessages.Rank_Down2);
                _timer_subTitle = null;
            }
        }
    }

    /// <summary>
    /// Writes distances for keys 0 to Count - 1, where key 0 is the player and key i is
    /// _NPCPlayers[i - 1]; the dictionary indexer adds a missing key. It then sorts ascending and
    /// takes the position of the first value equal to the player's. For example, with player 120,
    /// NPC 150 and NPC 90, the order is 90, 120, 150, so _curr_rank is 1.
    /// </summary>
    void checkRank()
    {
        /** 현재 player와 npc들의 등수를 업데이트 한다 */
        for (int i = 0; i < _RankingSorted.Count; ++i)
        {
            if (i == 0) _RankingSorted[i] = Player.RunDistance;     //npc보다 달린 거리가 빠를 때 증가(순위 오르기)
            if (i > 0 && _NPCPlayers.Count >= i) _RankingSorted[i] = _NPCPlayers[i-1].RunDistance;  //npc 달린 거리 비교해서 빠르면 순위 오르기
        }
        if (_RankingSorted.ContainsKey(0))
        {
            var sorted = from k in _RankingSorted orderby k.Value ascending select k;
            int val = 0;
            foreach (var k in sorted)
            {
                if (k.Value == _RankingSorted[0])
                {
                    _curr_rank = val;
                    break;
                }
                val++;
            }
        }
    }

    /// <summary>
    /// Each frame, resets every runner's aim, applies the tutorial overrides, then for each living
    /// runner marks rivals ahead of it as Attack (same lane, within lock range) or Ready (within
    /// target range). It then shows those states on each aim and updates the auto-play hints.
    /// </summary>
    void checkAttackTarget()
    {
        RunPlayer target_p = null;
        RunPlayer target_n = null;
        RunPlayer target_m = null;

        foreach (var runp in m_Players)
		{
            // A large start value, so that the first qualifying gap always replaces it; the
            // smallest gap then wins.
            runp.TargetLength = 99999.0f;
            runp.TargetAimState = AimState.None;
        }

        //핏대 오른 튜토리얼을 위해!!
		if (UserData.isMissionTutorial)
		{
			//마지막 튜토리얼. 육각 에너지 모음
			if (SingleObject<TutorialMgr>.instance.CurMissionTutorial >= TutorialMgr.eMissionTutorialStep.STEP_30)
			{
				// From STEP_30 on, the first living NPC is forced to Attack and locked by the
				// player. It runs 0.1 slower while the player leads by more than the lock range,
				// so the player can catch it. The method returns here.
				foreach (var p in m_Players)
				{
					if (p is NPCController)
					{
						if (p._isDie)
						{
							continue;
						}

						p.AttackTarget = p;
						p.TargetAimState = AimState.Attack;
						p.Aim.OnClickBtn3();
						p._isPossibleAttack = true;
						Player.LockTarget = p;

						if (_pickControl == null)
						{
							_pickControl = gameObject.AddComponent<RMPicking>();
							_pickControl.OnPicked = new RMPicking.onPicked(onPicked);
						}

						if (Player.RunningLength > p.RunningLength && Mathf.Abs(Player.RunningLength - p.RunningLength) > GameConnector.Instance.mParameters.Combat_LockRange)
						{
							p.SetSpeed(p.GetNormalSpeed() - 0.1f);
						}
						else
						{
							p.SetSpeed(p.GetNormalSpeed());
						}
						return;
					}
				}
			}
			else if (SingleObject<TutorialMgr>.instance.CurMissionTutorial >= TutorialMgr.eMissionTutorialStep.STEP_19 && 
					 SingleObject<TutorialMgr>.instance.CurMissionTutorial <= TutorialMgr.eMissionTutorialStep.STEP_21)
			{
				// Tutorial steps 19 to 21 apply the same forced lock, but only to a living NPC in
				// the player's lane.
				foreach (var p in m_Players)
				{
					if (p is NPCController && p.curLane == Player.curLane)
					{
						if (p._isDie)
						{
							continue;
						}

						p.AttackTarget = p;
						p.TargetAimState = AimState.Attack;
						p.Aim.OnClickBtn3();
						p._isPossibleAttack = true;
						Player.LockTarget = p;

						if (_pickControl == null)
						{
							_pickControl = gameObject.AddComponent<RMPicking>();
							_pickControl.OnPicked = new RMPicking.onPicked(onPicked);
						}

						if (Player.RunningLength > p.RunningLength && Mathf.Abs(Player.RunningLength - p.RunningLength) > GameConnector.Instance.mParameters.Combat_LockRange)
						{
							p.SetSpeed(p.GetNormalSpeed() - 0.1f);
						}
						else
						{
							p.SetSpeed(p.GetNormalSpeed());
						}
						return;
					}
				}
			}
            else if (SingleObject<TutorialMgr>.instance.CurMissionTutorial >= TutorialMgr.eMissionTutorialStep.STEP_9 &&
					 SingleObject<TutorialMgr>.instance.CurMissionTutorial <= TutorialMgr.eMissionTutorialStep.STEP_11)
            {
                // Tutorial steps 9 to 11 put the player's own aim into Attack and skip the normal
                // pass.
                Player.TargetAimState = AimState.Attack;
                Player.Aim.OnClickBtn3();
                Player._isPossibleAttack = true;
                return;
            }
		}

        ///플레이어와 NPC의 거리가 Margin 이내의 거리에 있는지 체크
        foreach (var run_p in m_Players)
        {
            // Dead runners neither target nor get targeted in this pass.
            if (run_p._isDie) continue;

            _tmp_dist = 0f;
            foreach (var run_n in m_Players)
            {
                if (run_n == run_p) continue;
                if (run_n._isDie) continue;

                // For the player, this tracks the farthest living rival before the ahead-only
                // filter below, so _nearestTarget can be a rival behind the player.
                if (run_p as PlayerController != null && _tmp_dist < run_n.RunningLength)
                {
                    _tmp_dist = run_n.RunningLength;
                    _nearestTarget = run_n;
                }
                
				// Only rivals at or ahead of run_p's distance are considered as its targets.
				if (run_p.RunningLength > run_n.RunningLength) continue;
				// A runner that is stopped or in a box on either side of the pair takes no part.
				if (run_n.InStop || run_n.InBox || run_p.InStop || run_p.InBox) continue;

                // Gap to the rival ahead. With the rival at 103 and run_p at 100 the gap is 3; a
                // lock range of 5 makes it Attack in the same lane, and if the gap were 8 with a
                // target range of 15 it would be Ready.
                var mar = run_n.RunningLength - run_p.RunningLength;
				if (mar < GameConnector.Instance.mParameters.Combat_LockRange && mar < run_n.TargetLength && run_p.curLane == run_n.curLane)
				{
					run_n.TargetLength = mar;
					run_n.TargetAimState = AimState.Attack;

					// target_p is a rival the player can hit; target_m is the player when an NPC
					// is close behind it, which drives the back-jump hint.
					if (run_p as PlayerController != null)
					{
						target_p = run_n;
					}
					else if (run_p as NPCController != null && run_n as PlayerController != null)
					{
						target_m = run_n;
					}
				}
				else if (mar < GameConnector.Instance.mParameters.Combat_TargetRange && mar < run_n.TargetLength)
				{
					// Ready needs no shared lane, but target_n, used for the dash hint, is set
					// only for an NPC ahead of the player in its lane.
					run_n.TargetLength = mar;
					run_n.TargetAimState = AimState.Ready;
					if (run_p as PlayerController != null && run_n as NPCController != null && run_p.curLane == run_n.curLane)
					{
						target_n = run_n;
					}
				}
				else
				{
				}
            }
        }

        // Aim buttons 1, 2 and 3 show None, Ready and Attack, and only Attack makes a runner
        // hittable.
        foreach (var p in m_Players)
        {
            switch (p.TargetAimState)
            {
                case AimState.None:
                    p.Aim.OnClickBtn1();
                    p._isPossibleAttack = false;
                    break;

                case AimState.Ready:
                    p.Aim.OnClickBtn2();
                    p._isPossibleAttack = false;
                    break;

                case AimState.Attack:
                    p.Aim.OnClickBtn3();
                    p._isPossibleAttack = true;
                    // The picking component is attached only when the player's own target is in
                    // Attack, so a tap can resolve it in onPicked.
                    if (target_p == p)      //타겟된 사람이 자기 자신이면 플레이어가 멈춤
                    {
                        Player.LockTarget = target_p;
                        if (_pickControl == null)
                        {
                            _pickControl = gameObject.AddComponent<RMPicking>();
                            _pickControl.OnPicked = new RMPicking.onPicked(onPicked);
                        }
                    }
                    break;
            }
        }

        if (Player != null && Player.AutoPlay)
        {
            // The attack hint shows while the locked target is the current attackable target and
            // the player is alive, outside the tutorial.
            if (Player.LockTarget != null && Player.LockTarget == target_p && Player.LockTarget._isPossibleAttack && !Player._isDie && !UserData.isMissionTutorial)
            {
                if (SingleObject<InGameUIMgr>.instance.Tutorial.GetAttackEffectVisible() == false)
                {
                    SingleObject<InGameUIMgr>.instance.Tutorial.SetAttackEffectVisible(true);
                }
            }
            else
            {
                if (SingleObject<InGameUIMgr>.instance.Tutorial.GetAttackEffectVisible() || Player._isDie)
                {
                    if (!UserData.isMissionTutorial)
                    {
                        SingleObject<InGameUIMgr>.instance.Tutorial.SetAttackEffectVisible(false);
                    }
                }
            }
			
            // This block already requires AutoPlay to be true, so the second clause never holds
            // and only a trainer level other than T_LEVEL1 passes.
            if (UserData.instance.TrainerLevel != GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL1 ||
                UserData.instance.TrainerLevel == GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL1 && Player.AutoPlay == false)
            {
                if (!UserData.isMissionTutorial)
                {
                    //대쉬 메뉴 표시
                    if (target_p == null && target_n != null)
                    {
                        if (SingleObject<InGameUIMgr>.instance.Tutorial.GetDashEffectVisible() == false)
                        {
                            SingleObject<InGameUIMgr>.instance.Tutorial.SetDashEffectVisible(true);
                        }
                    }
                    else
                    {
                        if (SingleObject<InGameUIMgr>.instance.Tutorial.GetDashEffectVisible() == true)
                        {
                            SingleObject<InGameUIMgr>.instance.Tutorial.SetDashEffectVisible(false);
                        }
                    }

                    //되돌아가기 메뉴 표기
                    if (target_m != null)
                    {
                        if (SingleObject<InGameUIMgr>.instance.Tutorial.GetBackJumpEffectVisible() == false)
                        {
                            SingleObject<InGameUIMgr>.instance.Tutorial.SetBackJumpEffectVisible(true);
                        }
                    }
                    else
                    {
                        if (SingleObject<InGameUIMgr>.instance.Tutorial.GetBackJumpEffectVisible() == true)
                        {
                            SingleObject<InGameUIMgr>.instance.Tutorial.SetBackJumpEffectVisible(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 타겟팅 판정(거리만 계산)
    /// </summary>
    /// <param name="v_dir">플레이어와 대입된 npc와의 거리 벡터</param>
    public bool OnCheckTargetConditionNormal(Vector3 v_dir, float f_dist, ref NPCController o_npc, int npc_index)
    {
        // The flag is cleared on every call and set only on success, so it mirrors the most recent
        // check.
        _isTargetedOn = false;
        if (f_dist < GameConnector.Instance.mParameters.Combat_TargetRange && Player.IsFront(o_npc))
        {
            // Targeting is allowed only while the player is in a run, run-idle or dash state and
            // not stopped or in a box, and the NPC is not back-jumping.
            if (Player.animator.isState(RunPlayerAnimation.runState) ||
                Player.animator.isState(RunPlayerAnimation.runidle1State) ||
                Player.animator.isState(RunPlayerAnimation.runidle2State) ||
                Player.animator.isState(RunPlayerAnimation.dashState))       ///달리는 상태일 때만 가능
            {
                if (!Player.InStop && !Player.InBox &&
                    !o_npc.animator.isState(RunPlayerAnimation.backjumpState))
                {
                    _isTargetedOn = true;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    ///  타겟팅 리턴(판정 계산)
    /// </summary>
    /// <param name="v_dir">플레이어와 대입된 npc와의 거리 벡터</param>
    public bool OnLockTargetConditionNormal(Vector3 v_dir, float f_dist, ref NPCController o_npc, int npc_index)
    {
        // Same as the target check but with the shorter lock range, and it also requires the
        // player and NPC to share a lane.
        _isLockedOn = false;
        if (f_dist < GameConnector.Instance.mParameters.Combat_LockRange && Player.IsFront(o_npc))
        {
            if (Player.animator.isState(RunPlayerAnimation.runState) ||
                Player.animator.isState(RunPlayerAnimation.runidle1State) ||
                Player.animator.isState(RunPlayerAnimation.runidle2State) ||
                Player.animator.isState(RunPlayerAnimation.dashState))       ///달리는 상태일 때만 가능
            {
                if (!o_npc.animator.isState(RunPlayerAnimation.backjumpState) &&
                    !Player.InStop && !Player.InBox && Player.curLane == o_npc.curLane)
                {
                    _isLockedOn = true;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 타겟팅 체크(거리 판정 계산 && 스킬)
    /// </summary>
    /// <param name="v_dir">플레이어의 벡터</param>
    public bool OnCheckTargetCondition_Skill_KS(Vector3 v_dir, float f_dist, ref NPCController o_npc, int npc_index)
    {
        // Succeeds only while the player holds that skill, the NPC is within the skill's
        // recognition distance, and the NPC is in front.
        RMSkill_KS_A skill = Player.Skill as RMSkill_KS_A;
        if (skill && f_dist < skill._recogDist && Player.IsFront(o_npc))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Item모드 타겟팅 체크(거리 판정 계산 && 스킬)
    /// </summary>
    /// <param name="v_dir">플레이어의 벡터</param>
    public bool OnCheckTargetCondition_Item(Vector3 v_dir, float f_dist, ref NPCController o_npc, int npc_index)
    {
        // Passable types never block. They lock only when very close in the same lane: with a
        // Range stat of 50 the limit is 50 × 0.06 = 3.
        if (_passTarget.Contains((int)o_npc.Prop._Type))     //넘을 수 있다면
        {
            o_npc.setAsObstacle(false);
            if (f_dist < GameConnector.Instance.mCharacterInfo.Stat.Range * 0.06f &&
                Player.IsFront(o_npc) && Player.curLane == o_npc.curLane)      ///극근접에서 앞에 존재할 때 같은 Lane이면 Lock On
            {
                return true;
            }
        }
        else if (o_npc.animator.isState(RunPlayerAnimation.dashState) ||
		         o_npc.animator.isState(RunPlayerAnimation.dodgeState) || 
		         o_npc._isBeingAttacked)
        {
            // A dashing, dodging or attacked NPC is not an obstacle; any other non-passable NPC is
            // marked as one, and only the passable case can return true.
            o_npc.setAsObstacle(false);
        }
        else        //입력된 값이 넘을 수 없는 상태일 경우 장애물 true
        {
            o_npc.setAsObstacle(true);
        }
		
		return false;
    }
    /// <summary>
    /// 추격자 스폰
    /// </summary>
    private void chaser_Spawn()
    {
        // Spawns the chaser at the origin and hides it at once, so chaser_Appear can later show it
        // behind the player.
        if (_chasePlayer)
        {
            _chasePlayer.Spawn("Chaser", GameConnector.Instance.mStageInfo.Chaser_idx, Vector3.zero, AutoCotrol.AIType.Chase, false);
            _chasePlayer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 추격자 등장
    /// </summary>
    public void chaser_Appear()
    {
        // Runs once, captures the chaser's HP for onHPChange, and places it 2 units behind the
        // player along the player's facing.
        if (_chasePlayer && !_is_chaser_spawned)
        {
            _is_chaser_spawned = true;
            _saveHP = _chasePlayer.Prop.HP;
            if (!_chasePlayer.gameObject.activeInHierarchy)
            {
                _chasePlayer.gameObject.SetActive(true);
            }
            Vector3 spawnPos = Player.CharactorPos.position - (Player.CharactorRot.forward) * 2.0f;
            _chasePlayer.Spawn("Chaser", GameConnector.Instance.mStageInfo.Chaser_idx, spawnPos, AutoCotrol.AIType.Chase, false);
        }
    }

    /// <summary>
    /// 추격자 끄기
    /// </summary>
    public void chaser_Disappear(float tm)
    {
        // Resetting the HP capture to float.MaxValue stops onHPChange from triggering again while
        // the AI plays its exit over tm seconds.
        if (_chasePlayer && _chasePlayer.gameObject.activeInHierarchy)
        {
            _saveHP = float.MaxValue;

            AutoControl_Chaser a = _chasePlayer.AI as AutoControl_Chaser;
            if (a != null)
            {
                a.Disappear(tm);
            }
        }
    }

    /// <summary>
    /// 추격자 끝
    /// </summary>
    /// <returns></returns>
    public IEnumerator chaser_Finish()
    {
        // Waits for the chaser AI's finish sequence when the chaser is active; otherwise it ends
        // after one frame.
        if (_chasePlayer && _chasePlayer.gameObject.activeInHierarchy)
        {
            AutoControl_Chaser a = _chasePlayer.AI as AutoControl_Chaser;
            if (a != null)
            {
                yield return StartCoroutine(a.I_Finish());
            }
        }
        yield return null;
    }
    /// <summary>
    /// 추격자 재시작
    /// </summary>
    public void chaser_Reset()
    {
        // Restarts the chaser AI's timer while the chaser is active.
        if (_chasePlayer && _chasePlayer.gameObject.activeInHierarchy)
        {
            AutoControl_Chaser a = _chasePlayer.AI as AutoControl_Chaser;
            if (a != null)
            {
                a.resetTimer();
            }
        }
    }

    /// <summary>
    /// 주어진 owner의 현재 체력을 인자로 반환해준다
    /// </summary>
    /// <param name="owner">PlayerController</param>
	/// <param name="currHP">현재 체력</param>
    public void onHPChange(RunPlayer owner, float currHP)
    {
        // Nothing is checked until a mode exists.
        if (_rmMode == null)
        {
            return;
        }

        if (owner as PlayerController != null)
        {
            // If the chaser's HP has risen above its value at appearance, it leaves over 2 s.
            if (_chasePlayer != null)
            {
                // 추격자 있으면서 저장되어있던 값보다 현재 추격자의 HP가 크면
                if (_chasePlayer.Prop.HP > _saveHP)
                {
                    chaser_Disappear(2.0f);
                }
            }
        }
        else if (owner as NPCController != null)
        {
            // The mode is told of each NPC death; its return value is not used.
            if (currHP <= 0f)
            {
                bool ignore = _rmMode.onNpcDead();
            }
        }
    }

    /// <summary>
    /// 타겟 마크(?) 전부 제거 
    /// </summary>
    public void removeAllTargetMark()
    {
        // Sets every NPC's aim back to the None state.
        for (int i = 0; i < _NPCPlayers.Count; ++i)
        {
            NPCController npc = _NPCPlayers[i];
            if (npc != null)
            {
                npc.Aim.OnClickBtn1();
            }
        }
    }

	/// <summary>
	/// Loads the NPC prefab asynchronously and waits one fixed step before placing it. The spawn
	/// counter is incremented before the load, even when the limit blocks the spawn, so triggers
	/// during the load are counted; each call starts its own reset 0.5 s later.
	/// </summary>
	IEnumerator NPCSpawn(eCharacterType charType, Vector3 pos, AutoCotrol.AIType aiType = AutoCotrol.AIType.New, TriggersType type = TriggersType.Null)
	{
        // With spawn at 1, two triggers in the same frame go 0 < 1 (spawn) and 1 < 1 (skip).
        if (spawnCount++ < spawn)       //NPC 소환 최대 수 지정
        {
			ResourceRequest request = Resources.LoadAsync<GameObject>("ETC/NPC");
			yield return request;
			
			// The prefab is placed only after a physics step has run.
			yield return new WaitForFixedUpdate();
			
			GameObject oPlayer = Instantiate(request.asset) as GameObject;
			oPlayer.transform.position = pos;
			oPlayer.name = "NPC";
			oPlayer.SetActive(true);
			
			NPCController ctrl_npc = oPlayer.GetComponent<NPCController>();
			
			// calculateStatus runs after Spawn, and outTriggerType records which run-away trigger
			// belongs to the spawning trigger.
			ctrl_npc.Spawn("NPC", (int)charType, pos, aiType, true);
			ctrl_npc.calculateStatus();
			ctrl_npc.outTriggerType = CheckNPCOutType(type);
			_NPCPlayers.Add(ctrl_npc);
			
			ctrl_npc.id = npcIndex;
			npcIndex ++;
        }
        StartCoroutine(CountingZero());
    }

    IEnumerator CountingZero()
    {
        yield return new WaitForSeconds(0.5f);
        spawnCount = 0;
    }

	/// <summary>
	/// Only mission and NPC triggers have a run-away type; custom and select triggers map to Null.
	/// </summary>
	TriggersType CheckNPCOutType(TriggersType type)
	{
		switch (type)
		{
		    case TriggersType.MissionCharactor1:
		    	return TriggersType.RunAway5303;
		    case TriggersType.MissionCharactor2:
		    	return TriggersType.RunAway5304;
		    case TriggersType.NPCRandomTrigger:
		    	return TriggersType.RunAway5399;
		    case TriggersType.NPC0Trigger:
		    	return TriggersType.RunAway5400;
		    case TriggersType.NPC1Trigger:
		   	    return TriggersType.RunAway5401;
		   	case TriggersType.NPC2Trigger:
		   		return TriggersType.RunAway5402;
		   	case TriggersType.NPC3Trigger:
		   		return TriggersType.RunAway5403;
		   	case TriggersType.NPC4Trigger:
		   		return TriggersType.RunAway5404;
		   	case TriggersType.NPC5Trigger:
		   		return TriggersType.RunAway5405;
		    case TriggersType.NPC6Trigger:
		    	return TriggersType.RunAway5406;
		    default:
		    	return TriggersType.Null;
		}
	}

	/// <summary>
	/// 구될 때 표시
	/// </summary>
	public void onItemGoal(Vector3 pos, Quaternion rot)
	{
		// The marker bobs 1 unit up and back every 0.7 s, and ignoreTimeScale keeps it moving
		// while time is slowed or stopped.
		_objGoal = Instantiate(ResourceLoader.Instance.LoadObjectFromResources("ETC/OnGoal")) as GameObject;
		_objGoal.transform.position = pos;
        _objGoal.transform.rotation = rot;

        TweenPosition twn_pos = _objGoal.GetComponent<TweenPosition>();
        if (twn_pos == null) twn_pos = _objGoal.AddComponent<TweenPosition>();
        twn_pos.from = pos;
        twn_pos.to = new Vector3(pos.x, pos.y + 1.0f, pos.z);
        twn_pos.style = UITweener.Style.PingPong;
        twn_pos.ignoreTimeScale = true;
        twn_pos.duration = 0.7f;
        twn_pos.PlayForward();
    }
	
    /// <summary>
    /// Mode 0 uses the first camera and any other mode the second; the mission modes pass 1 and the
    /// endless run passes 0.
    /// </summary>
    private void initPlayer(int mode = 0)
    {
        GameObject oPlayer = Instantiate(ResourceLoader.Instance.LoadObjectFromResources("ETC/Player")) as GameObject;

        PlayerController PC = oPlayer.GetComponent<PlayerController>();
        CameraController cam = null;

        if (mode == 0)
        {
            PC._Cam_1.SetActive(true);
            PC._Cam_2.SetActive(false);
            cam = PC._Cam_1.GetComponent<CameraController>();
        }
        else
        {
            PC._Cam_1.SetActive(false);
            PC._Cam_2.SetActive(true);
            cam = PC._Cam_2.GetComponent<CameraController>();
        }

        int characterIndex = 0;
        // Test runs (method MAX) use the first entry of the game info's character list; all others
        // use the first deck entry's costume.
        m_CharacterTestIndex = GameConnector.Instance.GameInfo.CharacterType[0];
        if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.MAX)
        {
            characterIndex = GameConnector.Instance.GameInfo.CharacterType[0];
        }
        else
        {
            characterIndex = GameConnector.Instance.MissionRunUserInfo.User.deck_list[0].costume_id;
        }

        // The user info must be set before Spawn so the player starts with it.
        PC.SetMissionUserInfo(GameConnector.Instance.MissionRunUserInfo.User);
        ///기본 스탯
        PC.Spawn("Player", characterIndex, new Vector3(0, 0, 10), AutoCotrol.AIType.New, true, 2f);
        // Turns the model 180° about the up axis.
        PC.PooledObject.transform.Rotate(Vector3.up, 180);
        PC.SetActionInfo(0);

        CameraCinematic.Instance.CameraPlay(CameraType.CameraStart);

        oPlayer.SetActive(true);

        // The record is made only in mission modes, because AddCharacterRecord checks
        // IsMissionMode.
        AddCharacterRecord(oPlayer, PC, ControllerType.Player, (eCharacters)characterIndex);
        PC.SetCharacterType((eCharacters)characterIndex);

        // Outside test runs the plate grade comes from the deck, the name grade item is added, and
        // then the color is set from the final step.
        if (GameConnector.Instance.mStageInfo.MethdType != GALBENO.PACKET.eGAME_METHOD.MAX)
        {
            PC.PlateStep = (short)GameConnector.Instance.MissionRunUserInfo.User.deck_list[0].nametag_grade;
            ProcessNameGradeInstanceItem();
            PC.SetNameColor();
        }

        if (IsMissionMode())
        {
            PC.PreLoadCharacter();
        }

        // Copies the active camera's distance, size, damping, offsets and field of view into the
        // shared game parameters as their defaults.
        if (cam != null)
        {
            GameParameters mParam = GameConnector.Instance.mParameters;
            mParam.Cam_default_distance = cam.distance;
            mParam.Cam_default_width = cam.width;
            mParam.Cam_default_height = cam.height;
            var curvedWorld_eagleeye = PC._Cam_2.GetComponent<VacuumShaders.CurvedWorld.CurvedWorld_EagleEye>();
            if (curvedWorld_eagleeye != null)
            {
                mParam.Cam_default_fov = curvedWorld_eagleeye.fieldOfView = Camera.main.fieldOfView;
            }
            mParam.Cam_default_damp = cam.damping;
            mParam.Cam_default_angle_offset_x = cam.angle_offset_x;
            mParam.Cam_default_angle_offset_y = cam.angle_offset_y;
            mParam.Cam_default_angle_offset_z = cam.angle_offset_z;
        }
    }//initPlayer()

    /// <summary>
    /// NPC 초기화
    /// </summary>
	private void InitNPC()
	{
		// Builds the two mission rivals from the NPC1 and NPC2 user info: the first on the left
		// lane at x -2 in group 1, the second on the right at x +2 in group 3. Each gets a ranking
		// entry, a record and a name plate.
		GameObject npc = Instantiate(ResourceLoader.Instance.LoadObjectFromResources("ETC/NPC")) as GameObject;
		npc.SetActive(true);
		NPCController ctrl_npc = npc.GetComponent<NPCController>();

		// 퀴즈미션 'Random NPC'인 경우 npc 캐릭터는 랜덤으로 고른다.
		int index = UnityEngine.Random.Range(0, m_CharacterListCount);
		while (index == GameConnector.Instance.mCharacterInfo.CharacterType.GetHashCode())
			index = UnityEngine.Random.Range(0, m_CharacterListCount);

        ctrl_npc.SetMissionUserInfo(GameConnector.Instance.MissionRunUserInfo.NPC1);

        ctrl_npc.SetNPCIndex(0);
		ctrl_npc.Spawn("NPC", GameConnector.Instance.MissionRunUserInfo.NPC1.deck_list[0].costume_id, new Vector3(-2f, 0, 10), AutoCotrol.AIType.New, true, 2f);
		ctrl_npc.PooledObject.transform.Rotate(Vector3.up, 180);
		ctrl_npc.animator.Standing();
		ctrl_npc.calculateStatus();
		ctrl_npc.SetActionInfo(0);
		ctrl_npc.Action.SetActionCountColor();
        ctrl_npc.curLane = RunPlayer.CurLane.Left;
        _NPCPlayers.Add(ctrl_npc);
        _playerGroup.addMember(1, ctrl_npc);
		ctrl_npc.id = npcIndex;
		npcIndex++;
		
		// Ranking entries are keyed by NPC id, which starts at 1.
		_RankingSorted.Add(ctrl_npc.id, ctrl_npc.RunDistance);
        {
            AddCharacterRecord(npc, ctrl_npc, ControllerType.NPC, (eCharacters)GameConnector.Instance.MissionRunUserInfo.NPC1.deck_list[0].costume_id);

            ctrl_npc.SetCharacterType((eCharacters)GameConnector.Instance.MissionRunUserInfo.NPC1.deck_list[0].costume_id);

            // In the tutorial both rivals use plate step 1 instead of their deck grade.
            if (UserData.isMissionTutorial)
                ctrl_npc.PlateStep = 1;
            else
                ctrl_npc.PlateStep = (short)GameConnector.Instance.MissionRunUserInfo.NPC1.deck_list[0].nametag_grade;

            ctrl_npc.SetNameColor();
            ctrl_npc.PreLoadCharacter();
        }

        GameObject npc2 = Instantiate(ResourceLoader.Instance.LoadObjectFromResources("ETC/NPC")) as GameObject;
        npc2.SetActive(true);
        NPCController ctrl_npc2 = npc2.GetComponent<NPCController>();

        // 미션 모드 조건: 퀴즈미션 'Random NPC'인 경우 npc 캐릭터는 랜덤으로 고른다.
        int index2 = UnityEngine.Random.Range(0, m_CharacterListCount);
        while (index2 == GameConnector.Instance.mCharacterInfo.CharacterType.GetHashCode() || index2 == index)
            index2 = UnityEngine.Random.Range(0, m_CharacterListCount);

        ctrl_npc2.SetMissionUserInfo(GameConnector.Instance.MissionRunUserInfo.NPC2);

        ctrl_npc2.SetNPCIndex(1);
        ctrl_npc2.Spawn("NPC", GameConnector.Instance.MissionRunUserInfo.NPC2.deck_list[0].costume_id, new Vector3(2f, 0, 10), AutoCotrol.AIType.New, true, 2f);
        ctrl_npc2.PooledObject.transform.Rotate(Vector3.up, 180);
		ctrl_npc2.animator.Standing();
		ctrl_npc2.calculateStatus();
		ctrl_npc2.curLane = RunPlayer.CurLane.Right;
		ctrl_npc2.SetActionInfo(0);
		ctrl_npc2.Action.SetActionCountColor();
		_NPCPlayers.Add(ctrl_npc2);
		_playerGroup.addMember(3, ctrl_npc2);
		ctrl_npc2.id = npcIndex;
		npcIndex++;
		
		_RankingSorted.Add(ctrl_npc2.id, ctrl_npc2.RunDistance);
        {
            AddCharacterRecord(npc2, ctrl_npc2, ControllerType.NPC, (eCharacters)GameConnector.Instance.MissionRunUserInfo.NPC2.deck_list[0].costume_id);

            ctrl_npc2.SetCharacterType((eCharacters)GameConnector.Instance.MissionRunUserInfo.NPC2.deck_list[0].costume_id);

            if (UserData.isMissionTutorial)
                ctrl_npc2.PlateStep = 1;
            else
                ctrl_npc2.PlateStep = (short)GameConnector.Instance.MissionRunUserInfo.NPC2.deck_list[0].nametag_grade;

            ctrl_npc2.SetNameColor();
            ctrl_npc2.PreLoadCharacter();
        }

		// Pushes every record, the player's included, to the mission info UI.
		for (int i = 0; i < m_CharacterRecord.Count; i++)
        {
            SingleObject<InGameUIMgr>.instance.UpdateMissionModeInfo(m_CharacterRecord[i]);
        }

		// For quizzes, ten quizzes are drawn and each one is given to the player (when set) and
		// both rivals in the same order, so all three share one sequence.
		if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.QUIZ)
		{
            for (int x = 0; x < 10; x++)
            {
                var quiz = CreateQuizMission();
                if (Player != null)
                {
                    Player.SetQuizMissionOnList(quiz);
                }
                ctrl_npc.SetQuizMissionOnList(quiz);
                ctrl_npc2.SetQuizMissionOnList(quiz);
            }
        }

		// m_Players order is player, first rival, second rival.
		m_Players.Add(Player);
        m_Players.Add(ctrl_npc);
        m_Players.Add(ctrl_npc2);
		
	}

    /// <summary>
    /// Creates the chaser object only; chaser_Spawn and chaser_Appear give it its character and
    /// position later.
    /// </summary>
    private void initChaser()
    {
        GameObject chase = Instantiate(ResourceLoader.Instance.LoadObjectFromResources("ETC/NPC")) as GameObject;
        _chasePlayer = chase.GetComponent<NPCController>();
    }

    /// <summary>
    /// 게임 Mode 초기화 코드
    /// </summary>
    private void initMode()
    {
        // Stores the method in _Mode, then spawns the runners that method needs.
        var gameMode = GALBENO.PACKET.eGAME_METHOD.NORMAL;
		gameMode = GameConnector.Instance.mStageInfo.MethdType;
		
        _Mode = gameMode;
        ///4종 모드 선택 적용
        ///게임모드 별 초기화는 여기에서
        switch (gameMode)
        {
            case GALBENO.PACKET.eGAME_METHOD.NORMAL:
        
                initPlayer();
                initChaser();
                InGameDelegates.OnCheckTargetCondition = OnCheckTargetConditionNormal;
                break;

            case GALBENO.PACKET.eGAME_METHOD.ITEM:
                initPlayer();
                initChaser();
                InGameDelegates.OnCheckTargetCondition = OnCheckTargetCondition_Item;
                break;

            case GALBENO.PACKET.eGAME_METHOD.FIND:
                initPlayer();
                InGameDelegates.OnCheckTargetCondition = OnCheckTargetConditionNormal;
                break;

            case GALBENO.PACKET.eGAME_METHOD.SPEED:
            {
                initPlayer();

                // Queued requests set each NPC's lane from the sign of its x position (negative
                // left, positive right, zero center). Without requests, two random characters from
                // 0 to 6 are made, each differing from the player's type and from each other.
                if (0 < _lstNpcCreation.Count)
                {
                    for (int i = 0; i < _lstNpcCreation.Count; ++i)
                    {
                        NpcCreationInformation n_info = _lstNpcCreation[i];
                        GameObject npc1 = Instantiate(ResourceLoader.Instance.LoadObjectFromResources("ETC/NPC")) as GameObject;
                        npc1.SetActive(true);
                        NPCController ctrl_npc1 = npc1.GetComponent<NPCController>();
                        ctrl_npc1.Spawn("NPC", n_info.index, new Vector3(-2f, 0, 10), AutoCotrol.AIType.New, true, 2f);
                        ctrl_npc1.calculateStatus();
                        if (n_info.pos.x < 0.0f)
                        {
                            ctrl_npc1.curLane = RunPlayer.CurLane.Left;
                        }
                        else if (n_info.pos.x > 0.0f)
                        {
                            ctrl_npc1.curLane = RunPlayer.CurLane.Right;
                        }
                        else
                        {
                            ctrl_npc1.curLane = RunPlayer.CurLane.Center;
                        }

                        _NPCPlayers.Add(ctrl_npc1);
                        ctrl_npc1.id = npcIndex;
                        npcIndex++;
                        _RankingSorted.Add(ctrl_npc1.id, ctrl_npc1.RunDistance);                        
                    }
                }
                else
                {
                    GameObject npc1 = Instantiate(ResourceLoader.Instance.LoadObjectFromResources("ETC/NPC")) as GameObject;
                    npc1.SetActive(true);
                    NPCController ctrl_npc1 = npc1.GetComponent<NPCController>();
                    var npc_idx = UnityEngine.Random.Range(0, 7);
                    while (npc_idx == GameConnector.Instance.mCharacterInfo.CharacterType.GetHashCode())
                        npc_idx = UnityEngine.Random.Range(0, 7);
                    ctrl_npc1.Spawn("NPC", npc_idx, new Vector3(-2f, 0, 10), AutoCotrol.AIType.New, true, 2f);
                    ctrl_npc1.PooledObject.transform.Rotate(Vector3.up, 180);
                    ctrl_npc1.calculateStatus();
                    ctrl_npc1.curLane = RunPlayer.CurLane.Left;
                    
                    _NPCPlayers.Add(ctrl_npc1);
                    ctrl_npc1.id = npcIndex;
                    npcIndex++;
                    _RankingSorted.Add(ctrl_npc1.id, ctrl_npc1.RunDistance);


                    GameObject npc2 = Instantiate(ResourceLoader.Instance.LoadObjectFromResources("ETC/NPC")) as GameObject;
                    npc2.SetActive(true);
                    NPCController ctrl_npc2 = npc2.GetComponent<NPCController>();
                    ctrl_npc2.calculateStatus();
                    var npc_idx2 = UnityEngine.Random.Range(0, 7);
                    while (npc_idx2 == GameConnector.Instance.mCharacterInfo.CharacterType.GetHashCode() || npc_idx2 == npc_idx)
                    {
                        npc_idx2 = UnityEngine.Random.Range(0, 7);
                    }
                    ctrl_npc2.Spawn("NPC", npc_idx2, new Vector3(2f, 0, 10), AutoCotrol.AIType.New, true, 2f);
                    ctrl_npc2.PooledObject.transform.Rotate(Vector3.up, 180);
                    ctrl_npc2.curLane = RunPlayer.CurLane.Right;
                    
                    ctrl_npc2 = npc2.GetComponent<NPCController>();
                    _NPCPlayers.Add(ctrl_npc2);
                    ctrl_npc2.id = npcIndex;
                    npcIndex++;
                    _RankingSorted.Add(ctrl_npc2.id, ctrl_npc2.RunDistance);
                }
            }
                break;

            case GALBENO.PACKET.eGAME_METHOD.TEAM:
                // Relay mode builds its own teams from the PVP lists; no player is spawned here.
                _rmMode = RMMode_Relay.CreateComponent(gameObject, GameConnector.Instance.mPVPInfo.MyCharList, GameConnector.Instance.mPVPInfo.EnemyCharList);
                break;
            case GALBENO.PACKET.eGAME_METHOD.INFINITY: //무한미션
                // The endless run spawns only the player, with the first camera, and shows the
                // +100% gold support.
                initPlayer(0);
                //상시 GET 골드 +100% Support
                SingleObject<InGameUIMgr>.instance.SetPlusGold();
                break;

            case GALBENO.PACKET.eGAME_METHOD.QUIZ: //기록지키기
                // Quiz, gourd and battle modes spawn the player with the second camera plus the
                // two rivals.
                initPlayer(1);
                InitNPC();

                //상시 GET 골드 +100% Support
                SingleObject<InGameUIMgr>.instance.SetPlusGold();
                break;

            case GALBENO.PACKET.eGAME_METHOD.CRASHGOURD:        // 바가지 깨기
                initPlayer(1);
                InitNPC();                

                //상시 GET 골드 +100% Support
                SingleObject<InGameUIMgr>.instance.SetPlusGold();
                break;

            case GALBENO.PACKET.eGAME_METHOD.BATTLE: //대결 모드
                initPlayer(1);
                InitNPC();
                break;

            case GALBENO.PACKET.eGAME_METHOD.MAX:
                initPlayer();
                // 테스트용이기에 AI초기화가 필요없음.
                break;
        }

        // Whatever a case assigned above, OnCheckTargetCondition ends as the normal check for
        // every mode.
        InGameDelegates.OnCheckTargetCondition = OnCheckTargetConditionNormal;
        InGameDelegates.OnLockTargetCondition = OnLockTargetConditionNormal;
    }

	/// <summary>
	/// Weighted random pick: quizzes with a positive quiz_per are laid end to end. Weights 30, 0
	/// and 50 give ranges [0,30) and [30,80); a roll of 42 picks the second. With no positive
	/// weight the roll is 0, no range holds it, and null is returned.
	/// </summary>
	public GALBENO.PACKET.MTB_QUIZ_MST CreateQuizMission()
	{
        List<GALBENO.PACKET.MTB_QUIZ_MST> quizList = MetaData.instance.mMetaMissionData.meta_quiz_list;
        if (quizList != null)
        {
            List<GALBENO.PACKET.MTB_QUIZ_MST> candidateList = new List<GALBENO.PACKET.MTB_QUIZ_MST>();
            List<Vector2> chanceList = new List<Vector2>();

            float totalChance = 0;
            for (int i = 0; i < quizList.Count; i++)
            {
                if (quizList[i].quiz_per <= 0)
                    continue;
                // The total sums truncated weights, while the ranges below use the full values.
                totalChance += (int)quizList[i].quiz_per;
                candidateList.Add(quizList[i]);
            }

            int randomValue = UnityEngine.Random.Range(0, (int)totalChance);
            for (int i = 0; i < candidateList.Count; i++)
            {
                GALBENO.PACKET.MTB_QUIZ_MST data = candidateList[i];
                Vector2 vec = Vector2.zero;

                if (i == 0)
                {
                    vec.x = 0;
                }
                else
                {
                    vec.x = chanceList[i - 1].y;
                }
                vec.y = vec.x + (float)candidateList[i].quiz_per;

                chanceList.Add(vec);
            }

            for (int i = 0; i < chanceList.Count; i++)
            {
                if ((randomValue >= chanceList[i].x) && (randomValue < chanceList[i].y))
                {
                    return candidateList[i];
                }
            }
        }
        return null;
	}

    /// <summary>
    /// NPC 생성
    /// </summary>
    /// <param name="pos">생성할 위치 정보</param>
    public void createNPC(int charIndex, Vector3 pos)
    {
        // Only queues the request; the SPEED setup in initMode creates the NPCs.
        NpcCreationInformation info = new NpcCreationInformation();
        info.index = charIndex;
        info.pos = pos;
        _lstNpcCreation.Add(info);
    }

	/// <summary>
	/// 임무(?) 초기화
	/// </summary>
	private void initMission()
	{
		// Slot 0 completes when a MissionType13 event reports val equal to 9998 with val_ex of at
		// least 3.
		_mission_type[0] = eMissionType.MissionType13;
		_mission_value[0] = 9998;
		_mission_value_ex[0] = 3;
		
	}

    /// <summary>
    /// 맵로드 코루틴
    /// </summary>
    private IEnumerator ILoadMap()
    {
        // Map load starts as a coroutine and is not awaited. Start waits for ground through its
        // raycast loop instead. IsMissionMode holds INFINITY too, whose tutorial map is below.
        if (IsMissionMode() && GameConnector.Instance.mStageInfo.MethdType != GALBENO.PACKET.eGAME_METHOD.INFINITY)
        {
            // The mission tutorial always uses the fixed tutorial map; other mission runs draw a
            // map through GetMissinMapName and load nothing if it returns empty.
            if (UserData.isMissionTutorial)
            {
                StartCoroutine(RMMapManager.Instance.I_loadMap(0, "Map/MapDataBase/mmap_2city_tuto", string.Empty, true, false));
            }
            else
            {
                var map_name = GetMissinMapName();

                if (!string.IsNullOrEmpty(map_name) && !map_name.Equals(string.Empty))
                {
                    StartCoroutine(RMMapManager.Instance.I_loadMap(0, string.Format("Map/MapDataBase/{0}", map_name), string.Empty, true, false));
                }
            }
        }
        else if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY)
        {
            if (UserData.isInfinityTutorial)
            {
                StartCoroutine(RMMapManager.Instance.I_loadMap(0, "Map/MapDataBase/umap_2city_start_tuto", string.Empty, true, false));
            }
        }
        else
        {
            // Non-mission methods build the path from _MapName and the stage in initMap.
            initMap(0, _MapName);
        }

        yield return null;
    }

    /// <summary>
    /// Filters the mission map table by the user's league, then the game method, then the theme,
    /// logging and returning empty at the first empty step. It then draws by mission_chance as in
    /// CreateQuizMission and resolves the drawn key to a resource name.
    /// </summary>
    public string GetMissinMapName()
    {
        var mission_map_list = MetaData.instance.mMetaMissionData.meta_mission_map_list.FindAll(p => p.mmap_league == (int)GameConnector.Instance.MissionRunUserInfo.User.league);

        if (mission_map_list == null || mission_map_list.Count == 0)
        {
            Debug.LogError("Can't Find Mission Map. Not Valid League = " + GameConnector.Instance.MissionRunUserInfo.User.league);
            return string.Empty;
        }

        var mission_map_list_by_mode = mission_map_list.FindAll(p => p.mission_idx == (int)GameConnector.Instance.mStageInfo.MethdType);

        if (mission_map_list_by_mode == null || mission_map_list_by_mode.Count == 0)
        {
            Debug.LogError("Can't Find Mission Map. Not Valid Mission Mode = " + GameConnector.Instance.mStageInfo.MethdType);
            return string.Empty;
        }

        var theme_map = mission_map_list_by_mode.FindAll(p => p.mmap_theme == (int)GameConnector.Instance.GameInfo.ThemeType);

        if (theme_map == null || theme_map.Count == 0)
        {
            Debug.LogError("Can't Find Mission Map. Not Valid Theme = " + GameConnector.Instance.GameInfo.ThemeType);
            return string.Empty;
        }

        List<GALBENO.PACKET.MTB_MISSION_MAP_MST> rateNumList = new List<GALBENO.PACKET.MTB_MISSION_MAP_MST>();
        List<Vector2> chanceList = new List<Vector2>();

        float totalChance = 0;
        for (int i = 0; i < theme_map.Count; i++)
        {
            // Maps with zero chance take no part in the draw.
            if (theme_map[i].mission_chance == 0)
                continue;
            totalChance += (int)theme_map[i].mission_chance;
            rateNumList.Add(theme_map[i]);
        }

        int randomValue = UnityEngine.Random.Range(0, (int)totalChance);
        for (int i = 0; i < rateNumList.Count; i++)
        {
            Vector2 vec = Vector2.zero;

            if (i == 0)
            {
                vec.x = 0;
            }
            else
            {
                vec.x = chanceList[i-1].y;
            }
            vec.y = vec.x + (float)rateNumList[i].mission_chance;

            chanceList.Add(vec);
        }

        for (int i = 0; i < chanceList.Count; i++)
        {
            if ((randomValue >= chanceList[i].x) && (randomValue < chanceList[i].y))
            {
                // If the drawn key has no map pack entry, no later range contains the roll, so the
                // result is empty.
                var map_pack_data = ClientMetaData.Instance.MTB_MAP_PACK_DATA.bsonList.Find(p => p.resourc_key.Equals(rateNumList[i].mmap_name));

                if(map_pack_data != null)
                {
                    return map_pack_data.resource_name;
                }
            }
        }

        return string.Empty;
    }

	/// <summary>
	/// Stage 0 uses the given name. TEAM picks VSMap1 or VSMap2, since the int Range excludes 3.
	/// Other stages use a two-digit number, so stage 7 gives Map07a. FIND also loads an overlay
	/// from the item's 3D resource.
	/// </summary>
	private void initMap(int index, string mapName)
	{
		if (string.IsNullOrEmpty(mapName))
		{
			return;
		}
		string oMapName = string.Empty;
		
		if (GameConnector.Instance.mStageInfo.Stage == 0) 
		{
			oMapName = "Map/MapDataBase/" + mapName;
		}
		else if (GameConnector.Instance.mStageInfo.MethdType.Equals(GALBENO.PACKET.eGAME_METHOD.TEAM))
		{
			int rand = UnityEngine.Random.Range(1, 3);
			oMapName = "Map/MapDataBase/VSMap" + string.Format(rand.ToString());
		}
		else
		{
			oMapName = "Map/MapDataBase/Map" + string.Format("{0:D2}", GameConnector.Instance.mStageInfo.Stage) + "a";
		}
		string overlayMap = string.Empty;
		
		if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.FIND)
		{
			int itemID = GameConnector.Instance.mAddStageInfo.FindChangeObject.ChangeObj;
			var result = ClientMetaData.Instance.MTB_INGAME_ITEM_DATA.bsonList.Find(p => p.idx == itemID);
			overlayMap = result.resource3d_name;
		}
		StartCoroutine(RMMapManager.Instance.I_loadMap(index, oMapName, overlayMap));
    }
    #region 시작/일시정지/재시작/실패시 재시작/보스전
    /// <summary>
    /// 게임이 시작됐음
    /// </summary>
    public void OnStartGame()
    {
		// Enables targeting and play, schedules cleanup of the start props after 3 s, restarts the
		// environment sound, and notifies all runners. It then starts the subtitle timer and the
		// mode, and places the chaser hidden.
		_isMissioStart = true;
        bGameStart = true;
        StartCoroutine(IDestroyAfterStartGame());
        float volume = 1f;
        Destroy(SoundPlayer._envBgm);
        SoundPlayer._envBgm = SoundPlayer.Instance.PlaySound(RMMapManager.instance._str_evnBgm, true, 1f, transform.position, out volume);
        Player.gameObject.SendMessage("OnStartGame");
        foreach (var npc in _NPCPlayers)
        {
            npc.gameObject.SendMessage("OnStartGame");
        }

        _timer_subTitle = new RMConstTimer(10.0f);

        if (_rmMode) _rmMode.OnStartGame();
        chaser_Spawn();

        UserData.m_DisableBackButton = false;

    }

    /// <summary>
    /// Reuses an existing boss component or adds one, then routes the map manager's map-change
    /// callbacks to it before the boss map loads.
    /// </summary>
    private void startBossMode()
    {
        _rmMode = gameObject.GetComponent<RMMode_Boss>();
        if (_rmMode == null) _rmMode = gameObject.AddComponent<RMMode_Boss>();
        RMMapManager.instance.OnChangeMap = _rmMode.OnChangeMap;
        RMMapManager.instance.OnChangeMapFinish = _rmMode.OnChangeMapFinish;
        // The mission tables name no boss: the first rival's leader is the boss, beaten in three hits.
        GameConnector.Instance.mStageInfo.boss_id = GameConnector.Instance.MissionRunUserInfo.NPC1.deck_list[0].costume_id;
        GameConnector.Instance.mStageInfo.boss_cnt = 3;
        StartCoroutine(IBossMap());
    }

    /// <summary>
    /// The boss arena is map index 1, which only the endless run loads otherwise: it is loaded (active,
    /// for its road to be built) and the run changes over to it.
    /// </summary>
    IEnumerator IBossMap()
    {
        yield return StartCoroutine(RMMapManager.Instance.I_loadMap(1, "Map/MapDataBase/mmap_2city_boss", string.Empty, true, false));
        RMMapManager.instance.changeMap(0, 1);
    }

    /// <summary>
    /// Waits 3 s of scaled time, so a slowdown delays the cleanup.
    /// </summary>
    IEnumerator IDestroyAfterStartGame()
    {
        yield return new WaitForSeconds(3f);
        foreach (var obj in _npcTrivials)
        {
            Destroy(obj);
        }
        _npcTrivials.Clear();
        yield return null;
    }

    /// <summary>
    /// 게임 다시하기
    /// </summary>
    public void onRetry()
    {
        // NPCs are destroyed at once so that the rerun of Start, which clears the lists, does not
        // see them.
        foreach (var npc in _NPCPlayers)
        {
            DestroyImmediate(npc.gameObject);
        }
		Record = new RMGameRecord();
        // Start is an iterator: it runs again as a coroutine.
        StartCoroutine(Start());
    }

    #endregion

    /// <summary>
    /// 상황별 UI표시
    /// </summary>
    public void checkSituation(int val)
    {
    }

    /// <summary>
    /// 미션을 UI로 표시
    /// </summary>
    private void checkMissionCountUI(int idx, int val)
    {
        if (idx == 0)
        {
            if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY)           //무한 모드일 때
            {
                if (idx == _mission_value[0])
                {
                    if (val == _mission_value_ex[0])
                    {
                       
                    }
                }
            }
            else
            {
                
            }
        }
        else
        {
            
        }
    }

    /// <summary>
    /// 미션을 체크하는 함수
    /// </summary>
    /// <param name="type">게임모드</param>
    public void checkMission(eMissionType type, int val, int val_ex = 0)
    {
        // Runs the same event against both slots; the result each slot returns is not used here.
        checkMission_sub(0, type, val, val_ex);
        checkMission_sub(1, type, val, val_ex);
    }
	/// <summary>
	/// 서브루틴 체크 미션
	/// </summary>
	/// <param name="index">index</param>
	/// <param name="type">종류</param>
	/// <param name="val">값</param>
	/// <param name="val_ex">값(sub)</param>
	private bool checkMission_sub(int index, eMissionType type, int val, int val_ex = 0)
	{
		// A slot only reacts to events of its own type.
		if (!_mission_type[index].Equals(type))
		{
			return false;
		}
		switch (_mission_type[index])
		{
			case eMissionType.MissionType0:
				// Counts calls instead of using val. With a goal of 3, calls one to three raise
				// the base to 3, and the fourth call returns true and resets it to 0.
				if (_mission_value[index] <= _mission_value_base)
				{
					_mission_value_base = 0;
					return true;
				}
				else
				{
					_mission_value_base++;
					checkMissionCountUI(index, _mission_value_base);
				}
				break;
			case eMissionType.MissionType1:
				// Completes only when val matches the goal exactly.
				if (_mission_value[index] == val)
				{
					return true;
				}
				else
				{
				}
				break;
			case eMissionType.MissionType2:
				return true;
			case eMissionType.MissionType3: 
				//X미터 이상 달리기 - 누적
				if (_mission_value[index] <= val)
				{
					return true;
				}
				else
				{
					checkMissionCountUI(index, val);
				}
				break;
			case eMissionType.MissionType4:         // 징치기 - 누적
				if (_mission_value[index] <= val)
				{
					return true;
				}
				else
				{
					checkMissionCountUI(index, val);
				}
				break;
			case eMissionType.MissionType5:         // 장애물 넘기 - 누적
				if (_mission_value[index] < val)
				{
					return true;
				}
				else
				{
					checkMissionCountUI(index, val);
				}
				break;
			case eMissionType.MissionType6:
				//X 번 뛰기 - 현재 스테이지 내에서 뛰어 넘은 정도
				if (_mission_value[index] <= val)
				{
					return true;
				}
				else
				{
					checkMissionCountUI(index, val);
				}
				break;
			case eMissionType.MissionType7:
				//X 번 구르기 - 현재 스테이지 내에서 구른 정도
				if (_mission_value[index] <= val)
				{
					return true;
				}
				else
				{
					checkMissionCountUI(index, val);
				}
				break;
			case eMissionType.MissionType8:
				//X 번 타격하기 - 현재 스테이지 내에서 타격한 정도
				if (_mission_value[index] <= val)
				{
					return true;
				}
				else
				{
					checkMissionCountUI(index, val);
				}
				break;
			case eMissionType.MissionType9:
				//X 번 대시하기 - 현재 스테이지 내에서 대시한 정도
				if (_mission_value[index] <= val)
				{
					return true;
				}
				else
				{
					checkMissionCountUI(index, val);
				}
				break;
			case eMissionType.MissionType10:
				//시작전에 체크 하니까 스킵!
				break;
			case eMissionType.MissionType11:
				//X 번 되돌아가기 - 현재 스테이지 내에서 얼마나 되돌아가기를 했느냐
				if (_mission_value[index] <= val)
				{
					return true;
				}
				else
				{
					checkMissionCountUI(index, val);
				}
				break;
			case eMissionType.MissionType12:
				// X m/s 이상 달리기 - 현재 스테이지 내에서 최대로 얼마나 빨리 달린 정도
				if (_mission_value[index] < val)
				{
					return true;
				}
				else
				{
					checkMissionCountUI(index, val);
				}
				break;
			case eMissionType.MissionType13:
				//바나나, 피버타임, 자석 사용
				if (val == _mission_value[index])
				{
					if (val_ex >= _mission_value_ex[index])
					{
						return true;
					}
					else
					{
						checkMissionCountUI(index, val_ex);
					}
				}
				break;
			
            case eMissionType.MissionType14:
                //캐릭터가 체력 X% 이상도로 달성
                if (_mission_value[index] < (Player.Prop.HP / Player.Prop.MaxHP) * 100)
                {
                    return true;
                }
                break;
                
		}
		return false;
	}

	/// <summary>
	/// sort에서 이용
	/// </summary>
	/// <param name="a">value</param>
	/// <param name="b">value</param>
    private int SortByRunLength(float a, float b)
    {
        // Reversed comparison, so a sort with it puts longer distances first.
        return b.CompareTo(a);
    }

    /// <summary>
    /// 플레이어가 죽었는지 확인
    /// </summary>
    public bool onPlayerDead()
    {
        // Needs _rmMode to be set, as there is no null check.
        return _rmMode.onPlayerDead();
    }
    /// <summary>
    /// picking으로 선택된 NPC 공격 처리
    /// </summary>
    /// <param name="pickedObj">클릭된 오브젝트</param>
    private void onPicked(GameObject pickedObj)
    {
        // During the mission tutorial only steps 20 and 30 accept a pick.
        if (UserData.isMissionTutorial)
        {
            if (SingleObject<TutorialMgr>.instance.CurMissionTutorial != TutorialMgr.eMissionTutorialStep.STEP_20 &&
                SingleObject<TutorialMgr>.instance.CurMissionTutorial != TutorialMgr.eMissionTutorialStep.STEP_30)
                return;
        }
        if (Player != null)
        {
            // Holding a banana or hammer blocks attacks.
            if (Player.IsBanana() || Player.IsHammer())   //바나나 먹었을 때 or 해머 먹었을 때  공격 금지
                return;
        }

        // The picked collider is expected two levels below the NPC's root object.
        GameObject parent = pickedObj.transform.parent.parent.gameObject;
        NPCController c = parent.GetComponent<NPCController>();
        if (c)
        {
            // A pick counts only when the NPC is marked attackable and its aim shows Attack.
            if (c._isPossibleAttack && c.Aim.AttackAimState == AimState.Attack)
            {
                float damage = 0;
                bool bPower = true;

                // Without the skill the damage is the character's Attack stat, or 50 when there
                // are no stats. With the skill, the skill supplies the damage and is finished.
                var skill = Player.Skill as RMSkill_KS_A;
                {
                    if (skill == null)
                    {
                        if (GameConnector.Instance.mCharacterInfo.Stat == null)
                        {
                            damage = 50;
                        }
                        else
                        {
                            damage = GameConnector.Instance.mCharacterInfo.Stat.Attack;
                        }
                        bPower = true;
                        RMDebug.Log("* Picked : " + pickedObj.name + ", Damage : " + damage);
                    }
                    else
                    {
                        damage = skill.getAttackDamage();
                        bPower = false;
                        skill.Finish();

                        RMDebug.Log("* Picked(Skill) : " + pickedObj.name + ", Damage : " + damage);
                    }
                }

                // The aim and the picking component are removed before the state check below, so a
                // pick while the player cannot attack still uses up the lock.
                c.Aim.OnClickBtn1();

                DestroyImmediate(_pickControl);
                _pickControl = null;

                {
                    bool bCritical = false;

                    if (!Player.IsAttackState())
                    {
                        return;     //대기 상태(혹은 멈추는 상태)이면 공격하지 않고 그냥 리턴한다
                    }

                    if (!c._isDie)
                    {
                        if (UserData.isMissionTutorial)
                        {
                            if (SingleObject<TutorialMgr>.instance.CurMissionTutorial == TutorialMgr.eMissionTutorialStep.STEP_20 ||
                                SingleObject<TutorialMgr>.instance.CurMissionTutorial == TutorialMgr.eMissionTutorialStep.STEP_30)
                            {
                                Player.ProcessTutorial();
                            }
                        }

                        // The target is stored and the attack animation starts; a living target
                        // also hides the attack hint.
                        Player.AttackTarget = c;
                        Player.animator.Attack();

                        if (SingleObject<InGameUIMgr>.instance.Tutorial.GetAttackEffectVisible())
                        {
                            SingleObject<InGameUIMgr>.instance.Tutorial.SetAttackEffectVisible(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 공격 받은 플레이어 처리
    /// </summary>
    public void postProcessAfterAttack(RunPlayer player)
    {
        // The kill count is incremented inside the call, so the first attack passes 1.
        checkMission(eMissionType.MissionType0, (int)player.Prop._Type, _tot_npc_caughtNum += 1);
        checkMission(eMissionType.MissionType1, (int)player.Prop._Type, 0);

        Record.Npc_KillCount = _tot_npc_caughtNum;
    }


    /// <summary>
    /// 플레이어와 npc의 속도 설정
    /// </summary>
    /// <param name="mult">속도 배율</param>
    public void setSpeeds(float mult)
    {
        // Sets the same multiplier on the player and every NPC; Freeze uses it with 0.3 and 1.
        Player.SpeedMultiplier = mult;
        foreach (NPCController npc in _NPCPlayers)
        {
            npc.SpeedMultiplier = mult;
        }
    }

    public void setSpeeds_normal(float val)
    {
        Player.SetSpeed(val);
        foreach (NPCController npc in _NPCPlayers)
        {
            npc.SetSpeed(val);
        }
    }

    public void setSpeeds_animator(float val)
    {
        Player.animator.setSpeed(val);
        foreach (NPCController npc in _NPCPlayers)
        {
            npc.animator.setSpeed(val);
        }
    }

    /// <summary>
    /// 게임 일시정지
    /// </summary>
	/// <param name="isPaused">일시정지 여부</param>
    public void PauseGame(bool isPaused = true)
    {
        // Stops every coroutine on this component, including map, spawn and freeze coroutines,
        // then restarts only the garbage pass; a stopped freeze's time and the spawn window are
        // ended here.
        StopAllCoroutines();
        StartCoroutine(disposeGarbage());
        // A stopped Freeze is undone here: the time scale returns to 1, the step sizes are
        // multiplied back by 3, and speeds return to 1.
        if (m_isFreezing)
        {
            m_isFreezing = false;
            Time.timeScale = 1f;
            Time.fixedDeltaTime *= 3f;
            Time.maximumDeltaTime *= 3f;
            setSpeeds(1f);
        }
        // Reopens the spawn window, since the CountingZero coroutines were stopped.
        spawnCount = 0;
        // Pausing sets animation speed to 0 and clears bGameStart; unpausing restores the run
        // animation speed and both flags.
        if (isPaused)
        {
            if (Player != null)
            {
                Player.animator.setSpeed(0);
            }

            foreach (NPCController npc in _NPCPlayers)
            {
                if (npc._isDie)
                    continue;

                if (npc != null)
                {
                    npc.animator.setSpeed(0);
                }
            }
            
            bGamePaused = true;
            bGameStart = false;
        }
        else 
        {
            if (Player != null)
            {
                Player.animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
            }

            foreach (NPCController npc in _NPCPlayers)
            {
                if (npc._isDie)
                    continue;

                if (npc != null)
                {
                    npc.animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
                }
            }
            bGamePaused = false;
            bGameStart = true;
        }
    }

	/// <summary>
	/// 게임 끝
	/// </summary>
	public void EndGame()
	{
		// NPCs play Success when the player did not win the mission and Fail when the player did;
		// dead NPCs are skipped.
		bGamePaused = true;
		bGameStart = false;
		// 승패 동작
		foreach (NPCController npc in _NPCPlayers)
		{
			if (npc._isDie)
				continue;

			if (npc != null)
			{
				if(instance.GetMissionModeWin() == false)
					npc.animator.Success();
				else
					npc.animator.Fail();
			}
		}
	}

	#region Tutorial
	/// <summary>
	/// 튜토리얼 시작
	/// </summary>
	public void TutorialStart()
	{
		// Stops play through the flags only, without touching animations or coroutines.
		bGamePaused = true;
		bGameStart = false;
	}

	/// <summary>
	/// 일시정지 해제
	/// </summary>
	public void ResumGame()
	{
        // Unmutes, restores the flags and the run animation speed for the player and living NPCs.
        // Time.timeScale is left as it is.
        SoundPlayer.Instance.Mute(false);
		bGamePaused = false;
        bGameStart = true;
        if (Player != null)
        {
            Player.animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
        }
        foreach (var npc in _NPCPlayers)
        {
            if (npc._isDie)
                continue;

            if (npc != null)
            {
                npc.animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
            }
        }
	}

    /// <summary>
    /// After 0.2 s, time runs at 0.3 with the physics step and max frame delta divided by 3, and
    /// runners at 0.3 speed. It then eases to 0.7 and returns to normal. WaitForSeconds uses scaled
    /// time, so tm 0.5 lasts about 1.67 real seconds and the 0.7 phase about 0.29 s.
    /// </summary>
    public IEnumerator Freeze(float tm = 0.5f)
    {
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 0.3f;
        Time.fixedDeltaTime /= 3f;
        Time.maximumDeltaTime /= 3f;
        m_isFreezing = true;
        
        instance.setSpeeds(0.3f);

        yield return new WaitForSeconds(tm);
        Time.timeScale = 0.7f;
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 1f;
        Time.fixedDeltaTime *= 3f;
        Time.maximumDeltaTime *= 3f;
        m_isFreezing = false;

        instance.setSpeeds(1f);
    }
    #endregion Tutorial
    /// <summary>
    /// 카메라 연출 중인지 확인
    /// </summary>
    public bool isPlayingCinematic()
    {
        // True if the player or any living NPC is in a cinematic.
        var ret = Player.isPlayingCinematic();
        foreach (var npc in _NPCPlayers)
        {
            if (npc._isDie)
                continue;

            if (npc != null)
            {
                ret |= npc.isPlayingCinematic();
            }
        }
        return ret;
    }

    /// <summary>
    /// 맵 끝 코드
    /// </summary>
    public void EndLine()
    {
        // Marks the run over and plays the end animations.
        bGameOver = true;
        EndGame();
    }//EndLine();

    /// <summary>
    /// Shakes the camera with impulse 1.
    /// </summary>
    public void CollidedWithObstacle()
    {
        CameraController.instance.setCameraShakeImpulseValue(1);
    }

    /// <summary>
    /// Outside the editor, going to the background mutes sound and tells the server the game
    /// paused; coming back only unmutes.
    /// </summary>
    void OnApplicationPause(bool pause)       //일시 정지 시 사운드 끄기
    {
        if (!Application.isEditor)
        {
            if (pause)
            {
                SoundPlayer.Instance.Mute(true);
                NetManager.Instance.netproto.GamePauseReq();
            }
            else
            {
                SoundPlayer.Instance.Mute(false);
            }
        }

    }//OnAppliactionPause();

    /// <summary>
    /// Destroys the object either way; the static instance is cleared only when this object is that
    /// instance.
    /// </summary>
    void OnApplicationQuit()
    {
        if (this != _instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
		DestroyImmediate(gameObject);        
        _instance = null;
    }//OnApplicationQuit()
    #region [Getter]

    public bool IsGamePaused()
    {
        return bGamePaused;
    }

    /** 게임 플레이 종료 여부를 반환하는 함수 */
    public bool GameOver()
    {
        return bGameOver;
    }

    /**보유한 머니 갯수 반환 */
    public int GetMoneyCount()
    {
        return iMoneyCount;
    }

    public int GetMoneyGameCount()
    {
        return iMoneyGameCount;
    }

    /**머니 획득 */
    public void GainMoney(int Val, bool isBig = false)
    {
        // m_goldRange is truncated to int: with 2.5 and Val 10, each counter gains 20. Big gold
        // only counts in BigGolds, while normal gold copies the running total into Record.Golds.
        iMoneyCount += Val * (int)m_goldRange;
        iMoneyGameCount += Val * (int)m_goldRange;
        ChallengeGoldCount += Val * (int)m_goldRange;
        if(isBig)
        {
            ++Record.BigGolds;
        }
        else
        {
            Record.Golds = iMoneyCount;														///획득한 골드
        }
    }

    /**챌린지 보상 머니 획득 */
    public void PlusChallengeRewardGold(int val)
    {
        // Added to the total only, not to the game or challenge counters.
        iMoneyCount += val;
    }

    /** 챌린지 보상용 게임 플레이중 획득 골드량 반환 */
    public int GetChallengeGoldCount()
    {
        return ChallengeGoldCount;
    }

    public void ChallengeGoldReset()
    {
        ChallengeGoldCount = 0;
    }

    /**달린 거리 반환 */
    public int GetDistance()
    {
        // 0 when there is no player; otherwise the run length truncated to whole units.
        if (Player == null)
        {
            return 0;
        }
        return (int)Player.RunningLength;
    }

    /// <summary>
    /// Needs at least one NPC in the list; GetNPC2Distance needs two.
    /// </summary>
    public int GetNPC1Distance()
    {
        if (_NPCPlayers[0] == null)
        {
            return 0;
        }
        return (int)_NPCPlayers[0].RunningLength;
    }

    public int GetNPC2Distance()
    {
        if (_NPCPlayers[1] == null)
        {
            return 0;
        }
        return (int)_NPCPlayers[1].RunningLength;
    }

    /** 요청 거리 반환 (Challenge 모드 목표 거리) */
    public int GetChallengeDistance()
    {
        if (Player == null)
        {
            return 0;
        }
        return (int)Player.ChallengeRunningLength;
    }

    /**체력 반환 */
    public int GetActionCount()
    {
        // Returns 0 when there is no player; GetMaxActionCount below has no such check.
        if (Player != null)
        {
            return Player.Prop.ActionCount;
        }

        return 0;
    }

    public int GetMaxActionCount()
    {
        return Player.Prop.MaxActionCount;
    }

    /** 부츠 개수 반환 */
    public int GetBootsCount()
    {
        return BootsCount;
    }

    public void CamDirection_Oil()
    {
        StartCoroutine(ICamDirection_Oil());
    }

    /// <summary>
    /// Widens the view for 2 s of scaled time, then sets distance 11.2, damping 5 and field of view
    /// 60, whatever they were before.
    /// </summary>
    IEnumerator ICamDirection_Oil()
    {
        CameraController.instance.distance = 14f;
        CameraController.instance.damping = 2f;
        Camera.main.fieldOfView = 75f;
        yield return new WaitForSeconds(2f);
        CameraController.instance.distance = 11.2f;
        CameraController.instance.damping = 5f;
        Camera.main.fieldOfView = 60f;
        yield return null;
    }

	/// <summary>
	/// With ignore true, the default, no camera moves and onComplete runs. Otherwise an empty path
	/// plays all cinematics and a named path is bound to the main camera and the look target.
	/// </summary>
	public void AnimateCamera(string pathName, bool isLocal, GameObject objLookat, bool isFadein = false, bool ignore = true)
	{
		if (ignore == true)
		{
			onComplete();
		}
		else
		{
            if (string.IsNullOrEmpty(pathName))
            {
                CameraCinematic.Instance.PlayAll(objLookat);
            }
            else
            {
                var path = CameraCinematic.Instance.Path(pathName);
                if (path != null)
                {
                    path.targetObj = Camera.main.gameObject;
                    path.lookAtObj = objLookat;
                    CameraCinematic.Instance.Play(pathName, isLocal, objLookat, isFadein);
                }
            }
        }
	}

	public void onStart()
	{
	}
	
	public void onComplete()
	{
	}

	/// <summary>
	/// Stops every running iTween.
	/// </summary>
	public void onCompleteAll()
	{
		iTween.Stop();
	}
	
    #endregion [Getter] 
    public void IncreaseCharacterCout()
    {
		m_QuizCharacterCount++;
    }

    public int GetCharacterCount()
    {
        return m_QuizCharacterCount;
    }

    /// <summary>
    /// When a record's out count reaches the limit it is clamped to the limit and true is returned;
    /// a missing record gives false.
    /// </summary>
    public bool IsAllCharacterDead(GameObject obj)
    {
		CharacterRecord record = FindCharacterRecord(obj);
		if (record != null)
		{
			if (record.m_OutCount >= m_MissionCharacterMaxCount)
			{
                record.m_OutCount = m_MissionCharacterMaxCount;
                return true; 
            }

		}

        return false;
    }

    /// <summary>
    /// Adds one action up to the maximum; at the maximum nothing changes.
    /// </summary>
    public void PlusActionCount()
    {
        if(Player.Prop.ActionCount == Player.Prop.MaxActionCount)
        {
            return;
        }
        Player.Prop.ActionCount = ++Player.Prop.ActionCount;
    }

    /// <summary>
    /// Only mission modes keep records, so other modes leave the list empty.
    /// </summary>
    public void AddCharacterRecord(GameObject obj, RunPlayer runPlayer, ControllerType type, eCharacters type2)
    {
		if (instance.IsMissionMode())
        {
			CharacterRecord record = new CharacterRecord();
			record.m_ControllerType = type;
			record.m_CharacterType = type2;
			record.m_Player = obj;
			record.m_RunPlayer = runPlayer;

			m_CharacterRecord.Add(record);
        }
    }

    /// <summary>
    /// Returns the first record whose object equals obj, or null.
    /// </summary>
    public CharacterRecord FindCharacterRecord(GameObject obj)
    {
        CharacterRecord record = m_CharacterRecord.Find(p => p.m_Player.Equals(obj));

        if (record != null)
		{
            return record;
		}

        return null;
	}


    //이미션 NPC 포인터 구하기
    public int FindCharacterRecordIndex(GameObject obj)
    {
        // Int32.MaxValue means the object has no record.
        for (int i = 0; i < m_CharacterRecord.Count; i++)
        {
            if (m_CharacterRecord[i].m_Player == obj)
            {
                return i;
            }

        }

        return Int32.MaxValue;
    }

    public int GetQuizMaxCount()
    {
        return m_MissionCharacterMaxCount;
    }

    public List<CharacterRecord> GetCharacterRecordList()
    {
        return m_CharacterRecord;
    }

    public CharacterRecord GetCharacterRecord(int index)
    {
        return m_CharacterRecord[index];
    }

    public GameObject GetPlayerObjectFromList()
    {
		for (int i = 0; i < m_CharacterRecord.Count; i++)
		{
            if(m_CharacterRecord[i].m_ControllerType == ControllerType.Player)
            {
                return m_CharacterRecord[i].m_Player;
            }
		}

        return null;
    }

    /// <summary>
    /// Character i takes textures i*4 to i*4+3, so character 2 uses 8 to 11. The count comes from
    /// SceneMgr's models or the fallback character count, and the texture array must hold four per
    /// character.
    /// </summary>
    public void InitNameTexture()
    {
        m_lstNameTexture.Clear();
		if (NamePlateTexture.instance != null && NamePlateTexture.instance.m_NamePlateTexture != null)
        {
            int count = 0;
			if(SingleObject<SceneMgr>.instance.Models != null && SingleObject<SceneMgr>.instance.Models.Length > 0)
			{
                count = SingleObject<SceneMgr>.instance.Models.Length;
			}
			else
			{
                count = GetRunningmanCharacterCount();
			}

			for (int i = 0; i < count; i++)
			{
				List<Texture2D> list = new List<Texture2D>();
                list.Add(NamePlateTexture.instance.m_NamePlateTexture[(i * 4)]);
                list.Add(NamePlateTexture.instance.m_NamePlateTexture[(i * 4) + 1]);
                list.Add(NamePlateTexture.instance.m_NamePlateTexture[(i * 4) + 2]);
                list.Add(NamePlateTexture.instance.m_NamePlateTexture[(i * 4) + 3]);
                m_lstNameTexture.Add(i,list);
			}
        }
    }

    public void SetNPCDeadState(GameObject obj, bool value)
    {
        CharacterRecord record = FindCharacterRecord(obj);

        if (record != null)
        {
			record.m_Dead = value;
        }
    }

    /// <summary>
    /// Looks only at NPC records' dead flags, so with no NPC records it returns true.
    /// </summary>
    public bool IsAllNPCsDead()
    {
		foreach (var character in m_CharacterRecord)
		{
			if (character.m_ControllerType == ControllerType.Player)
			{ }
			else
			{
				if (!character.m_Dead)
					return false;
			}
		}

		return true;
    }

    /// <summary>
    /// Marks the win, then runs the mission ranking when the player's record object has a
    /// PlayerController. The ranking can overwrite m_MissionModeWin.
    /// </summary>
    public void ProcessPlayerWin()
    {
		if (m_ProcessPlayerWin == false)
		{
            m_ProcessPlayerWin = true;
		}

        SetMissionModeWin(true);

        GameObject obj = GetPlayerObjectFromList();
        if (obj != null)
        {
            PlayerController player = obj.GetComponent<PlayerController>();
			if (player != null)
			{
                instance.CheckMissionRank();
			}
		}

    }

    #region 무한모드
    /// <summary>
    /// 무한모드에서의 캐릭터 정보 반환
    /// </summary>
    /// <returns></returns>
    public eCharacterType GetCharacterTypeOnInfinityMode()
    {
		return m_CharacterTypeOnInfinityMode;
    }
    #endregion 무한모드

    #region 기록지키기 모드
    /// <summary>
    ///현재 기록지키기에서 사용하는 캐릭터 정보 반환
    /// </summary>
    /// <returns></returns>
    public eCharacterType GetCharacterTypeOnQuizMode(int index)
    {
        return m_CharacterTypeOnQuizMode[index];
    }

    public eCharacterType GetCurrentCharacterTypeOnQuizMode()
    {
        return m_CharacterTypeOnQuizMode[m_CurrentCharaterIndex];
    }

    /// <summary>
    /// Moves to the next quiz character slot and stops at the last one (index 2).
    /// </summary>
    public void UpdateCharacterTypeIndexOnQuizMode()
    {
        m_CurrentCharaterIndex++;

        if (m_CurrentCharaterIndex >= (m_MissionCharacterMaxCount-1))
        {
            m_CurrentCharaterIndex = (m_MissionCharacterMaxCount-1);
        }
    }
	#endregion 기록지키기 모드

    /// <summary>
    /// When any runner has fewer than three queued quizzes, ten more are drawn and given to every
    /// runner, so the shared order stays aligned.
    /// </summary>
    public void CheckQuizState()
    {
        if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.QUIZ)
        {
            if (m_Players != null && m_Players.Count > 0)
            {
                bool isAnyOneNeedQuiz = false;
                for (int i = 0; i < m_Players.Count; i++)
                {
                    if (m_Players[i].GetQuizMissionListCount() < 3)
                    {
                        isAnyOneNeedQuiz = true;
                        break;
                    }
                }

                if (isAnyOneNeedQuiz)
                {
                    for (int x = 0; x < 10; x++)
                    {
                        var quiz = CreateQuizMission();

                        foreach(var player in m_Players)
                        {
                            player.SetQuizMissionOnList(quiz);
                        }
                    }
                }
            }
        }
    }
    #region 도전 모드 

    #endregion 도전 모드
    #region 튜토리얼 처리
    /// <summary>
    /// Called for custom trigger 9800; picks the endless-run or mission tutorial handler.
    /// </summary>
    public void CheckTutorial()
    {
		if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY)
		{
            CheckTutorialOnInfinity();
		}
		else if (instance.IsMissionMode())
		{
			CheckTutorialOnQuiz();
		}
    }

	/// <summary>
	/// 무한모드에서의 튜토리얼 처리
	/// </summary>
	void CheckTutorialOnInfinity()
	{
		// Counts 0, 2, 4 and 6 pause and set the next direction to teach. Counts 1, 3 and 5 only
		// show the next message. Count 7 pauses for the last message, and later counts do nothing.
		if (UserData.isInfinityTutorial)
		{
			switch (m_TutorialCount)
			{
				case 0:
					PauseGame(true);
					m_TutorialCount++;
					m_TutorialState = TutorialState.MoveToLeft;

					SingleObject<InGameUIMgr>.instance.Tutorial.ShowMSG();
					break;

				case 1:
				case 3:
				case 5:
					m_TutorialCount++;
					SingleObject<InGameUIMgr>.instance.Tutorial.ShowMSG();
					break;

				case 2:
					PauseGame(true);
					m_TutorialCount++;
					m_TutorialState = TutorialState.MoveToRight;

					SingleObject<InGameUIMgr>.instance.Tutorial.ShowMSG();
					break;

				case 4:
					PauseGame(true);
					m_TutorialCount++;
					m_TutorialState = TutorialState.MoveToUp;

					SingleObject<InGameUIMgr>.instance.Tutorial.ShowMSG();
					break;

				case 6:
					PauseGame(true);
					m_TutorialCount++;
					m_TutorialState = TutorialState.MoveToDown;

					SingleObject<InGameUIMgr>.instance.Tutorial.ShowMSG();
					break;

				case 7:
					PauseGame(true);
					m_TutorialCount++;
					SingleObject<InGameUIMgr>.instance.Tutorial.ShowMSG();
					break;
			}
		}
	}

	/// <summary>
	/// 기록지키기에서의 튜토리얼 처리
	/// </summary>
    void CheckTutorialOnQuiz()
    {
		// Step 0 also shows aims on the rivals. Steps 9 and 10 stop time with timeScale 0 instead
		// of pausing. Every other step pauses and shows the next message.
		if (UserData.isMissionTutorial)
		{
			switch (m_TutorialCount)
			{
				case 0:
					PauseGame(true);
					m_TutorialCount++;
					SingleObject<InGameUIMgr>.instance.Tutorial.ShowMSG();
					ShowAimOnNPC();
					break;

				case 9:
				case 10:
					m_TutorialCount++;
					SingleObject<InGameUIMgr>.instance.Tutorial.ShowMSG();
					Time.timeScale = 0.0f;
					break;

				default:
					PauseGame(true);
					m_TutorialCount++;
					SingleObject<InGameUIMgr>.instance.Tutorial.ShowMSG();
					break;
			}
		}
    }

	/// <summary>
	/// Puts every non-player runner into Ready with its aim shown but not attackable.
	/// </summary>
	public void ShowAimOnNPC()
	{
		foreach (var p in m_Players)
		{
			if (p is PlayerController)
			{ }
			else
			{
				p.TargetAimState = AimState.Ready;
				p.Aim.OnClickBtn2();
				p._isPossibleAttack = false;
			}
		}
	}

	/// <summary>
	/// 튜토리얼 전용 승리 방식
	/// </summary>
	public void WinOnTutorial()
	{
		if (Player != null)
		{
			Player.WinOnTutorial();
		}
	}

	/// <summary>
	/// Makes the first NPC in the player's lane dash.
	/// </summary>
	public void ProcessDashNPCOnTutorial()
	{
		if (Player == null)
			return;

		foreach (var p in m_Players)
        {
            if (p as NPCController != null && p.curLane == Player.curLane)
            {
				p.startDash();
				return;
            }
        }
    }
	#endregion 튜토리얼 처리
	#region Challenge Info
	/// <summary>
	/// Once the rank reaches the maximum, the flag stays set for the session.
	/// </summary>
	public void UpdateChallengeRank()
	{
		m_CurChallengeRank++;
		if(m_CurChallengeRank >= m_MaxChallengeRank && m_OverChallengeMaxRank == false)
		{
			m_OverChallengeMaxRank = true;
		}
	}

	public int GetCurChallengeRank()
	{
		return m_CurChallengeRank;
	}

    public ChallengeInfo GetCurChallengeInfo()
    {
        return m_CurChallengeInfo;
    }

	/// <summary>
	/// Picks a random challenge of the given grade and writes its index, type and clear value into
	/// the game info, creating it if needed. If no challenge has that grade, nothing changes, the
	/// rank included.
	/// </summary>
	public void SetChallengeInfo(int rank)
	{
		List<ChallengeInfo> challengeInfoList = ClientMetaData.Instance.MTB_MST_CHALLENGE_DATA.bsonList;
		List<ChallengeInfo> challengeInfoListRandom = challengeInfoList.FindAll(p => p.try_grade == rank);

		if (challengeInfoListRandom != null && challengeInfoListRandom.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, challengeInfoListRandom.Count);
			m_CurChallengeInfo = challengeInfoListRandom[index];

            if (GameConnector.Instance.GameInfo.ChallengeInfo == null)
            {
                GameConnector.Instance.GameInfo.ChallengeInfo = new InfinityChallenge();
            }

			m_CurChallengeRank = rank;
			GameConnector.Instance.GameInfo.ChallengeInfo.ChallengeIdx = m_CurChallengeInfo.try_index;
            GameConnector.Instance.GameInfo.ChallengeInfo.ChallengeType = (eChallenge)m_CurChallengeInfo.task_idx;
			GameConnector.Instance.GameInfo.ChallengeInfo.ClearValue = m_CurChallengeInfo.try_c_cnt;
		}
	}

	/// <summary>
	/// Same as the overload but uses the current rank and does not change it.
	/// </summary>
	public void SetChallengeInfo()
	{
		List<ChallengeInfo> challengeInfoList = ClientMetaData.Instance.MTB_MST_CHALLENGE_DATA.bsonList;
		List<ChallengeInfo> challengeInfoListRandom = challengeInfoList.FindAll(p => p.try_grade == m_CurChallengeRank);

		if (challengeInfoListRandom != null && challengeInfoListRandom.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, challengeInfoListRandom.Count);
			m_CurChallengeInfo = challengeInfoListRandom[index];

            if (GameConnector.Instance.GameInfo.ChallengeInfo == null)
            {
                GameConnector.Instance.GameInfo.ChallengeInfo = new InfinityChallenge();
            }

			GameConnector.Instance.GameInfo.ChallengeInfo.ChallengeIdx = m_CurChallengeInfo.try_index;
            GameConnector.Instance.GameInfo.ChallengeInfo.ChallengeType = (eChallenge)m_CurChallengeInfo.task_idx;
			GameConnector.Instance.GameInfo.ChallengeInfo.ClearValue = m_CurChallengeInfo.try_c_cnt;
		}
	}

	/// <summary>
	/// Random.Range excludes its upper bound, so the grade is 1 to m_MaxChallengeRank.
	/// </summary>
	public void SetChallengeInfoByRandom()
	{
		int maxRank = m_MaxChallengeRank + 1;
		int rank = UnityEngine.Random.Range(1, maxRank);
		SetChallengeInfo(rank);
	}

	/// <summary>
	/// Below the maximum the rank rises by one and a challenge of that grade is picked; from rank 9
	/// the call moves to 10, sets the flag, and later calls draw random grades.
	/// </summary>
	public void SetNextChallengeInfo()
	{
		if (m_OverChallengeMaxRank == true)
		{
			SetChallengeInfoByRandom();
		}
		else
		{
            UpdateChallengeRank();
            SetChallengeInfo();
		}

		
	}
	#endregion Challenge Info

    /// <summary>
    /// Null without a current challenge; otherwise every reward row for its index.
    /// </summary>
    public List<GALBENO.PACKET.MTB_CHALLENGE_REWARD_MST> GetReward()
    {
        if (m_CurChallengeInfo == null)
            return null;

        List<GALBENO.PACKET.MTB_CHALLENGE_REWARD_MST> reward_list =
        MetaData.instance.mMetaUnlimitData.meta_challenge_reward_list.FindAll(P => P.try_idx == m_CurChallengeInfo.try_index);

        return reward_list;
    }

	/// <summary>
	/// The latch is set before ranking, so the ranking runs once even though the timer and
	/// ProcessPlayerWin both call this.
	/// </summary>
	public void CheckMissionRank()
	{
		if (GetEndGame())
		{
			return;
		}

		if (m_CharacterRecord != null && m_CharacterRecord.Count > 0)		//기록지키기 & 대결모드
		{
			SetEndGame(true);

			ProcessCheckRank();
		}
	}

	/// <summary>
	/// Orders records by mission count (high first), then kills (high first), then outs (low
	/// first), and assigns ranks by case. The case is chosen from who is out, that is, whose out
	/// count has reached the limit. When the player ends with rank 1 it wins and returns; otherwise
	/// the end of the method marks a loss.
	/// </summary>
	public void ProcessCheckRank()
	{
        // With everyone out or everyone in, all records are ranked together, and at least three
        // records are needed for the index checks. Records (2,1,0), (2,1,0) and (1,0,0) tie the
        // first two at rank 1 and give the last rank 3.
        if (IsAllPlayerOut() || IsAllPlayerAlive())
		{
            var SortedList = m_CharacterRecord.OrderByDescending(p => p.m_MissionCount)    //내림차순
                                   .ThenByDescending(p => p.m_KillCount)         // 내림차순
                                   .ThenBy(p => p.m_OutCount).ToList();                  // 오름차순    

            if (IsAllSameRecord(SortedList))
			{
				for (int i = 0; i < SortedList.Count; i++)
				{
					SortedList[i].m_Rank = 1;
				}
			}
			else
			{
				if (IsSameRecord(SortedList[0], SortedList[1]))
				{
					SortedList[0].m_Rank = 1;
					SortedList[1].m_Rank = 1;
					SortedList[2].m_Rank = 3;
				}
				else if (IsSameRecord(SortedList[1], SortedList[2]))
				{
					SortedList[1].m_Rank = 2;
					SortedList[2].m_Rank = 2;
					SortedList[0].m_Rank = 1;
				}
                else if (IsSameRecord(SortedList[0], SortedList[2]))
                {
					SortedList[0].m_Rank = 1;
					SortedList[2].m_Rank = 1;
					SortedList[1].m_Rank = 3;
                }
                else
                {
					for (int i = 0; i < SortedList.Count; i++)
					{
						SortedList[i].m_Rank = (i + 1);
					}
                }
			}


			for (int i = 0; i < SortedList.Count; i++)
			{
				if (SortedList[i].m_Rank == 1 && SortedList[i].m_ControllerType == ControllerType.Player && Player != null)
				{
					m_MissionModeWin = true;
					Player.ProcessEndLine();
					return;
				}
			}
		}
		else if(IsMyPlayerOut() == false && IsAllNPCsDead() == true)
		{
			// The player is in and every NPC is flagged dead: the player is first and the NPCs
			// take ranks from 2.
			List<CharacterRecord> recordList = new List<CharacterRecord>();
			for (int i = 0; i < m_CharacterRecord.Count; i++)
			{
				if(m_CharacterRecord[i].m_ControllerType == ControllerType.Player)
				{
                    m_CharacterRecord[i].m_Rank = 1;
				}
				else
				{
                    recordList.Add(m_CharacterRecord[i]);
				}
			}

		 
		  	var SortedList = recordList.OrderByDescending(p => p.m_MissionCount)    //내림차순
			        			       .ThenByDescending(p => p.m_KillCount)         // 내림차순
			    			           .ThenBy(p => p.m_OutCount).ToList();                  // 오름차순    


			if (IsAllSameRecord(SortedList))
			{
                for (int i = 0; i < SortedList.Count; i++)
                {
                    SortedList[i].m_Rank = 2;
                }
			}
			else
			{
                for (int i = 0; i < SortedList.Count; i++)
                {
                    SortedList[i].m_Rank = (i + 2);
                }
			}

			if (Player != null)
			{
                m_MissionModeWin = true;
                Player.ProcessEndLine();
                return;
			}

        }
        else if(IsMyPlayerOut() == false && IsAllNPCOut() == false)
        {
            // The player is in and some NPC is in: NPCs that are out get rank 3, and the rest, the
            // player included, are ranked from 1.
            List<CharacterRecord> recordList = new List<CharacterRecord>();
			for (int i = 0; i < m_CharacterRecord.Count; i++)
			{
				if (m_CharacterRecord[i].m_ControllerType == ControllerType.NPC && m_CharacterRecord[i].m_OutCount >= m_MissionCharacterMaxCount)
				{
					m_CharacterRecord[i].m_Rank = 3;
				}
				else
				{
					recordList.Add(m_CharacterRecord[i]);
				}
			}

		  	var SortedList = recordList.OrderByDescending(p => p.m_MissionCount)    //내림차순
			        			       .ThenByDescending(p => p.m_KillCount)         // 내림차순
			    			           .ThenBy(p => p.m_OutCount).ToList();                  // 오름차순    

			if (IsAllSameRecord(SortedList))
			{
                for (int i = 0; i < SortedList.Count; i++)
                {
                    SortedList[i].m_Rank = 1;
                }
			}
			else
			{
                for (int i = 0; i < SortedList.Count; i++)
                {
                    SortedList[i].m_Rank = (i + 1);
                }
			}
			
			for (int i = 0; i < m_CharacterRecord.Count; i++)
			{
                if (m_CharacterRecord[i].m_ControllerType == ControllerType.Player && m_CharacterRecord[i].m_Rank == 1 && Player != null)
                {
                    m_MissionModeWin = true;
                    Player.ProcessEndLine();
                    return;
                }
			}
        }
        else if (IsMyPlayerOut() == true && IsAllNPCAlive() == true)
        {
			// The player is out and every NPC is in: the player is ranked 3 and the NPCs from 1,
			// which leads to a loss.
			List<CharacterRecord> recordList = new List<CharacterRecord>();

			for (int i = 0; i < m_CharacterRecord.Count; i++)
			{
				if (m_CharacterRecord[i].m_ControllerType == ControllerType.Player && m_CharacterRecord[i].m_OutCount >= m_MissionCharacterMaxCount)
				{
					m_CharacterRecord[i].m_Rank = 3;
				}
				else
				{
					recordList.Add(m_CharacterRecord[i]);
				}
			}

				
		  	var SortedList = recordList.OrderByDescending(p => p.m_MissionCount)    //내림차순
			        			       .ThenByDescending(p => p.m_KillCount)         // 내림차순
			    			           .ThenBy(p => p.m_OutCount).ToList();                  // 오름차순    


			if (IsAllSameRecord(SortedList))
			{
                for (int i = 0; i < SortedList.Count; i++)
                {
                    SortedList[i].m_Rank = 1;
                }
			}
			else
			{
                for (int i = 0; i < SortedList.Count; i++)
                {
                    SortedList[i].m_Rank = (i + 1);
                }
			}
        }
        else if (IsMyPlayerOut() == true && IsAllNPCAlive() == false)
        {
			// The player is out and some NPC is out: NPCs still in share rank 1, and the others
			// are ranked from 2.
			List<CharacterRecord> recordList = new List<CharacterRecord>();
			for (int i = 0; i < m_CharacterRecord.Count; i++)
			{
				if (m_CharacterRecord[i].m_ControllerType == ControllerType.NPC && m_CharacterRecord[i].m_OutCount < m_MissionCharacterMaxCount)
				{
					m_CharacterRecord[i].m_Rank = 1;
				}
				else
				{
					recordList.Add(m_CharacterRecord[i]);
				}
			}

		  	var SortedList = recordList.OrderByDescending(p => p.m_MissionCount)    //내림차순
			        			       .ThenByDescending(p => p.m_KillCount)         // 내림차순
			    			           .ThenBy(p => p.m_OutCount).ToList();                  // 오름차순    

			if (IsAllSameRecord(SortedList))
			{
                for (int i = 0; i < SortedList.Count; i++)
                {
                    SortedList[i].m_Rank = 2;
                }
			}
			else
			{
                for (int i = 0; i < SortedList.Count; i++)
                {
                    SortedList[i].m_Rank = (i+2);
                }
			}
		}
        
        // Every path that did not return above ends the run as a loss.
        if (Player != null)
        {
            m_MissionModeWin = false;
			Player.ProcessEndLine();
        }
	}

	public void PrintRanking()
	{
		for (int i = 0; i < m_CharacterRecord.Count; i++)
		{
            Debug.LogError("Controller Type = " + m_CharacterRecord[i].m_ControllerType);
            Debug.LogError("Mission Count = " + m_CharacterRecord[i].m_MissionCount);
            Debug.LogError("Kill Count = " + m_CharacterRecord[i].m_KillCount);
            Debug.LogError("Out Count = " + m_CharacterRecord[i].m_OutCount);
            Debug.LogError("Rank = " + m_CharacterRecord[i].m_Rank);
		}
	}

	/// <summary>
	/// Compares every record with the first, so the list must not be empty.
	/// </summary>
	public bool IsAllSameRecord(List<CharacterRecord> lstCharacterRecord)
	{
		int tempMissionCount = lstCharacterRecord[0].m_MissionCount;
		int tempKillCount = lstCharacterRecord[0].m_KillCount;
		int tempOutCount = lstCharacterRecord[0].m_OutCount;
		for (int i = 0; i < lstCharacterRecord.Count; i++)
		{
			if (lstCharacterRecord[i].m_MissionCount != tempMissionCount || lstCharacterRecord[i].m_KillCount != tempKillCount || lstCharacterRecord[i].m_OutCount != tempOutCount)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Two records tie when mission, kill and out counts all match.
	/// </summary>
	public bool IsSameRecord(CharacterRecord characterRecord1, CharacterRecord characterRecord2)
	{
		if(characterRecord1.m_MissionCount == characterRecord2.m_MissionCount &&
		   characterRecord1.m_KillCount == characterRecord2.m_KillCount &&
		   characterRecord1.m_OutCount == characterRecord2.m_OutCount)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Counts the player too; an empty list gives true, as does IsAllPlayerAlive.
	/// </summary>
	public bool IsAllPlayerOut()
	{
		for (int i = 0; i < m_CharacterRecord.Count; i++)
		{	
			if (m_CharacterRecord[i].m_OutCount < m_MissionCharacterMaxCount)
			{
				return false;
			}
		}
		return true;
	}

	public bool IsAllPlayerAlive()
	{
		for (int i = 0; i < m_CharacterRecord.Count; i++)
		{
			if(m_CharacterRecord[i].m_OutCount >= m_MissionCharacterMaxCount)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True only when the player's record has reached the out limit.
	/// </summary>
	public bool IsMyPlayerOut()
	{
		for (int i = 0; i < m_CharacterRecord.Count; i++)
		{
            if (m_CharacterRecord[i].m_ControllerType == ControllerType.Player)
            {
                if (m_CharacterRecord[i].m_OutCount >= m_MissionCharacterMaxCount)
                {
                    return true;
                }
            }
		}
        return false;
	}

	/// <summary>
	/// Looks at NPC records only; with none it returns true.
	/// </summary>
	public bool IsAllNPCOut()
	{
		for (int i = 0; i < m_CharacterRecord.Count; i++)
		{
            if (m_CharacterRecord[i].m_ControllerType == ControllerType.NPC)
            {
                if (m_CharacterRecord[i].m_OutCount < m_MissionCharacterMaxCount)
                {
                    return false;
                }
            }
		}
        return true;
	}
    
	public bool IsAllNPCAlive()
	{
		for (int i = 0; i < m_CharacterRecord.Count; i++)
		{
            if (m_CharacterRecord[i].m_ControllerType == ControllerType.NPC)
            {
                if (m_CharacterRecord[i].m_OutCount >= m_MissionCharacterMaxCount)
                {
                    return false;
                }
            }
		}
        return true;
	}

	/// <summary>
	/// FindObjectsOfType returns an empty array when there are none, so with no gourd managers this
	/// returns true.
	/// </summary>
	public bool IsAllGourdCrashed()
	{
        RMItem_GourdManager[] array = FindObjectsOfType<RMItem_GourdManager>();
        if(array != null)
        {
			foreach (var courdObject in array)
			{
                if (courdObject.IsAllCourdCrashed() == false)
                {
                    return false;
                }
			}
        }
        else
        {
            return false;
        }

		return true;
	}

    public void SetEndGame(bool value)
    {
        m_EndGame = value;
    }

    public bool GetEndGame()
    {
        return m_EndGame;
    }

	/// <summary>
	/// INFINITY counts as a mission mode here, which is why several callers exclude it again.
	/// </summary>
	public bool IsMissionMode()
	{
		if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY ||
		   GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.QUIZ || 
		   GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.CRASHGOURD ||
		   GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.BATTLE)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

    /// <summary>
    /// 게임 모드별 인스턴스 아이템의 효과를 서버로부터 받아옴
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public int CheckInstanceItem(InstanceItem item)
    {
		// Int32.MaxValue means no effect. It is returned in tutorials, when the item is not in the
		// use list, or when no meta row exists; otherwise the row's item_value_1 is returned.
		var tutorial = instance.IsMissionMode() && UserData.isMissionTutorial;
		var infinity_tutorial = GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY && UserData.isInfinityTutorial;

        if (tutorial || infinity_tutorial)
        {
            return System.Int32.MaxValue;
        }

        if (GameConnector.Instance.GameInfo.UseItemList != null)
        {
			var checkItem = GameConnector.Instance.GameInfo.UseItemList as List<int>;
            if (checkItem != null)
            {
                for (int i = 0; i < checkItem.Count; i++)
                {
                    if (checkItem[i] == (int)item)
                    {
                        var meta_item = MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx == (int)item);
                        if (meta_item != null)
                        {
                            return meta_item.item_value_1;
                        }
                    }
                }
            }
        }

        return System.Int32.MaxValue;
    }

	public void ProcessNameGradeInstanceItem()
	{
		var tutorial = instance.IsMissionMode() && UserData.isMissionTutorial;
        var infinity_tutorial = GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY && UserData.isInfinityTutorial;

        if (tutorial || infinity_tutorial)
		{
			return;
		}

		// Adds the item's value to the player's plate step when the item is in use.
		int back = CheckInstanceItem(InstanceItem.IncreaseNameGrade);
        if (back != System.Int32.MaxValue)
        {
            Player.PlateStep = (short)((int)Player.PlateStep + back);
        }
	}

	/// <summary>
	/// Only in mission modes outside the tutorial: raises the maximum by the item value and refills
	/// the count to it.
	/// </summary>
	public void ProcessIncreaseActionCountInstanceItem()
	{
		var mission = instance.IsMissionMode();
		var mission_tutorial = UserData.isMissionTutorial;
		
		if (mission == true)
        {
            if (mission == true && mission_tutorial == true)
            {
                return;
            }

            int back = CheckInstanceItem(InstanceItem.IncreaseActionCount);
            if (back != System.Int32.MaxValue)
            {
                Player.Prop.MaxActionCount = (short)((int)Player.Prop.MaxActionCount + back);
                Player.Prop.ActionCount = Player.Prop.MaxActionCount;
            }
        }
	}

    /// <summary>
    /// 추가 획득 골드에 대한 처리 [% , 0 ~ 100]
    /// </summary>
    /// <returns></returns>
	public int GetAddictiveGoldRateByInstanceItem()
	{
        // Only the endless run outside its tutorial can have a gold bonus; all else returns the
        // no-effect value.
        if (GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY && !UserData.isInfinityTutorial)
        {
            return CheckInstanceItem(InstanceItem.IncreaseGetGold);
        }

        return System.Int32.MaxValue;
	}

	public short GetMaxPlateStep()
	{
        return m_PlateMaxStep;
	}

	#region 현재 런닝맨 캐릭터 수 반환
	public int GetRunningmanCharacterCount()
	{
        return m_RunningmanCount;
	}
	#endregion 현재 런닝맨 캐릭터 수 반환

	/// <summary>
	/// Auto play needs a mission mode outside the tutorial.
	/// </summary>
	public bool IsAutoPossible()
	{
        if (instance.IsMissionMode() && UserData.isMissionTutorial == false)
        {
            return true;
        }

		return false;
	}

	/// <summary>
	/// Also needs the given trainer level and the NEW league.
	/// </summary>
	public bool IsAutoPossible(GALBENO.PACKET.eTRAINER_LEVEL trainerLevel)
	{
		if (instance.IsMissionMode() && UserData.instance.TrainerLevel == trainerLevel && 
			UserData.isMissionTutorial == false && (int)UserData.instance.UserLeagueRanking.league.league_type == (int)GALBENO.PACKET.eLEAGUE_TYPE.NEW)
		{
			return true;
		}

		return false;
	}

	public bool IsAutoNow(GALBENO.PACKET.eTRAINER_LEVEL trainerLevel)
	{
		if (IsAutoPossible(trainerLevel) && Player != null && Player.GetAutoPlay())
		{
			return true;
		}

		return false;
	}

    public int GetBattleLimitTime()
    {
        return m_BattleLimitTime;
    }

    /// <summary>
    /// Splits the remaining seconds, so 125 gives 2 min 5 s; zero or less shows 0:00.
    /// </summary>
    public void SetBattleElapsedTime()
    {
		if (m_BattleElapsedTime == null)
		{
			m_BattleElapsedTime = new BattleElapsedTime();
		}

        if (m_BattleLimitTime <= 0)
        {
            m_BattleElapsedTime.m_Minute = 0;
            m_BattleElapsedTime.m_Second = 0;
        }
        else
        {
            m_BattleElapsedTime.m_Minute = m_BattleLimitTime / 60;
            m_BattleElapsedTime.m_Second = m_BattleLimitTime % 60;
        }
    }

    public BattleElapsedTime GetBattleElapsedTime()
    {
        return m_BattleElapsedTime;
    }

    /// <summary>
    /// The multiplier takes effect on the next GainMoney; ResetGoldAmount sets it back to 1.
    /// </summary>
    public void SetGainGoldAmount()
    {
        m_goldRange = GameConnector.Instance.mParameters.Game_Gold_Range;
    }

    public void ResetGoldAmount()
    {
        m_goldRange = 1;
    }
}
