using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using GALBENO.PACKET;

using DATABASE;
using ZipUtils;

public class NPCController : RunPlayer
{
    public TriggersType outTriggerType;

    // dash to player
    private bool m_StartDash = false;
    private GameObject eff_skill;
    [HideInInspector]
	public Dictionary<int, int> _ItemCount = new Dictionary<int, int>();

    public NPCController() { }

    void OnEnable()
    {
		Prop.func_register_HP += new RMPlayerProperty.onChangeProperty(onHPChange);

		TriggerEvent.Instance.addEventListener ("TRIGGER", HandleTrigger);
	}

    void OnDisable()
    {
		Prop.func_register_HP -= new RMPlayerProperty.onChangeProperty(onHPChange);
		TriggerEvent.Instance.removeEventListener ("TRIGGER", HandleTrigger);
	}

    public override void Spawn(string name, int index, Vector3 pos, AutoCotrol.AIType ai_type, bool new_instance, float idleTime = 0)
    {
        base.Spawn(name, index, pos, ai_type, new_instance, idleTime);

        animator = gameObject.GetComponent<NPCAnimation>();
        if (animator == null)
            animator = gameObject.AddComponent<NPCAnimation>();

        if (_playerGameObject != null)
        {
            animator.Init(CharactorAnim);

            if (this.isActiveAndEnabled)
                StartCoroutine(GameStart(idleTime));
        }
        else
        {
            RMDebug.LogError("** Spawn Error.. cannot load prefab");
        }
    }

    void onHPChange(RunPlayer owner, float hp)
    {
    }

    override protected void OnClickPause()
    {
        animator.setSpeed(0);
    }

    override protected void OnClickResume()
    {
        animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
    }

    override protected void OnStartGame()
    {
        base.OnStartGame();
    }

    public void calculateStatus()
    {
        int diffLev = (GameConnector.Instance.mCharacterInfo.Level - GameConnector.Instance.mStageInfo.EnemyLevel);
        int statusFactor = 100;
        if (diffLev > 0)
        {
            statusFactor = 98 - (diffLev * 2);
            statusFactor = Mathf.Clamp(statusFactor, 80, 100);
        }
        else
        {
            statusFactor = 102 - (diffLev * 2);
            statusFactor = Mathf.Clamp(statusFactor, 100, 120);
        }

        if (InGameManager.instance._Mode == eGAME_METHOD.SPEED)
        {
            statusFactor = statusFactor + 2;
        }

        normalSpeed = normalSpeed * System.Convert.ToSingle(statusFactor) * 0.01f;

        PAK_Character _char = new PAK_Character();
        _char.character_id = (int)Prop._Type;
        _char.lv = GameConnector.Instance.mStageInfo.EnemyLevel;
        _char.star_lv = GameConnector.Instance.mStageInfo.NPCStarLevel;

        dashSpeed = Prop.DashSpeed;
        normalSpeed = GameConnector.Instance.mParameters.Speed_normal_npc * System.Convert.ToSingle(statusFactor) * 0.01f;
        SetSpeed(normalSpeed);
    }

    override protected void Awake()
    {
        base.Awake();

        Prop._Owner = this;
    }

    void HandleTrigger(CEvent e)
	{
		TriggerMessage msg = (TriggerMessage)e.data;
		if (msg.triType == TriggersType.Custom)
		{
			switch (msg._id) {
			case 9997:
				CreateQuizMissionQuestion ();
				InGameManager.instance.CheckQuizState ();

				break;
			}
		}
	}

    protected override void Start()
    {
        base.Start();

        FcDefaultScale = FrontCollider.localScale;
        ScDefaultScale = SideCollider.localScale;
        _isDie = false;
		_ItemCount.Clear();
        if (animator != null)
        {
            animator.Standing();
        }

        registerCallback();

        AutoPlay = true;

        /// 그림자 분리(00.00.00)
        GameObject shadow = (GameObject)Instantiate(Resources.Load("Shadow"));
        RoundShadow sd = shadow.GetComponent<RoundShadow>();
        sd.SetCharacter(gameObject.transform.FindChild("NPCRotation"));
        /// 그림자 분리(00.00.00)
    }

    void OnDestroy()
    {
        unregisterCallback();
    }

    void registerCallback()
    {
        ObstacleEvent.Instance.addEventListener("NONPLAYER", ObstacleEventHandler);
        ObstacleEvent.Instance.addEventListener("NPCTrigger", TriggerEventHandler);
		TriggerEvent.Instance.addEventListener ("TRIGGERNPC", TriggerHandler);

		Prop.func_register_HP += new RMPlayerProperty.onChangeProperty(InGameManager.instance.onHPChange);
    }

