/*
 * Row shapes for the metadata tables, plus a MetaData component that persists across scenes. Each
 * MTB_ class wraps one List<T> named bsonList, whose elements are [Serializable] row classes made
 * of ints, floats, doubles and strings. Only MTB_INFINITY_SPEED_CLIENT and MTB_MAP_LOADING_CLIENT
 * do more: their SetData pass copies every row's named time columns into an index-addressable
 * times array. That pass must run after the rows are filled, because until then the arrays hold
 * only zeros. MetaData is a lazily found or created singleton that keeps the eight section objects
 * and an obstacle dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GALBENO.PACKET;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Bson;

using Ionic.Zlib;
using System.Security.Cryptography;

/// <summary>
/// MetaData.cs
/// 메타 데이터를 받아오는 스크립트
/// 서버에서 메타 데이터를 받아와 클라이언트에서 파싱하여 형태에 맞게 저장한다
/// </summary>
/// 
public class MTB_CHAR_RES_CLIENT
{
    /// <summary>
    /// Every MTB_ wrapper follows this shape: one auto-property list that stays null until
    /// assigned. Callers must null-check bsonList before reading rows.
    /// </summary>
    public List<CharacterResInfo> bsonList { get; set; }
}


/// <summary>
/// Resource row keyed by char_id, with round_type and st_star_lv ints. It also holds four name
/// strings for the 2D icon, the 3D icon and two action ids.
/// </summary>
[Serializable]
public class CharacterResInfo
{
    public int char_id { get; set; }
    public int round_type { get; set; }
    public int st_star_lv { get; set; }
    public string icon_id_2d { get; set; }
    public string icon_id_3d { get; set; }
    public string human_action_id { get; set; }
    public string character_action_id { get; set; }
}

public class MTB_ENJOY_MST_CLIENT
{
    public List<EnjoyInfo> bsonList { get; set; }
}


[Serializable]
public class EnjoyInfo
{
    public int game_id { get; set; }
    public string game_name { get; set; }
}

public class MTB_ITEM_DATA_CLIENT
{
    public List<ItemInfo> bsonList { get; set; }
}


/// <summary>
/// item_id plus four text columns: name, description, in-game description and resource name.
/// </summary>
[Serializable]
public class ItemInfo
{
    public int item_id { get; set; }
    public string item_name { get; set; }
    public string item_des { get; set; }
    public string item_ingame_des { get; set; }
    public string item_res_name { get; set; }
}

public class MTB_MODE_MST_CLIENT
{
    public List<ModeInfo> bsonList { get; set; }
}

/// <summary>
/// Keyed by pid, as MissionInfo is. The two are separate lists, and nothing in this file relates a
/// pid in one to a pid in the other.
/// </summary>
[Serializable]
public class ModeInfo
{
    public int pid { get; set; }
    public string mode_name { get; set; }
    public string mode_des { get; set; }
}

public class MTB_SKILL_MST_CLIENT
{
    public List<SkillInfo> bsonList { get; set; }
}

[Serializable]
public class SkillInfo
{
    public int skill_id { get; set; }
    public string skill_icon_res { get; set; }
    public string skill_effect_res { get; set; }
    public string skill_name { get; set; }
    public string skill_des { get; set; }
}

public class MTB_CHAR_NAME_CLIENT
{
    public List<CharacterNameInfo> bsonList { get; set; }
}

/// <summary>
/// Name row with its own charname_idx alongside char_id and country_type. Nothing here enforces
/// uniqueness of any of the three.
/// </summary>
[Serializable]
public class CharacterNameInfo
{
    public int charname_idx { get; set; }
    public int char_id { get; set; }
    public int country_type { get; set; }
    public string char_name { get; set; }
}

public class MTB_CHAR_MST_CLIENT
{
    public List<CharacterStoneInfo> bsonList { get; set; }
}

/// <summary>
/// stone_location_type is a float, unlike the int type columns of the other rows.
/// </summary>
[Serializable]
public class CharacterStoneInfo
{
    public int char_id { get; set; }
    public float stone_location_type { get; set; }
}

public class MTB_FIELD_RES_CLIENT
{
    public List<FieldImageInfo> bsonList { get; set; }
}

[Serializable]
public class FieldImageInfo
{
    public int field_idx { get; set; }
    public string field_res_value { get; set; }
}

public class MTB_MISSION_MST_CLIENT
{
    public List<MissionInfo> bsonList { get; set; }
}

[Serializable]
public class MissionInfo
{
    public int pid { get; set; }
    public string mission_name { get; set; }
    public string mission_des { get; set; }
}

public class MTB_SINARIO_MODE_CLIENT
{
    public List<SinarioInfo> bsonList { get; set; }
}

/// <summary>
/// Stage row with game_mode and stage_idx ints, name and resource strings, and recommend_char as an
/// int.
/// </summary>
[Serializable]
public class SinarioInfo
{
    public int game_mode { get; set; }
    public int stage_idx { get; set; }
    public string stage_name { get; set; }
    public string stage_res_value { get; set; }
    public int recommend_char { get; set; }
}

public class MTB_TEMA_MST_CLIENT
{
    public List<DistrictInfo> bsonList { get; set; }
}

[Serializable]
public class DistrictInfo
{
    public int tema_id { get; set; }
    public string tema_name { get; set; }
    public string landmark_res_name { get; set; }
    public string tema_res_value { get; set; }
}

public class MTB_GEM_STORE_CLIENT
{
    public List<GemStoreItemName> bsonList { get; set; }
}

[Serializable]
public class GemStoreItemName
{
    public int product_id { get; set; }
    public string main_cate_name { get; set; }
}

public class MTB_SKILL_CHARGE_CLIENT
{
    public List<SkillChargeInfo> bsonList { get; set; }
}

[Serializable]
public class SkillChargeInfo
{
    public int charge_idx { get; set; }
    public string skill_charge_des { get; set; }
    public int skill_charge_value { get; set; }
}

public class MTB_GAME_TYPE_CLIENT
{
    public List<GameTypeInfo> bsonList { get; set; }
}

[Serializable]
public class GameTypeInfo
{
    public int game_type_idx { get; set; }
    public string game_type_name { get; set; }
    public string game_type_mission { get; set; }
}

public class MTB_INGAME_ITEM_CLIENT
{
    public List<InGameItemInfo> bsonList { get; set; }
}

/// <summary>
/// In-game item row with both 2D and 3D resource names, a system_id and a raw int type.
/// </summary>
[Serializable]
public class InGameItemInfo
{
    public int idx { get; set; }
    public string resource2d_name { get; set; }
    public string resource3d_name { get; set; }
    public int system_id { get; set; }
    public int type { get; set; } 
    public string item_name { get; set; }
}

/// <summary>
/// One of the two wrappers that post-process their rows. SetData must be called once the list is
/// filled and before any row's times array is read.
/// </summary>
public class MTB_INFINITY_SPEED_CLIENT
{
    public List<InfinitySpeed> bsonList{ get; set; }
    /// <summary>
    /// A null bsonList is skipped, but each element is dereferenced, so a null entry in the list
    /// throws NullReferenceException.
    /// </summary>
    public void SetData()
    {
        if( null != bsonList )
        {
            for (int i = 0; i < bsonList.Count; i++)
                bsonList[i].SetData();
        }
    }
}

/// <summary>
/// Speed row: start plus twenty-one checkpoint columns from time_0 to time_600 in steps of 30, all
/// doubles.
/// </summary>
[Serializable]
public class InfinitySpeed
{
    public int idx { get; set; }
    public double start { get; set; }
    public double time_0 { get; set; }
    public double time_30 { get; set; }
    public double time_60 { get; set; }
    public double time_90 { get; set; }
    public double time_120 { get; set; }
    public double time_150 { get; set; }
    public double time_180 { get; set; }
    public double time_210 { get; set; }
    public double time_240 { get; set; }
    public double time_270 { get; set; }
    public double time_300 { get; set; }
    public double time_330 { get; set; }
    public double time_360 { get; set; }
    public double time_390 { get; set; }
    public double time_420 { get; set; }
    public double time_450 { get; set; }
    public double time_480 { get; set; }
    public double time_510 { get; set; }
    public double time_540 { get; set; }
    public double time_570 { get; set; }
    public double time_600 { get; set; }

    /// <summary>
    /// Allocated per instance with 22 slots: one for start and 21 for the checkpoints. It holds
    /// zeros until SetData copies the columns in.
    /// </summary>
    public double[] times = new double[22];

    /// <summary>
    /// Fixed layout: index 0 is start, and index k ≥ 1 is time_(30·(k−1)). For example, times[5] is
    /// time_120 because 30·4 = 120, and times[21] is time_600. Property edits made after this call
    /// reach times only if SetData runs again.
    /// </summary>
    public void SetData()
    {
        times[0] = start;
        times[1] = time_0;
        times[2] = time_30;
        times[3] = time_60;
        times[4] = time_90;
        times[5] = time_120;
        times[6] = time_150;
        times[7] = time_180;
        times[8] = time_210;
        times[9] = time_240;
        times[10] = time_270;
        times[11] = time_300;
        times[12] = time_330;
        times[13] = time_360;
        times[14] = time_390;
        times[15] = time_420;
        times[16] = time_450;
        times[17] = time_480;
        times[18] = time_510;
        times[19] = time_540;
        times[20] = time_570;
        times[21] = time_600;
    }
}

/// <summary>
/// Same post-processing wrapper as MTB_INFINITY_SPEED_CLIENT, here for map loading rows.
/// </summary>
public class MTB_MAP_LOADING_CLIENT
{
    public List<InfinityMapLoading> bsonList { get; set; }
    public void SetData()
    {
        if( null != bsonList )
        {
            for (int i = 0; i < bsonList.Count; i++)
                bsonList[i].SetData();
        }
    }
}

/// <summary>
/// Map loading row: file_name, theme and fever, then the same start and time_0…time_600 columns as
/// InfinitySpeed, but as ints.
/// </summary>
[Serializable]
public class InfinityMapLoading
{
    public string file_name { get; set; }
    public int theme { get; set; }
    public int fever { get; set; }
    public int start { get; set; }
    public int time_0 { get; set; }
    public int time_30 { get; set; }
    public int time_60 { get; set; }
    public int time_90 { get; set; }
    public int time_120 { get; set; }
    public int time_150 { get; set; }
    public int time_180 { get; set; }
    public int time_210 { get; set; }
    public int time_240 { get; set; }
    public int time_270 { get; set; }
    public int time_300 { get; set; }
    public int time_330 { get; set; }
    public int time_360 { get; set; }
    public int time_390 { get; set; }
    public int time_420 { get; set; }
    public int time_450 { get; set; }
    public int time_480 { get; set; }
    public int time_510 { get; set; }
    public int time_540 { get; set; }
    public int time_570 { get; set; }
    public int time_600 { get; set; }

    /// <summary>
    /// Int twin of InfinitySpeed.times: the same 22 slots are filled in the same order, so an index
    /// means the same checkpoint in both tables.
    /// </summary>
    public int[] times = new int[22];
    /// <summary>
    /// Uses the same index rule as InfinitySpeed.SetData: times[1] is time_0, times[2] is time_30,
    /// up to times[21] as time_600.
    /// </summary>
    public void SetData()
    {
        times[0] = start;
        times[1] = time_0;
        times[2] = time_30;
        times[3] = time_60;
        times[4] = time_90;
        times[5] = time_120;
        times[6] = time_150;
        times[7] = time_180;
        times[8] = time_210;
        times[9] = time_240;
        times[10] = time_270;
        times[11] = time_300;
        times[12] = time_330;
        times[13] = time_360;
        times[14] = time_390;
        times[15] = time_420;
        times[16] = time_450;
        times[17] = time_480;
        times[18] = time_510;
        times[19] = time_540;
        times[20] = time_570;
        times[21] = time_600;
    }
}

public class MTB_QUIZ_MISSION
{
    public List<QuizMission> bsonList { get; set; }
}

/// <summary>
/// Quiz row holding the question text, an int answer, its mission_idx and a double rate.
/// </summary>
[Serializable]
public class QuizMission
{
    public int idx { get; set; }
    public int mission_idx { get; set; }
    public string question { get; set; }
    public int answer { get; set; }
    public double rate { get; set; }
}

public class MTB_MST_CHALLENGE
{
    public List<ChallengeInfo> bsonList { get; set; }
}

[Serializable]
public class ChallengeInfo
{
    public int try_index { get; set; }
    public int try_grade { get; set; }
    public int task_idx { get; set; }
    public int try_c_cnt { get; set; }
    public int try_app_per { get; set; }
}

public class MTB_CHALLENGE_NAME
{
    public List<ChallengeName> bsonList { get; set; }
}

[Serializable]
public class ChallengeName
{
    public int task_index { get; set; }
    public int task_pack_v { get; set; }
}

public class MTB_CHALLENGE_REWARD
{
    public List<ChallengeReward> bsonList { get; set; }
}

/// <summary>
/// Challenge reward row of six ints: its own index, try_idx, reward type, reward idx, amount and
/// lval.
/// </summary>
[Serializable]
public class ChallengeReward
{
    public int try_reward_index { get; set; }
    public int try_idx { get; set; }
    public int try_reward_type { get; set; }
    public int try_reward_idx { get; set; }
    public int try_reward_amount { get; set; }
    public int try_reward_lval { get; set; }
}

public class MTB_MST_CHARACTER
{
    public List<TestCharacterInfo> bsonList { get; set; }
}

/// <summary>
/// Character master row. The name column is the string cha_name_pack_v, while status, league, tag,
/// skill and base costume are ints.
/// </summary>
[Serializable]
public class TestCharacterInfo
{
    public int character_index { get; set; }
    public string cha_name_pack_v { get; set; }
    public int cha_status { get; set; }
    public int cha_able_league { get; set; }
    public int cha_base_tag { get; set; }
    public int cha_skill_idx { get; set; }
    public int cha_base_costume_idx { get; set; }
}

public class MTB_MST_COSTUME
{
    public List<TestCostumeInfo> bsonList { get; set; }
}

/// <summary>
/// Costume master row with cha_idx, two skill columns and two get-type/price pairs: the nm_ pair
/// and the ac_ pair.
/// </summary>
[Serializable]
public class TestCostumeInfo
{
    public int costume_index { get; set; }
    public int cha_idx { get; set; }
    public string cos_name_pack_v { get; set; }
    public string cos_image { get; set; }
    public int cos_state { get; set; }
    public int cos_grade { get; set; }
    public int cos_league { get; set; }
    public int cos_star { get; set; }
    public int cos_skill_1 { get; set; }
    public int cos_skill_2 { get; set; }
    public int cos_nm_get_type { get; set; }
    public int cos_nm_get_price { get; set; }
    public int cos_achieve { get; set; }
    public int cos_ac_get_type { get; set; }
    public int cos_ac_get_price { get; set; }
}

public class MTB_MST_TAG
{
    public List<TestTagInfo> bsonList { get; set; }
}

[Serializable]
public class TestTagInfo
{
    public int tag_index { get; set; }
    public int tag_grade { get; set; }
    public string tag_name_pack_v { get; set; }
    public int tag_life { get; set; }
    public int tag_up_type { get; set; }
    public int tag_up_amount { get; set; }
}

public class MTB_LOCAL_STRING
{
    public List<LocalString> bsonList { get; set; }
}

/// <summary>
/// string_key is the int lookup key and string_value its text. Duplicate keys are not rejected
/// here.
/// </summary>
[Serializable]
public class LocalString
{
    public int string_key { get; set; }
    public string string_value { get; set; }
}

public class MTB_RESOURCE_IMAGE
{
    public List<ResourceName> bsonList { get; set; }
}

/// <summary>
/// Same two-column shape as MapPack: an int resourc_key and a resource_name string.
/// </summary>
[Serializable]
public class ResourceName
{
    public int resourc_key { get; set; }
    public string resource_name { get; set; }
}

public class MTB_LOCAL_EFFECT
{
    public List<EffectData> bsonList { get; set; }
}

/// <summary>
/// sound_id has the same int form as SoundData.sound_key.
/// </summary>
[Serializable]
public class EffectData 
{
    public int effect_key { get; set; }
    public int sound_id { get; set; }
    public string string_value { get; set; }
}

public class MTB_LOCAL_SOUND 
{
    public List<SoundData> bsonList { get; set; }
}

[Serializable]
public class SoundData 
{
    public int sound_key { get; set; }
    public string sound_value { get; set; }
}

public class MTB_GOOGLE_MST
{
    public List<GoogleData> bsonList { get; set; }
}
/// <summary>
/// Unlike the other rows, the first column google_idx is a string. achievement_idx is the int
/// column, alongside name, detail and get_xp.
/// </summary>
[Serializable]
public class GoogleData 
{
    public string google_idx { get; set; }
    public int achievement_idx { get; set; }
    public string achievement_name { get; set; }
    public string achievement_detail { get; set; }
    public int get_xp { get; set; }
}

public class MTB_MAP_PACK
{
    public List<MapPack> bsonList { get; set; }
}

[Serializable]
public class MapPack
{
    public int resourc_key { get; set; }
    public string resource_name { get; set; }
}

/// <summary>
/// Persists across scene loads and is reached from any scene through instance.
/// </summary>
public class MetaData : MonoBehaviour
{
    public MetaSystemData           mMetaSystemData;                //시스템 메타 데이터
	public MetaCharacterData        mMetaCharacterData;             //캐릭터 메타 데이터
    public MetaStoreData            mMetaStoreData;                 //상점 메타 데이터
	public MetaUnlimitData          mMetaUnlimitData;               //무한모드 메타 데이터
    public MetaMissionData          mMetaMissionData;               //퀴즈 미션 메타 데이터
    public MetaItemData             mMetaItemData;                  //아이템 메타 데이터
    public MetaContentsData         mMetaContentsData;              //게임솔로 메타 데이터
    public MetaSkillData            mMetaSkillData;                 //스킬 메타 데이터

    // 미들핑거 테이블은 자유자재로 추가되므로 모두 풀 수 없다
    // 임시테이블에 넣어두고 필요한 시점에 풀어서 가져다 쓰자
    public Dictionary<int, MTB_OBSTACLE_MST> OBSTACLE_MST_DIC = new Dictionary<int, MTB_OBSTACLE_MST>();

	/// <summary>
	/// Backing field for instance. It is assigned either by Awake or by the lookup in the getter.
	/// </summary>
	private static MetaData _instance = null;
	/// <summary>
	/// On first use, the getter searches the loaded scenes for a MetaData. Failing that, it builds
	/// a GameObject named MetaData and attaches one, and later calls return the cached reference.
	/// Unity overrides == for UnityEngine.Object, so a destroyed instance compares equal to null
	/// and triggers a fresh lookup.
	/// </summary>
	public static MetaData instance
    {
		get
        {
			if (null == _instance)
            {
				_instance = FindObjectOfType(typeof(MetaData)) as MetaData;

				if (null == _instance)
                {
					GameObject container = new GameObject("MetaData");

					// AddComponent runs Awake before returning, so the new component also assigns
					// _instance and marks its object to survive scene loads.
					_instance = container.AddComponent(typeof(MetaData)) as MetaData;
				}
			}
			return _instance; 
		}
	}

	/// <summary>
	/// Runs for scene-placed and newly created components alike, and always overwrites _instance
	/// with this component.
	/// </summary>
	void Awake()
    {
		_instance = this;
		// The tables are loaded once at the title and read in every later scene.
		DontDestroyOnLoad(gameObject);
	}

    public void MakeStageDic()
    {
    }
}
