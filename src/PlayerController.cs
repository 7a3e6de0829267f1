/*
 * Drives the locally controlled runner. Each frame while running, it reads swipe, keyboard or
 * autoplay input, steps the infinity-mode speed on a timer, eases the world-bend values toward the
 * current facing axis, and moves the runner. Event handlers react to obstacle colliders, trigger
 * volumes, item pickups and UI buttons. Pickups go through handleItem, which first reads the two
 * passive skill slots through checkPassiveSkill; that helper also builds one-time passive objects
 * and sets status flags, so Start calls it before merging any bonus property into the stats.
 * Damage from obstacles, onAttacked or PlayAttack lowers nameplate steps, and when they run out
 * the game mode picks resurrection, a swap to the next queued character, a revival window or an
 * ending coroutine. Flags such as bInStop, bInBox, m_banana and m_hammer gate input and damage
 * across all these paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GALBENO.PACKET;

/// <summary>
/// Extends RunPlayer with everything that belongs only to the human-controlled runner. Speed,
/// lanes, animator and nameplate state come from the base class, so many fields used below are
/// declared there.
/// </summary>
public class PlayerController : RunPlayer
{
    /// <summary>
    /// Set just before onDamage when the hit came from another runner's attack. GameEndLine reads
    /// it to play the nameplate death. Every path where damage is ignored or the runner survives
    /// clears it.
    /// </summary>
    private bool m_DamageToAttack;
    /// <summary>
    /// Set in onDamage when the last character falls without an attack flag. GameEndLine then plays
    /// the obstacle death instead of the time-out animation.
    /// </summary>
    private bool m_DamageToObject;
    public UnityEngine.GameObject _Cam_1;
    public UnityEngine.GameObject _Cam_2;
    /// <summary>
    /// Created with 4 in OnStartGame and nulled in Start and OnDestroy. checkAvoidType resets it on
    /// every counted move, and Update calls checkFireTime on it outside boss mode.
    /// </summary>
    private RMConstTimer _adlibTimer;
    /// <summary>
    /// Built once by a passive skill of pattern 1 in checkPassiveSkill. Update ticks it outside
    /// boss mode.
    /// </summary>
    private RMSkill_ItemGenerator _item_generator;
    /// <summary>
    /// Holds the stat bonus that a pattern-2 passive skill computes. Start adds each field into
    /// _Prop once, right after the passive checks.
    /// </summary>
    private RMPlayerProperty _added_property;
    public VacuumShaders.CurvedWorld.CurvedWorld_Controller _curveController;
    private RMSkill_ItemGenerator _prop_generator;
    /// <summary>
    /// The current bend values handed to the curve controller every running frame. Update moves
    /// them one step per frame toward m_MaxCurvedX and m_MaxCurvedZ instead of jumping.
    /// </summary>
    private float m_CurvedX;
    private float m_CurvedZ;
    /// <summary>
    /// The bend targets for the current facing. Update puts Etc_Curve on the axis across the run
    /// direction and 0 on the other.
    /// </summary>
    private float m_MaxCurvedX;
    private float m_MaxCurvedZ;
    /// <summary>
    /// The last speed step applied in infinity mode. ProcessResurrectionOnPurchase restores it, so
    /// a bought revival resumes at the pace reached before death.
    /// </summary>
    private float m_SpeedOnInfinity;
    /// <summary>
    /// Seconds of infinity-mode running, summed from smoothDeltaTime only while the stepping
    /// conditions in Update hold.
    /// </summary>
    private float m_RunTimer;
    /// <summary>
    /// Shared index into m_InfinityModeTime and into the speed row of GetInfinitySpeed.
    /// SetStartSpeedOnInfinityMode and Update both advance it, so calls made before timing starts
    /// shift which thresholds Update uses later.
    /// </summary>
    private int m_SpeedIndex;
    /// <summary>
    /// One-way latch: once EnableCheckTimeOnInfinityMode sets it, SetStartSpeedOnInfinityMode and
    /// InitInfinityModeTimer stop doing anything. Nothing here clears it.
    /// </summary>
    private bool m_CheckTimeOnInfinityMode;
    /// <summary>
    /// Local toggle state for the auto button. OnAuto flips it and passes the new value to
    /// Util.SetAutoPlay.
    /// </summary>
    private bool _ui_pushAutoButton;
    /// <summary>
    /// Gates input, speed stepping, world bend and RunMove in Update. OnStartGame and IRevival set
    /// it true.
    /// </summary>
    private bool CanControlCharactor = true;
    /// <summary>
    /// Run-time thresholds in seconds, 22 entries. The two leading zeros pass on the first frames
    /// where stepping is allowed, one per frame; then a step fires every 30 s, so index 2 fires at
    /// 30 s and index 21 at 600 s. After that m_SpeedIndex reaches 22 and the bound check in Update
    /// stops stepping.
    /// </summary>
    private float[] m_InfinityModeTime = new float[] { 0f, 0f, 30f, 60f, 90f, 120f, 150f, 180f, 210f, 240f, 270f, 300f, 330f, 360f, 390f, 420f, 450f, 480f, 510f, 540f, 570f, 600f };

    /// <summary>
    /// Process-wide switch. When true, checkPassiveSkill returns zeros, find items skip the record
    /// deduction, and non-NPC obstacle damage takes the simple shield-then-damage path.
    /// </summary>
    public static bool TestMode = false;

    //////////////////////////////////////////////////////////////////////////////////////////////
    #region Item
    protected virtual void OnHitItem(RMItem item)
    {
        // A paused game ignores the pickup, and the item object stays in the scene.
        if (InGameManager.instance.IsGamePaused())
        {
            return;
        }

        // Only objects of type Item are consumed, and only when handleItem accepts them; a refused
        // find item stays on the road.
        if (item._Type == RMItem.EType.Item && handleItem(item._SubType))
        {
            if (item.m_Respawn == true)
            {
                // The position is read into a Vector3 value before Destroy runs, so the respawn
                // does not depend on the destroyed object. The coroutine runs on this controller,
                // so it stops if the controller goes away.
                base.StartCoroutine(RespawnItem("treasurechestObj3d", 9996, item.gameObject.transform.position, UnityEngine.Quaternion.identity, true));
            }
            UnityEngine.Object.Destroy(item.gameObject);
        }
    }

    protected virtual void OnExitItem(RMItem item)
    {

    }

    /// <summary>
    /// Waits 30 scaled seconds, then starts the spawner as a separate coroutine with the given
    /// name, id, pose and effect flag.
    /// </summary>
    private IEnumerator RespawnItem(string strName, int id, UnityEngine.Vector3 pos, UnityEngine.Quaternion rot, bool hasEffect)
    {
        // Scaled time applies, so pauses that set timeScale stretch the delay.
        yield return new UnityEngine.WaitForSeconds(30f);
		base.StartCoroutine (Util.IItemSpawner (strName, id, pos, rot, hasEffect, null));
        yield break; 
    }

    /// <summary>
    /// Applies one picked-up item by its numeric type and returns whether it was used. It reads
    /// both passive slots first, plays the pickup sound, branches on the type, and finally records
    /// the type in the run record. Only the find-item branch returns false; it does so before the
    /// record call, so a refused item is not counted.
    /// </summary>
    protected bool handleItem(int type)
    {
        // Both slots write the same out variables. passive_skillval ends up holding the second
        // slot's ValueZ, and passive_value holds the pattern-3 ratio of the later slot that has
        // pattern 3.
        int passive_type = 0, passive_skillval = 0;
        float passive_value = 0f;

        // 0 / 1 : item , passive skill
        // 2 : property
        // 3~5 : ratio passive skill
        float f_result1 = checkPassiveSkill(ref GameConnector.Instance.mCharacterInfo.PassiveSkill1, out passive_type, out passive_skillval);
        // For pattern 3 the result is already a fraction: ValueX 10, Level 2, ValueY 5 gives (10 +
        // 2*5) * 0.01 = 0.2.
        if (passive_type == 3)
        {
            passive_value = f_result1;
        }
        float f_result2 = checkPassiveSkill(ref GameConnector.Instance.mCharacterInfo.PassiveSkill2, out passive_type, out passive_skillval);
        if (passive_type == 3)
        {
            passive_value = f_result2;
        }

        // The sound plays before the type is checked, so even a find item refused for lack of
        // money still plays it.
        SoundPlayer.Instance.PlaySound("ingame_item_effect_01", 1.0f, base.transform.position, 0f);

        // Types are numeric ids matched as literals. The grouped ids that share a bare break are
        // accepted with no effect beyond the sound and the record count.
        switch (type)
        {
            // 장애물 파괴
            case 1000:

                float f_value = 0;
                if (passive_skillval == type)
                {
                    f_value = passive_value;
                }
                break;

            // 부츠 아이템
            case 4000:
                {   // 속도 증가

                    // Boots and the 1004 item share _j_item_test. A new pickup of either kills the
                    // running job and takes its place.
                    if (_j_item_test != null)
                        _j_item_test.kill();

                    // The two numbers are passed to Skill_DashBoots as given. The callback only
                    // logs.
                    _j_item_test = new Job(Skill_DashBoots(15.0f, 3f, () =>
                    {
                        RMDebug.Log("** DashBoots done!!");
                    }), true);
                }
                break;

            // 자석 아이템
            case 1001: // Treasure

                float FirstValue = 0f;
                if (passive_skillval == type)
                {
                    FirstValue = passive_value;
                }
                break;

            // 시간 연장 아이템
            case 1002: // Treasure

                if (passive_skillval == type)
                {
                }
                break;

            // 황금사자 아이템
            case 1004: // 황금 사자

                // GameInfo.InGameItems에서 파워포션 태그인 아이템을 찾는다.              
                InGameItem item = GameConnector.Instance.mUserInfo.Items.Find(p => p.ItemType.Equals(eInGameItemType.PowerPotion));
                // The buff size is Attack times the potion's valueY, plus a passive bonus only
                // when the passive skill's ValueZ equals this item type.
                float _increaseDashPercent = 0f;
                if (passive_skillval == type)
                {
                    // passive_value is already a fraction and is scaled by 0.01 again here: Attack
                    // 100 and passive_value 0.2 give 100 * 0.2 * 0.01 = 0.2, and with valueY 0.3
                    // the total is 30 + 0.2 = 30.2.
                    _increaseDashPercent = _Prop.Attack * passive_value * 0.01f;
                }
                // Requires a PowerPotion entry in the user's items, because the lookup result is
                // used directly.
                _increaseDashPercent = _Prop.Attack * item.valueY + _increaseDashPercent;

                if (_j_item_test != null)
                    _j_item_test.kill();

                // A child object parented at the player's origin hosts the enchanter, so it
                // follows the runner. The Fire callback destroys it when the effect ends.
                UnityEngine.GameObject _object = new UnityEngine.GameObject("ItemSkill");
                _object.transform.parent = base.transform;
                _object.transform.localPosition = UnityEngine.Vector3.zero;
                _ItemSkill = _object.AddComponent<RMSkill_PropertyEnchanter>();
                _ItemSkill._Owner = this;
                ((RMSkill_PropertyEnchanter)_ItemSkill)._PropID = 2;

                ((RMSkill_PropertyEnchanter)_ItemSkill)._BuffValue = _increaseDashPercent;

                // The potion's valueX is the duration passed to Fire. The second argument is 0
                // here, while OnClickSkill passes mFX_duration in the same position.
                _j_item_test = new Job(_ItemSkill.Fire(item.valueX, 0f, () =>
                {
                    UnityEngine.Object.Destroy(_object);
                    RMDebug.Log("** item effect done!!");
                }), true);
                break;
            // 스피드 연장 아이템
            case 2017: // ItemData.INCREASE_DASH_LENGTH:
            // These ids are accepted with no effect other than the pickup sound and the record
            // entry after the switch.
            case 2020: // ItemData.INCREASE_DASH_MAX:
            case 2003: // ItemData.MAGNET_ENHANCED:
            case 2010: // ItemData.INCREASE_DASH_SPEED:
            case 2033: // ItemData.MAGNET_EFFECT_ABLE:
            case 2040: // ItemData.REMOVE_BAD_ITEM:
            case 2049: // ItemData.MAGNET_RANGE_UP:
                break;
  
            // 물폭탄
            case 4001:
                // Default placement distance when no NPC fits the window below, and always for the
                // runner in rank 1.
                float _dist = 72; 
                // Only a runner not in first place searches for an NPC to target.
                if ( InGameManager.instance._my_rank != 1)
                {
                    foreach(NPCController npc in InGameManager.instance._NPCPlayers)
                    {
                        float dist = UnityEngine.Vector3.Distance(npc.transform.position, this.gameObject.transform.position);
                        // The first NPC in list order that is 12 to 96 units away wins, not the
                        // nearest one. An NPC 40 units away puts the puddle at 40 + 16 = 56.
                        if (dist >= 12 && dist <= 96)
                        {
                            _dist = dist + 16;
                            break;
                        }
                    }
                }
                // Only the prefab name and distance vary between this and the oil case.
                Util.generateStripItemOnRoad(this, "Puddle_Water_01", _dist);
                break;


            // The oil case passes a negative distance, -4.5, unlike the water case, and also
            // triggers the camera delay.
            case 4002:
                // 1칸짜리 기름 나오게 하자
                Util.generateStripItemOnRoad(this, "Puddle_Oil_01", -4.5f);

                // 카메라 딜레이 
                InGameManager.instance.CamDirection_Oil();
                break;

            // 찾기 아이템
            case 5000:
            case 5001:
            case 5002:
            case 5003:
            case 5004:
            case 5005:
            case 5006:
                {
                    // Refuses the pickup while the money count is below the stage's FindItemCount.
                    // The false return skips both the record call and the destroy in OnHitItem.
                    if (InGameManager.instance.GetMoneyCount() < GameConnector.Instance.mAddStageInfo.FindItemCount)
                        return false;

                    // The id minus 5000 indexes TargetObject, so 5000 to 5006 use entries 0 to 6.
                    // The list must hold an entry at that index.
                    if (TestMode == false)
                    {
                        // 효과 갯수에 따른 차감시키자
                        int _item_count = GameConnector.Instance.mAddStageInfo.TargetObject[type - 5000].CompositionIdx;
                        // A find item is recorded twice: here with its CompositionIdx, and after
                        // the switch with its raw type.
                        InGameManager.Record.SetItemCount(_item_count);
                        RMDebug.Log("** 성공 실패아이템 ID : " + _item_count);
                    }
                }
                break;

            // 잡을 수 있는 캐릭터
            case 5900:
            case 5901:
            case 5902:
                {
                    // The id minus 5900 picks TargetObject entries 0 to 2. A non-negative
                    // TargetIdx is added to _passTarget. Repeat pickups add the same index again,
                    // because the code does not check for duplicates.
                    TartgetObj _targetObj = GameConnector.Instance.mAddStageInfo.TargetObject[type - 5900];
                    UnityEngine.Debug.Log("** 잡을 수 있는 캐릭터 : " + _targetObj.TargetIdx 
                        + ", 필요 아이템 인게임 구성 인덱스 : " + _targetObj.CompositionIdx);

                    int _target_Idx = _targetObj.TargetIdx;
                    if(_target_Idx >= 0)
                        InGameManager.instance._passTarget.Add(_target_Idx);
                }
                break;

            // Hp UP
            case 9996:
                {
                    // The effect is spawned 2 units above the player's position.
                    base.StartCoroutine(Util.IEffectSpawner(300, this.gameObject.transform.position + new UnityEngine.Vector3(0,2,0), UnityEngine.Quaternion.identity, 1f, true));

                    // In the mission tutorial the draw is skipped and the result is fixed to the
                    // item the comment calls a hammer.
                    if (UserData.isMissionTutorial)
                    {
                        ItemIndex = 9803; // hammer
                    }
                    else
                    {
                        // The players are copied into a list and sorted by RunningLength, longest
                        // first. The weights used depend on whether this controller sits at index
                        // 0, at index 1, or lower.
                        RunPlayer[] items = InGameManager.instance.m_Players.ToArray();
                        List<RunPlayer> runPlayers = new List<RunPlayer>();
                        for (int i = 0; i < items.Length; i++)
                        {
                            runPlayers.Add(items[i]);
                        }

                        // OrderByDescending keeps the original order for equal lengths, so ties
                        // fall back to the order of m_Players.
                        List<RunPlayer> aSortedRecord = runPlayers.OrderByDescending(p => p.RunningLength).ToList();
                        if (aSortedRecord[0] is PlayerController)
                        {
                            // Leader weights 40/40/20 sum to 100. Random.Range(0, sum) never
                            // returns sum, so each branch gets exactly its weight's share.
                            int base_banana = 40;
                            int base_shield = 40;
                            int base_hammer = 20;
                            float extra_value = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnShield);
                            if (extra_value > 0)
                            {
                                // A percentage bonus on a base weight, truncated to int: shield 40
                                // with a value of 25 adds (int)(0.4 * 25) = 10, so shield becomes
                                // 50. The sum becomes 110, so rolls 0-39 give banana, 40-89 shield
                                // and 90-109 hammer.
                                base_shield += (int)((base_shield / 100.0f) * extra_value);
                            }
                            extra_value = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnHammer);
                            if (extra_value > 0)
                            {
                                base_hammer += (int)((base_hammer / 100.0f) * extra_value);
                            }
                            // The sum is taken after the bonuses, so raising one weight lowers the
                            // other items' shares without changing their weights.
                            int sum = base_banana + base_shield + base_hammer;
                            int randValue = UnityEngine.Random.Range(0, sum);
                            if (randValue >= 0 && randValue < base_banana)
                            {
                                ItemIndex = 9804; // banana
                            }
                            else if (randValue >= base_banana && randValue < base_banana + base_shield)
                            {
                                ItemIndex = 9805; // shield
                            }
                            else
                            {
                                ItemIndex = 9803; // hammer
                            }
                        }
                        else if (aSortedRecord[1] is PlayerController)
                        {
                            // Weights for the runner in second place, 50/40/10. The bands are
                            // checked in the order hammer, shutter, banana, which differs from the
                            // leader's order.
                            int base_hammer = 50;
                            int base_shutter = 40;
                            int base_banana = 10;
                            float extra_value = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnHammer);
                            if (extra_value > 0)
                            {
                                base_hammer += (int)((base_hammer / 100.0f) * extra_value);
                            }
                            extra_value = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnShutter);
                            if (extra_value > 0)
                            {
                                base_shutter += (int)((base_shutter / 100.0f) * extra_value);
                            }
                            // With no bonuses, a roll of 0-49 gives hammer, 50-89 shutter and
                            // 90-99 banana.
                            int sum = base_banana + base_shutter + base_hammer;
                            int randValue = UnityEngine.Random.Range(0, sum);
                            if (randValue >= 0 && randValue < base_hammer)
                            {
                                ItemIndex = 9803; // hammer
                            }
                            else if (randValue >= base_hammer && randValue < base_hammer + base_shutter)
                            {
                                ItemIndex = 9801; // shutter
                            }
                            else
                            {
                                ItemIndex = 9804; // banana
                            }
                        }
                        else
                        {
                            // Any rank below second draws only shutter or hammer, 50/50 before
                            // bonuses.
                            int base_shutter = 50;
                            int base_hammer = 50;
                            float extra_value = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnShutter);
                            if (extra_value > 0)
                            {
                                base_shutter += (int)((base_shutter / 100.0f) * extra_value);
                            }
                            extra_value = GetPassiveSkillValue(PassiveSkill.IncreaseSpawnHammer);
                            if (extra_value > 0)
                            {
                                base_hammer += (int)((base_hammer / 100.0f) * extra_value);
                            }
                            int sum = base_shutter + base_hammer;
                            int randValue = UnityEngine.Random.Range(0, sum);
                            if (randValue >= 0 && randValue < base_shutter)
                            {
                                ItemIndex = 9801; // shutter
                            }
                            else
                            {
                                ItemIndex = 9803; // hammer
                            }
                        }
                    }
                    
                    // A pickup overwrites whatever ItemIndex held, so an unused held item is lost.
                    // The UI shows the new index.
                    SingleObject<InGameUIMgr>.instance.Common.ShowGetItem(ItemIndex);

                    // Under autoplay outside the mission tutorial, the tutorial item marker is
                    // switched on if it is not already visible.
                    if (AutoPlay == true)
                    {
                        if (!SingleObject<InGameUIMgr>.instance.Tutorial.GetItemEffectVisible() && !UserData.isMissionTutorial)
                        {
                            SingleObject<InGameUIMgr>.instance.Tutorial.SetItemEffectVisible(true);
                        }
                    }
                }
                break;

            // 부츠
            case 9998:
                // The 9998 and 9704 ids both add one to the regular and the challenge boots
                // counters.
                InGameManager.instance.BootsCount += 1;
                InGameManager.instance.ChallengeBootsCount += 1;

                break;
            // skill magnet
            case 9700:
                // Magnet and skill components share one lazily created SkillRoot object, which is
                // re-parented to this runner on every use.
                if (_skillRoot == null)
                {
                    _skillRoot = new UnityEngine.GameObject("SkillRoot");
                }
                _skillRoot.transform.parent = base.gameObject.transform;
                // While _SkillMagnet is non-null, a later magnet pickup adds nothing and does not
                // restart the lifetime.
                if (_SkillMagnet == null)
                {
                    {
                        _SkillMagnet = _skillRoot.AddComponent<RMItem_Magnet>();
                        _SkillMagnet._Owner = this;

                        // 자력 지속시간 증가
                        float Life_Time = GameConnector.Instance.mParameters.Game_Magnet_Lifetime;
                        // 자력시간 증가량 = 기존값 X (패시브지속시간 / 100)
                        float f_result = GetPassiveSkillValue(PassiveSkill.IncreaseMagnetTime);
                        // Percentage bonuses compound in order. A base of 10 s with a passive
                        // value of 20 gives 12 s; an instance item of 50 then gives 12 + 6 = 18 s.
                        if (f_result > 0 )
                        {
                            Life_Time += (Life_Time * (f_result * 0.01f));
                        }
                        // 인스턴스 아이템에 의한 시간 증가
                        int item_time = InGameManager.instance.CheckInstanceItem(InstanceItem.IncreaseMagnetTime);
                        // int.MaxValue is the result CheckInstanceItem gives when no such instance
                        // item applies; it is compared as a marker and never used as a percentage.
                        if (item_time != int.MaxValue)
                        {
                            Life_Time += (Life_Time * (item_time * 0.01f));
                        }
                        
                        // Init receives the final lifetime only after both bonuses are applied, so
                        // the order of the two additions matters for the result.
                        _SkillMagnet.Init(Life_Time);
                    }
                }
                break;
            // skill jump
            case 9701:

                // Each of these skill pickups sets its flag and range and resets the elapsed timer
                // to 0, so a repeat pickup restarts the effect. Other code reads these fields.
                m_increaseJumpHeight = true;
                m_jumpHeightRange = GameConnector.Instance.mParameters.Game_Jumping_Range;
                m_jumpHeightTime = 0f;

                break;
            // skill gold
            case 9702:

                // Sets the flag and asks the manager to update the gold gain before the timer is
                // reset.
                m_increaseGold = true;
                InGameManager.instance.SetGainGoldAmount();

                m_goldTime = 0f;
                break;
            // skill slow
            case 9703:

                // Only the flag, range and timer change here. Another pickup during an active slow
                // restarts its timer.
                m_decreaseMoveSpeed = true;
                m_moveSpeedRange = GameConnector.Instance.mParameters.Game_Slow_Range;

                m_moveSpeedTime = 0f;
                break;
            // skill boot
            case 9704:

                InGameManager.instance.BootsCount += 1;
                InGameManager.instance.ChallengeBootsCount += 1;

                break;
        }
        // Every branch that reaches this point records the raw item type, including types with no
        // case in the switch.
        InGameManager.Record.SetItemCount(type);

        return true;
    }
    #endregion
    //////////////////////////////////////////////////////////////////////////////////////////////
    #region Skill
    private void OnClickSkill()
    {
        // 일시정지 상태인지를 체크
        if (InGameManager.instance.IsGamePaused())
        {
            // Ignores the button while paused, so a skill cannot start during a pause.
            return;
        }

        // Second argument to Fire. Only the shield character type sets it above 0.
        float mFX_duration = 0f;
        if (_skillRoot == null)
        {
            _skillRoot = new UnityEngine.GameObject("SkillRoot");
        }
        // Re-parenting on every use keeps the shared root on the current runner after a character
        // swap has replaced the model.
        _skillRoot.transform.parent = base.gameObject.transform;

        // Kills the previous skill job before a new component is added, so only the newest job is
        // kept in _j_skill_test.
        if (_j_skill_test != null)
            _j_skill_test.kill();

        CharacterSkill skill = null;
        // With no active skill, or one whose isUse is false, the fallback component is added with
        // the default 20 s duration.
        bool check_default_skill = true;

        // Default duration for the fallback branch and for any character type that has no case
        // below.
        float _durationTime = 20.0f;
        if (GameConnector.Instance.mCharacterInfo.ActiveSkill == null)
        {
            check_default_skill = false;
        }
		else
		{
            skill = GameConnector.Instance.mCharacterInfo.ActiveSkill;
            check_default_skill = skill.isUse;
		}

        if (check_default_skill)
        {
            // Only the character's own usable active skill counts toward Skill_Active_Count; the
            // fallback does not.
            InGameManager.Record.Skill_Active_Count++;

            // Each character type adds its own component. Level-scaled durations follow ValueX +
            // Level * ValueY, so 5 + 3 * 1 gives 8 s. A few types use fixed durations instead.
            switch (GameConnector.Instance.mCharacterInfo.CharacterType)
            {
                case eCharacterType.YooJaeSeok_Original:
                    _Skill = _skillRoot.AddComponent<RMSkill_JS_A>();
                    _durationTime = skill.ValueX + (skill.Level* skill.ValueY);
                    break;
                case eCharacterType.YooJaeSeok_1:
                    _Skill = _skillRoot.AddComponent<RMSkill_JS_B>();
                    ((RMSkill_KS_A)_Skill)._recogDist = skill.ValueX;
                    _durationTime = 3f;
                    break;
                case eCharacterType.KimJongKuk_Original:
                    _Skill = _skillRoot.AddComponent<RMSkill_JK_A>();
                    ((RMSkill_JK_A)_Skill)._attackRange = skill.ValueX + (skill.Level * skill.ValueY);
                    _durationTime = 0.7f;
                    break;
                case eCharacterType.JiSeokJin_Original:
                    _Skill = _skillRoot.AddComponent<RMSkill_SJ_A>();
                    ((RMSkill_SJ_A)_Skill)._attackRange = skill.ValueZ;
                    _durationTime = skill.ValueX + (skill.Level * skill.ValueY);
                    break;
                case eCharacterType.JiSeokJin_3:
                    _Skill = _skillRoot.AddComponent<RMSkill_SJ_D>();
                    _durationTime = skill.ValueX + (skill.Level * skill.ValueY);
                    break;
                case eCharacterType.SongJiHyo_Original:
                    _Skill = _skillRoot.AddComponent<RMSkill_JH_A>();
                    ((RMSkill_JH_A)_Skill)._shieldHP = ((RMSkill_JH_A)_Skill)._shieldHPMax = skill.ValueX + (skill.Level * skill.ValueY);
                    mFX_duration = 0.1f;
                    // The shield lasts until it breaks, not on a timer. Obstacle handling calls
                    // Finish and destroys it when onShieldDamaged or onShieldDamaged2 returns
                    // false.
                    _durationTime = float.MaxValue;
                    break;

                case eCharacterType.SongJiHyo_1:
                    _Skill = _skillRoot.AddComponent<RMSkill_JH_B>();
                    ((RMSkill_JH_B)_Skill)._enchanted_time = skill.ValueX + (skill.Level * skill.ValueY);
                    _durationTime = 0.5f;
                    break;
                case eCharacterType.LeeKwangSoo_Original:
                    _Skill = _skillRoot.AddComponent<RMSkill_KS_A>();
                    ((RMSkill_KS_A)_Skill)._recogDist = skill.ValueX;
                    _durationTime = 10f;
                    break;
                case eCharacterType.Gary_Original:
                    _Skill = _skillRoot.AddComponent<RMSkill_GR_A>();
                    _durationTime = skill.ValueX + (skill.Level * skill.ValueY);
                    break;
                case eCharacterType.HaHa_Original:
                    _Skill = _skillRoot.AddComponent<RMSkill_HH_A>();
                    _durationTime = skill.ValueX + (skill.Level * skill.ValueY);
                    break;
            }
        }
        else
        {
            // The fallback path adds a component without incrementing the active skill count.
            _Skill = _skillRoot.AddComponent<RMSkill_JS_B>();
        }
        // The owner is set after the switch, so every branch, fallback included, gets it before
        // Fire.
        _Skill._Owner = this;

        // 사운드 추가.
        SoundPlayer.Instance.PlaySound("ingame_skill_effect_01", 1.0f, base.transform.position, 0f);
        // The callback checks _Skill with Unity's boolean test, which is false for destroyed
        // components, and removes it with DestroyImmediate.
        _j_skill_test = new Job(this._Skill.Fire(
            _durationTime, 
            mFX_duration, 
            delegate (){
                if (_Skill)
                {
                    UnityEngine.Object.DestroyImmediate(this._Skill);
                }
                RMDebug.Log("** Skill done!!");
            }
        ), true);
    }

    /// <summary>
    /// Turns one passive slot into a value and side effects. It returns a fraction for the ratio
    /// patterns (3 to 10) and 0 otherwise, writes the pattern to type, and writes ValueZ rounded by
    /// Convert.ToInt32 to skill_val. Many callers rerun it freely, because patterns 1 and 2 build
    /// their object only while the field is null and patterns 6 to 10 only OR in status bits.
    /// </summary>
    private float checkPassiveSkill(ref CharacterSkill skill, out int type, out int skill_val)
    {
        // TestMode or an empty slot reports pattern 0, value 0 and result 0, which no caller
        // treats as an effect.
        if(TestMode == true || skill == null)
        {
            type = 0;
            skill_val = 0;
            return 0;
        }
        type = skill.Skill_Pattern;
        // Convert.ToInt32 rounds half to even, so a ValueZ of 2.5 gives 2 and 3.5 gives 4.
        skill_val = Convert.ToInt32(skill.ValueZ);

        switch (type)
        {
            // 아이템 생성기를 세팅(Lv에 따른 생성률 증가)
            case 1:
                if (_item_generator == null)
                {
                    // The generator's value subtracts the level term where the other patterns add
                    // it: ValueX 10, Level 2, ValueY 1 gives 8. The item name comes from ValueZ.
                    _item_generator = new RMSkill_ItemGenerator(this, (skill.ValueX - skill.Level * skill.ValueY) );
                    _item_generator._str_Item = Util.getItemStingFromID(Convert.ToInt32(skill.ValueZ));
                }
                break;
            // 패시브 아이템(능력치) 효과를 세팅 (파라미터에 따른 값 * Lv)
            case 2:
                if (_added_property == null)
                {
                    // Built only once. Start nulls the field first so a fresh run rebuilds it
                    // before merging it into _Prop.
                    _added_property = new RMPlayerProperty();

                    // ValueZ chooses which single stat gets the bonus. The other fields of the new
                    // property are left as constructed.
                    int mCharacterID = Convert.ToInt32(skill.ValueZ);
                    switch (mCharacterID)
                    {
                        // The bonus is a percent of the current stat: Attack 200 with ValueX 5,
                        // Level 3, ValueY 1 gives 200 * 0.08 = 16. The HP case sets both MaxHP and
                        // HP.
                        case 0: _added_property.Attack = _Prop.Attack * ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f); break;
                        case 1: _added_property.MaxHP = _added_property.HP = _Prop.MaxHP * ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f); break;
                        case 2: _added_property.AttackRange = _Prop.AttackRange * ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f); break;
                        case 3: _added_property.DashSpeed = _Prop.DashSpeed * ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f); break;
                        case 4: _added_property.DashTime = _Prop.DashTime * ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f); break;
                        case 5: _added_property.Lucky = _Prop.Lucky * ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f); break;
                    }
                }
                break;
            // Patterns 3 to 5 return the ratio with no side effect. handleItem uses 3, and
            // checkAvoidType uses 4 and 5.
            case 3:
            case 4:
            case 5:
                return ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f);

            // 패시브 장애물 무시 효과 (확률)
            case 6: 
                // Patterns 6 to 10 turn on a status bit and return the ratio. onDamage and
                // checkCritical test those bits before rereading the slots.
                CharacterStatus |= EStatus.IGNORE_BARRIER;
                return ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f);
            // 패시브 데미지 무시 효과 (확률)
            case 7: 
                CharacterStatus |= EStatus.STRONG_SKIN;
                return ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f);
            // 패시브 회피 효과 (확률)
            case 8: 
                CharacterStatus |= EStatus.AUTO_AVOID;
                return ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f);
            // 패시브 크리티컬 효과 (확률)
            case 9:
                CharacterStatus |= EStatus.CRITICAL_HIT;
                return ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f);
            // 패시브 부활 기능(확률)
            case 10:
                CharacterStatus |= EStatus.REVIVAL;
                return ((skill.ValueX + skill.Level * skill.ValueY) * 0.01f);
        }
        // Patterns 0, 1, 2 and any unknown pattern return 0. Their effect, if any, is the object
        // they built.
        return 0;
    }
    #endregion
    //////////////////////////////////////////////////////////////////////////////////////////////
    #region Main
    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled runner gets neither HP callbacks nor
        // custom triggers.
        Prop.func_register_HP += this.onHPChange;
        // TriggerEvent "TRIGGER" also gets TriggerHandler from registerCallback, so one event
        // reaches both handlers: this one handles Custom triggers, the other the goal.
        TriggerEvent.Instance.addEventListener("TRIGGER", HandleTrigger);
    }

    /// <summary>
    /// Removes exactly what OnEnable added.
    /// </summary>
    void OnDisable()
    {
        Prop.func_register_HP -= this.onHPChange;
        TriggerEvent.Instance.removeEventListener("TRIGGER", HandleTrigger);
    }
    /// <summary>
    /// Handles only Custom triggers, and within those only id 9997, which the existing comment
    /// marks as the quiz trigger.
    /// </summary>
    void HandleTrigger(CEvent e)
    {
        TriggerMessage mes = (TriggerMessage)e.data;
        // The event data is cast without a check, so senders of "TRIGGER" must attach a
        // TriggerMessage.
        if (mes.triType == TriggersType.Custom)
        {
            switch (mes._id)
            {
                case 9997: // quiz trigger
                    {
                        // 문제를 생성
                        CreateQuizMissionQuestion();
                        // 적에게 알리기
                        InGameManager.instance.CheckQuizState();
                    }
                    break;
                default:
                    break;
            }
        }
    }


    /// <summary>
    /// Runs the base setup first, then binds the property owner, finds the curve controller on this
    /// object, and starts the bend fully on X with Z flat.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        Prop._Owner = this;
        _curveController = base.GetComponent<VacuumShaders.CurvedWorld.CurvedWorld_Controller>();
        // The speed updater's interval comes from the shared game parameters. Update ticks it
        // while the runner is controllable.
        _speedUpdater = new RMConstTimer(GameConnector.Instance.mParameters.SpeedUpdaterTime);

        m_CurvedX = GameConnector.Instance.mParameters.Etc_Curve;
        m_CurvedZ = 0.0f;
        m_MaxCurvedX = GameConnector.Instance.mParameters.Etc_Curve;
        m_MaxCurvedZ = 0f;
    }

    /// <summary>
    /// Runs after the base Start. It clears the passive-built objects, derives dashSpeed, registers
    /// input and event callbacks, applies passive skills, decides autoplay, and spawns the shadow.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        // Clearing these lets the passive checks below rebuild them, because checkPassiveSkill
        // builds only while the fields are null.
        _added_property = null;
        _item_generator = null;
        _prop_generator = null;
        _adlibTimer = null;
        // Uses normalSpeed as it stands at this point; Start reassigns normalSpeed from
        // Speed_normal further down. DashSpeed 20 gives normalSpeed * (100 + 10) / 100, that is
        // ×1.1.
        dashSpeed = normalSpeed * ((100.0f + Prop.DashSpeed * 0.5f) / 100.0f);

        // Registration happens here, not in OnEnable, so OnDestroy is its counterpart.
        registerCallback();

        // 속도 미션 Scale Setting
        FcDefaultScale = this.FrontCollider.localScale;
        // The collider scales at spawn are kept so later size changes can be undone.
        ScDefaultScale = this.SideCollider.localScale;

        // Passive effects are applied once per Start. The logs show each slot's pattern and
        // ValueZ.
        if (TestMode == false)
        {
            int passtive_type = 0, passtive_skillval = 0;

            // 케릭터의 패시브 효과 체크
            checkPassiveSkill(ref GameConnector.Instance.mCharacterInfo.PassiveSkill1, out passtive_type, out passtive_skillval);
            UnityEngine.Debug.Log("** Passive skill type ==> " + passtive_type + ", value ==> " + passtive_skillval);
            checkPassiveSkill(ref GameConnector.Instance.mCharacterInfo.PassiveSkill2, out passtive_type, out passtive_skillval);
            UnityEngine.Debug.Log("** Passive skill type ==> " + passtive_type + ", value ==> " + passtive_skillval);

            // 체력, 방어력이 바뀔 수 있음
            if (_added_property != null)
            {
                // The bonus is added on top of the current stats. Calling this block twice would
                // stack it, which is why it sits only in Start.
                _Prop.MaxHP += _added_property.MaxHP;
                _Prop.HP += _added_property.HP;
                _Prop.Attack += _added_property.Attack;
                _Prop.AttackRange += _added_property.AttackRange;
                _Prop.DashTime += _added_property.DashTime;
                _Prop.DashSpeed += _added_property.DashSpeed;
                _Prop.Lucky += _added_property.Lucky;

                RMDebug.Log("* Passive skill ( Addied Property ) is , HP : " + _added_property.HP
                    + ", Attack : " + _added_property.Attack
                    + ", AttackRange : " + _added_property.AttackRange
                    + ", DashSpeed : " + _added_property.DashSpeed
                    + ", DashTime : " + _added_property.DashTime
                    + ", Lucky : " + _added_property.Lucky
                    );
            }
        }

        // Autoplay needs the manager's permission. In the trainer league, levels 1 and 2 start on
        // auto and level 3 starts manual; another trainer level leaves AutoPlay as it was.
        if (InGameManager.instance.IsAutoPossible())
        {
            SingleObject<InGameUIMgr>.instance.SetAutoButtonVisible(true);

            if (UserData.instance.UserLeagueRanking.league.league_type.Equals(eLEAGUE_TYPE.TRAINER))
            {
                if (UserData.instance.TrainerLevel == eTRAINER_LEVEL.T_LEVEL1
                    || UserData.instance.TrainerLevel == eTRAINER_LEVEL.T_LEVEL2)
                {
                    AutoPlay = true;
                }
                else if (UserData.instance.TrainerLevel == eTRAINER_LEVEL.T_LEVEL3)
                {
                    AutoPlay = false;
                }
            }
            else
            {
                AutoPlay = false;
            }
        }
        else
        {
            SingleObject<InGameUIMgr>.instance.SetAutoButtonVisible(false);
            AutoPlay = false;
        }

        // normalSpeed is set from the parameters here, after dashSpeed was already derived from
        // its earlier value.
        normalSpeed = GameConnector.Instance.mParameters.Speed_normal;
        // The shadow prefab is loaded from Resources and bound to the child named PlayerRotation.
        // A missing prefab or child makes this line throw.
        UnityEngine.GameObject _shadowObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Shadow"));

        _shadowObj.GetComponent<RoundShadow>().SetCharacter(this.transform.FindChild("PlayerRotation"));
    }

    /// <summary>
    /// Clears the passive-built objects and removes the three event listeners that registerCallback
    /// added.
    /// </summary>
    void OnDestroy()
    {
        _added_property = null;
        _item_generator = null;
        _prop_generator = null;
        _adlibTimer = null;

        unregisterCallback();
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Operation
    #region operation

    private void onHPChange(RunPlayer owner, float hp)
    {
    }

    // 위치적과 동작적 상황, UI적 상황에서 이벤트 콜백을 등록
    void registerCallback()
    {
        // These event listeners are the only registrations that unregisterCallback removes; the
        // static delegates and the HP handler added below stay in place.
        ObstacleEvent.Instance.addEventListener("PLAYER", ObstacleEventHandler);
        ObstacleEvent.Instance.addEventListener("PCTrigger", TriggerEventHandler);
        TriggerEvent.Instance.addEventListener("TRIGGER", TriggerHandler);

        // The static UI handlers are assigned with =, so they replace any earlier handler, and
        // only the most recently started controller receives UI clicks.
        InGameUIManager_EventHandlers.OnClickTest1 = new InGameUIManager_EventHandlers.onClickTest1(onClickTest1);

        InGameUIManager_EventHandlers.OnFinishDash = new InGameUIManager_EventHandlers.onFinishDash(onFinishDash);
        InGameUIManager_EventHandlers.OnClickSkill = new InGameUIManager_EventHandlers.onClickSkill(OnClickSkill);
        InGameUIManager_EventHandlers.OnRevival = new InGameUIManager_EventHandlers.onRevival(OnRevival);
        InGameUIManager_EventHandlers.OnHPZero = new InGameUIManager_EventHandlers.onHPZero(OnHPZero);
        InGameUIManager_EventHandlers.OnTimeZero = new InGameUIManager_EventHandlers.onTimeZero(OnTimeZero);
        InGameUIManager_EventHandlers.OnBackJump = new InGameUIManager_EventHandlers.onBackJump(OnDoubleTapped);
        InGameUIManager_EventHandlers.OnDash = new InGameUIManager_EventHandlers.onDash(OnDash);
        InGameUIManager_EventHandlers.OnAuto = new InGameUIManager_EventHandlers.onAuto(OnAuto);
        InGameUIManager_EventHandlers.OnUseItem = new InGameUIManager_EventHandlers.onUseItem(OnUseItem);
        InGameUIManager_EventHandlers.OnAttack = new InGameUIManager_EventHandlers.onAttack(OnAttack);

        // The touch screen's press, double tap and multi-finger taps.
        InputSwipeControl.instance.OnPressStart = new InputSwipeControl.onPressStart(OnPressStart);
        // The touch handlers are assigned the same way, replacing earlier ones rather than adding
        // to them.
        InputSwipeControl.instance.OnPressing = new InputSwipeControl.onPressing(OnPressing);
        InputSwipeControl.instance.OnPressEnd = new InputSwipeControl.onPressEnd(OnPressEnd);
        InputSwipeControl.instance.OnDoubleTapped = new InputSwipeControl.onDoubleTapped(OnDoubleTapped);
        InputSwipeControl.instance.OnTap2Fingers = new InputSwipeControl.onTap2Fingers(OnTap2Fingers);
        InputSwipeControl.instance.OnTap3Fingers = new InputSwipeControl.onTap3Fingers(OnTap3Fingers);

        // Forwards HP changes to the manager as well as to onHPChange, which OnEnable added.
        Prop.func_register_HP += InGameManager.instance.onHPChange;
    }

    /// <summary>
    /// Counterpart to the event-listener part of registerCallback.
    /// </summary>
    void unregisterCallback()
    {
        ObstacleEvent.Instance.removeEventListener("PLAYER", ObstacleEventHandler);
        ObstacleEvent.Instance.removeEventListener("PCTrigger", TriggerEventHandler);
        TriggerEvent.Instance.removeEventListener("TRIGGER", TriggerHandler);
    }



    public void SetStartSpeedOnInfinityMode()
    {
        if (m_CheckTimeOnInfinityMode == false)
        {
            // The starting speed comes from the run's speed row (the league's or hell mode's, as
            // Update steps it) at the current index. Each call moves to the next step until
            // infinity timing is enabled.
            Speed = (float)InGameManager.instance.GetInfinitySpeed().times[m_SpeedIndex];
            RMDebug.Log("Speed = " + Speed);

            // Advancing here also advances the threshold that Update checks first once stepping
            // begins.
            m_SpeedIndex += 1;
        }
    }

    /// <summary>
    /// Resets the run timer only while infinity timing has not been enabled.
    /// </summary>
    public void InitInfinityModeTimer()
    {
        if (m_CheckTimeOnInfinityMode == false)
        {
            m_RunTimer = 0;
        }
    }

    /// <summary>
    /// The latch is set once. Afterwards SetStartSpeedOnInfinityMode and InitInfinityModeTimer do
    /// nothing.
    /// </summary>
    public void EnableCheckTimeOnInfinityMode()
    {
        if (m_CheckTimeOnInfinityMode == false)
        {
            m_CheckTimeOnInfinityMode = true;
        }
    }

    /// <summary>
    /// Order per frame: pause filtering, base update, timer and infinity speed stepping, input,
    /// world bend and movement, and finally the passive generators outside boss mode.
    /// </summary>
    protected override void Update()
    {
        // A normal pause stops everything, base update included.
        if (InGameManager.instance.IsGamePaused() && UserData.isInfinityTutorial == false && UserData.isMissionTutorial == false )
        {
            return;
        }

        // During either tutorial a pause still processes input but skips base.Update and movement,
        // so the tutorial can wait on a gesture.
        if (InGameManager.instance.IsGamePaused())
        {
            if (UserData.isInfinityTutorial || UserData.isMissionTutorial)
            {
                if (bRunning)
                {
                    if (AutoPlay)
                    {
                        aiInput = _AI.aiInput;
                        AIInputControl();
                    }
                    else if (!RMMapManager.instance.IsInTransition && bMovingTransition == false)
                    {
                        SwipeInputControl();
                        KeyInputControl();
                    }
                }

                return;
            }
        }

        // The base update runs before this class's input so the input sees this frame's base
        // state.
        base.Update();

        if (CanControlCharactor == true)
        {
            // Ticks the speed updater only while the runner is controllable.
            if (_speedUpdater != null)
            {
                _speedUpdater.UpdateTimeUp();
            }

            // 무한모드 스피드 및 시간 업
            if (GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.INFINITY && 
                UserData.isInfinityTutorial == false && InGameManager.instance.bGameStart == true
                && m_SpeedIndex <= m_InfinityModeTime.Length - 1 && InGameManager.instance.IsGamePaused() == false)
            {
                // smoothDeltaTime is added only while every condition holds. With m_SpeedIndex at
                // 2 the step fires once the timer reaches 30; only one step can fire per frame.
                m_RunTimer += UnityEngine.Time.smoothDeltaTime;
                if(m_RunTimer >= m_InfinityModeTime[m_SpeedIndex])
                {
                    // The same table value becomes the base speed, the current speed and the
                    // stored resume speed.
                    normalSpeed = (float)InGameManager.instance.GetInfinitySpeed().times[m_SpeedIndex];
                    SetSpeed((float)InGameManager.instance.GetInfinitySpeed().times[m_SpeedIndex]);
                    m_SpeedOnInfinity = (float)InGameManager.instance.GetInfinitySpeed().times[m_SpeedIndex];
                    m_SpeedIndex += 1;
                }
            }

            // Autoplay copies the AI's direction and uses it. Manual swipe and key input are
            // skipped during a map transition or a moving transition.
            if (bRunning)
            {
                if (AutoPlay)
                {
                    aiInput = _AI.aiInput;
                    AIInputControl();
                }
                else if (!RMMapManager.instance.IsInTransition && bMovingTransition == false)
                {
                    SwipeInputControl();
                    KeyInputControl();
                }
            }
        }

        #region camera & map handing
        if (CanControlCharactor == true)
        {
            if (bRunning )
            {
                // The facing decides the bend axis. Running along X, beyond ±0.7, bends on Z;
                // running along Z bends on X; a diagonal keeps the previous targets.
                if (CharactorRot.forward.x > 0.7f || CharactorRot.forward.x < -0.7f)
                {
                    m_MaxCurvedX = 0f;
                    m_MaxCurvedZ = GameConnector.Instance.mParameters.Etc_Curve;
                }
                else if (CharactorRot.forward.z > 0.7f || CharactorRot.forward.z < -0.7f)
                {
                    m_MaxCurvedX = GameConnector.Instance.mParameters.Etc_Curve;
                    m_MaxCurvedZ = 0f;
                }

                // The step is fixedDeltaTime applied once per Update, so the easing speed depends
                // on frame rate, not elapsed seconds. With a step of 0.02, going from 0 to a
                // target of -2 takes 100 frames.
                float curvedSpeed = UnityEngine.Time.fixedDeltaTime * 1f;
                if (m_MaxCurvedX != 0f)
                {
                    // With a target set, the value decreases and is held at no less than the
                    // target. With no target it increases and is held at no more than 0.
                    m_CurvedX -= curvedSpeed;
                    if (m_CurvedX < m_MaxCurvedX)
                    {
                        m_CurvedX = m_MaxCurvedX;
                    }
                }
                else
                {
                    m_CurvedX += curvedSpeed;
                    if (m_CurvedX > 0f)
                    {
                        m_CurvedX = 0f;
                    }
                }

                if (m_MaxCurvedZ != 0f)
                {
                    m_CurvedZ -= curvedSpeed;
                    if (m_CurvedZ < m_MaxCurvedZ)
                    {
                        m_CurvedZ = m_MaxCurvedZ;
                    }
                }
                else
                {
                    m_CurvedZ += curvedSpeed;
                    if (m_CurvedZ > 0f)
                    {
                        m_CurvedZ = 0f;
                    }
                }

                // 실제 적용자리
                _curveController._V_CW_Bend_X = m_CurvedX;
                // The eased values reach the curve controller only while the runner is running and
                // controllable.
                _curveController._V_CW_Bend_Z = m_CurvedZ;

                if (_blurController != null)
                {
                    // The blur limit is set to the normal speed every frame, not to the current
                    // speed.
                    _blurController.MaxVelocity = GameConnector.Instance.mParameters.Speed_normal;
                }

                // Movement is applied only after input and bend have been handled for this frame.
                RunMove();
            }
        }

        // Generator ticks and the ad-lib timer run outside boss mode even while control is off.
        if (Util.isBossMode() == false)
        {
            if (_item_generator != null)
            {
                _item_generator.Update();
            }
            if (_prop_generator != null)
            {
                _prop_generator.Update();
            }
            if (_adlibTimer != null)
            {
                _adlibTimer.checkFireTime();
            }
        }

        #endregion
    }

    /// <summary>
    /// Picks the costume source by game method. MAX uses test costume data; the others use the meta
    /// costume list. A missing costume returns early, so id, group, animator and registration stay
    /// unset.
    /// </summary>
    public override void Spawn(string name, int index, UnityEngine.Vector3 pos, AutoCotrol.AIType ai_type, bool new_instance, float idleTime = 0)
    {
        if (this is PlayerController)
        {
            // The MAX method passes cos_image as is, while the other path passes it through
            // ResourceUtil.GetResourceName.
            if (GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.MAX)
            {
                TestCostumeInfo testInfo = ClientMetaData.Instance.MTB_MST_COSTUME_DATA.bsonList.Find(p => p.costume_index.Equals(index));

                if (testInfo != null)
                {
                    UnityEngine.Debug.Log(testInfo.cos_image);
                    base.Spawn(name, index, testInfo.cos_image, pos, ai_type, new_instance, idleTime);
                }
                else
                {
                    return;
                }
            }
            else
            {
                MTB_COSTUME_MST costume  = MetaData.instance.mMetaCharacterData.meta_costume_list.Find(p => p.costume_idx.Equals(index));

                if(costume != null)
                {
                    base.Spawn(name, index, ResourceUtil.GetResourceName(costume.cos_image), pos, ai_type, new_instance, idleTime);
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            base.Spawn(name, index, pos, ai_type, new_instance, idleTime);
        }

        // Fixed id and group for this runner. onDamage and PlayAttack pass groupID to the quiz UI.
        id = 1000;
        groupID = 2;
        // An existing PlayerAnimation is reused, so a repeated Spawn does not stack animation
        // components.
        animator = base.gameObject.GetComponent<PlayerAnimation>();
        if (animator == null)
            animator = base.gameObject.AddComponent<PlayerAnimation>();

        // With a model present, the animator is initialized, this runner is registered as the
        // manager's Player, ranking slot 0 is added once, and the start coroutine begins after
        // idleTime.
        if (_playerGameObject != null)
        {
            animator.Init(this.CharactorAnim);
            InGameManager.instance.Player = this;
            // Slot 0 is added only if missing, so a re-spawn keeps the existing ranking entry
            // instead of throwing on a duplicate key.
            if (InGameManager.instance._RankingSorted.ContainsKey(0) == false)
            {
                InGameManager.instance._RankingSorted.Add(0, RunDistance);
            }
            base.StartCoroutine(this.GameStart(idleTime));
        }
    }

    /// <summary>
    /// Reacts to route trigger volumes: forced turns, control locks, dives and lane centering.
    /// Nothing runs while the runner is stopped.
    /// </summary>
    private void TriggerEventHandler(CEvent e)
    {
        // While stopped the runner cannot be turned or re-controlled by volumes.
        if (bInStop)
            return;

        TriggerMessage msg = (TriggerMessage)e.data;

        switch (msg.triType)
        {
            case TriggersType.YTurnTrigger:
                if (msg.mesType == TriggerMessageType.In)
                {
                    if (turnend)
                    {
                        // Random.Range with int bounds excludes the upper one, so 0 and 1 each
                        // have a 50% chance of a left or right turn.
                        int random = UnityEngine.Random.Range(0, 2);
                        if (random == 0)
                        {
                            UnityEngine.AnimatorStateInfo stateInfo = CharactorAnim.GetCurrentAnimatorStateInfo(0);
                            // Before each forced turn, the bool parameter matching the current
                            // state's short name hash is cleared on layer 0.
                            CharactorAnim.SetBool(stateInfo.shortNameHash, false);
                            InputLeft(true);
                        }
                        else
                        {
                            UnityEngine.AnimatorStateInfo stateInfo = CharactorAnim.GetCurrentAnimatorStateInfo(0);
                            CharactorAnim.SetBool(stateInfo.shortNameHash, false);
                            InputRight(true);
                        }
                    }
                }
                break;

            // Stairs disable all four controls on entry and restore them on exit.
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
                if (msg.mesType == TriggerMessageType.In && turnend)
                {
                    UnityEngine.AnimatorStateInfo stateInfo = CharactorAnim.GetCurrentAnimatorStateInfo(0);
                    CharactorAnim.SetBool(stateInfo.shortNameHash, false);
                    InputLeft(true);
                }
                break;

            // Entering a dive volume marks the runner as diving and airborne.
            case TriggersType.StairDiveTrigger:
                if (msg.mesType == TriggerMessageType.In)
                {
                    bDiveFlag = true;

                    bInAir = true;
                }

                break;

            // Moves one lane toward the center: right lane turns left, left lane turns right,
            // center does nothing. Turns happen only when turnend is true.
            case TriggersType.HallCenterTrigger:
                if (msg.mesType == TriggerMessageType.In)
                {
                    // This return leaves the whole handler, which is fine because this case is the
                    // last work to do.
                    if (curLane == CurLane.Center)
                        return;

                    if (turnend)
                    {
                        if (curLane == CurLane.Right)
                        {
                            UnityEngine.AnimatorStateInfo stateInfo = CharactorAnim.GetCurrentAnimatorStateInfo(0);
                            CharactorAnim.SetBool(stateInfo.shortNameHash, false);
                            InputLeft(true);
                        }

                        if (curLane == CurLane.Left)
                        {
                            UnityEngine.AnimatorStateInfo stateInfo = CharactorAnim.GetCurrentAnimatorStateInfo(0);
                            CharactorAnim.SetBool(stateInfo.shortNameHash, false);
                            InputRight(true);
                        }
                    }
                }
                break;
            // Halls allow only lateral moves. There is no exit branch, so the limits stay until
            // another volume, such as the free or stair exit, resets them.
            case TriggersType.HallControlTrigger:
                if (msg.mesType == TriggerMessageType.In)
                {
                    leftcontrol = true;
                    rightcontrol = true;
                    slidecontrol = false;
                    jumpcontrol = false;
                }

                break;
            // Free areas re-enable all four controls.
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

    /// <summary>
    /// Reacts to obstacle colliders: damage, bumps, jump pads, speed zones, stop zones and item
    /// hazards. The two guards let only Stop, OnSlowEnd and OnFastEnd through while stopped or
    /// boxed, so the counters and flags can still unwind.
    /// </summary>
    private void ObstacleEventHandler(CEvent e)
    {
        ColliderMessage msg = (ColliderMessage)e.data;

        // Without this exception a Stop collider could never clear bInStop, and slow or fast zones
        // left while stopped would keep their counts.
        if (bInStop == true &&
            msg.colType != ColliderType.Stop &&
            msg.colType != ColliderType.OnSlowEnd &&
            msg.colType != ColliderType.OnFastEnd)
        {
            return;
        }

        if (bInBox == true &&
            msg.colType != ColliderType.Stop &&
            msg.colType != ColliderType.OnSlowEnd &&
            msg.colType != ColliderType.OnFastEnd)
        {
            return;
        }

        switch (msg.colType)
        {
            // Damage splits by obstacle type: IGNORE_1 is the item hit the comments call a hammer;
            // everything else goes through avoidance, then NPC, TestMode or table-driven damage.
            case ColliderType.Damage:
                if (msg.type == ObstaclesType.IGNORE_1)
                {
                    RMSkill_JH_A jh_skill = null; // hammer
                    // Any active skill blocks the hit, because the break sits inside this block. A
                    // shield skill also takes the damage and is finished and destroyed when
                    // onShieldDamaged2 returns false.
                    if (_Skill)
                    {
                        jh_skill = _Skill as RMSkill_JH_A;
                        if (jh_skill)
                        {
                            if (jh_skill.onShieldDamaged2(float.MaxValue) == false)
                            {
                                _Skill.Finish();
                                UnityEngine.Object.Destroy(_Skill);
                            }
                        }
                        break;
                    }

                    // Reached only with no active skill: the quiz UI shows the item effect for
                    // this group, and the hammer flag is set.
                    SingleObject<InGameUIMgr>.instance.Quiz.NPCItemEffect(this.groupID, RunPlayer.EItems.Hammer);
                    
                    // 해머에 맞음.
                    this.HammmerDamage = true;
                    SoundPlayer.Instance.PlaySound("ingame_item_effect_03", 1.0f, base.transform.position, 0f);
                }
                else
                {
                    // AvoidProp is a whole percent. Range(1, 101) gives 1 to 100, so a value of 15
                    // avoids on rolls 1-15, a 15% chance.
                    float f_result1 = GetPassiveSkillValue(PassiveSkill.AvoidProp);
                    if (f_result1 > 0)
                    {
                        // An avoided hit shows the passive alarm and leaves the handler with no
                        // damage.
                        int rand = UnityEngine.Random.Range(1, 101);
                        if (rand <= (int)f_result1)
                        {
                            // UI 표시자 생성
                            ShowPassiveSkillAlarm(34500);
                            break;
                        }
                    }

                    // Base damage 80 plus 4 per stage after the first: stage 3 gives 88. The NPC
                    // and TestMode paths use this value.
                    float res = Convert.ToSingle(80 + (GameConnector.Instance.mStageInfo.Stage - 1) * 4);

                    // NPC damage goes straight to onDamage, with no shield check, unless GodMode
                    // is on.
                    if (msg.type == ObstaclesType.NPC)
                    {
                        if (this.GodMode == false)
                            this.onDamage(res);
                    }
                    else if(TestMode)
                    {
                        // TestMode skips the obstacle table. Any active skill blocks the hit here
                        // too.
                        if (this.GodMode == false)
                        {
                            RMSkill_JH_A jh2_skill = null; // hammer
                            if (_Skill)
                            {
                                jh2_skill = _Skill as RMSkill_JH_A;
                                if (jh2_skill)
                                {
                                    if (jh2_skill.onShieldDamaged2(float.MaxValue) == false)
                                    {
                                        _Skill.Finish();
                                        UnityEngine.Object.Destroy(_Skill);
                                    }
                                }
                                break;
                            }

                            this.onDamage(res);
                        }
                    }
                    else
                    {
                        MTB_OBSTACLE_MST mst_obs;
                        // An obstacle type missing from the table logs an error and applies no
                        // damage.
                        if ( !MetaData.instance.OBSTACLE_MST_DIC.TryGetValue((int)msg.type, out mst_obs))
                        {
                            RMDebug.LogError("** Obstacle ERROR (check damage collider type : " + msg.type.ToString());
                            break;
                        }

                        if (mst_obs != null)
                        {
                            // Table damage: value + add_atk_point * EnemyLevel. Value 50, add 5
                            // and enemy level 10 give 100.
                            res = Convert.ToSingle(mst_obs.value + mst_obs.add_atk_point * GameConnector.Instance.mStageInfo.EnemyLevel);

                            // 레벨 보정
                            int level_sub = GameConnector.Instance.mCharacterInfo.Level - GameConnector.Instance.mStageInfo.EnemyLevel;
                            // A positive level gap uses exceed_correction and a negative one uses
                            // under_correction. My level 12 against 10 with exceed 5 gives +10.
                            int level_correction = level_sub > 0 ? level_sub * mst_obs.exceed_correction : level_sub * mst_obs.under_correction;

                            // A positive correction is capped at 50 and a negative one floored at
                            // -200. After the clamp, -60 stays -60 while -250 becomes -200.
                            if (level_correction > 0)
                                level_correction = UnityEngine.Mathf.Clamp(level_correction, 0, 50);
                            else
                                level_correction = UnityEngine.Mathf.Clamp(level_correction, -200, 0);

                            // The correction is a percent of damage: +10 reduces 100 to 90, while
                            // -60 raises 100 to 160.
                            float _dam = res * Convert.ToSingle(level_correction)*0.01f;
                            res -= _dam;

                            RMDebug.Log("** Obstacle damage(" + Prop._Type.ToString() + ")");
                            RMDebug.Log("** Obstacle damage(" + msg.type.ToString() + ") : , * 데미지 : " + res + ", * 내레벨 : " + GameConnector.Instance.mCharacterInfo.Level + 
                                ", * 적레벨 : " + GameConnector.Instance.mStageInfo.EnemyLevel + ", * 기본값 : " + 
                                mst_obs.value + ", * 레벨업 : " + mst_obs.add_atk_point + ", * 보정 : " + _dam
                                );
                        }
                        else
                        {
                            RMDebug.LogError("** Obstacle ERROR (check damage collider type : " + msg.type.ToString());
                        }

                        res = float.MaxValue;
                        
                        RMSkill_JH_A skill = null;
                        // A shield absorbs the hit with the obstacle component, and a broken
                        // shield is finished and destroyed. Any other active skill does not
                        // protect, and damage is applied unless GodMode is on.
                        if (_Skill)
                        {
                            skill = _Skill as RMSkill_JH_A;
                            if (skill)
                            {
                                RMItem_Obstacle obstacle = msg.colObject.GetComponent<RMItem_Obstacle>();
                                if (skill.onShieldDamaged(obstacle, res) == false)
                                {
                                    _Skill.Finish();
                                    UnityEngine.Object.Destroy(_Skill);
                                }
                            }
                            else if (this.GodMode == false)
                            {
                                onDamage(res);
                            }
                        }
                        else if (this.GodMode == false)
                        {
                            onDamage(res);
                        }
                    }
                }
                break;
            // Contact with an NPC bumps. Other contact types are ignored.
            case ColliderType.Contact:
                if (msg.type == ObstaclesType.NPC)
                {
                    onBump(msg.colObject);
                }
                break;
            case ColliderType.JumpUp:
                InputJump();
                break;
            // Sets the high-jump flag before the jump so the jump can read it. The animation is
            // shared with the normal jump pad.
            case ColliderType.HighJump:
                // 애니메이션은 JumpUp과 같이 사용한다.
                bInJumpHigh = true;
                InputJump();
                break;

            // Slow zones are counted, so overlapping zones restore normal speed only when the last
            // one ends. Each entry reapplies the slow speed and animation rate.
            case ColliderType.OnSlow:
                InSlowCount++;
                SetSpeed(GameConnector.Instance.mParameters.Speed_slow);
                animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Slow);
                bInSlow = true;
                break;
            case ColliderType.OnSlowEnd:
                // The count is clamped at 0 so an unmatched end cannot leave it negative.
                InSlowCount--;

                // Only the last overlapping end restores normalSpeed and the run animation rate.
                if (InSlowCount <= 0)
                {
                    InSlowCount = 0;
                    bInSlow = false;
                    SetSpeed(normalSpeed);
                    animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
                }
                break;
            // Fast zones are counted the same way. The dash animation starts only on the ground,
            // and the blur is strengthened for the zone's duration.
            case ColliderType.OnFast:
                InFastCount++;
                if (bInAir == false)
                    animator.DashStart();

                // The speed panel passive adds a percent: Speed_fast 20 with 10 gives 22.
                float _speed = GameConnector.Instance.mParameters.Speed_fast;
                float f_result = GetPassiveSkillValue(PassiveSkill.increaseSpeedPanel);
                if (f_result != 0)
                {
                    _speed += ((_speed / 100.0f) * f_result);
                }

                SetSpeed(_speed);
                animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Fast);

                // Blur quality and scale are raised here and set back to 1 and 1 only when the
                // last fast zone ends.
                if (this._blurController != null)
                {
                    this._blurController.QualitySteps = 2;
                    this._blurController.MotionScale = 3f;
                }

                // 이펙트 Dash
                if (_onfast_effect == null)
                {
                    _onfast_effect = new UnityEngine.GameObject("onfast_");
                }
                // The effect holder is created once and kept under the runner. Each fast zone
                // spawns another effect under it, and all of them go when the holder is destroyed.
                _onfast_effect.transform.parent = base.gameObject.transform;

                UnityEngine.Transform effect_trans = Util.EffectSpawn(307, base.transform.position,  UnityEngine.Quaternion.identity, true);
                if (effect_trans != null)
                {
                    effect_trans.parent = _onfast_effect.transform;
                }

                StartCoroutine(I_CamMove(4f, 11f, false));
                break;
            case ColliderType.OnFastEnd:
                // DashStop runs on every end on the ground, even while other fast zones are still
                // counted.
                InFastCount--;
                if (bInAir == false)
                    animator.DashStop();

                // The last end restores speed, animation rate and blur, destroys the effect
                // holder, and resets the camera. Unity's null check on the destroyed holder lets
                // the next fast zone create a new one.
                if (InFastCount <= 0)
                {
                    InFastCount = 0;
                    SetSpeed(normalSpeed);
                    animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);

                    if (_blurController != null)
                    {
                        _blurController.QualitySteps = 1;
                        _blurController.MotionScale = 1;
                    }

                    // 이펙트 취소
                    if (_onfast_effect != null)
                    {
                        UnityEngine.Object.Destroy(_onfast_effect);
                    }

                    setCameraParameters(0f, 0f, 0f, 0f);
                }
                break;
            // Overrunning a section plays the damage animation and forces a lane change: from the
            // center a random side, from a side back toward the center. Each forced change needs
            // turnend.
            case ColliderType.OnOverSection:
                if (curLane == CurLane.Center)
                {
                    if (turnend)
                    {
                        int random = UnityEngine.Random.Range(0, 2);
                        if (random == 0)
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
                }
                // These lane checks are separate ifs, read after any earlier forced turn in the
                // same call.
                if (curLane == CurLane.Right)
                {
                    if (turnend)
                    {
                        animator.Damage();
                        InputLeft(true);
                    }
                }
                if (curLane == CurLane.Left)
                {
                    if (turnend)
                    {
                        animator.Damage();
                        InputRight(true);
                    }
                }
                break;
            case ColliderType.OnOverSectinEnd:
                break;
            // Stop colliders pass every guard. They normalize speed, then IGNORE_1 to IGNORE_4
            // switch bInStop and bInBox on or off.
            case ColliderType.Stop:
                // 혹시 이속이 올라가 있다면 올라간 이속을 (BaseSpeed < Speed < AccelmaxSpeed) 범위로 조정해주는 로직
                SetSpeedNormal();

                // IGNORE_1 stops the runner and shows the shutter quiz effect; IGNORE_2 is its
                // only release. IGNORE_3 and IGNORE_4 pair the same way for bInBox.
                switch (msg.type)
                {
                    //Shutter : stop start
                    case ObstaclesType.IGNORE_1:
                        bInStop = true;
                        //Stop Shutter Quiz effect
                        SingleObject<InGameUIMgr>.instance.Quiz.NPCItemEffect(this.groupID, RunPlayer.EItems.Shutter);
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
            // An item hazard: any active skill blocks it, and a shield takes the hit. Otherwise
            // the runner is marked, slowed to 5 and spun.
            case ColliderType.OnSlowAndRotate:
                RMSkill_JH_A js_skill = null; // hammer
                // The break inside this block means a non-shield skill also prevents the slowdown.
                if (_Skill)
                {
                    js_skill = _Skill as RMSkill_JH_A;
                    if (js_skill)
                    {
                        if (js_skill.onShieldDamaged2(float.MaxValue) == false)
                        {
                            _Skill.Finish();
                            UnityEngine.Object.Destroy(_Skill);
                        }
                    }
                    break;
                }

                SingleObject<InGameUIMgr>.instance.Quiz.NPCItemEffect(this.groupID, RunPlayer.EItems.Banana);

                SoundPlayer.Instance.PlaySound("ingame_item_effect_06", 1.0f, base.transform.position, 0f);
                // m_banana blocks swipe, key, AI, attack and back-jump input until other code
                // clears it.
                m_banana = true;
                SetSpeed(5.0f);
                animator.ItemDamage();

                // The spin coroutine lives in the base class; speed 5 holds until something sets
                // the speed again.
                StartCoroutine(OnSlowAndRotate());

                break;
        }
    }

    private void TriggerHandler(CEvent e)
    {

        TriggerMessage msg = (TriggerMessage)e.data;

        switch (msg.triType)
        {
            // Only the goal trigger is handled. Other trigger types fall to the default and do
            // nothing.
            case TriggersType.GoleTrigger:

                // A mission's goal line ends the race through the rank check, which ranks the
                // records and then ends the line with the outcome (GameEndLine reads it).
                if (InGameManager.instance.IsMissionMode() && InGameManager.instance._Mode != eGAME_METHOD.INFINITY)
                    InGameManager.instance.CheckMissionRank();
                else
                    StartCoroutine(GameEndLine());
                break;
            default:
                break;
        }
    }


    #endregion

    //////////////////////////////////////////////////////////////////////////////////////////////
    #region PC InputControl

    protected void AIInputControl()
    {
        // Stops, item hazards and a missing animator block all AI input, as in the swipe and key
        // paths.
        if (bInStop)
            return;
        if (this.m_banana == true || this.m_hammer == true)
            return;

        if (animator == null)
        {
            return;
        }

        // Null means no decision this frame, which lets the animator play idle.
        if (aiInput != AutoCotrol.ControlDirection.Null)
        {
            // Any AI direction ends an active dash first, so a lane change or jump never runs
            // during a dash.
            if (bInDash)
            {
                onFinishDash();
            }

            #region AI_RIGHT_INPUT
            if (aiInput == AutoCotrol.ControlDirection.Right)
            {
                // The tutorial gate is chosen by game type. The infinity tutorial allows only the
                // expected step, and the mission tutorial allows left and right only at its swipe
                // steps.
                if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                {
                    if (!IsTutorialState(TutorialState.MoveToRight))
                    {
                        return;
                    }
                }
                else
                {
                    if (!this.IsTutorialStateMissionMoveToRight())
                    {
                        return;
                    }
                }

                // Tutorial progress advances just before the move, and only when the gate passed.
                ProcessTutorial();
                InputRight(true);
            }
            #endregion
            #region AI_LEFT_INPUT
            if (aiInput == AutoCotrol.ControlDirection.Left)
            {
                if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                {
                    if (!IsTutorialState(TutorialState.MoveToLeft))
                    {
                        return;
                    }
                }
                else
                {
                    if (!this.IsTutorialStateMissionMoveToLeft())
                    {
                        return;
                    }
                }

                ProcessTutorial();
                InputLeft(true);
            }
            #endregion
            #region AI_JUMP_INPUT
            if (aiInput == AutoCotrol.ControlDirection.Jump)
            {
                if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                {
                    if (!IsTutorialState(TutorialState.MoveToUp))
                    {
                        return;
                    }
                }
                else
                {
                    // In the mission tutorial the AI can never jump or slide; the return ends the
                    // whole method.
                    if (UserData.isMissionTutorial == true)
                    {
                        return;
                    }
                }

                ProcessTutorial();
                InputJump();
            }
            #endregion
            #region AI_SLIDE_INPUT
            if (aiInput == AutoCotrol.ControlDirection.Slide)
            {
                if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                {
                    if (!IsTutorialState(TutorialState.MoveToDown))
                    {
                        return;
                    }
                }
                else
                {
                    if (UserData.isMissionTutorial == true)
                    {
                        return;
                    }
                }

                ProcessTutorial();
                Slide();
            }
            #endregion
        }
        else
        {
            // Idle timing advances only on frames without an AI direction.
            animator.IdleTime();
        }
    }

    /// <summary>
    /// Manual swipe handling with the same blocking rules as the AI path. It also counts moves and
    /// close evasions through checkAvoidType and skips tutorial checks in boss mode.
    /// </summary>
    private void SwipeInputControl()
    {
        if (bInStop)
            return;
        if (this.m_banana == true || this.m_hammer == true)
            return;

        if (animator == null)
        {
            return;
        }
        // Reads one swipe direction per frame, so only one branch below can match.
        InputSwipeControl.ControlDirection mControl = InputSwipeControl.instance.getSwipeDirection();
        if (mControl != InputSwipeControl.ControlDirection.Null)
        {
            #region SWIPE_RIGHT_INPUT
            if (mControl == InputSwipeControl.ControlDirection.Right)
            {
                // Boss mode mirrors left and right and skips the tutorial gates and record
                // counting.
                if (Util.isBossMode())
                    InputLeft(true);
                else
                {
                    if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                    {
                        if (!IsTutorialState(TutorialState.MoveToRight))
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!this.IsTutorialStateMissionMoveToRight())
                        {
                            return;
                        }
                    }

                    ProcessTutorial();
                    // Lateral moves are counted only after the tutorial gate passes; jumps and
                    // slides are counted before it.
                    this.checkAvoidType(true, 3);
                    InputRight(true);
                }
            }
            #endregion
            #region SWIPE_LEFT_INPUT
            if (mControl == InputSwipeControl.ControlDirection.Left)
            {
                if (Util.isBossMode())
                    InputRight(true);
                else
                {
                    if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                    {
                        if (!IsTutorialState(TutorialState.MoveToLeft))
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!this.IsTutorialStateMissionMoveToLeft())
                        {
                            return;
                        }
                    }

                    ProcessTutorial();
                    this.checkAvoidType(false, 3);
                    InputLeft(true);
                }
            }
            #endregion
            #region SWIPE_JUMP_INPUT
            if (mControl == InputSwipeControl.ControlDirection.Jump)
            {
                // The jump is counted before the gate, so a jump blocked in the tutorial still
                // adds to the records.
                this.checkAvoidType(true, 1);

                if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                {
                    if (!IsTutorialState(TutorialState.MoveToUp))
                    {
                        return;
                    }
                }
                else
                {
                    if (UserData.isMissionTutorial == true)
                    {
                        return;
                    }
                }

                ProcessTutorial();
                InputJump();
            }
            #endregion
            #region SWIPE_SLIDE_INPUT
            if (mControl == InputSwipeControl.ControlDirection.Slide)
            {
                this.checkAvoidType(true, 2);

                if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                {
                    if (!IsTutorialState(TutorialState.MoveToDown))
                    {
                        return;
                    }
                }
                else
                {
                    if (UserData.isMissionTutorial == true)
                    {
                        return;
                    }
                }

                ProcessTutorial();
                // jump up and Dumble ( Down force )
                if (Slide() == true)
                {
                    // A successful slide also marks a dive. bInAir is set on every slide swipe
                    // that passes the gate, whatever Slide returns.
                    bDiveFlag = true;
                }
                // Setting bInAir makes GameEndLine wait for this runner to land before ending the
                // race.
                bInAir = true;

            }
            #endregion
        }
        else
        {
            animator.IdleTime();
        }
    }

    /// <summary>
    /// Keyboard mirror of the swipe handler, for WASD and the arrows. The else-if chain handles at
    /// most one key per frame, with right winning over left, then up, then down.
    /// </summary>
    private void KeyInputControl()
    {
        if (bInStop)
            return;
        if (this.m_banana == true || this.m_hammer == true)
            return;

        if (animator == null)
        {
            return;
        }
        // GetKeyDown fires only on the frame a key goes down, so holding a key gives a single
        // move.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.D) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.RightArrow))
        {
            if (Util.isBossMode())
                InputLeft(true);
            else
            {
                if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                {
                    if (!IsTutorialState(TutorialState.MoveToRight))
                    {
                        return;
                    }
                }
                else
                {
                    if (!this.IsTutorialStateMissionMoveToRight())
                    {
                        return;
                    }
                }

                ProcessTutorial();
                this.checkAvoidType(true, 3);
                InputRight(true);

            }
        }
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.A) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.LeftArrow))
        {
            if (Util.isBossMode())
                InputRight(true);
            else
            {
                if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                {
                    if (!IsTutorialState(TutorialState.MoveToLeft))
                    {
                        return;
                    }
                }
                else
                {
                    if (!this.IsTutorialStateMissionMoveToLeft())
                    {
                        return;
                    }
                }

                ProcessTutorial();
                this.checkAvoidType(false, 3);
                InputLeft(true);
            }
        }
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.W) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.UpArrow))
        {
            this.checkAvoidType(true, 1);

            if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
            {
                if (!IsTutorialState(TutorialState.MoveToUp))
                {
                    return;
                }
            }
            else
            {
                if (UserData.isMissionTutorial == true)
                {
                    return;
                }
            }

            ProcessTutorial();
            InputJump();
        }
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.S) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.DownArrow))
        {
            // Down counts a slide and sets the dive and air flags before the tutorial gate, so
            // those flags change even when the slide itself is blocked.
            this.checkAvoidType(true, 2);
            bDiveFlag = true;
            bInAir = true;

            if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
            {
                if (!IsTutorialState(TutorialState.MoveToDown))
                {
                    return;
                }
            }
            else
            {
                if (UserData.isMissionTutorial == true)
                {
                    return;
                }
            }

            ProcessTutorial();
            Slide();
        }
        else
        {
            animator.IdleTime();
        }
    }
    #endregion

    #region New Input
    /// <summary>
    /// Uses the held item. Shutter and hammer aim at the manager's nearest target first, and any
    /// held index is cleared afterwards, including 9802, which does nothing.
    /// </summary>
    void OnUseItem()
    {
        if (ItemIndex > 0)
        {
            // In the mission tutorial, items can be used only at step 26.
            if(UserData.isMissionTutorial == true)
            {
                if (SingleObject<TutorialMgr>.instance.CurMissionTutorial != TutorialMgr.eMissionTutorialStep.STEP_26)
                    return;
            }
            // An index with no case still triggers the UI use call and is cleared.
            switch(ItemIndex)
            {
                case 9801:
                    AttackTarget = InGameManager.instance.NearestTarget;
                    UseItem(EItems.Shutter);
                    break;
                case 9802:
                    break;
                case 9803:
                    AttackTarget = InGameManager.instance.NearestTarget;
                    UseItem(EItems.Hammer);
                    break;
                case 9804:
                    UseItem(EItems.Banana);
                    break;
                case 9805:
                    UseItem(EItems.Shield);
                    break;
            }
            SingleObject<InGameUIMgr>.instance.Common.UseItem();

            // Cleared after use, so one pickup gives exactly one use.
            ItemIndex = 0;
            if(UserData.isMissionTutorial == true)
            {
                ProcessTutorial();
            }
        }
    }

    /// <summary>
    /// The back jump costs an action. With ActionCount at 0 only an alarm shows; item hazards and
    /// an ongoing back jump also block it.
    /// </summary>
    void OnDoubleTapped()
    {
        if (Prop.ActionCount == 0)
        {
            ShowPassiveSkillAlarm(199);
        }
        else
        {
            if (m_banana == true || this.m_hammer == true)
                return;

            if (animator.isState(RunPlayerAnimation.backjumpState))
                return;

            // Allowed while running after the mission has started, or at mission tutorial step 11.
            if (bRunning && InGameManager.instance._isMissioStart)
                StartCoroutine(backDumble());
            else if (UserData.isMissionTutorial && SingleObject<TutorialMgr>.instance.CurMissionTutorial == TutorialMgr.eMissionTutorialStep.STEP_11)
            {
                StartCoroutine(backDumble());
            }
        }
    }

    void OnTap2Fingers(float x, float y, float dx, float dy)
    {
    }

    /// <summary>
    /// A dash also needs ActionCount above 0; otherwise only an alarm shows.
    /// </summary>
    void OnDash()
    {
        if (Prop.ActionCount == 0)
        {
            ShowPassiveSkillAlarm(199);
        }
        else
        {
            startDash();
        }
    }

    /// <summary>
    /// A three-finger tap starts a back jump while running. It is blocked only in the tutorials
    /// and, unlike the double tap, does not check ActionCount or the item hazards.
    /// </summary>
    void OnTap3Fingers(float x, float y, float dx, float dy)
    {
        if (InGameManager.instance.IsMissionMode())
        {
            if (UserData.isMissionTutorial)
            {
                return;
            }
        }
        else if (GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.INFINITY)
        {
            if (UserData.isInfinityTutorial)
            {
                return;
            }
        }
        if (bRunning)
        {
            StartCoroutine(backDumble());
        }
    }

    /// <summary>
    /// Pressing starts a fresh hold time. Press end zeroes it again and finishes any dash outside
    /// boss mode.
    /// </summary>
    void OnPressStart()
    {
        _pressTime = 0f;
    }

    void OnPressEnd()
    {
        _pressTime = 0f;

        if (Util.isBossMode() == false)
        {
            if (bInDash == true)
                onFinishDash();
        }
    }

    /// <summary>
    /// Each pressing callback continues the dash with _dashTime, outside boss mode only.
    /// </summary>
    void OnPressing()
    {
        if (Util.isBossMode() == false)
        {
            onDoingDash(_dashTime, false);
        }
    }
    /// <summary>
    /// Handles a hit from another runner. The target may avoid it by passive roll; otherwise the
    /// attack flag is set, a freeze runs, and onDamage follows. The attacker reference is cleared
    /// on both paths.
    /// </summary>
    protected override void onAttacked(float damage)
    {
        float f_result1 = GetPassiveSkillValue(PassiveSkill.AvoidAttack);
        if (f_result1 > 0)
        {
            // AvoidAttack is a whole percent tested with a roll from 1 to 100, so a value of 20
            // avoids 20% of attacks.
            int rand = UnityEngine.Random.Range(1, 101);
            if (rand <= (int)f_result1)
            {
                // UI 표시자 생성
                ShowPassiveSkillAlarm(34504);

                m_Attacker = null;
                return ;
            }
        }

        // Set before onDamage so its death branches and GameEndLine know the blow came from an
        // attack.
        m_DamageToAttack = true;

        SoundPlayer.Instance.PlaySound("ingame_attack_effect_02", 1.0f, this.transform.position, 0f); 
        // ext is false, so this freeze does not toggle the ATTACKING status bit.
        StartCoroutine(I_Freeze(this,
            GameConnector.Instance.mParameters.freeze_attacked_timescale,
            GameConnector.Instance.mParameters.freeze_attacked_step_1,
            GameConnector.Instance.mParameters.freeze_attacked_step_2,
            GameConnector.Instance.mParameters.freeze_attacked_step_3, false));

        onDamage(damage);
        // Cleared only after onDamage, because onDamage reads m_Attacker for the critical step and
        // the death animation.
        m_Attacker = null;
    }
    /// <summary>
    /// Applies one hit. Stop, box, GodMode or death clear the damage flags and end early. Otherwise
    /// passives may dodge the hit; a landed hit costs HP and a nameplate step; then the game mode
    /// decides death, resurrection, character swap or the revival window.
    /// </summary>
    protected override void onDamage(float fDamage)
    {
        // Clearing both flags here keeps an ignored hit from deciding the ending animation.
        if (bInStop || bInBox || GodMode == true || _isDie == true)
        {
            m_DamageToAttack = false;
            m_DamageToObject = false;
            return;
        }

        // ignore selects the dodge animation and skips all damage effects, but the mode checks
        // below still run.
        bool ignore = false;
        float bypass_value = 0f;

        // 장애물 무시 체크
        if ((CharacterStatus & EStatus.IGNORE_BARRIER) != 0)
        {

            int type, skill_val;

            // 0 / 1 : skill, 2 : property, 3~5 : ratio passive skill
            float f2_result = checkPassiveSkill(ref GameConnector.Instance.mCharacterInfo.PassiveSkill1, out type, out skill_val);
			// Random.value lies between 0 and 1, so a slot ratio of 0.3 ignores or reduces roughly
			// 30% of hits. Each slot rolls separately, and the second can also set ignore.
			if ( f2_result > 0 && UnityEngine.Random.value < f2_result)
			{
                // ignore obstacle
                if (type == 6)
                {
                    ignore = true;
                }
                // damage reduce skill
                else if (type == 7)
                {
                    bypass_value = fDamage *  f2_result;
                }
			}

            f2_result = checkPassiveSkill(ref GameConnector.Instance.mCharacterInfo.PassiveSkill2, out type, out skill_val);
            if (f2_result > 0 && UnityEngine.Random.value < f2_result)
            {
                if (type == 6)
                {
                    ignore = true;
                }
                else if (type == 7)
                {
                    bypass_value = fDamage * f2_result;
                }
            }
        }
        
        // 돌진(특별이벤트) 연속 공격
        else if ( (CharacterStatus & EStatus.SUPERMAN) != 0)
        {
            // The SUPERMAN bit is checked only when IGNORE_BARRIER is not set, because of the
            // else-if.
            ignore = true;
        }

        if (ignore == false)
        {
            // A landed hit plays the damage animation and removes HP.
            animator.Damage();
            // Division binds before the +1: MaxHP 100 with step 5 removes 100 / 5 + 1 = 21 HP.
            Prop.HP -= Prop.MaxHP / GameConnector.Instance.mParameters.Combat_NamePlate_Step + 1;

            // Each landed hit costs one step; an attacker's critical, flagged in m_Critical, costs
            // a second step and clears the flag.
            --_plateStep;

            if( m_Attacker != null && m_Critical == true)
            {
                --_plateStep;
                m_Critical = false;
            }

            SingleObject<InGameUIMgr>.instance.Common.ShowCrash();

            CameraController.instance.setCameraShakeImpulseValue(1);

            InGameManager.Record.Crashes++;

            SoundPlayer.Instance.PlaySound("ingame_crash_effect_01", 1.0f, base.transform.position, 0f);
          
            if (characterBaseData != null)
            {
                characterBaseData.playEffect(104, this);
            }
        }
        else
        {
            animator.Dodge();
        }

        // In boss mode, HP below zero with a target set reports this runner's death to the target
        // and drops the reference. The plate checks are skipped.
        if(Util.isBossMode() == true)
        {
            if (Prop.HP < 0 && _attackTarget != null)
            {
                _attackTarget.onTargetDie(this);
                _attackTarget = null;
            }
        }
        else
        {
            // Mission mode (IsMissionMode holds INFINITY too, whose branch is below)
            if ((InGameManager.instance.IsMissionMode() && GameConnector.Instance.mStageInfo.MethdType != eGAME_METHOD.INFINITY) || GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.MAX)
            {
                // Steps at or below 0 mean this character is out; the step is pinned at 0 before
                // the resurrection roll.
                if (_plateStep <= 0)
                {
                    _isDie = true;
                    _plateStep = 0;

                    // A passive resurrection keeps the same character: the navigation state is
                    // reset, any shield is broken, damage state is cleared, and god mode starts.
                    bool resurect = ProcessResurrectionOnMissionMode();
                    if(resurect == true)
                    {
                        ShowPassiveSkillAlarm(34502);

                        // 내비게이션 부활처리
                        SetActionInfo(m_CurCharacterOffset);
                        // 체이서 해방
                        if (_Skill)
                        {
                            RMSkill_JH_A sc = _Skill as RMSkill_JH_A;
                            if (sc && sc.onShieldDamaged2(float.MaxValue) == false)
                            {
                                _Skill.Finish();
                                UnityEngine.Object.Destroy(_Skill);
                            }
                        }

                        m_Attacker = null;
                        m_DamageToAttack = false;
                        m_DamageToObject = false;
                        startGODMode();
                    }
                    else
                    {
                        // Without resurrection the nameplate death plays only for attack kills,
                        // and the deck moves to the next character.
                        if (m_Attacker != null)
                            animator.NameplateDie();

                        // 다른 캐릭터가 있다면 넘어간다.
                        ChangeToOtherCharacter(ControllerType.Player);
                        // If another character remains, the runner continues in god mode;
                        // otherwise the mission rank check ends the race.
                        if (InGameManager.instance.IsAllCharacterDead(this.gameObject) == false)
                        {
                            m_DamageToAttack = false;
                            m_DamageToObject = false;
                            startGODMode();
                        }
                        else
                        {
                            // With no attack behind the last hit, the ending shows an obstacle
                            // death.
                            if (m_DamageToAttack == false)
                            {
                                m_DamageToObject = true;
                            }

                            InGameManager.instance.CheckMissionRank();
                        }
                    }
                }
                else
                {
                    // A survived hit clears both flags so only the fatal hit decides the ending,
                    // then refreshes the name color for the new step.
                    m_DamageToAttack = false;
                    m_DamageToObject = false;
                    SetNameColor();
                }
            }
            else if (GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.INFINITY)
            {
                // 캐릭터 분리
                if (_plateStep <= 0)
                {
                    // Infinity mode never swaps characters. A resurrection roll grants god mode,
                    // otherwise the run stops.
                    bool resurect = ProcessResurrectionOnInfinityMode();
                    if(resurect == true)
                    {
                        ShowPassiveSkillAlarm(34501);
                        startGODMode();
                    }
                    else
                    {
                        // On death in infinity mode a clone is made, the loss is recorded, time
                        // scale resets, dashes and marks are cleared, and the runner is stopped
                        // before the revival window opens.
                        MakeCharacterClone();
                        _isDie = true;
                        animator.ObstacleDie();
                        _plateStep = 0;
                        InGameManager.instance.SetMissionModeWin(false);
                        UnityEngine.Time.timeScale = 1f;
                        onFinishDash();
                        InGameManager.instance.removeAllTargetMark();
                        InGameManager.instance.chaser_Disappear(0f);

                        Speed = 0f;
                        speedAdded = 0f;
                        bInStop = true;

                        // The revival window opens after a 3-second wait.
                        StartCoroutine(ShowRevivalWindow());
                    }
                }
                else
                {
                    SetNameColor();
                }
            }
            else
            {
                // Outside mission, MAX and infinity, HP below zero or no steps left pins HP at 0.
                if (Prop.HP < 0 || _plateStep <= 0)
                {
                    Prop.HP = 0;
                    // EndGame or Play
                    if(GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.INFINITY)
                    {
                        _isDie = true;
                        InGameManager.instance.SetMissionModeWin(false);
                        StartCoroutine(GameEndLine());
                    }
                }
            }
            

            // 스핀 컨트롤
            onFinishDash();

            // Vibration depends on the stored preference being exactly 1.
            if (UnityEngine.PlayerPrefs.GetInt("rm_set_vibration") == 1)
            {
                UnityEngine.Handheld.Vibrate();
            }

            // The chaser appears once HP is below half: MaxHP 100 triggers below 50. chaser_Reset
            // then runs on every non-boss hit.
            if (Prop.HP < Prop.MaxHP * 0.5f)
            {
                InGameManager.instance.chaser_Appear();
            }

            InGameManager.instance.chaser_Reset();            
        }
    }

    /// <summary>
    /// Delays the revival window by 3 scaled seconds so the death animation can play.
    /// </summary>
    private IEnumerator ShowRevivalWindow()
    {
        yield return new UnityEngine.WaitForSeconds(3f);
        SingleObject<InGameUIMgr>.instance.ShowRevivalWindow();

    }
    /// <summary>
    /// Records a loss and runs the normal end-line sequence from outside this class.
    /// </summary>
    public void ProcessEndGameOnInfinityMode()
    {
        InGameManager.instance.SetMissionModeWin(false);
        StartCoroutine(GameEndLine());
    }
    /// <summary>
    /// Outside boss mode, revival grants god mode, resets the camera for manual play, and restarts
    /// the game flag. In every mode it refills HP, resumes play through IRevival, and notifies the
    /// manager.
    /// </summary>
    void OnRevival()
    {
        // 피통 소진 후 부활
        if(Util.isBossMode() == false)
        {
            // God mode starts before control returns, so the revived runner is not hit at once.
            startGODMode();

            if (AutoPlay == false)
            {
                setCameraParameters(0f, 0f, 0f, 0f);
            }
            InGameManager.instance.bGameStart = true;
        }
        // HP is refilled in every mode, while the nameplate step is left as it was.
        Prop.HP = Prop.MaxHP;
        StartCoroutine(IRevival());
        
        InGameManager.instance.OnRevival(); 
    }

    /// <summary>
    /// Finishes the active skill, if any, when HP reaches zero. The component itself is not
    /// destroyed here.
    /// </summary>
    void OnHPZero()
    {
        if (_Skill != null)
        {
            _Skill.Finish();
        }
    }

    /// <summary>
    /// Reports a critical only when the CRITICAL_HIT bit is set. Both slots are then tested against
    /// one shared random value, each ratio scaled by a further 0.01.
    /// </summary>
    public bool checkCritical()
    {
        if ((CharacterStatus & EStatus.CRITICAL_HIT) != 0)
        {
            int type, skill_val;
            // One roll serves both slots, so the second slot only adds the part of its range above
            // the first.
            float rand = UnityEngine.Random.value;

            float f_result1 = checkPassiveSkill(ref GameConnector.Instance.mCharacterInfo.PassiveSkill1, out type, out skill_val);
            if (f_result1 > 0 && rand < f_result1 * 0.01f)
            {
                return true;
            }

            float f_result2 = checkPassiveSkill(ref GameConnector.Instance.mCharacterInfo.PassiveSkill2, out type, out skill_val);
            if (f_result2 > 0 && rand < f_result2 *0.01f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Hands the clear flag to the TimeOut coroutine.
    /// </summary>
    void OnTimeZero(bool isClear)
    {
        StartCoroutine(TimeOut(isClear));
    }

    /// <summary>
    /// The ad-lib timer is created only when the game starts and is nulled in Start and OnDestroy.
    /// </summary>
    protected override void OnStartGame()
    {
        base.OnStartGame();
        _adlibTimer = new RMConstTimer(4);
        CanControlCharactor = true;
    }


    /// <summary>
    /// Starts a dash with 3.
    /// </summary>
    void onClickTest1()
    {
        startDash(3);
    }

    #endregion

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Take action
    #region take action

    void checkAvoidType(bool isRight, byte action)
    {
        // Nothing is counted before the game starts, and the ad-lib timer is not reset either.
        if (!InGameManager.instance.bGameStart)
            return;

        int type, skill_val;
        float val_caught = 0f; 
        float val_cancled = 0f;

        // Patterns 4 and 5 are taken from both slots; the second slot wins when both share a
        // pattern.
        float f_result = checkPassiveSkill(ref GameConnector.Instance.mCharacterInfo.PassiveSkill1, out type, out skill_val);
        if (type == 4)
        {
            val_caught = f_result;
        }
        else if (type == 5)
        {
            val_cancled = f_result;
        }

        f_result = checkPassiveSkill(ref GameConnector.Instance.mCharacterInfo.PassiveSkill2, out type, out skill_val);
        if (type == 4)
        {
            val_caught = f_result;
        }
        else if (type == 5)
        {
            val_cancled = f_result; 
        }

        // Action codes: 1 jump, 2 slide, 3 lateral with isRight choosing the side.
        switch (action)
        {
            case 1:     // jump
                InGameManager.Record.Jumps++;
                break;
            case 2:     // slide 
                InGameManager.Record.Slidings++;
                break;
            case 3:     // left / right
                if (isRight) {
                    InGameManager.Record.Movements_right++;
                }
                else
                {
                    InGameManager.Record.Movements_left++;
                }
                break;
             
        }

     
        UnityEngine.RaycastHit hit;
        // The ray starts 1 unit above the runner's position.
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(CharactorPos.position.x, CharactorPos.position.y + 1, CharactorPos.position.z);
        // Shift binds tighter than OR, so this is the Default bit combined with the Section bit.
        int layerMask = 1 << UnityEngine.LayerMask.NameToLayer("Default") | 1 << UnityEngine.LayerMask.NameToLayer("Section");

        // An obstacle within 12 units ahead counts as an evasion, and one within 4 as a close
        // evasion. Nothing ahead counts nothing.
        if (UnityEngine.Physics.Raycast(pos, Forward, out hit, 12f, layerMask))
        {
            // The shorter cast repeats the longer one, so a close hit always lies inside the first
            // hit range.
            if (UnityEngine.Physics.Raycast(pos, Forward, out hit, 4f, layerMask))
            {
                if (action == 1)
                {
                    InGameManager.Record.CloseEvadeJump++;
                }
                else if ( action == 2){
                    InGameManager.Record.CloseEvadeSlide++;
                }

                InGameManager.Record.CloseEvade ++;

                if(type == 4 && val_cancled > 0 && val_cancled < UnityEngine.Random.value )
                {
                        Util.generateItemOnRoad(this, Util.getItemStingFromID(type), 12);

                }
            }
            else
            {
                // Obstacles 4 to 12 units ahead count as plain evasions.
                InGameManager.Record.Evade ++;
            }
        }

        // Every counted move resets the ad-lib timer, whether or not an obstacle was ahead.
        if (_adlibTimer != null)
        {
            _adlibTimer.Reset();
        }
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Tool
    #region Util
    private UnityEngine.Transform FindObstacle(UnityEngine.Transform t)
    {
        // Walks up the hierarchy and returns the first transform whose name contains "Obstacle",
        // checking the node first and then its parent.
        if (t.name.Contains("Obstacle"))
        {
            return t;
        }

        if ((t.parent.name.Contains("Obstacle")))
        {
            return t.parent;
        }

        // Recurses from the parent, so each call climbs one level.
        return this.FindObstacle(t.parent);
    }

    /// <summary>
    /// Hides every renderer under the given transform and schedules each one to reappear
    /// separately.
    /// </summary>
    private void RenderHide(UnityEngine.Transform t)
    {
        UnityEngine.Renderer[] rs = t.GetComponentsInChildren<UnityEngine.Renderer>();
        foreach (UnityEngine.Renderer r in rs)
        {
            r.enabled = false;
            // Each renderer gets its own coroutine, so all of them reappear about 1 s later.
            base.StartCoroutine(EnableTimeRender(r));
        }
    }

    /// <summary>
    /// Turns the renderer back on after 1 scaled second.
    /// </summary>
    private IEnumerator EnableTimeRender(UnityEngine.Renderer r)
    {
        yield return new UnityEngine.WaitForSeconds(1f);
        r.enabled = true;
    }

    /// <summary>
    /// An endless check every 0.1 s: it casts a line from 3 units in front of the main camera to 2
    /// units above the runner on the Section layer, and hides the obstacle it hits.
    /// </summary>
    private IEnumerator CheckCameraToObject()
    {
        while (true)
        {
            UnityEngine.Vector3 start = UnityEngine.Camera.main.transform.position + UnityEngine.Camera.main.transform.forward * (3);
            UnityEngine.Vector3 target = new UnityEngine.Vector3(CharactorPos.position.x, CharactorPos.position.y + 2,
                CharactorPos.position.z);
            UnityEngine.RaycastHit hitInfo;
            // Only the Section layer can block the view and be hidden.
            if (UnityEngine.Physics.Linecast(start, target, out hitInfo, 1 << UnityEngine.LayerMask.NameToLayer("Section")))
            {
                this.RenderHide(this.FindObstacle(hitInfo.collider.transform));
            }
            yield return new UnityEngine.WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Retires the current deck character. It counts the out, closes the old model, credits the
    /// attacker, and then either spawns the next queued character or marks the mission over. It
    /// ends by refreshing the mission info and gold UI.
    /// </summary>
    public override void ChangeToOtherCharacter(ControllerType type)
    {
        // The passive alarm is hidden before the swap so it is not left over the new character.
        m_PassiveAlarm.SetActive(false);

        bool isMissionOver = false;

        // Without a record the method returns early, so no UI update happens.
        CharacterRecord _record = InGameManager.instance.FindCharacterRecord(this.gameObject);
        if (_record != null)
        {
            // m_OutCount rises on every call that finds a record, last character included.
            _record.m_OutCount++;
           
            // 모든 캐릭터 사망시
            if (InGameManager.instance.m_CharacterTest == false && InGameManager.instance.IsAllCharacterDead(this.gameObject) == true)
            {
                isMissionOver = true;
            }
        }
        else
        {
            // This early return skips the attacker credit and UI refresh as well.
            return;
        }

        // 다른 캐릭터가 있다면 넘어간다.
        if (!isMissionOver)
        {
            // The offset moves first, so the deck lookups below read the incoming character.
            m_CurCharacterOffset++;
            
            UnityEngine.GameObject obj = this._playerGameObject;
            RemoveDeckInfo();

            UnityEngine.Vector3 pos = obj.transform.position;
            UnityEngine.Vector3 parentRotation = _playerGameObject.transform.eulerAngles;
            UnityEngine.Vector3 parentLocalRotation = _playerGameObject.transform.localEulerAngles;

            // Every trigger parameter is cleared before TagDie is played, so a queued trigger
            // cannot override the death state.
            foreach (UnityEngine.AnimatorControllerParameter parameter in obj.GetComponent<UnityEngine.Animator>().parameters)
            {
                obj.GetComponent<UnityEngine.Animator>().ResetTrigger(parameter.nameHash);
            }
            // The old model keeps playing TagDie after detaching, until its delayed destroy.
            obj.GetComponent<UnityEngine.Animator>().Play("TagDie");

            // The existing comment explains why the attacker is credited before the next character
            // spawns.
            if (m_Attacker != null)
            {
                // 킬카운트
                m_Attacker.UpdateKillCount();
                // 킬카운트 업데이트 이후에=> 다른 캐릭터 생성 => 그 캐릭터가 공격당할 가능성도 있다 => 그러므로 여기서 미션 카운트 업데이트
                m_Attacker.UpdateMissionCountOnBattle();
            }

            // Detaching lets the old model stay in place while the runner moves on.
            obj.transform.parent = null;

            // Destroyed 3 s later so the death animation stays visible.
            UnityEngine.Object.Destroy(obj.gameObject, 3f);
            _playerGameObject = null;

            // Only the player controller type swaps in a new model. Any shield is broken first, as
            // on resurrection.
            if (type == ControllerType.Player)
            {
                if (this._Skill != null)
                {
                    RMSkill_JH_A sc = this._Skill as RMSkill_JH_A;
                    if (sc && sc.onShieldDamaged2(float.MaxValue) == false)
                    {
                        this._Skill.Finish();
                        UnityEngine.Object.Destroy(this._Skill);
                    }
                }

                if (InGameManager.instance.m_CharacterTest == false )
                {
                    // The next model comes from the queue filled in deck order by
                    // MakeCharacterList.
                    RunPlayer.SCharacter nextCharacter = m_SCharacterQueue.Dequeue();
                    _playerGameObject = nextCharacter.Model;
                    characterBaseData = _playerGameObject.GetComponent<CharacterBaseData>();

                    SpawnCharacter("Player", nextCharacter.Index, pos, AutoCotrol.AIType.New, false);

                    // 내비게이션 스폰처리
                    SetActionInfo(m_CurCharacterOffset);

                    _record.m_CharacterType = (eCharacters)nextCharacter.Index;
                    SetCharacterType((eCharacters)(nextCharacter.Index));

                    StartCoroutine(SetAngles(parentRotation, parentLocalRotation));

                    // The new character's steps come from its deck entry's nametag grade at the
                    // advanced offset.
                    PlateStep = (short)m_UserInfo.deck_list[m_CurCharacterOffset].nametag_grade;

                    SetNameColor();

                    StartCoroutine(StartNewCharacter(pos, parentRotation));
                }
                else
                {
                    // Character test mode spawns the fixed test index through Spawn instead of the
                    // queue.
                    Spawn("Player", InGameManager.instance.m_CharacterTestIndex, pos, AutoCotrol.AIType.New, true);

                    // 내비게이션 스폰처리
                    SetActionInfo(m_CurCharacterOffset);

                    _record.m_CharacterType = (eCharacters) InGameManager.instance.m_CharacterTestIndex;
                    SetCharacterType((eCharacters)InGameManager.instance.m_CharacterTestIndex);

                    StartCoroutine(SetAngles(parentRotation, parentLocalRotation));
                    PlateStep = (short)m_UserInfo.deck_list[m_CurCharacterOffset].nametag_grade;
                    
                    SetNameColor();
                }

                // The new character is alive, and the mission resurrection flag is set.
                m_ResurrectionOnMissionMode = true;
                _isDie = false;
            }
        }
        else
        {
            // When the mission is over, the attacker is still credited with the kill and mission
            // count.
            if (m_Attacker != null)
            {
                m_Attacker.UpdateKillCount();
                m_Attacker.UpdateMissionCountOnBattle();
            }
        }

        // Int32.MaxValue marks that no record index was found; the UI update is skipped then.
        int _idx = InGameManager.instance.FindCharacterRecordIndex(this.gameObject);
        if (_idx != Int32.MaxValue)
        {
            SingleObject<InGameUIMgr>.instance.UpdateMissionModeInfo(InGameManager.instance.GetCharacterRecord(_idx));
        }

        // Gold UI refreshes on every call that found a record.
        SingleObject<InGameUIMgr>.instance.SetPlusGold();
    }
    #endregion

    #region Ending

    /// <summary>
    /// Public entry to the end-line coroutine.
    /// </summary>
    public void ProcessEndLine()
    {
        StartCoroutine(GameEndLine());
    }

    /// <summary>
    /// Pre-spawns every deck character after the first as a hidden model and queues them in deck
    /// order. The character at index 0 is the one spawned through Spawn.
    /// </summary>
    protected override void MakeCharacterList(int index = 0)
    {
        // Starts at 1; a costume missing from the meta data is skipped, so the queue can be
        // shorter than the deck.
        for (int i = 1; i < GameConnector.Instance.GameInfo.CharacterType.Count; i++)
        {
            MTB_COSTUME_MST charObj = MetaData.instance.mMetaCharacterData.meta_costume_list.Find(p => p.costume_idx.Equals(
                GameConnector.Instance.GameInfo.CharacterType[i]));

            if(charObj != null)
            {
                RunPlayer.SCharacter characterData;
                characterData.Index = GameConnector.Instance.GameInfo.CharacterType[i];
                characterData.Model = SpawnCharacter("Character", GameConnector.Instance.GameInfo.CharacterType[i],
                    ResourceUtil.GetResourceName(charObj.cos_image), UnityEngine.Vector3.zero, AutoCotrol.AIType.Basic, true);
                // Models are hidden until a swap or revival dequeues them.
                characterData.Model.SetActive(false);
                m_SCharacterQueue.Enqueue(characterData);
            }
        }
    }

    /// <summary>
    /// Outside the infinity tutorial every state passes; inside it, only the step the manager is
    /// waiting for.
    /// </summary>
    private bool IsTutorialState(TutorialState state)
    {
        if (UserData.isInfinityTutorial && InGameManager.instance.m_TutorialState == state)
        {
            return true;
        }

        if (!UserData.isInfinityTutorial)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Outside the mission tutorial, moving right is always allowed. Inside it, only at step 8 with
    /// the tutorial's swipe-right flag set.
    /// </summary>
    private bool IsTutorialStateMissionMoveToRight()
    {
        if (UserData.isMissionTutorial)
        {
            if (SingleObject<TutorialMgr>.instance.CurMissionTutorial == TutorialMgr.eMissionTutorialStep.STEP_8)
            {
                if (SingleObject<InGameUIMgr>.instance.Tutorial != null)
                {
                    if(SingleObject<InGameUIMgr>.instance.Tutorial.GetSwipeRight())
                        return true;
                }
            }
        }

        if (!UserData.isMissionTutorial)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The left-move counterpart, allowed in the mission tutorial only at step 29 with swipe-left
    /// set.
    /// </summary>
    private bool IsTutorialStateMissionMoveToLeft()
    {
        if (UserData.isMissionTutorial)
        {
            if (SingleObject<TutorialMgr>.instance.CurMissionTutorial == TutorialMgr.eMissionTutorialStep.STEP_29)
            {
                if (SingleObject<InGameUIMgr>.instance.Tutorial != null)
                {
                    if (SingleObject<InGameUIMgr>.instance.Tutorial.GetSwipeLeft())
                        return true;                       
                }
            }
        }

        if (!UserData.isMissionTutorial)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Ends a tutorial win: the runner stops, the clear animation plays, the manager's end line
    /// runs, the camera is set for manual play, and the clear music starts.
    /// </summary>
    public void WinOnTutorial()
    {
        Speed = 0f;
        speedAdded = 0f;
        bInStop = true;
        animator.Clear();
        animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_EndLine);
        InGameManager.instance.EndLine();

        if (AutoPlay == false)
        {
            CameraController.instance.distance = 10.6f;
            CameraController.instance.height = 1.3f;
        }

        SoundPlayer.Instance.PlaySound("BGM/ingame_clear_bgm", 1.0f, base.transform.position, 0f);
    }

    /// <summary>
    /// Read by other code to tell an attack kill from other endings.
    /// </summary>
    public bool GetDamateToAttack()
    {
        return m_DamageToAttack;
    }

    /// <summary>
    /// A bought revival: the dead model is replaced by the next queued character at the same pose.
    /// Steps and instance-item grades are restored, infinity speed resumes, and god mode starts.
    /// </summary>
    public void ProcessResurrectionOnPurchase()
    {
        UnityEngine.GameObject obj = _playerGameObject;
        UnityEngine.Vector3 pos = obj.transform.position;
        UnityEngine.Vector3 parentRotation = _playerGameObject.transform.eulerAngles;
        UnityEngine.Vector3 parentLocalRotation = _playerGameObject.transform.localEulerAngles;

        // Unlike the mission swap, the old model is destroyed at once, with no death animation
        // delay.
        obj.transform.parent = null;
        UnityEngine.Object.Destroy(obj);
        _playerGameObject = null;

        bInStop = false;
        _isDie = false;

        // Dequeues the next prepared model, so each bought revival uses one queued character.
        RunPlayer.SCharacter nextCharacter = m_SCharacterQueue.Dequeue();
        _playerGameObject = nextCharacter.Model;
        characterBaseData = _playerGameObject.GetComponent<CharacterBaseData>();

        SpawnCharacter("Player", nextCharacter.Index, pos, AutoCotrol.AIType.New, false);
        StartCoroutine(SetAngles(parentRotation, parentLocalRotation));

        // m_CurCharacterOffset is not advanced here, so the steps come from the deck entry at the
        // current offset.
        PlateStep = (short)m_UserInfo.deck_list[m_CurCharacterOffset].nametag_grade;
        InGameManager.instance.ProcessNameGradeInstanceItem();
        SetNameColor();

        // Resumes at the last infinity speed step rather than normalSpeed.
        SetSpeed(m_SpeedOnInfinity);
        startGODMode();

        // The magnet effect is recreated for the new model when a magnet skill exists.
        if (_SkillMagnet != null && _SkillMagnet is RMItem_Magnet)
        {
            _SkillMagnet.CreateMagnetEffect();
        }
    }

    /// <summary>
    /// Ends the race. It restores time, stops the runner, waits for every living runner to land,
    /// closes the line, picks camera, animation and music by mode and outcome, and opens the
    /// results 3 s later.
    /// </summary>
    private IEnumerator GameEndLine()
    {
        // Restores normal time in case a freeze was running.
        UnityEngine.Time.timeScale = 1.0f;

        onFinishDash();
        InGameManager.instance.removeAllTargetMark();
        InGameManager.instance.chaser_Disappear(0f);

        Speed = 0.0f;
        speedAdded = 0.0f;
        bInStop = true;

        // Waits frame by frame while any living runner is airborne, so the ending never starts
        // mid-jump.
        while (true)
        {
            bool ok = false;
            foreach (RunPlayer p in InGameManager.instance.m_Players)
            {
                if (p._isDie == false && p.bInAir == true)
                    ok = true;
            }
            if (ok == true)
            {
                yield return null;
                continue;
            }

            break;
        }

        // Running stops only after everyone has landed.
        bRunning = false;

        InGameManager.instance.EndLine();

        // Mission outcome: a win plays the clear camera, animation and music. A loss plays one of
        // three deaths, chosen by the damage flags.
        if (InGameManager.instance.IsMissionMode())
        {
            if (InGameManager.instance.GetMissionModeWin())
            {
                CameraCinematic.Instance.CameraPlay(CameraType.CameraClear, true);
                animator.Clear();
                SoundPlayer.Instance.Mute(true);
                SoundPlayer.Instance.PlaySound("BGM/ingame_clear_bgm", 1.0f, base.transform.position, 0f);
            }
            else
            {
                // Name die 구분
                if (m_DamageToAttack == true)
                {
                    // Attack kills get the nameplate death; otherwise the obstacle-death camera is
                    // used, with the obstacle or time-out animation depending on m_DamageToObject.
                    CameraCinematic.Instance.CameraPlay(CameraType.CameraNameplateDie, true);
                    animator.NameplateDie();
                }
                else
                {
                    CameraCinematic.Instance.CameraPlay(CameraType.CameraObstacleDie, true);
                    if(m_DamageToObject == true)
                    {
                        animator.ObstacleDie();
                    }
                    else
                    {
                        animator.TimeOut();
                    }
                }
                SoundPlayer.Instance.Mute(true);
                SoundPlayer.Instance.PlaySound("BGM/ingame_gameover_bgm", 1.0f, base.transform.position, 0f);
            }
        }
        else if (InGameManager.instance._Mode == eGAME_METHOD.INFINITY)
        {
            // An infinity run always ends with the obstacle death.
            CameraCinematic.Instance.CameraPlay(CameraType.CameraObstacleDie, true);
            animator.ObstacleDie();
            SoundPlayer.Instance.Mute(true);
            SoundPlayer.Instance.PlaySound("BGM/ingame_gameover_bgm", 1.0f, base.transform.position, 0f);
        }
        else
        {
            animator.Clear();
            SoundPlayer.Instance.Mute(true);
            SoundPlayer.Instance.PlaySound("BGM/ingame_clear_bgm", 1.0f, base.transform.position, 0f);
        }

        // The results window gets the manager's win flag after a 3 s delay.
        StartCoroutine(OpenResultWindow(InGameManager.instance.GetMissionModeWin()));
    }

    /// <summary>
    /// Time-up ending. It resets time, ends any dash, clears marks and chasers, stops speed, plays
    /// clear or time-out, waits for the run state on the ground, then calls EndGame.
    /// </summary>
    public IEnumerator TimeOut(bool isClear)
    {
        // Unlike GameEndLine, bInStop is not set here.
        UnityEngine.Time.timeScale = 1.0f;
        onFinishDash();

        InGameManager.instance.removeAllTargetMark();
        InGameManager.instance.chaser_Disappear(0f);

        Speed = 0.0f;
        speedAdded = 0.0f;

        // Camera distance and height change only for manual play.
        if (AutoPlay == false)
        {
            CameraController.instance.distance = 11.6f;
            CameraController.instance.height = 1.3f;
        }

        animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_TimeOut);

        if (isClear == true)
        {
            animator.Clear();

            SoundPlayer.Instance.Mute(true);
            SoundPlayer.Instance.PlaySound("BGM/ingame_clear_bgm" , 1.0f, base.transform.position, 0f);
        }
        else
        {
            animator.TimeOut();
            SoundPlayer.Instance.Mute(true);
            SoundPlayer.Instance.PlaySound("BGM/ingame_gameover_bgm", 1.0f, base.transform.position, 0f);
        }
              
        // && binds before ||: it keeps waiting while the run state is not active, or while the
        // height matches neither ground nor section contact.
        while (  animator.isState(RunPlayerAnimation.runState) == false
            || contactYGround != currentHeight && contactYSection != currentHeight )
        {
            yield return null;
        }

        // EndGame runs once the animation has returned to running on a surface.
        InGameManager.instance.EndGame();

        yield return null;
    }

    /// <summary>
    /// Resumes the game after revival: normal time, control on, normal speed, the run animation,
    /// and the music restarted without mute.
    /// </summary>
    IEnumerator IRevival()
    {
        UnityEngine.Time.timeScale = 1.0f;
        InGameManager.instance.ResumGame();
        CanControlCharactor = true;
        SetSpeed(normalSpeed);
        animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
        animator.Run();
        SoundPlayer.Instance.Mute(false);
        SoundPlayer.Instance.PlayMusic("BGM/ingame_play_bgm", true, false, true, 3.0f);
        yield return null;
    }

    /// <summary>
    /// Pause freezes only this runner's animation; resume restores the run rate, not the previous
    /// one.
    /// </summary>
    protected override void OnClickPause()
    {
        animator.setSpeed(0f);
    }

    protected override void OnClickResume()
    {
        animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
    }

    /// <summary>
    /// Flips the local flag and applies it to this object.
    /// </summary>
    void OnAuto()
    {
        _ui_pushAutoButton = !(_ui_pushAutoButton);

        Util.SetAutoPlay(this.gameObject, _ui_pushAutoButton);
    }

    /// <summary>
    /// Delays the results window by 3 scaled seconds.
    /// </summary>
    IEnumerator OpenResultWindow(bool result = false)
    {
        yield return new UnityEngine.WaitForSeconds(3f);
        SingleObject<InGameUIMgr>.instance.OpenResultWindow(result);
    }
    #endregion


    /// <summary>
    /// The attack button. Item hazards, mission start, tutorial steps and attack state gate it;
    /// then it strikes a locked, attackable, living target or swings at nothing.
    /// </summary>
    void OnAttack()
    {
        if (m_banana == true || this.m_hammer == true)
            return;

        // No attacks before the mission has started.
        if (InGameManager.instance._isMissioStart == false)
        {  
            return;
        }

        // In the mission tutorial only steps 20 and 30 allow attacking.
        if (UserData.isMissionTutorial && SingleObject<TutorialMgr>.instance.CurMissionTutorial != TutorialMgr.eMissionTutorialStep.STEP_20
            && SingleObject<TutorialMgr>.instance.CurMissionTutorial != TutorialMgr.eMissionTutorialStep.STEP_30)
        {
            return;
        }
        if(!IsAttackState())
        {
            return;
        }

        // A locked target must be attackable and alive. Tutorial progress advances before the
        // strike.
        if (LockTarget != null && LockTarget._isPossibleAttack)
        {
            if (LockTarget._isDie == false)
            {
                if(UserData.isMissionTutorial)
                {
                    if (SingleObject<TutorialMgr>.instance.CurMissionTutorial == TutorialMgr.eMissionTutorialStep.STEP_20
                        || SingleObject<TutorialMgr>.instance.CurMissionTutorial == TutorialMgr.eMissionTutorialStep.STEP_30)
                    {
                        ProcessTutorial();
                    }
                }
                AttackTarget = LockTarget;
                animator.Attack();
            }
        }
        else if(!bInAir && !bInSliding)
        {
            // Without a valid lock the swing plays only on the ground and not while sliding.
            animator.Attack();
        }
    }

    /// <summary>
    /// Applies this runner's attack to a target. It lowers the target's steps with possible
    /// criticals, then either damages and freezes it or knocks it out, resurrecting it or swapping
    /// its character. The target's attacker is cleared at the end.
    /// </summary>
    public override void PlayAttack(RunPlayer target, float attackVal)
    {
        // A target in god mode takes nothing, and its aim callback does not fire.
        if (target.GodMode)
        {
            return;
        }

        // The aim callback fires before the death check, so a dead target still gets it.
        target.Aim.OnClickBtn1();

        if (target._isDie)
        {
            return;
        }

        // The target's avoid passive is rolled only in missions outside the tutorial.
        if(InGameManager.instance.IsMissionMode() && UserData.isMissionTutorial == false)
        {
            float f_result1 = target.GetPassiveSkillValue(PassiveSkill.AvoidAttack);
            if (f_result1 > 0)
            {
                int rand = UnityEngine.Random.Range(1, 101);
                if (rand <= (int)f_result1)
                {
                    // UI 표시자 생성
                    target.ShowPassiveSkillAlarm(34504);

                    return;
                }
            }

        }

        // 스킬 표시자 삭제
        if(SingleObject<InGameUIMgr>.instance.Tutorial.GetAttackEffectVisible())
        {
            // The attack marker is hidden on the first attack that gets this far.
            SingleObject<InGameUIMgr>.instance.Tutorial.SetAttackEffectVisible(false);
        }

        // Every landed attack costs one step before the critical roll.
        target.PlateStep--;
        // With the critical instance item, its percent adds to the critical passive: 10 + 15 gives
        // 25, so rolls 1-25 cost a second step.
        int instanceResult = InGameManager.instance.CheckInstanceItem(InstanceItem.IncreaseCritical);
        if (instanceResult != int.MaxValue)
        {
            float f2_result = GetPassiveSkillValue(PassiveSkill.Critical);
            
            if (f2_result > 0)
            {
                // The alarm shows only when the passive contributes; an item-only critical removes
                // the step silently.
                int rate = instanceResult + (int)f2_result;

                int rand = UnityEngine.Random.Range(1, 101);
                if (rate >= rand)
                {
                    ShowPassiveSkillAlarm(34503);

                    target.PlateStep--;
                }
            }
            else
            {
                // Without the passive, the instance item's percent alone is the critical chance.
                int rand = UnityEngine.Random.Range(1, 101);
                if (rand <= instanceResult)
                {
                    target.PlateStep--;
                }
            }
        }
        else
        {
            // Without the instance item, the passive percent alone decides the critical.
            float f_result1 = GetPassiveSkillValue(PassiveSkill.Critical);
            if (f_result1 > 0)
            {
                int rand = UnityEngine.Random.Range(1, 101);
                if (rand <= (int)f_result1)
                {
                    ShowPassiveSkillAlarm(34503);

                    target.PlateStep--;
                }
            }
        }

        // Pinned at 0, so a double step on the last plate does not go negative.
        if (target.PlateStep < 0)
        {
            target.PlateStep = 0;
        }

        // Steps remaining: the target plays damage, updates its name color, and gets the nameplate
        // freeze.
        if (target.PlateStep > 0)
        {
            SoundPlayer.Instance.PlaySound("ingame_attack_effect_01", 1.0f, CharactorPos.position, 0f); 
            target.animator.Damage();

            target.SetNameColor();

            StartCoroutine(I_Freeze(target,
                GameConnector.Instance.mParameters.freeze_attack_nameplate_timescale,
                GameConnector.Instance.mParameters.freeze_attack_nameplate_step_1,
                GameConnector.Instance.mParameters.freeze_attack_nameplate_step_2,
                GameConnector.Instance.mParameters.freeze_attack_nameplate_step_3, true));
        }
        else
        {
            SoundPlayer.Instance.PlaySound("ingame_out_effect_01", 1.0f, CharactorPos.position, 0f);

            // Out of steps: the target may resurrect like in onDamage. Otherwise it dies, and an
            // NPC swaps to its next character.
            bool resurect = target.ProcessResurrectionOnMissionMode();
            if (resurect == true)
            {
                RMDebug.Log("Resurrection is Enabled");
                target.ShowPassiveSkillAlarm(34502);

                // 내비게이션 부활처리
                target.SetActionInfo(target.GetCharacterOffset());
                // 체이서 해방
                if ((target.Skill) != (UnityEngine.Object)null)
                {
                    RMSkill_JH_A sc = (target.Skill) as RMSkill_JH_A;
                    if (sc && sc.onShieldDamaged2(float.MaxValue) == false)
                    {
                        (target.Skill).Finish();
                        UnityEngine.Object.Destroy(target.Skill);
                    }
                }

                target.SetAttacker(null);
                target.startGODMode();
            }
            else
            {
                // Death here is set on the target directly. Only NPC targets are told to swap
                // characters.
                target.animator.NameplateDie();
                target._isDie = true;
                if(target is NPCController)
                {
                    ((NPCController)target).ProcessChangeToOtherCharacterNPC();
                }
            }

            CameraController.instance.setCameraShakeImpulseValue(1);

            StartCoroutine(I_Freeze(target,
                GameConnector.Instance.mParameters.freeze_attack_die_timescale,
                GameConnector.Instance.mParameters.freeze_attack_die_step_1,
                GameConnector.Instance.mParameters.freeze_attack_die_step_2,
                GameConnector.Instance.mParameters.freeze_attack_die_step_3, true));
        }

        // Cleared on every path that reached the step change.
        target.SetAttacker(null);
    }

    /// <summary>
    /// A hit-stop. After st_1 it slows time to ts and stretches the fixed and maximum delta by
    /// 1/ts; after st_2 it sets 0.7; after st_3 it restores 1 and multiplies both deltas back by
    /// ts. With ext it holds the ATTACKING bit during the first two phases.
    /// </summary>
    public IEnumerator I_Freeze(RunPlayer target, float ts, float st_1, float st_2, float st_3, bool ext = true)
    {
        // ext decides whether ATTACKING is set now and cleared after the slow phase.
        if (ext == true)
        {
            CharacterStatus |= EStatus.ATTACKING;
        }
        if (UnityEngine.PlayerPrefs.GetInt("rm_set_vibration") == 1)
        {
            UnityEngine.Handheld.Vibrate();
        }
        // WaitForSeconds uses scaled time, so st_2 lasts st_2 / ts real seconds once time is
        // slowed.
        yield return new UnityEngine.WaitForSeconds(st_1);
        UnityEngine.Time.timeScale = ts;
        // With ts 0.2, a fixed delta of 0.02 becomes 0.1; the final multiply brings it back to
        // 0.02.
        UnityEngine.Time.fixedDeltaTime = UnityEngine.Time.fixedDeltaTime / 1.0f / ts;
        UnityEngine.Time.maximumDeltaTime = UnityEngine.Time.maximumDeltaTime / 1.0f / ts;
        // The ATTACKING bit stays set through the slowest phase.
        yield return new UnityEngine.WaitForSeconds(st_2);
        // An intermediate speed between the freeze and full speed.
        UnityEngine.Time.timeScale = 0.7f;
        if (ext == true)
        {
            CharacterStatus &= ~EStatus.ATTACKING;
        }
        yield return new UnityEngine.WaitForSeconds(st_3);
        // Time and both deltas are restored only after the last wait, so stopping the coroutine
        // early would leave them changed.
        UnityEngine.Time.timeScale = 1.0f;
        UnityEngine.Time.fixedDeltaTime *= ts;
        UnityEngine.Time.maximumDeltaTime *= ts;
    }

}