    void unregisterCallback()
    {
        ObstacleEvent.Instance.removeEventListener("NONPLAYER", ObstacleEventHandler);
        ObstacleEvent.Instance.removeEventListener("NPCTrigger", TriggerEventHandler);
		TriggerEvent.Instance.removeEventListener ("TRIGGERNPC", TriggerHandler);
    }

    protected virtual void OnHitItem(RMItem item)
    {
        if (InGameManager.instance.IsGamePaused())
            return;


        if (item._Type == RMItem.EType.Item)
        {
            if (handleItem(item._SubType))
            {
                if (item.m_Respawn)
                {
                    StartCoroutine( RespawnItem("treasurechestObj3d", 9996, item.gameObject.transform.position, Quaternion.identity, true));
                }

				Destroy(item.gameObject);
            }
        }
    }

    protected virtual void OnExitItem(RMItem item)
    {

    }

    System.Collections.IEnumerator RespawnItem(string strName, int id, Vector3 pos, Quaternion rot, bool hasEffect)
    {
        yield return new WaitForSeconds(30.0f);
        StartCoroutine(Util.IItemSpawner(strName, id, pos, rot, hasEffect));
    }

    protected bool handleItem(int type)
    {		
        switch (type)
        {
            case 4000:		// boost-item
            {
                if (_j_item_test != null)
                    _j_item_test.kill();

                _j_item_test = new Job(
                    Skill_DashBoots(15.0f, 3.0f, () =>
                    {
                        RMDebug.Log("** DashBoots done!!");
                    })
                    , true);

                return true;
            }
            case 4001:		// water-item
            {

                float offset = 72.0f;

                if (InGameManager.instance._my_rank != 1)
                {
                    foreach (NPCController other in InGameManager.instance._NPCPlayers)
                    {
                        float dist = Vector3.Distance(other.transform.position, this.gameObject.transform.position);
                        if (dist >= 12.0f && dist <= 6 * 16.0f)
                        {
                            offset = dist + 12.0f;
                            break;
                        }
                    }
                }

                Util.generateStripItemOnRoad(this, "Puddle_Water_01", offset);
                return true;
            }
            case 4002:		// oil-item
            {
                Util.generateStripItemOnRoad(this, "Puddle_Oil_01", -4.5f);
                return true;
            }
            case 2017:		// QUESTION_MARK
            case 2020:		// GIFT BOX
            case 2003:		// GOLD KEY
            case 2010:		// SILVER KEY
            case 2033:		// RED KEY
            case 2040:		// RED KEY
            case 2049:		// RED KEY
            {
				SetItemCount (type);
				return true;
            }
            case 9996:		// Mystery-Item (Random-item)
            {
                StartCoroutine(Util.IEffectSpawner(300, this.gameObject.transform.position + new Vector3(0, 2, 0), Quaternion.identity, 1.0f));

                RunPlayer[] runPlayer = InGameManager.instance.m_Players.ToArray();
                List<RunPlayer> lstPlayer = new List<RunPlayer>();
                for (int i = 0; i < runPlayer.Length; i++)
                {
                    lstPlayer.Add(runPlayer[i]);
                }
                List<RunPlayer> sortedList = lstPlayer.OrderByDescending(p => p.RunningLength).ToList();

                if (sortedList[0].gameObject == this.gameObject)
                {
                    // ** shield 과 hammer multiply 체크 by box
                    int ShutterRate = 40;
                    int ShieldRate = 40;
                    int hammerRate = 20;

                    float remakeData = 0;
                    remakeData = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnShield);
                    if (remakeData > 0)
                        ShieldRate += (int)(ShieldRate / 100.0f * remakeData);

                    remakeData = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnHammer);
                    if (remakeData > 0)
                        hammerRate += (int)(hammerRate / 100.0f * remakeData);

                    int TotalRate = ShutterRate + ShieldRate + hammerRate;
                    int RandValue = UnityEngine.Random.Range(0, TotalRate);

                    if (RandValue >= 0 && RandValue < ShutterRate)
                    {
                        ItemIndex = 9801;
#if UNITY_EDITOR
                        RMDebug.Log("<color=red>** Shutter First</color>");
#endif
                    }
                    else if (RandValue >= ShutterRate && RandValue < ShutterRate + ShieldRate)
                    {
                        ItemIndex = 9805;
#if UNITY_EDITOR
                        RMDebug.Log("<color=red>** Shield First</color>");
#endif
                    }
                    else
                    {
                        ItemIndex = 9803;
#if UNITY_EDITOR
                        RMDebug.Log("<color=red>** Hammer First</color>");
#endif
                    }
                }
                else if (sortedList[1].gameObject == this.gameObject)
                {
                    // ** hammer 와 shutter multiply 체크 by box
                    int hammerRate = 50;
                    int ShutterRate = 40;
                    int bananaRate = 10;
                    float remakeData = 0;

                    remakeData = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnHammer);
                    if (remakeData > 0)
                        hammerRate += (int)(hammerRate / 100.0f * remakeData);

                    remakeData = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnShutter);
                    if (remakeData > 0)
                        ShutterRate += (int)(ShutterRate / 100.0f * remakeData);

