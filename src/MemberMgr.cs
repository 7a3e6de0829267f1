/*
 * Runs a character-selection scene. Awake builds a scrollable strip of character items and a
 * matching row of 3D background models. Both rows use the same order: open characters the user
 * owns come first, then open characters the user does not own, each group sorted by cha_view.
 * Because of this, one index, NowCenter, names the same character in CharacterParent,
 * BGCharacterParent and CharacterAnims. When the strip centers an item, NowCenter changes and
 * Update walks the SplineAnimator toward a spline time derived from it, then SetSelectInfo redraws
 * the grade, star, skill and costume panels for the centered costume. Upgrade and purchase clicks
 * check the balance, send a NetManager request, and refresh the panels in the reply callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using GALBENO.PACKET;

/// <summary>
/// Awake stores this object in the static instance field, which Update also reads, so the most
/// recently awakened copy is the one everyone uses.
/// </summary>
public class MemberMgr : SceneBase
{
	/// <summary>
	/// Animator of each background model, in the shared order. SetBGCharacter fills it, and
	/// ChangeCostume replaces the entry at NowCenter when that model is rebuilt.
	/// </summary>
	public Animator[] CharacterAnims;

	/// <summary>
	/// Update moves this spline follower's passedTime toward the value that belongs to NowCenter.
	/// </summary>
	public SplineAnimator SelectCharacter;

	public UICenterOnChild SelectMemeberScrollView;

	/// <summary>
	/// Prefab for padding items named "Temp". Two are placed before the real items and two after,
	/// which is why code subtracts 2 from a scroll child index to get a character index.
	/// </summary>
	public GameObject ScrollCharacterTemp;
	public GameObject ScrollCharacterItem;
	public GameObject ScrollCharacterItemParent;
	/// <summary>
	/// Character nodes of the real scroll items in scroll order. Entry i belongs to child i+2 of
	/// ScrollCharacterItemParent; MoveScroll and SetCharacterCenter center an item through its
	/// parent.
	/// </summary>
	public GameObject[] CharacterParent;


	public GameObject BGCharacterItem;
	public GameObject BGCharacterItemParent;
	/// <summary>
	/// Character nodes of the background models, in the same order as CharacterParent.
	/// SetSelectInfo reads the current costume from the MakeCharacter on entry NowCenter.
	/// </summary>
	public GameObject[] BGCharacterParent;

	public UISprite NameTagBackground;
	public UILabel NameGradeLbl;

	/// <summary>
	/// Star sprites on two panels. The owned branch indexes them up to costume_max_star_grade minus
	/// 1 and the unowned branch indexes 0 to 4, so both arrays need at least that many entries.
	/// </summary>
	public UISprite[] StarGrade;
	public UILabel StarGradeLbl;
	public UILabel ACMaxLbl;
	public UILabel ACRechargeLbl;

	public SkillItem CharacterSkill1;
	public SkillItem CharacterSkill2;

	public SkillItem CostumeSkill1;
	public SkillItem CostumeSkill2;

	public GameObject CostumeGrid;
	public GameObject CostumeItem;

	public UISprite[] InfoStar;
	public UILabel InfoNameLbl;

	public UILabel SelectCharacterNameLbl;

	/// <summary>
	/// Last item the scroll view centered. A repeat center event for the same object is ignored.
	/// </summary>
	private GameObject NowCenterObj;

	private float[] CharacterPos = {
		0.00f, 0.10f, 0.20f, 0.30f, 0.40f, 0.50f, 0.60f, 0.70f, 0.80f, 0.90f, 1f, 1.1f, 1.2f, 1.3f, 1.4f
	};

	/// <summary>
	/// Spline-time step per character. Update aims for 0.02*c - 0.001348*(c-1); for c = 3 that is
	/// 0.06 - 0.002696 = 0.057304, and c = 0 is forced to 0.
	/// </summary>
	private float CharacterPosX = 0.02f;

	/// <summary>
	/// True while Update is moving the spline to the centered character.
	/// InfoPanelScrollViewOnCenter sets it and Update clears it on arrival.
	/// </summary>
	private bool isGo = false;
	/// <summary>
	/// Makes Update capture passedTime once at the start of each walk, so the per-frame step stays
	/// the same for the whole walk.
	/// </summary>
	private bool isSetOriginal = false;
	private float OriginalPassedTime = 0;
	/// <summary>
	/// Target yaw for the running models: -90 when moving to a higher index, 90 otherwise.
	/// </summary>
	private int Rotation = 0;

	/// <summary>
	/// Number of meta characters with status 1 or 2. MoveScroll uses it to bound how far right the
	/// strip may go.
	/// </summary>
	private int OpenCharacterCount = -1;
	/// <summary>
	/// Index of the centered character in the shared order. It is -1 until the first center event,
	/// and SetSelectInfo does nothing while it is -1.
	/// </summary>
	public int NowCenter = -1;

	/// <summary>
	/// Costume shown by the centered background model. OnEnable treats -1 as "nothing selected
	/// yet".
	/// </summary>
	public int NowSelectCostumeIndex = -1;

	private bool isSkillTimeCheck = false;

	/// <summary>
	/// Copies of the mark_date of the character's two skills and of the costume's first skill. For
	/// an unowned costume SetSelectInfo sets all three to the same fixed constant.
	/// </summary>
	public DateTime Skill1UpTime;
	public DateTime Skill2UpTime;
	public DateTime Skill3UpTime;

	private TimeSpan Skill1ChargeTime;	
	private TimeSpan Skill2ChargeTime;	
	private TimeSpan Skill3ChargeTime;

	public GameObject NameGradeUpPopup;
	public GameObject StarGradeUpPopup;
	public GameObject SkillInfoPopup;
	public GameObject NotSkillInfoPopup;
	public GameObject FinishSkillInfoPopup;

	public UISprite SkillAlarmSp;

	public UISprite InfoSkill1Sp;
	public UISprite InfoSkill2Sp;

	public GameObject BuyCostumeBtn;
	public UISprite BuyCostumeSp;
	public UILabel BuyCostumeLbl;

	public GameObject NameGradeUpBtn;
	public UISprite NameGradeLock;
	public UISprite NameUpgradeSp;
	public UILabel NameUpgradeLbl;

	public GameObject StarGradeUpBtn;
	public UISprite StarGradeLock;
	public UISprite StarUpgradeSp;
	public UILabel StarUpgradeLbl;

	public UIToggle NameTagTg;
	public UIToggle StarGradeTg;
	public UIToggle SkillTg;

	/// <summary>
	/// Speed factor for the spline walk. Each walk takes about 1/RunSpeed seconds whatever its
	/// distance.
	/// </summary>
	private float RunSpeed = 1.1f;

	/// <summary>
	/// Currency and price of the centered unowned costume. SetSelectInfo fills it and
	/// OnClickBuyCostume reads it.
	/// </summary>
	public BuyCostume BuyCostumeInfo = new BuyCostume();

	/// <summary>
	/// Pairs a currency type with a price. NameTagUpgrade and StarUpgrade have the same shape.
	/// </summary>
	public class BuyCostume
	{
		public eMONEY_TYPE Type { get; set; }
		public int Cost { get; set; }
	}

	/// <summary>
	/// Currency and cost of the next name-tag grade, looked up for the owned costume's current
	/// grade. OnClickNameGradeUp reads it.
	/// </summary>
	public NameTagUpgrade NameTagUpgradeInfo = new NameTagUpgrade();

	public class NameTagUpgrade
	{
		public eMONEY_TYPE Type { get; set; }
		public int Cost { get; set; }
	}

	/// <summary>
	/// Currency and cost of the next star grade, keyed by costume and current star grade.
	/// OnClickStarGradeUp reads it.
	/// </summary>
	public StarUpgrade StarUpgradeInfo = new StarUpgrade();

	public class StarUpgrade
	{
		public eMONEY_TYPE Type { get; set; }
		public int Cost { get; set; }
	}

	public static MemberMgr instance = null;

	/// <summary>
	/// GoodsMgr found in the scene during Awake. The shop callbacks go through GoodsMgr.instance,
	/// not this field.
	/// </summary>
	private static GoodsMgr goodsinstance;

	public GameObject Goods;

	public UISprite CharacterIconSp;

	public ConfirmPopup ConfirmPopUp;

	/// <summary>
	/// instance is set before the rows are built, so any code reached during the build already sees
	/// this object.
	/// </summary>
	void Awake()
	{
		instance = this;
		m_Scene = eScene.Member3D;
		m_Awake();

		// Routes scroll-view centering to InfoPanelScrollViewOnCenter, which drives NowCenter and
		// the spline walk.
		SelectMemeberScrollView.onCenter = InfoPanelScrollViewOnCenter;

		// The two builders must order characters the same way, so that one index addresses both
		// rows.
		SetScrollCharacter();
		SetBGCharacter();

		goodsinstance = FindObjectOfType(typeof(GoodsMgr)) as GoodsMgr;
		
		// When no GoodsMgr exists in the scene, a copy of the Goods prefab is created; the
		// returned object is not kept.
		if(!goodsinstance) 
		{
			GameObject goods = (GameObject) Instantiate(Goods);
		}
	}

	/// <summary>
	/// Character and grade saved when a cash name-tag purchase starts. SuccessBuyUpgrade sends them
	/// once the store returns a receipt. Both are -1 until then.
	/// </summary>
	public int CashBuyCharacterid = -1;
	public int CashBuyCharacterGrade = -1;

	/// <summary>
	/// Starts the out-game music if none is playing. When the previous scene was not InGame and
	/// nothing is selected yet, it only closes the loading window. Otherwise it restores the tab,
	/// redraws the panels and recenters one frame later.
	/// </summary>
	void OnEnable()
	{
		Destroy(SoundPlayer._envBgm);

		if(SoundPlayer._outBgm == null)
		{
			float delay;
			
			// PlaySound returns the delay factor through delay, and it scales the music volume.
			SoundPlayer._outBgm = SoundPlayer.Instance.PlaySound("BGM/outgame_main_bgm", true, 1, transform.position, out delay );
			SoundPlayer._outBgm.volume = SoundPlayer.musicVolume * delay;
		}

		// Both conditions must hold to exit early, so returning from InGame always restores the
		// tab, and so does re-enabling after a selection.
		if(!SingleObject<SceneMgr>.instance.BeforeScene.Equals(eScene.InGame) && NowSelectCostumeIndex == -1)
		{
			if(SingleObject<SceneMgr>.instance.GetLoadingWindow())
			{
				SingleObject<SceneMgr>.instance.SetLoadingWindow(false);
			}
			
			return;
		}

		if(SingleObject<SceneMgr>.instance.BeforeScene.Equals(eScene.InGame))
		{
			// MemeberTapIndex 1 opens the star tab, 2 opens the skill tab, and any other value
			// opens the name-tag tab. Both value and startsActive are set so the toggles agree.
			switch(SingleObject<SceneMgr>.instance.MemeberTapIndex)
			{
			case 1 :
				NameTagTg.value = false;
				StarGradeTg.value = true;
				SkillTg.value = false;
				NameTagTg.startsActive = false;
				StarGradeTg.startsActive = true;
				SkillTg.startsActive = false;
				break;
			case 2 :
				NameTagTg.value = false;
				StarGradeTg.value = false;
				SkillTg.value = true;
				NameTagTg.startsActive = false;
				StarGradeTg.startsActive = false;
				SkillTg.startsActive = true;
				break;
			default :
				NameTagTg.value = true;
				StarGradeTg.value = false;
				SkillTg.value = false;
				NameTagTg.startsActive = true;
				StarGradeTg.startsActive = false;
				SkillTg.startsActive = false;
				break;
			}
		}

		SetSelectInfo();

		// Centering runs in a coroutine so it happens a frame after OnEnable.
		StartCoroutine(SetCharacterCenter());
	}
	
	/// <summary>
	/// Waits one frame. If SceneMgr asked for a character, it finds the scroll child whose name
	/// matches MemberCharacterIndex (items are named by base costume index), shifts the spring
	/// target to it and centers it. After one more second it closes the loading window.
	/// </summary>
	IEnumerator SetCharacterCenter()
	{
		yield return 0;

		if(SingleObject<SceneMgr>.instance.MemberCharacterIndex != -1)
		{		
			int CharIdx = 0;
			for(int i = 0; i < ScrollCharacterItemParent.transform.childCount; i ++)
			{
				// The last matching child wins. When nothing matches, CharIdx stays 0 and the
				// first real item is centered.
				if(SingleObject<SceneMgr>.instance.MemberCharacterIndex.ToString() == ScrollCharacterItemParent.transform.GetChild(i).gameObject.name)
				{
					CharIdx = i - 2;
				}
			}
			
			// Each character index moves the target by 126 units; CharIdx 3 subtracts 378 from
			// target.x.
			SelectMemeberScrollView.transform.parent.GetComponent<SpringPanel>().target.x -= 126 * CharIdx;
			
			SelectMemeberScrollView.transform.parent.GetComponent<SpringPanel>().enabled = true;
			
			InfoPanelScrollViewOnCenter(CharacterParent[CharIdx].transform.parent.gameObject);

			// Reset so the request is applied only once.
			SingleObject<SceneMgr>.instance.MemberCharacterIndex = -1;
		}

		yield return new WaitForSeconds(1f);

		if(SingleObject<SceneMgr>.instance.GetLoadingWindow())
		{
			SingleObject<SceneMgr>.instance.SetLoadingWindow(false);
		}

	}

	void Update()
	{
		SkillUpTimeCheck();

		if(isGo)
		{
			if(!isSetOriginal)
			{
				OriginalPassedTime = SelectCharacter.passedTime;
				isSetOriginal = true;
			}

			int CenterPosition = instance.NowCenter;
			// With NowCenter 2, the target is 0.04 - 0.001348 = 0.038652.
			float NextPosition = instance.CharacterPosX * CenterPosition - 0.001348f * (CenterPosition - 1);

			if(CenterPosition == 0)
			{
				NextPosition = 0;
			}

			// Chooses direction. The step is (start minus target) times RunSpeed times frame time.
			// Starting at 0.1 for target 0.057304 gives 0.0469656 per second, so the walk arrives
			// in about 0.91 seconds.
			if(SelectCharacter.passedTime > NextPosition)
			{
				SelectCharacter.passedTime -= ( OriginalPassedTime - NextPosition ) * RunSpeed * Time.smoothDeltaTime;

				// Clamps to the target, then switches every model back to Idle and turns it to
				// face 180.
				if(SelectCharacter.passedTime <= NextPosition)
				{
					SelectCharacter.passedTime = NextPosition;

					for(int i = 0; i < instance.CharacterAnims.Length; i ++)
					{
						instance.CharacterAnims[i].Rebind();
						instance.CharacterAnims[i].SetBool("Run", false);
						
						instance.CharacterAnims[i].CrossFade("Idle", 0.1f);
						
						// Starts each tween from the model's current yaw, so the turn to 180 does
						// not snap back first.
						instance.CharacterAnims[i].transform.parent.GetComponent<TweenRotation>().from.y = instance.CharacterAnims[i].transform.parent.GetComponent<TweenRotation>().transform.eulerAngles.y;
						
						instance.MoveSplineObj(instance.CharacterAnims[i].transform.parent.GetComponent<TweenRotation>(), 180);
					}

					isGo = false;

				}
			}
			else
			{
				// Also covers passedTime equal to the target: the step is then zero, the check
				// below passes at once, and the walk ends.
				SelectCharacter.passedTime += (NextPosition - OriginalPassedTime) * RunSpeed * Time.smoothDeltaTime;
				
				if(SelectCharacter.passedTime >= NextPosition)
				{
					SelectCharacter.passedTime = NextPosition;
					
					for(int i = 0; i < instance.CharacterAnims.Length; i ++)
					{
						instance.CharacterAnims[i].Rebind();
						instance.CharacterAnims[i].SetBool("Run", false);
						
						instance.CharacterAnims[i].CrossFade("Idle", 0.1f);
						
						instance.CharacterAnims[i].transform.parent.GetComponent<TweenRotation>().from.y = instance.CharacterAnims[i].transform.parent.GetComponent<TweenRotation>().transform.eulerAngles.y;
						
						instance.MoveSplineObj(instance.CharacterAnims[i].transform.parent.GetComponent<TweenRotation>(), 180);
					}
					
					isGo = false;
				}
			}
		}
	}

	public void SkillUpTimeCheck()
	{
	}

	/// <summary>
	/// Lays out children at 130-unit steps: two Temp items, owned open characters, unowned open
	/// characters, two Temp items. With 3 characters, the Temp items sit at 0, 130, 650 and 780 and
	/// the characters at 260, 390 and 520.
	/// </summary>
	private void SetScrollCharacter()
	{
		int Posx = 0;

		for(int i = 0; i < 2; i ++)
		{
			GameObject tempScrollCharacterTemp = (GameObject) Instantiate(ScrollCharacterTemp);
			tempScrollCharacterTemp.transform.parent = ScrollCharacterItemParent.transform;
			tempScrollCharacterTemp.transform.localScale = new Vector3(1, 1, 1);
			tempScrollCharacterTemp.transform.localPosition = new Vector3(Posx, 0, 0);
			tempScrollCharacterTemp.transform.localEulerAngles = new Vector3(0, 0, 0);
			
			tempScrollCharacterTemp.name = "Temp";
			
			Posx += 130;
		}

		// Its count sizes tempCharacterParent, while the loops below accept any status other than
		// 0.
		var OpenCharacter = MetaData.instance.mMetaCharacterData.meta_char_list.FindAll(p => p.cha_status.Equals(1) || p.cha_status.Equals(2));

		OpenCharacterCount = OpenCharacter.Count;

		GameObject[] tempCharacterParent = new GameObject[OpenCharacter.Count];

		int CharacterIndex = 0;
		// i is used as a cha_view value, so characters are visited in cha_view order 0 to list
		// count minus 1.
		for(int i = 0; i < MetaData.instance.mMetaCharacterData.meta_char_list.Count; i ++)
		{
			var tempCharData = MetaData.instance.mMetaCharacterData.meta_char_list.Find(p => p.cha_view.Equals(i));
			
			if(!tempCharData.cha_status.Equals(0))
			{
				if(CharacterUtil.CheckMineCostume(tempCharData.cha_base_costume_idx))
				{
					GameObject tempItemObj = (GameObject) Instantiate(ScrollCharacterItem);
					tempItemObj.transform.parent = ScrollCharacterItemParent.transform;
					tempItemObj.transform.localScale = new Vector3(1, 1, 1);
					tempItemObj.transform.localPosition = new Vector3(Posx, 0, 0);
					tempItemObj.transform.localEulerAngles = new Vector3(0, 0, 0);
					
					// Naming the item by its base costume index lets SetCharacterCenter and
					// CheckSkillFinish find it by string.
					tempItemObj.name = tempCharData.cha_base_costume_idx.ToString();
					
					tempCharacterParent[CharacterIndex] = tempItemObj.transform.Find("Character").gameObject;					
					tempItemObj.transform.Find("Character").gameObject.GetComponent<MakeCharacter>().MakeCharacterModel(tempCharData.cha_base_costume_idx);
					
					Posx += 130;
					CharacterIndex ++;
					CharacterUtil.ChangeLayersRecursively(tempItemObj.transform, "Default");
				}
			}
		}

		// Second pass adds open characters the user does not own, after all the owned ones.
		for(int i = 0; i < MetaData.instance.mMetaCharacterData.meta_char_list.Count; i ++)
		{
			var tempCharData = MetaData.instance.mMetaCharacterData.meta_char_list.Find(p => p.cha_view.Equals(i));

			if(!tempCharData.cha_status.Equals(0))
			{
				if(!CharacterUtil.CheckMineCostume(tempCharData.cha_base_costume_idx))
				{
					GameObject tempItemObj = (GameObject) Instantiate(ScrollCharacterItem);
					tempItemObj.transform.parent = ScrollCharacterItemParent.transform;
					tempItemObj.transform.localScale = new Vector3(1, 1, 1);
					tempItemObj.transform.localPosition = new Vector3(Posx, 0, 0);
					tempItemObj.transform.localEulerAngles = new Vector3(0, 0, 0);
					
					tempItemObj.name = tempCharData.cha_base_costume_idx.ToString();

					tempCharacterParent[CharacterIndex] = tempItemObj.transform.Find("Character").gameObject;					
					tempItemObj.transform.Find("Character").gameObject.GetComponent<MakeCharacter>().MakeCharacterModel(tempCharData.cha_base_costume_idx);
					
					Posx += 130;
					CharacterIndex ++;
					CharacterUtil.ChangeLayersRecursively(tempItemObj.transform, "Default");
				}
			}
		}

		CharacterParent = tempCharacterParent;

		for(int i = 0; i < 2; i ++)
		{
			GameObject tempScrollCharacterTemp = (GameObject) Instantiate(ScrollCharacterTemp);
			tempScrollCharacterTemp.transform.parent = ScrollCharacterItemParent.transform;
			tempScrollCharacterTemp.transform.localScale = new Vector3(1, 1, 1);
			tempScrollCharacterTemp.transform.localPosition = new Vector3(Posx, 0, 0);
			tempScrollCharacterTemp.transform.localEulerAngles = new Vector3(0, 0, 0);
			
			tempScrollCharacterTemp.name = "Temp";
			
			Posx += 130;
		}

		// Runs last so the alarm sprites of every item exist.
		CheckSkillFinish();
	}

	/// <summary>
	/// Hides every alarm. Then, for each user character, it marks a LEVEL_UP skill as FINISH in
	/// UserData once its level-up time has passed, and shows the alarm on the scroll item named
	/// after that character's first costume. SkillAlarmSp is shown only for the selected character.
	/// </summary>
	private void CheckSkillFinish()
	{
		SkillAlarmSp.enabled = false;
		// Bounds skip the two padding children on each side.
		for(int i = 2; i < SelectMemeberScrollView.transform.childCount - 2; i ++)
		{
			SelectMemeberScrollView.transform.GetChild(i).transform.Find("Alarm").GetComponent<UISprite>().enabled = false;
		}

		for(int i = 0; i < UserData.instance.UserInfo.user.character_list.Count; i ++)
		{
			GameObject obj = (GameObject)SelectMemeberScrollView.transform.Find(UserData.instance.UserInfo.user.character_list[i].costume_list[0].costume_id.ToString()).gameObject;
			// skill_lv_up_time for this skill and level, compared below against elapsed seconds.
			var CharacterSkill1Level = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(UserData.instance.UserInfo.user.character_list[i].skill_list[0].skill_id) && p.skill_level.Equals(UserData.instance.UserInfo.user.character_list[i].skill_list[0].lv)).skill_lv_up_time;
			if(UserData.instance.UserInfo.user.character_list[i].skill_list[0].status.Equals(GALBENO.PACKET.eSKILL_STATUS_TYPE.LEVEL_UP))
			{
				var CurSkillUpTime = CharacterUtil.PeriodSecend(CharacterSkill1Level, UserData.instance.UserInfo.user.character_list[i].skill_list[0].mark_date);
				var timeSincelastClaim = UserData.instance.GetNowTime() - UserData.instance.UserInfo.user.character_list[i].skill_list[0].mark_date;
				// With a level-up time of 3600 and mark_date 3601 seconds ago, the skill becomes
				// FINISH; at exactly 3600 seconds it stays LEVEL_UP.
				if(timeSincelastClaim.TotalSeconds > CharacterSkill1Level)
				{
					UserData.instance.UserInfo.user.character_list[i].skill_list[0].status = GALBENO.PACKET.eSKILL_STATUS_TYPE.FINISH;
				}
			}

			// A second skill is checked only when its id is not -1.
			if(UserData.instance.UserInfo.user.character_list[i].skill_list[1].skill_id != -1)
			{
				var CharacterSkill2Level = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(UserData.instance.UserInfo.user.character_list[i].skill_list[1].skill_id) && p.skill_level.Equals(UserData.instance.UserInfo.user.character_list[i].skill_list[1].lv)).skill_lv_up_time;
				if(UserData.instance.UserInfo.user.character_list[i].skill_list[1].status.Equals(GALBENO.PACKET.eSKILL_STATUS_TYPE.LEVEL_UP))
				{
					var CurSkillUpTime = CharacterUtil.PeriodSecend(CharacterSkill2Level, UserData.instance.UserInfo.user.character_list[i].skill_list[1].mark_date);
					var timeSincelastClaim = UserData.instance.GetNowTime() - UserData.instance.UserInfo.user.character_list[i].skill_list[1].mark_date;
					if(timeSincelastClaim.TotalSeconds > CharacterSkill2Level)
					{
						UserData.instance.UserInfo.user.character_list[i].skill_list[1].status = GALBENO.PACKET.eSKILL_STATUS_TYPE.FINISH;
					}
				}
			}

			// A finished first skill is tested first; else-if keeps the same alarm from being set
			// twice.
			if(UserData.instance.UserInfo.user.character_list[i].skill_list[0].status.Equals(GALBENO.PACKET.eSKILL_STATUS_TYPE.FINISH))
			{
				obj.transform.Find("Alarm").GetComponent<UISprite>().enabled = true;

				if(UserData.instance.UserInfo.user.character_list[i].character_id.Equals(CharacterUtil.GetCharacterIndex(NowSelectCostumeIndex)))
				{
					SkillAlarmSp.enabled = true;
				}
			}
			else if(UserData.instance.UserInfo.user.character_list[i].skill_list[1].status.Equals(GALBENO.PACKET.eSKILL_STATUS_TYPE.FINISH))
			{
				obj.transform.Find("Alarm").GetComponent<UISprite>().enabled = true;
				
				if(UserData.instance.UserInfo.user.character_list[i].character_id.Equals(CharacterUtil.GetCharacterIndex(NowSelectCostumeIndex)))
				{
					SkillAlarmSp.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Builds the background models in the same owned-then-unowned, cha_view order as
	/// SetScrollCharacter, without padding, at 131-unit steps, and records each model's Animator.
	/// </summary>
	private void SetBGCharacter()
	{
		var OpenCharacter = MetaData.instance.mMetaCharacterData.meta_char_list.FindAll(p => p.cha_status.Equals(1) || p.cha_status.Equals(2));

		Animator[] tempCharacterAnims = new Animator[OpenCharacter.Count];
		GameObject[] tempBGCharacterParent = new GameObject[OpenCharacter.Count];

		int CharacterPosx = 0;
		int CharacterIndex = 0;
		for(int i = 0; i < MetaData.instance.mMetaCharacterData.meta_char_list.Count; i ++)
		{
			var tempCharData = MetaData.instance.mMetaCharacterData.meta_char_list.Find(p => p.cha_view.Equals(i));

			if(!tempCharData.cha_status.Equals(0))
			{
				if(CharacterUtil.CheckMineCostume(tempCharData.cha_base_costume_idx))
				{
					GameObject tempItemObj = (GameObject) Instantiate(BGCharacterItem);
					tempItemObj.transform.parent = BGCharacterItemParent.transform;
					tempItemObj.transform.localScale = new Vector3(1, 1, 1);
					tempItemObj.transform.localPosition = new Vector3(CharacterPosx, 0, 0);
					tempItemObj.transform.localEulerAngles = new Vector3(0, 0, 0);
					
					tempItemObj.name = tempCharData.cha_base_costume_idx.ToString();
					
					tempBGCharacterParent[CharacterIndex] = tempItemObj.transform.Find("Area/Character").gameObject;					
					tempBGCharacterParent[CharacterIndex].GetComponent<MakeCharacter>().MakeCharacterModel(tempCharData.cha_base_costume_idx);
					
					// Reads child 0 after MakeCharacterModel; ChangeCostume destroys and refetches
					// the same child.
					tempCharacterAnims[CharacterIndex] = tempItemObj.transform.Find("Area/Character").transform.GetChild(0).GetComponent<Animator>();
					CharacterPosx += 131;
					CharacterIndex ++;
					CharacterUtil.ChangeLayersRecursively(tempItemObj.transform, "Default");
				}
			}
		}

		for(int i = 0; i < MetaData.instance.mMetaCharacterData.meta_char_list.Count; i ++)
		{
			var tempCharData = MetaData.instance.mMetaCharacterData.meta_char_list.Find(p => p.cha_view.Equals(i));

			if(!tempCharData.cha_status.Equals(0))
			{
				if(!CharacterUtil.CheckMineCostume(tempCharData.cha_base_costume_idx))
				{
					GameObject tempItemObj = (GameObject) Instantiate(BGCharacterItem);
					tempItemObj.transform.parent = BGCharacterItemParent.transform;
					tempItemObj.transform.localScale = new Vector3(1, 1, 1);
					tempItemObj.transform.localPosition = new Vector3(CharacterPosx, 0, 0);
					tempItemObj.transform.localEulerAngles = new Vector3(0, 0, 0);
					
					tempItemObj.name = tempCharData.cha_base_costume_idx.ToString();

					tempBGCharacterParent[CharacterIndex] = tempItemObj.transform.Find("Area/Character").gameObject;					
					tempBGCharacterParent[CharacterIndex].GetComponent<MakeCharacter>().MakeCharacterModel(tempCharData.cha_base_costume_idx);

					tempCharacterAnims[CharacterIndex] = tempItemObj.transform.Find("Area/Character").transform.GetChild(0).GetComponent<Animator>();
					
					CharacterPosx += 131;
					CharacterIndex ++;
					CharacterUtil.ChangeLayersRecursively(tempItemObj.transform, "Default");
				}
			}
		}

		CharacterAnims = tempCharacterAnims;
		BGCharacterParent = tempBGCharacterParent;
	}

	/// <summary>
	/// Returns to Infinity3D when the scene was entered from there, and to Main3D otherwise.
	/// </summary>
	public void OnClickBack()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1, transform.position, 0);
		
		if(SingleObject<SceneMgr>.instance.BeforeScene.Equals(eScene.Infinity3D))
		{
			SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Infinity3D);
		}
		else
		{
			SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
		}
	}

	/// <summary>
	/// Ignores a repeat of the current center. It finds the centered child, subtracts 2 for the
	/// padding to get NowCenter, picks the turn direction, starts the spline walk, plays Run on
	/// every model unless this is the first center, then redraws the panels.
	/// </summary>
	public void InfoPanelScrollViewOnCenter(GameObject go)
	{
		if(NowCenterObj == null)
		{
			NowCenterObj = go;
		}
		else
		{
			if(NowCenterObj.Equals(go))
			{
				return;
			}
			else
			{
				NowCenterObj = go;
			}
		}

		int beforeNowCenter = NowCenter;

		for(int i = 0; i < ScrollCharacterItemParent.transform.childCount; i ++)
		{
			if(go == ScrollCharacterItemParent.transform.GetChild(i).gameObject)
			{
				// If go is not a child here, NowCenter keeps its old value.
				NowCenter = i - 2;
			}
		}

		int AfterNowCenter = NowCenter;
		
		// Going from index 1 to 3 gives -90; staying or going lower gives 90.
		if(beforeNowCenter < AfterNowCenter)
		{
			Rotation = -90;
		}
		else
		{
			Rotation = 90;
		}
		
		// Makes Update capture a new starting passedTime for this walk.
		isSetOriginal = false;
		isGo = true;

		// On the first center (old value -1) the spline still moves, but the models do not start
		// running.
		if(!beforeNowCenter.Equals(-1))
		{
			for(int i = 0; i < CharacterAnims.Length; i ++)
			{
				CharacterAnims[i].Rebind();
				CharacterAnims[i].SetBool("Run", true);
				
				CharacterAnims[i].CrossFade("Run", 0.1f);
				
				MoveSplineObj(CharacterAnims[i].transform.parent.GetComponent<TweenRotation>(), Rotation);
			}
		}

		SetSelectInfo();
	}
	
	/// <summary>
	/// Reads the costume from the centered background model. The owned branch uses user data for
	/// grades, costs and skills; the unowned branch shows purchase info and level-1 skill previews.
	/// Both then sync the costume grid and the alarms.
	/// </summary>
	public void SetSelectInfo()
	{
		if(NowCenter == -1)
		{
			return;
		}

		// Uses the model's current costume, not the base costume, so a swapped costume drives the
		// panels.
		int SelectCostumeIndex = BGCharacterParent[NowCenter].GetComponent<MakeCharacter>().CurChracterIdx;
		NowSelectCostumeIndex = SelectCostumeIndex;

		var BasicCostume = new List<GALBENO.PACKET.MTB_COSTUME_MST>();

		if(CharacterUtil.CheckMineCostume(SelectCostumeIndex))
		{
			GALBENO.PACKET.PacketCharacter CurCharacter = CharacterUtil.GetCharacterInfo(SelectCostumeIndex);
			GALBENO.PACKET.PacketCostume CurCostume = CharacterUtil.GetCostumeInfo(SelectCostumeIndex);
			
			isSkillTimeCheck = true;
			Skill1UpTime = CurCharacter.skill_list[0].mark_date;
			Skill2UpTime = CurCharacter.skill_list[1].mark_date;
			Skill3UpTime = CurCostume.skill_list[0].mark_date;

			BuyCostumeBtn.SetActive(false);

			// The upgrade button shows only below the max grade; the lock stays hidden either way
			// for an owned costume.
			if(CurCharacter.nametag_grade < MetaData.instance.mMetaSystemData.meta_game_mgr.character_max_nametag_grade)
			{
				NameGradeUpBtn.SetActive(true);
				NameGradeLock.enabled = false;
			}
			else
			{
				NameGradeUpBtn.SetActive(false);
				NameGradeLock.enabled = false;
			}

			// Grades 1 to 4 pick a background sprite; any other grade leaves the sprite unchanged.
			switch(CurCharacter.nametag_grade)
			{
			case 1 :
				NameTagBackground.spriteName = "CharNameTag00";
				break;
			case 2 :
				NameTagBackground.spriteName = "CharNameTag01";
				break;
			case 3 :
				NameTagBackground.spriteName = "CharNameTag02";
				break;
			case 4:		
				NameTagBackground.spriteName = "CharNameTag03";
				break;
			}
			
			NameGradeLbl.text = string.Format(StringUtil.GetString(57) + " : {0}", CurCharacter.nametag_grade);

			if(CurCostume.star_grade < MetaData.instance.mMetaSystemData.meta_game_mgr.costume_max_star_grade)
			{
				StarGradeUpBtn.SetActive(true);
				StarGradeLock.enabled = false;
			}
			else
			{
				StarGradeUpBtn.SetActive(false);
				StarGradeLock.enabled = false;
			}

			// For star_grade 3 of a max of 5, entries 0 to 2 are shown and 3 to 4 are hidden.
			for(int i =0; i < MetaData.instance.mMetaSystemData.meta_game_mgr.costume_max_star_grade; i++)
			{
				if(i < CurCostume.star_grade)
				{
					StarGrade[i].enabled = true;
					InfoStar[i].enabled = true;
				}
				else
				{
					StarGrade[i].enabled = false;
					InfoStar[i].enabled = false;
				}
			}

			StarGradeLbl.text = string.Format(StringUtil.GetString(158) + " : {0}", CurCostume.star_grade);

			// Stats come from the meta_stat_list row for this costume at its current star grade.
			ACMaxLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(SelectCostumeIndex) && p.star_grade.Equals(CurCostume.star_grade)).star_action.ToString();
			ACRechargeLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(SelectCostumeIndex) && p.star_grade.Equals(CurCostume.star_grade)).star_recharge.ToString();

			InfoNameLbl.text = CharacterUtil.GetCostumeName(SelectCostumeIndex);
			SelectCharacterNameLbl.text = CharacterUtil.GetCostumeName(SelectCostumeIndex);

			// Cost is keyed on the current name-tag grade, so it is the price of moving to the
			// next grade.
			NameTagUpgradeInfo.Type = MetaData.instance.mMetaCharacterData.meta_nametag_list.Find(p => p.tag_grade.Equals(CharacterUtil.GetCharacterInfo(SelectCostumeIndex).nametag_grade)).tag_up_type;
			NameTagUpgradeInfo.Cost = MetaData.instance.mMetaCharacterData.meta_nametag_list.Find(p => p.tag_grade.Equals(CharacterUtil.GetCharacterInfo(SelectCostumeIndex).nametag_grade)).tag_up_amount;
			switch(NameTagUpgradeInfo.Type)
			{
			case eMONEY_TYPE.GOLD :
				NameUpgradeSp.spriteName = "CommonIconGold";
				NameUpgradeLbl.text = NameTagUpgradeInfo.Cost.ToString();
				break;
			case eMONEY_TYPE.RCASH :
				NameUpgradeSp.spriteName = "CommonIconR";
				NameUpgradeLbl.text = NameTagUpgradeInfo.Cost.ToString();
				break;
			// For CASH, no currency sprite is shown, and the label is the store price string from
			// GlobalData instead of Cost.
			case eMONEY_TYPE.CASH :
				NameUpgradeSp.spriteName = string.Empty;
				NameUpgradeLbl.text = GlobalData.instance.nametag_001_cost;
				break;
			}			

			StarUpgradeInfo.Type = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(SelectCostumeIndex) && p.star_grade.Equals(CharacterUtil.GetCostumeInfo(SelectCostumeIndex).star_grade)).star_up_type;
			StarUpgradeInfo.Cost = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(SelectCostumeIndex) && p.star_grade.Equals(CharacterUtil.GetCostumeInfo(SelectCostumeIndex).star_grade)).star_up_amount;
			switch(StarUpgradeInfo.Type)
			{
			case eMONEY_TYPE.GOLD :
				StarUpgradeSp.spriteName = "CommonIconGold";
				break;
			case eMONEY_TYPE.RCASH :
				StarUpgradeSp.spriteName = "CommonIconR";
				break;
			case eMONEY_TYPE.CASH :
				StarUpgradeSp.spriteName = string.Empty;
				break;
			}
			// Unlike the name-tag label, this label shows Cost for every currency type.
			StarUpgradeLbl.text = StarUpgradeInfo.Cost.ToString();			

			// The icon name is "CharIcon" plus the costume index padded to four digits, so 12
			// becomes CharIcon0012.
			if(CharacterUtil.GetCharacterInfo(NowSelectCostumeIndex).skill_list[0].skill_id != -1)
			{
				CharacterSkill1.SkillItemInit(CharacterUtil.GetCharacterInfo(NowSelectCostumeIndex).skill_list[0], eSKILL_TARGET_TYPE.CHARACTER);
				var imgindex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(CharacterUtil.GetCharacterInfo(NowSelectCostumeIndex).skill_list[0].skill_id)).skill_image;
				string resourcename = ResourceUtil.GetResourceName(imgindex);
				InfoSkill1Sp.spriteName = resourcename;
				CharacterIconSp.spriteName = "CharIcon" + string.Format("{0:D4}", NowSelectCostumeIndex);
			}

			// With two skills, skill 1's icon moves to x -60 and the character icon is hidden;
			// with one skill it sits at x 0 and the icon shows.
			if(CharacterUtil.GetCharacterInfo(NowSelectCostumeIndex).skill_list[1].skill_id != -1)
			{
				CharacterIconSp.enabled = false;

				CharacterSkill2.gameObject.SetActive(true);
				CharacterSkill2.SkillItemInit(CharacterUtil.GetCharacterInfo(NowSelectCostumeIndex).skill_list[1], eSKILL_TARGET_TYPE.CHARACTER);
				var imgindex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(CharacterUtil.GetCharacterInfo(NowSelectCostumeIndex).skill_list[1].skill_id)).skill_image;
				string resourcename = ResourceUtil.GetResourceName(imgindex);
				InfoSkill2Sp.spriteName = resourcename;

				InfoSkill1Sp.transform.localPosition = new Vector3(-60f, 5f, 0);
				InfoSkill2Sp.gameObject.SetActive(true);
			}
			else
			{
				CharacterIconSp.enabled = true;

				CharacterSkill2.gameObject.SetActive(false);

				InfoSkill1Sp.transform.localPosition = new Vector3(0f, 5f, 0);
				InfoSkill2Sp.gameObject.SetActive(false);
			}
		}
		else
		{
			isSkillTimeCheck = false;

			Skill1UpTime = new DateTime(2000, 1, 1, 0, 0, 0);
			Skill2UpTime = new DateTime(2000, 1, 1, 0, 0, 0);
			Skill3UpTime = new DateTime(2000, 1, 1, 0, 0, 0);

			BuyCostumeBtn.SetActive(true);
			NameGradeUpBtn.SetActive(false);
			NameGradeLock.enabled = true;
			StarGradeUpBtn.SetActive(false);
			StarGradeLock.enabled = true;

			NameGradeLbl.text = string.Format(StringUtil.GetString(57) + " : {0}", 1);
			NameTagBackground.spriteName = "CharNameTag00";

			// Unowned costumes always show one star out of a fixed five.
			for(int i =0; i < 5; i++)
			{
				if(i < 1)
				{
					StarGrade[i].enabled = true;
					InfoStar[i].enabled = true;
				}
				else
				{
					StarGrade[i].enabled = false;
					InfoStar[i].enabled = false;
				}
			}

			StarGradeLbl.text = string.Format(StringUtil.GetString(158) + " : {0}", 1);

			ACMaxLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(SelectCostumeIndex) && p.star_grade.Equals(1)).star_action.ToString();
			ACRechargeLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(SelectCostumeIndex) && p.star_grade.Equals(1)).star_recharge.ToString();

			InfoNameLbl.text = CharacterUtil.GetCostumeName(SelectCostumeIndex);
			SelectCharacterNameLbl.text = InfoNameLbl.text;

			// Purchase currency and price for the unowned costume come from the meta costume row.
			var costumeData = MetaData.instance.mMetaCharacterData.meta_costume_list.Find(p => p.costume_idx.Equals(NowSelectCostumeIndex));

			BuyCostumeInfo.Type = costumeData.cos_nm_get_type;
			BuyCostumeInfo.Cost = costumeData.cos_nm_get_price;

			switch(costumeData.cos_nm_get_type)
			{
			case eMONEY_TYPE.GOLD :
				BuyCostumeSp.spriteName = "CommonIconGold";
				BuyCostumeLbl.text = costumeData.cos_nm_get_price.ToString();
				break;
			case eMONEY_TYPE.RCASH :
				BuyCostumeSp.spriteName = "CommonIconR";
				BuyCostumeLbl.text = costumeData.cos_nm_get_price.ToString();
				break;
			case eMONEY_TYPE.CASH :
				BuyCostumeSp.spriteName = string.Empty;
				BuyCostumeLbl.text = costumeData.cos_nm_get_price.ToString();
				break;
			}

			// Preview skills are built from the meta character at level 1 with DISABLE status, so
			// SkillItemInit can show skills the user does not have.
			PacketSkill TempCharacterSkill1 = new PacketSkill();
			TempCharacterSkill1.skill_id = MetaData.instance.mMetaCharacterData.meta_char_list.Find(p => p.character_idx.Equals(CharacterUtil.GetCharacterIndex(NowSelectCostumeIndex))).cha_skill_1;
			TempCharacterSkill1.lv = 1;
			TempCharacterSkill1.mark_date = new DateTime(2000, 1, 1, 0, 0, 0);
			TempCharacterSkill1.status = eSKILL_STATUS_TYPE.DISABLE;

			PacketSkill TempCharacterSkill2 = new PacketSkill();
			TempCharacterSkill2.skill_id = MetaData.instance.mMetaCharacterData.meta_char_list.Find(p => p.character_idx.Equals(CharacterUtil.GetCharacterIndex(NowSelectCostumeIndex))).cha_skill_2;
			TempCharacterSkill2.lv = 1;
			TempCharacterSkill2.mark_date = new DateTime(2000, 1, 1, 0, 0, 0);
			TempCharacterSkill2.status = eSKILL_STATUS_TYPE.DISABLE;
			
			if(TempCharacterSkill1.skill_id != -1)
			{
				CharacterSkill1.SkillItemInit(TempCharacterSkill1, eSKILL_TARGET_TYPE.CHARACTER);

				var imgindex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(TempCharacterSkill1.skill_id)).skill_image;
				string resourcename = ResourceUtil.GetResourceName(imgindex);
				InfoSkill1Sp.spriteName = resourcename;
				CharacterIconSp.spriteName = "CharIcon" + string.Format("{0:D4}", NowSelectCostumeIndex);
			}

			if(TempCharacterSkill2.skill_id != -1)
			{
				CharacterIconSp.enabled = false;

				CharacterSkill2.gameObject.SetActive(true);
				CharacterSkill2.SkillItemInit(TempCharacterSkill2, eSKILL_TARGET_TYPE.CHARACTER);

				var imgindex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(TempCharacterSkill2.skill_id)).skill_image;
				string resourcename = ResourceUtil.GetResourceName(imgindex);
				InfoSkill2Sp.spriteName = resourcename;

				InfoSkill1Sp.transform.localPosition = new Vector3(-60f, 5f, 0);
				InfoSkill2Sp.gameObject.SetActive(true);
			}
			else
			{
				CharacterIconSp.enabled = true;

				CharacterSkill2.gameObject.SetActive(false);

				InfoSkill1Sp.transform.localPosition = new Vector3(0f, 5f, 0);
				InfoSkill2Sp.gameObject.SetActive(false);
			}
		}

		// All costumes of the same character with cos_state 1, shown in the grid.
		BasicCostume = MetaData.instance.mMetaCharacterData.meta_costume_list.FindAll(p => p.cha_idx.Equals(CharacterUtil.GetCharacterIndex(SelectCostumeIndex)) && p.cos_state.Equals(1));

		int tempGridChildCount = CostumeGrid.transform.childCount;
		int tempdiff = tempGridChildCount - BasicCostume.Count;

		// Removes extra children from the end. With 5 children and 3 costumes, children 4 and 3
		// go. DestroyImmediate updates childCount at once for the loops below.
		if(tempdiff > 0)
		{
			for(int i = tempGridChildCount; i > BasicCostume.Count; i --)
			{
				DestroyImmediate(CostumeGrid.transform.GetChild(i - 1).gameObject);
			}
		}

		int tempPostion = 0;
		for(int i = 0; i < BasicCostume.Count; i ++)
		{
			// Existing children are renamed and reused; only missing ones are instantiated.
			if(i < tempGridChildCount)
			{
				CostumeGrid.transform.GetChild(i).name = BasicCostume[i].costume_idx.ToString();
				CostumeGrid.transform.GetChild(i).GetComponent<CostumeItemData>().SetCostumeItemData(BasicCostume[i].costume_idx);
			}
			else
			{
				GameObject tempItem = (GameObject) Instantiate(CostumeItem);
				tempItem.transform.parent = CostumeGrid.transform;
				tempItem.transform.localScale = new Vector3(1, 1, 1);
				tempItem.transform.localPosition = new Vector3(0, 0, 0);
				tempItem.transform.localEulerAngles = new Vector3(0, 0, 0);

				tempItem.name = BasicCostume[i].costume_idx.ToString();
				tempItem.GetComponent<CostumeItemData>().SetCostumeItemData(BasicCostume[i].costume_idx);

				tempPostion += 140;				
			}
		}

		// Checks the grid entry for the costume the model wears and clears the others, setting
		// both value and sprite alpha.
		for(int i = 0; i < CostumeGrid.transform.childCount; i ++)
		{
			if(BGCharacterParent[NowCenter].GetComponent<MakeCharacter>().CurChracterIdx.Equals(CostumeGrid.transform.GetChild(i).GetComponent<CostumeItemData>().CostumeIndex))
			{
				CostumeGrid.transform.GetChild(i).GetComponent<UIToggle>().value = true;
				CostumeGrid.transform.GetChild(i).GetComponent<UIToggle>().activeSprite.alpha = 1;
			}
			else
			{
				CostumeGrid.transform.GetChild(i).GetComponent<UIToggle>().value = false;
				CostumeGrid.transform.GetChild(i).GetComponent<UIToggle>().activeSprite.alpha = 0;
			}
		}
		
		// Lays the grid out again now and resets the scroll view to show its start.
		CostumeGrid.GetComponent<UIGrid>().repositionNow = true;
		CostumeGrid.GetComponent<UIGrid>().Reposition();
		
		CostumeGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

		// Runs again so SkillAlarmSp follows the new selection.
		CheckSkillFinish();
	}

	/// <summary>
	/// Restarts the tween from its beginning with the new target yaw. Update sets from.y before
	/// calling; the run turn keeps the tween's existing from.
	/// </summary>
	public void MoveSplineObj(TweenRotation obj, int val)
	{
		obj.ResetToBeginning();		

		obj.to.y = val;
		obj.PlayForward();
	}

	/// <summary>
	/// Moves the strip back to a fixed spring target and centers child 2, the first real character.
	/// </summary>
	public void OnClickInit()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1, transform.position, 0);

		SelectMemeberScrollView.transform.parent.GetComponent<SpringPanel>().target.x = -164.206f;
		SelectMemeberScrollView.transform.parent.GetComponent<SpringPanel>().enabled = true;
		
		InfoPanelScrollViewOnCenter(SelectMemeberScrollView.transform.GetChild(2).gameObject);
	}

	/// <summary>
	/// Sends the name-tag upgrade with no balance check. On success it hides ConfirmPopUp, clears
	/// isPopupOpen, then runs the shared result handler.
	/// </summary>
	public void NameGradeUp()
	{
		PacketCharacter tempCharacter = CharacterUtil.GetCharacterInfo(NowSelectCostumeIndex);

		LoadingCircle.instance.Show();
		
		NetManager.Instance.netproto.NameTagGradeUpReq(
			tempCharacter.character_id, 						//	int character_id
			tempCharacter.nametag_grade, 						//	int grade
			string.Empty, 										//	string transaction_id
			string.Empty, 										//	string receipt
			false, 												//	bool in_app_flag
			delegate	{
				
				ConfirmPopUp.gameObject.SetActive(false);
				SingleObject<SceneMgr>.instance.isPopupOpen = false;

				NameTagGradeUpProcess();
			});
	}

	/// <summary>
	/// GOLD sends at once when the balance is enough. RCASH opens ConfirmPopUp. CASH reserves a
	/// store product and continues through ReserveNameTagInAppProcess and SuccessBuyUpgrade.
	/// </summary>
	public void OnClickNameGradeUp()
	{
		PacketCharacter tempCharacter = CharacterUtil.GetCharacterInfo(NowSelectCostumeIndex);

		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1, transform.position, 0);

		switch(NameTagUpgradeInfo.Type)
		{
		case eMONEY_TYPE.GOLD :
			
			// A short balance opens a message whose callback goes to the gold shop; nothing is
			// sent.
			if(UserData.instance.UserInfo.user.money.gold_qty < NameTagUpgradeInfo.Cost)
			{
				MsgPopupWindow.instance.Open(GoShopGold, null, StringUtil.GetString(1007), 2);
				return;
			}

			LoadingCircle.instance.Show();

			NetManager.Instance.netproto.NameTagGradeUpReq(
				tempCharacter.character_id, 						//	int character_id
				tempCharacter.nametag_grade, 						//	int grade
				string.Empty, 										//	string transaction_id
				string.Empty, 										//	string receipt
				false, 												//	bool in_app_flag
				delegate{
					NameTagGradeUpProcess();
				});
			break;
		case eMONEY_TYPE.RCASH :
			if(UserData.instance.UserInfo.user.money.rcash_qty < NameTagUpgradeInfo.Cost)
			{
				MsgPopupWindow.instance.Open(GoShopRCash, null, StringUtil.GetString(1006), 2);
				return;
			}

			// For RCASH the request goes through ConfirmPopUp instead of being sent here.
			ConfirmPopUp.SetNameTagPopup(tempCharacter.character_id, tempCharacter.nametag_grade, NameTagUpgradeInfo.Cost);

			break;
		case eMONEY_TYPE.CASH :

			// Saved now because the purchase result arrives later through SuccessBuyUpgrade.
			CashBuyCharacterid = tempCharacter.character_id;
			CashBuyCharacterGrade = tempCharacter.nametag_grade;

			LoadingCircle.instance.Show();

			// The reservation names the store's name-tag product (product_kind 4, nametag_001), not the grade.
			NetManager.Instance.netproto.ReserveNameTagInAppReq(
				MetaData.instance.mMetaStoreData.meta_product_list.Find(p => p.product_kind.Equals(4)).product_idx,	//	int productid
				delegate{
					ReserveNameTagInAppProcess();
				});
			break;
		}
	}

	/// <summary>
	/// Starts the store purchase through the SceneMgr activity; when activity is null it only logs
	/// and returns.
	/// </summary>
	public void ReserveNameTagInAppProcess()
	{
		LoadingCircle.instance.Show();
		
		if(SingleObject<SceneMgr>.instance.activity == null)
		{
			Debug.Log("NULL!!!!!!!!!!");
			return;
		}
		
		SingleObject<SceneMgr>.instance.activity.Call("BuyInAppItem", "nametag_001");
	}

	/// <summary>
	/// res must contain at least one '&amp;'. "T1&amp;R1" gives transaction T1 and receipt R1, and
	/// with no '&amp;' indexing resArray[1] throws.
	/// </summary>
	public void SuccessBuyUpgrade(string res)
	{
		string[] resArray = res.Split('&');
		
		string transaction_id = resArray[0];
		
		string receipt = resArray[1];
		
		LoadingCircle.instance.Show();
		// Uses the character and grade saved in OnClickNameGradeUp and marks the request as
		// in-app.
		NetManager.Instance.netproto.NameTagGradeUpReq(
			CashBuyCharacterid, 									//	int character_id
			CashBuyCharacterGrade, 									//	int grade
			transaction_id, 										//	string transaction_id
			receipt, 												//	string receipt
			true, 													//	bool in_app_flag
			delegate {
			NameTagGradeUpProcess();
		});
	}

	/// <summary>
	/// After a name-tag upgrade, redraws the panels, recolors the name of every MakeCharacter in
	/// the scene, and opens the result popup for the selected costume.
	/// </summary>
	public void NameTagGradeUpProcess()
	{
		SetSelectInfo();

		MakeCharacter[] Characters = FindObjectsOfType<MakeCharacter>();

		for(int i = 0; i < Characters.Length; i ++)
		{
			Characters[i].SetNameColor();
		}
		
		NameGradeUpPopup.GetComponent<NameGradeUpPopup>().NameGradeUpPopupInit(NowSelectCostumeIndex);
	}

	/// <summary>
	/// Sends the star upgrade at the costume's current grade with no balance check; on success it
	/// hides ConfirmPopUp and runs the shared handler.
	/// </summary>
	public void StarGradeUp()
	{
		PacketCharacter tempCharacter = CharacterUtil.GetCharacterInfo(NowSelectCostumeIndex);
		
		LoadingCircle.instance.Show();

		NetManager.Instance.netproto.CostumeGradeUpReq(NowSelectCostumeIndex, CharacterUtil.GetCostumeInfo(NowSelectCostumeIndex).star_grade, delegate{
			
			ConfirmPopUp.gameObject.SetActive(false);
			CostumeGradeUpProcess();
		});
	}

	/// <summary>
	/// GOLD sends at once when affordable, RCASH goes through ConfirmPopUp, and CASH does nothing.
	/// </summary>
	public void OnClickStarGradeUp()
	{			
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1, transform.position, 0);

		PacketCharacter tempCharacter = CharacterUtil.GetCharacterInfo(NowSelectCostumeIndex);
		PacketCostume tempCostume = CharacterUtil.GetCostumeInfo(NowSelectCostumeIndex);
		
		switch(StarUpgradeInfo.Type)
		{
		case eMONEY_TYPE.GOLD :
			
			if(UserData.instance.UserInfo.user.money.gold_qty < StarUpgradeInfo.Cost)
			{
				MsgPopupWindow.instance.Open(GoShopGold, null, StringUtil.GetString(1007), 2);
				return;
			}
			
			LoadingCircle.instance.Show();
			NetManager.Instance.netproto.CostumeGradeUpReq(NowSelectCostumeIndex, CharacterUtil.GetCostumeInfo(NowSelectCostumeIndex).star_grade, delegate{
				CostumeGradeUpProcess();
			});
			break;
		case eMONEY_TYPE.RCASH :
			if(UserData.instance.UserInfo.user.money.rcash_qty < StarUpgradeInfo.Cost)
			{
				MsgPopupWindow.instance.Open(GoShopRCash, null, StringUtil.GetString(1006), 2);
				return;
			}

			ConfirmPopUp.SetStarGradePopup(tempCostume.costume_id, tempCostume.star_grade, StarUpgradeInfo.Cost);

			break;
		case eMONEY_TYPE.CASH :
			break;
		}
	}

	/// <summary>
	/// MainBGMgr is updated only when the scene was not entered from InGame.
	/// </summary>
	public void CostumeGradeUpProcess()
	{
		SetSelectInfo();

		if(!SingleObject<SceneMgr>.instance.BeforeScene.Equals(eScene.InGame))
		{
			MainBGMgr.instance.ChangeCharacterInfo();
		}

		StarGradeUpPopup.GetComponent<StarGradeUpPopup>().StarGradeUpPopupInit(NowSelectCostumeIndex);
	}

	/// <summary>
	/// Refuses, with message 2001, to buy a costume whose index differs from its cha_idx while the
	/// user does not own that character. Otherwise it checks the balance for GOLD or RCASH and
	/// sends the purchase; CASH skips the check.
	/// </summary>
	public void OnClickBuyCostume()
	{
		int BasicCharacter = MetaData.instance.mMetaCharacterData.meta_costume_list.Find(p => p.costume_idx.Equals(NowSelectCostumeIndex)).cha_idx;
		PacketCharacter tempCharacter = UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(BasicCharacter));

		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1, transform.position, 0);

		// For example, a costume with cha_idx 1 when the user owns no character 1: Find returns
		// null, Contains is false, and the purchase is refused.
		if(NowSelectCostumeIndex != BasicCharacter && !UserData.instance.UserInfo.user.character_list.Contains(tempCharacter))
		{
			AlarmWindow.instance.Open(StringUtil.GetString(2001));
			return;
		}

		switch(BuyCostumeInfo.Type)
		{
		case eMONEY_TYPE.GOLD :
			if(UserData.instance.UserInfo.user.money.gold_qty < BuyCostumeInfo.Cost)
			{
				MsgPopupWindow.instance.Open(GoShopGold, null, StringUtil.GetString(1007), 2);
				return;
			}
			break;
		case eMONEY_TYPE.RCASH :
			if(UserData.instance.UserInfo.user.money.rcash_qty < BuyCostumeInfo.Cost)
			{
				MsgPopupWindow.instance.Open(GoShopRCash, null, StringUtil.GetString(1006), 2);
				return;
			}
			break;
		case eMONEY_TYPE.CASH :
			break;
		}

		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.CostumeBuyReq(NowSelectCostumeIndex, delegate{
			CostumeBuyProcess();
		});
	}

	/// <summary>
	/// Raises SceneMgr's isBuyCharacter flag and redraws, so the newly owned costume switches to
	/// the owned branch.
	/// </summary>
	public void CostumeBuyProcess()
	{
		AlarmWindow.instance.Open(StringUtil.GetString(2000));
		SingleObject<SceneMgr>.instance.isBuyCharacter = true;
		SetSelectInfo();
	}

	/// <summary>
	/// Callback for the not-enough-gold message.
	/// </summary>
	public void GoShopGold()
	{
		GoodsMgr.instance.OnClickBuyGold();
	}

	/// <summary>
	/// Callback for the not-enough-RCASH message.
	/// </summary>
	public void GoShopRCash()
	{
		GoodsMgr.instance.OnClickBuyR();
	}

	public void OnClickSkillRemainTimeInit(GameObject go)
	{
	}

	/// <summary>
	/// Moves the spring target one 126-unit step and centers the neighbouring character. Right
	/// stops once target.x is below -126 times OpenCharacterCount (-504 for 4 characters); left
	/// stops once it is above -200.
	/// </summary>
	public void MoveScroll(bool isLeft, float val)
	{
		if(!isLeft)
		{
			if(SelectMemeberScrollView.transform.parent.GetComponent<SpringPanel>().target.x < -126 * OpenCharacterCount)
			{
				return;
			}

			SelectMemeberScrollView.transform.parent.GetComponent<SpringPanel>().target.x -= 126;

			SelectMemeberScrollView.transform.parent.GetComponent<SpringPanel>().enabled = true;
			
			InfoPanelScrollViewOnCenter(CharacterParent[NowCenter + 1].transform.parent.gameObject);
		}
		else
		{
			if(SelectMemeberScrollView.transform.parent.GetComponent<SpringPanel>().target.x > -200)
			{
				return;
			}

			SelectMemeberScrollView.transform.parent.GetComponent<SpringPanel>().target.x += 126;

			SelectMemeberScrollView.transform.parent.GetComponent<SpringPanel>().enabled = true;
			
			InfoPanelScrollViewOnCenter(CharacterParent[NowCenter - 1].transform.parent.gameObject);
		}
	}

	/// <summary>
	/// Does nothing if the costume is already shown. Otherwise it destroys the current model at
	/// once so the new one becomes child 0, refetches its Animator for CharacterAnims, and redraws.
	/// </summary>
	public void ChangeCostume(int idx)
	{
		if(BGCharacterParent[NowCenter].GetComponent<MakeCharacter>().CurChracterIdx.Equals(idx))
		{
			return;
		}

		// DestroyImmediate is needed because GetChild(0) below must return the new model, not the
		// old one.
		DestroyImmediate(BGCharacterParent[NowCenter].transform.GetChild(0).gameObject);

		BGCharacterParent[NowCenter].GetComponent<MakeCharacter>().MakeCharacterModel(idx);
		CharacterAnims[NowCenter] = BGCharacterParent[NowCenter].transform.GetChild(0).GetComponent<Animator>();

		SetSelectInfo();
	}

	/// <summary>
	/// Time left in the current cycle of a repeating period. Elapsed is now minus (currDate + 1 s),
	/// taken modulo periodDate. With a period of 60 and currDate 151 s ago: 150 % 60 = 30, leaving
	/// 30 s. A periodDate of 0 gives NaN, which TimeSpan.FromSeconds rejects.
	/// </summary>
	public static TimeSpan PeriodSecend(int periodDate, DateTime currDate)
	{
		TimeSpan RemainTime;
		
		TimeSpan timeSincelastClaim = UserData.instance.GetNowTime() - currDate.AddSeconds(1);
		
		timeSincelastClaim = TimeSpan.FromSeconds(timeSincelastClaim.TotalSeconds % periodDate);
		
		RemainTime = TimeSpan.FromSeconds(periodDate - timeSincelastClaim.TotalSeconds);
		
		return RemainTime;
	}

	/// <summary>
	/// Plays the click sound and shows the skill popup.
	/// </summary>
	public void OpenSkillInfoPopup()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1, transform.position, 0);

		SkillInfoPopup.SetActive(true);
	}

	/// <summary>
	/// Passes a skill level-up result on to the skill popup.
	/// </summary>
	public void SkillLvUpProcess()
	{
		SkillInfoPopup.GetComponent<SkillInfoPopup>().SkillLvUpProcess();
	}

	/// <summary>
	/// Tab buttons only play the click sound; the toggles handle switching.
	/// </summary>
	public void OnClickTap()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1, transform.position, 0);
	}

	/// <summary>
	/// Switches to the skill tab, setting both value and startsActive like OnEnable's case 2.
	/// </summary>
	public void OnClickSkillInfo()
	{
		NameTagTg.value = false;
		StarGradeTg.value = false;
		SkillTg.value = true;
		NameTagTg.startsActive = false;
		StarGradeTg.startsActive = false;
		SkillTg.startsActive = true;
	}
}