                    int TotalRate = bananaRate + ShutterRate + hammerRate;
                    int RandValue = UnityEngine.Random.Range(0, TotalRate);

                    if (RandValue >= 0 && RandValue < hammerRate)
                    {
                        ItemIndex = 9803;
#if UNITY_EDITOR
                        RMDebug.Log("<color=red>** Hammer Second</color>");
#endif
                    }
                    else if (RandValue >= hammerRate && RandValue < hammerRate + ShutterRate)
                    {
                        ItemIndex = 9801;
#if UNITY_EDITOR
                        RMDebug.Log("<color=red>** Shutter Second</color>");
#endif
                    }
                    else
                    {
                        ItemIndex = 9804;
#if UNITY_EDITOR
                        RMDebug.Log("<color=red>** Banana Second</color>");
#endif
                    }
                }
                else
                {
                    // ** hammer 와 shutter multiply 체크 by box
                    int hammerRate = 50;
                    int ShutterRate = 50;
                    float remakeData = 0;
                    remakeData = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnShutter);
                    if (remakeData > 0)
                        ShutterRate += (int)(ShutterRate / 100.0f * remakeData);

                    remakeData = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnHammer);
                    if (remakeData > 0)
                        hammerRate += (int)(hammerRate / 100.0f * remakeData);

                    int TotalRate = ShutterRate + hammerRate;
                    int RandValue = UnityEngine.Random.Range(0, TotalRate);

                    if (RandValue >= 0 && RandValue < ShutterRate)
                    {
                        ItemIndex = 9801;
#if UNITY_EDITOR
                        RMDebug.Log("<color=red>** Shutter Rear</color>");
#endif
                    }
                    else
                    {
                        ItemIndex = 9803;
#if UNITY_EDITOR
                        RMDebug.Log("<color=red>** Hammer Rear</color>");
#endif
                    }
                }

                //3. 순위별로 아이템 나오게하기
                return true;
            }
            default:
                break;
        }
        return false;
    }

	public void OnUseItem()
	{
		if (ItemIndex > 0) 
		{
			RunPlayer [] runPlayer = InGameManager.instance.m_Players.ToArray ();
			List<RunPlayer> lstPlayer = new List<RunPlayer> ();
			for (int i = 0; i < runPlayer.Length; i++) 
			{
				lstPlayer.Add (runPlayer [i]);
			}
			List<RunPlayer> sortedList = lstPlayer.OrderByDescending (p => p.RunningLength).ToList ();
			switch(ItemIndex)
			{
			case 9801:
				if (sortedList [0].gameObject == this.gameObject) 
					AttackTarget = sortedList [1];
				else 
					AttackTarget = sortedList [0];
	            UseItem(EItems.Shutter);
				break;
			case 9802:
				break;
			case 9803:
				if (sortedList [0].gameObject == this.gameObject) 
					AttackTarget = sortedList [1];
				else 
					AttackTarget = sortedList [0];
				UseItem(EItems.Hammer);
				break;
			case 9804:
				UseItem(EItems.Banana);
				break;
			case 9805:
				UseItem (EItems.Shield);
				break;
			default:
				break;
			}
			ItemIndex = 0;
		}
	}

    IEnumerator ITEM_USE_TEST()
    {
        yield return new WaitForSeconds(1.0f);

        RunPlayer[] runPlayer = InGameManager.instance.m_Players.ToArray();
        List<RunPlayer> lstPlayer = new List<RunPlayer>();
        for (int i = 0; i < runPlayer.Length; i++)
        {
            lstPlayer.Add(runPlayer[i]);
        }
        List<RunPlayer> sortedList = lstPlayer.OrderByDescending(p => p.RunningLength).ToList();

        // first-place
        if (sortedList[0].gameObject == this.gameObject)
        {
            int rand = UnityEngine.Random.Range(1, 4);
            switch (rand)
            {
                case 1:
                    AttackTarget = sortedList[1];
                    UseItem(EItems.Shutter);
                    break;

                case 2:
                    AttackTarget = sortedList[1];
                    UseItem(EItems.Hammer);
                    break;

                case 3:
                    UseItem(EItems.Banana);
                    break;
            }
        }
        else//second or rear-place
        {
            int rand = UnityEngine.Random.Range(1, 3);
            switch (rand)
            {
                case 1:
                    AttackTarget = sortedList[0];
                    UseItem(EItems.Shutter);
                    break;

                case 2:
                    AttackTarget = sortedList[0];
                    UseItem(EItems.Hammer);
                    break;
            }
        }

        yield return null;
	}

    protected override void Update()
    {
        if (InGameManager.instance.IsGamePaused() || _isDie)
            return;

        base.Update();

        if (bRunning)
        {
            if (_AI != null)
            {
                aiInput = _AI.aiInput;
                // clear input
                _AI.aiInput = AutoCotrol.ControlDirection.Null;
                AIInputControl();
            }

            RunMove();
        }
    }

    void FixedUpdate()
    {

        // dash to player
        Vector3 distance = CharactorPos.position - InGameManager.instance.Player.gameObject.transform.position;
        distance.y = 0;

        if (distance.magnitude > 5.0f && !InGameManager.instance.Player.IsFront(this))
        {
            SetSpeed(GameConnector.Instance.mParameters.Speed_fast);
            m_StartDash = true;
        }
        else if (m_StartDash)
        {
            SetSpeed(normalSpeed);
            m_StartDash = false;
        }
    }

    void TriggerEventHandler(CEvent e)
    {
        if (bInStop == true)
            return;

        TriggerMessage msg = (TriggerMessage)e.data;
        if (msg._id != id)
            return;

        switch (msg.triType)
        {
            case TriggersType.YTurnTrigger:
                if (msg.mesType == TriggerMessageType.In)
                    if (turnend == true)
                    {
                        // random turn
                        int rand = UnityEngine.Random.Range(0, 2);
                        if (rand == 0)
                        {
                            AnimatorStateInfo currentState = CharactorAnim.GetCurrentAnimatorStateInfo(0);
                            CharactorAnim.SetBool(currentState.shortNameHash, false);
                            InputLeft(true);
                        }
                        else
                        {
                            AnimatorStateInfo currentState = CharactorAnim.GetCurrentAnimatorStateInfo(0);
                            CharactorAnim.SetBool(currentState.shortNameHash, false);
                            InputRight(true);
                        }
                    }
                break;
            case TriggersType.StairControlTrigger:
                if (msg.mesType == TriggerMessageType.In)
                {
                    leftcontrol = false;
                    rightcontrol = false;
                    slidecontrol = false;
                    jumpcontrol = false;
                }
                else if (msg.mesType == TriggerMessageType.Out)
                {
                    leftcontrol = true;
                    rightcontrol = true;
                    slidecontrol = true;
                    jumpcontrol = true;
                }
                break;
            case TriggersType.TurnLeftTrigger:
                if (msg.mesType == TriggerMessageType.In)
                    if (turnend == true)
                    {
                        AnimatorStateInfo currentState = CharactorAnim.GetCurrentAnimatorStateInfo(0);
                        CharactorAnim.SetBool(currentState.shortNameHash, false);
                        InputLeft(true);
                    }
                break;
            case TriggersType.StairDiveTrigger:
                if (msg.mesType == TriggerMessageType.In)
                {
                    bDiveFlag = true;
                    bInAir = true;
                }
                break;
            case TriggersType.HallCenterTrigger:
                if (msg.mesType == TriggerMessageType.In)
                {
                    if (curLane.Equals(CurLane.Center))
                    {
                        return;
                    }
                    if (turnend == true)
                    {
                        if (curLane.Equals(CurLane.Right))
                        {
                            AnimatorStateInfo currentState = CharactorAnim.GetCurrentAnimatorStateInfo(0);
                            CharactorAnim.SetBool(currentState.shortNameHash, false);
                            InputLeft(true);
                        }
                        if (curLane.Equals(CurLane.Left))
                        {
                            AnimatorStateInfo currentState = CharactorAnim.GetCurrentAnimatorStateInfo(0);
                            CharactorAnim.SetBool(currentState.shortNameHash, false);
                            InputRight(true);
                        }
                    }
                }
                break;
            case TriggersType.HallControlTrigger:
                if (msg.mesType == TriggerMessageType.In)
                {
                    leftcontrol = true;
                    rightcontrol = true;
                    slidecontrol = false;
                    jumpcontrol = false;
                }
                break;
            case TriggersType.FreeOuterTrigger:
                if (msg.mesType == TriggerMessageType.In)
                {
                    leftcontrol = true;
                    rightcontrol = true;
                    slidecontrol = true;
                    jumpcontrol = true;
                }
                break;
        }
    }

    void ObstacleEventHandler(CEvent e)
    {
        ColliderMessage msg = (ColliderMessage)e.data;

        if (msg._id != id)
            return;

        if (bInStop == true && msg.colType != ColliderType.Stop && msg.colType != ColliderType.OnSlowEnd && msg.colType != ColliderType.OnFastEnd)
            return;

        if (bInBox == true && msg.colType != ColliderType.Stop && msg.colType != ColliderType.OnSlowEnd && msg.colType != ColliderType.OnFastEnd)
            return;

        float fPassiveSkillVal = 0.0f;

        switch (msg.colType)
        {
            case ColliderType.Damage:
                if (msg.type == ObstaclesType.IGNORE_1)
                {
                    RMSkill_JH_A shield = null;
                    if (_Skill)
                    {
                        shield = _Skill as RMSkill_JH_A;
                        if (shield && !shield.onShieldDamaged2())
                        {
                            _Skill.Finish();
                            Destroy(_Skill);
                        }
                        break;
                    }
                    InGameUIMgr.instance.Quiz.NPCItemEffect(groupID, EItems.Hammer);
                    HammmerDamage = true;
                    SoundPlayer.Instance.PlaySound("ingame_item_effect_03", 1.0f, this.transform.position);
                }
                else
                {
                    fPassiveSkillVal = GetPassiveSkillValue(PassiveSkill.AvoidProp);
                    if (fPassiveSkillVal != 0.0f)
                    {
                        int Rate = UnityEngine.Random.Range(1, 101);
                        if (Rate <= (int)fPassiveSkillVal)
                        {
                            ShowPassiveSkillAlarm(34500);
                            break;
                        }
                    }

                    onDamage(10);
                }
                break;
            case ColliderType.Contact:
                if (msg.type == ObstaclesType.NPC)
                {
                    onBump(msg.colObject);
                }
                break;
            case ColliderType.JumpUp:
                InputJump();
                break;
            case ColliderType.HighJump:
                bInJumpHigh = true;
                InputJump();
                break;
            case ColliderType.OnSlow:
                InSlowCount++;
                SetSpeed(GameConnector.Instance.mParameters.Speed_slow);
                break;
            case ColliderType.OnSlowEnd:
                InSlowCount--;
                if (InSlowCount <= 0)
                {
                    InSlowCount = 0;
                    SetSpeed(normalSpeed);
                }
                break;
            case ColliderType.OnFast:
                InFastCount++;
                if (bInAir == false)
                    animator.DashStart();

                float speed = GameConnector.Instance.mParameters.Speed_fast;

                fPassiveSkillVal = GetPassiveSkillValue(PassiveSkill.increaseSpeedPanel);
                if (fPassiveSkillVal != 0.0f)
                {
                    speed += (speed / 100.0f) * fPassiveSkillVal;
                }

                SetSpeed(speed);
#if UNITY_EDITOR
                RMDebug.Log("** NPC OnFast - InFastCount : " + InFastCount);
#endif
                if (_onfast_effect == null)
                    _onfast_effect = new GameObject("onfast_");
                _onfast_effect.transform.parent = this.gameObject.transform;

                Transform animNPC = Util.EffectSpawn(307, this.transform.position, Quaternion.identity);
                if (animNPC != null)
                    animNPC.parent = _onfast_effect.transform;
                break;
            case ColliderType.OnFastEnd:
                InFastCount--;
                if (bInAir == false)
                    animator.DashStop();
                if (InFastCount <= 0)
                {
                    InFastCount = 0;
                    SetSpeed(normalSpeed);
                    if (_onfast_effect != null)
                        Destroy(_onfast_effect);

                    if (UserData.isMissionTutorial)
                    {
                        StartCoroutine(MoveToRightOnTutorial());
                    }
                }
#if UNITY_EDITOR
                RMDebug.Log("** NPC OnFast - InFastCount : " + InFastCount + ", normalSpeed : " + normalSpeed + "** ");
#endif

                break;
            case ColliderType.OnOverSection:
                if (curLane.Equals(CurLane.Center) && turnend == true)
                {
                    int rand = UnityEngine.Random.Range(0, 2);
                    if (rand == 0)
                    {
                        animator.Damage();
                        InputLeft(true);
                    }
                    else
                    {
                        animator.Damage();
                        InputRight(true);
                    }
                }
                if (curLane.Equals(CurLane.Right) && turnend == true)
                {
                    animator.Damage();
                    InputLeft(true);
                }
                if (curLane.Equals(CurLane.Left) && turnend == true)
                {
                    animator.Damage();
                    InputRight(true);
                }
                break;
            case ColliderType.OnOverSectinEnd:
                break;
            case ColliderType.Stop:
                SetSpeedNormal();
                switch (msg.type)
                {
                    case ObstaclesType.IGNORE_1:
                        bInStop = true;
                        InGameUIMgr.instance.Quiz.NPCItemEffect(groupID, EItems.Shutter);
                        break;
                    case ObstaclesType.IGNORE_2:
                        bInStop = false;
                        break;
                    case ObstaclesType.IGNORE_3:
                        bInBox = true;
                        break;
                    case ObstaclesType.IGNORE_4:
                        bInBox = false;
                        break;
                }
                break;
            case ColliderType.OnSlowAndRotate:
                RMSkill_JH_A skill;
                if (_Skill)
                {
                    skill = _Skill as RMSkill_JH_A;
                    if (skill && !skill.onShieldDamaged2())
                    {
                        _Skill.Finish();
                        Destroy(_Skill);
                    }
                    break;
                }
                InGameUIMgr.instance.Quiz.NPCItemEffect(groupID, EItems.Banana);
                SoundPlayer.Instance.PlaySound("ingame_item_effect_06", 1.0f, this.transform.position);
                m_banana = true;
                SetSpeed(5);
                animator.ItemDamage();
                StartCoroutine(OnSlowAndRotate());
                break;
        }
    }

    IEnumerator MoveToRightOnTutorial()
    {
        // for setting tutorial state
        yield return new WaitForSeconds(1.0f);

        if (GetMoveOnTutorial())
        {
            InputRight(true);
            SetMoveOnTutorial(false);
        }
    }

    void TriggerHandler(CEvent e)
    {
        TriggerMessage msg = (TriggerMessage)e.data;
        if (msg._id != id)
            return;
        if (msg.triType == TriggersType.GoleTrigger)
        {
            if (InGameManager.instance._Mode == eGAME_METHOD.NORMAL)
            {
                // Out of the race: out of the lists that the run goes through each frame.
                InGameManager.instance._NPCPlayers.Remove(this);
                InGameManager.instance.m_Players.Remove(this);
                Destroy(this.gameObject);
            }
        }
        if (InGameManager.instance._Mode == eGAME_METHOD.NORMAL)
            if (msg.triType == outTriggerType)
            {
                SetSpeed(GameConnector.Instance.mParameters.Speed_NPC_fast);
            }
    }


    void AIInputControl()
    {
        if (bInStop)
            return;

        if (m_banana || m_hammer)
            return;

        if (animator == null)
        {
            return;
        }

        switch (aiInput)
        {
            case AutoCotrol.ControlDirection.Null:
                animator.IdleTime();
                break;
            case AutoCotrol.ControlDirection.Dash:
                float dash_time = 1.0f;
                startDash(dash_time);
                break;

            default:
                if (bInDash == true)
                    onFinishDash();

                if (aiInput == AutoCotrol.ControlDirection.Right)
                {
                    aiInput = AutoCotrol.ControlDirection.Null;
                    InputRight(true);
                }
                if (aiInput == AutoCotrol.ControlDirection.Left)
                {
                    aiInput = AutoCotrol.ControlDirection.Null;
                    InputLeft(true);
                }
                if (aiInput == AutoCotrol.ControlDirection.Jump)
                {
                    aiInput = AutoCotrol.ControlDirection.Null;
                    InputJump();
                }
                if (aiInput == AutoCotrol.ControlDirection.Slide)
                {
                    aiInput = AutoCotrol.ControlDirection.Null;
                    animator.Sliding();
                }
                break;
        }
    }

    public IEnumerator NamePlateDie(int _id)
    {
        yield return new WaitForSeconds(1.0f);
        if (_id == id)
        {
            InGameManager.instance._NPCPlayers.Remove(this);
            InGameManager.instance._RankingSorted.Remove(_id);
            Destroy(this.gameObject);
        }
    }

    protected override void onAttacked(float damage)
    {
        float fPassiveSkillVal = GetPassiveSkillValue(PassiveSkill.AvoidAttack);
        if (fPassiveSkillVal > 0.0f)
        {
            int Rate = UnityEngine.Random.Range(1, 101);
            if (Rate <= (int)fPassiveSkillVal)
            {
                ShowPassiveSkillAlarm(34504);
                m_Attacker = null;
                return;
            }
        }

        onDamage(damage);
        m_Attacker = null;
    }

    public override void PlayAttack(RunPlayer target, float attackVal)
    {
    }

    IEnumerator IDamaged(float dmg)
    {
        yield return new WaitForSeconds(0.2f);
        onDamage(dmg);
        yield return null;
    }

    protected override void onDamage(float fDamage)
    {
        if (bInStop)
            return;

        if (bInBox)
            return;

        if (GodMode)
            return;

        if (_isDie)
            return;

        DamageTime = 3.0f; //naming plate color timing
        base.onDamage(fDamage);

        //NameTag change condition
        Prop.HP -= (Prop.MaxHP / GameConnector.Instance.mParameters.Combat_NamePlate_Step) + 1.0f;
        if (Prop.HP <= 0)
            Prop.HP = 0;
        _plateStep--;

        if (m_Attacker != null)
        {
            if (m_Critical)
            {
                _plateStep--;
                m_Critical = false;
            }
        }

        Debug.Log("* Npc Damaged : " + _plateStep);

        if (_plateStep <= 0 && !_isDie)
        {
            _plateStep = 0;

            _isDie = true;

            bool bMissionReivive = ProcessResurrectionOnMissionMode();
            if (bMissionReivive)
            {
                RMDebug.Log("Resurrection is Enabled");
                ShowPassiveSkillAlarm(34502);
                SetActionInfo(m_CurCharacterOffset);

                RMSkill_JH_A shield = null;
                if (_Skill)
                {
                    shield = _Skill as RMSkill_JH_A;
                    if (shield && !shield.onShieldDamaged2())
                    {
                        _Skill.Finish();
                        Destroy(_Skill);
                    }
                }

                m_Attacker = null;
                startGODMode();
            }
            else
            {
                if (m_Attacker != null)
                {
                    animator.NameplateDie();
                }

                ProcessChangeToOtherCharacterNPC();

                if (InGameManager.instance.IsAllCharacterDead(this.gameObject) == false)
                    startGODMode();
            }
        }
        else
        {
            animator.Damage();
            SetNameColor();
        }
    }

    public void ProcessChangeToOtherCharacterNPC()
    {
        if (InGameManager.instance.IsMissionMode() || GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.MAX)
        {
            ChangeToOtherCharacter(ControllerType.NPC);

            if (!UserData.isMissionTutorial)
            {
                if (InGameManager.instance.IsAllCharacterDead(this.gameObject))
                {
                    InGameManager.instance.SetNPCDeadState(this.gameObject, true);
                    if (InGameManager.instance.IsAllNPCsDead())
                    {
                        if (!InGameManager.instance.m_CharacterTest)
                        {
                            InGameManager.instance.CheckMissionRank();
                        }
                    }
                    else
                    {
                        StartCoroutine(DisableNPC());
                    }
                }
            }
        }
    }

    IEnumerator DisableNPC()
    {
        yield return new WaitForSeconds(3.0f);
        gameObject.SetActive(false);
    }

    void onFinishDash()
    {
        bInDash = false;

        {
            SetSpeed(normalSpeed);
        }

        animator.DashStop();
    }
	
	
	public void SetItemCount(int id)
	{
		if (_ItemCount.ContainsKey (id)) 
		{
			_ItemCount[id]++;
		}
		else 
		{
			_ItemCount.Add(id,1);
		}
	}
	
	public int GetKeyItemCount()
	{
		int[] item_id = { 2003, 
			2010, 
			2017, 
			2020,
			2033,
			2040,
			2049
		};
		
		int totalCount = 0;
		for (int i = 0; i < item_id.Length; i++) 
		{
			if(_ItemCount.ContainsKey(item_id[i]))
			{
				totalCount += _ItemCount[item_id[i]];
			}
		}
		
		return totalCount;
	}

   public override void ChangeToOtherCharacter(ControllerType type)
    {
           m_PassiveAlarm.SetActive(false);
           if (!UserData.isMissionTutorial && m_lstCharacterIndex.Count == 0)
                  return;

            CharacterRecord curRecord = InGameManager.instance.FindCharacterRecord(this.gameObject);
           bool bAllcharacterDead = false;

           if (curRecord != null)
           {
                  if (UserData.isMissionTutorial)
                  {
                         if (curRecord.m_OutCount >= 1)
                                return;
                  }

                  curRecord.m_OutCount++;

                  if (UserData.isMissionTutorial)
                  {
                         _isDie = true;
 
                         GameObject pObj = _playerGameObject;

                         Animator anim = pObj.GetComponent<Animator>();
                         AnimatorControllerParameter[] parameters = anim.parameters;

                         foreach (AnimatorControllerParameter parameter in parameters)
                         {
                                anim.ResetTrigger(parameter.nameHash);
                         }

                         pObj.GetComponent<Animator>().Play("TagDie");

                         if (m_Attacker != null)
                         {
                                m_Attacker.UpdateKillCount();
 
                                m_Attacker.UpdateMissionCountOnBattle();
                         }

                         int nTutorialIndex = InGameManager.instance.FindCharacterRecordIndex(this.gameObject);
                         if (nTutorialIndex != int.MaxValue)
                         {
                                InGameUIMgr.instance.UpdateMissionModeInfo( InGameManager.instance.GetCharacterRecord( nTutorialIndex ) );
                         }

                         StartCoroutine(DisableNPC());

                         InGameUIMgr.instance.Tutorial.ClearTarget();

                         return;
                  }
                  else
                  {
                         if (InGameManager.instance.IsAllCharacterDead(this.gameObject))
                         {
                                bAllcharacterDead = true;
                         }
                  }
           }
           else
                  return;
 
           if (!bAllcharacterDead)
           {
                  m_CurCharacterOffset++;
 
                  GameObject pObj = _playerGameObject;
                  Vector3 vecCurPos = pObj.transform.position;

                  Vector3 vecCurAngle = _playerGameObject.transform.eulerAngles;
                  Vector3 vecCurLocalAngle = _playerGameObject.transform.localEulerAngles;

                  Animator anim = pObj.GetComponent<Animator>();
                  AnimatorControllerParameter[] parameters = anim.parameters;

                  foreach (AnimatorControllerParameter parameter in parameters)
                  {
                         anim.ResetTrigger(parameter.nameHash);
                  }

                  pObj.GetComponent<Animator>().Play("TagDie");

                  SaveKillUserInfo();
 
                  if (m_Attacker != null)
                  {
                         m_Attacker.UpdateKillCount();
 
                         m_Attacker.UpdateMissionCountOnBattle();
                  }

                  pObj.transform.parent = null;

                  Destroy(pObj, 3.0f);
                  _playerGameObject = null;

                  if (type == ControllerType.NPC)
                  {
                           RMSkill_JH_A shield = null;
                           if (_Skill)
                           {
                                  shield = _Skill as RMSkill_JH_A;
                                  if (shield && !shield.onShieldDamaged2())
                                  {
                                         _Skill.Finish();
                                         Destroy(_Skill);
                                  }
                           }
                           // Changing Current Character

                           SCharacter character = m_SCharacterQueue.Dequeue();

                           _playerGameObject = character.Model;
 
                           characterBaseData = _playerGameObject.GetComponent<CharacterBaseData>();
 
                           SpawnCharacter("NPC", character.Index, vecCurPos, AutoCotrol.AIType.New, false);
 
                            SetActionInfo(m_CurCharacterOffset);

                            StartCoroutine(SetAngles(vecCurAngle, vecCurLocalAngle));
 
                            curRecord.m_CharacterType = (eCharacters) character.Index;

                            SetCharacterType((eCharacters) character.Index);
 
                            PlateStep = (short) m_UserInfo.deck_list[m_CurCharacterOffset].nametag_grade;
                            SetNameColor();

                            m_ResurrectionOnMissionMode = true;

                            StartCoroutine(StartNewCharacter(vecCurPos, vecCurAngle));
                  }

                  _isDie = false;
           }
           else
           {
                  GameObject pObj = _playerGameObject;
 
                  Animator anim = pObj.GetComponent<Animator>();
                  AnimatorControllerParameter[] parameters = anim.parameters;

                  foreach (AnimatorControllerParameter parameter in parameters)
                  {
                       anim.ResetTrigger(parameter.nameHash);
                  }

                  pObj.GetComponent<Animator>().Play("TagDie");

                  SaveKillUserInfo();

                  if (m_Attacker != null)
                  {
                         m_Attacker.UpdateKillCount();
 
                         m_Attacker.UpdateMissionCountOnBattle();
                  }

                  pObj.transform.parent = null;

                  Destroy(pObj, 3.0f);
                  _playerGameObject = null;
           }

           int nIndex = InGameManager.instance.FindCharacterRecordIndex(this.gameObject);
           if (nIndex != int.MaxValue)
           {
                  InGameUIMgr.instance.UpdateMissionModeInfo( InGameManager.instance.GetCharacterRecord( nIndex ) );
           }
    }
}
