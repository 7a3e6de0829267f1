/*
 * Holds the client-side state of every achievement in one singleton that persists across scenes: a
 * state code and a progress count per achievement index. Load creates one entry per meta
 * achievement from the counts saved in PlayerPrefs and requests the server list. m_Receive is the
 * flag AchievementMgr waits on before building rows. CountAchievement adds in-game progress while
 * an achievement is NONE, and when the target is reached it marks it SEND and requests completion.
 */
using UnityEngine;
using System.Collections.Generic;
using GALBENO.PACKET;

public class AchievementProcess : MonoBehaviour
{
    /// <summary>
    /// State codes kept in CAchievement.State. CountAchievement only counts NONE and moves it to
    /// SEND; the manager reads COMPLETE as claimable and REWARD as claimed.
    /// </summary>
    public const int NONE = 0;
    public const int COMPLETE = 1;
    public const int REWARD = 2;
    public const int SEND = 3;

    public class CAchievement
    {
        public int State; // 0:none, 1:complete, 2:reward, 3:send
        public int Count; // 클 + 게임에서 누적된 카운트
        public bool SendGooglePlay;
    };

    /// <summary>
    /// Keyed by achievement index, which for counted types is the AchievementType value.
    /// </summary>
    public Dictionary<int, CAchievement> m_AchievementList = new Dictionary<int, CAchievement>();
    public static GameObject s_GameObject = null;
    bool m_Load = false;
    public bool m_Receive = false;
    static private AchievementProcess s_Instance = null;
    static public AchievementProcess Instance
    {
        get
        {
            // On first use it takes an instance already in the scene, or else creates a new object
            // carrying one. Init only writes a log line.
            if (!s_Instance)
            {
                s_Instance = FindObjectOfType(typeof(AchievementProcess)) as AchievementProcess;
                if (s_Instance)
                {
                    s_Instance.Init();
                }
            }
            if (!s_Instance)
            {
                s_GameObject = new GameObject("AchievementProcess Instance");
                s_Instance = s_GameObject.AddComponent<AchievementProcess>();
                s_Instance.Init();
            }

            return s_Instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    void OnApplicationQuit()
    {
        // Saves the progress counts and drops the static references.
        PlayerPrefs.Save();
        s_Instance = null;
        s_GameObject = null;
    }

    void Init()
    {
        Debug.Log("AchievementProcess Instance Init");
    }

    public void Load()
    {
        // Runs once. Any existing entries are replaced with fresh ones: state NONE, saved count,
        // SendGooglePlay false.
        if (m_Load)
        {
            return;
        }
        m_Load = true;

        foreach (MTB_ACHIEVEMENT_MST achieve in MetaData.instance.mMetaContentsData.meta_ach_mst_list)
        {
            CAchievement ach = new CAchievement();
            ach.Count = PlayerPrefs.GetInt("AchievementCount" + achieve.achievement_idx.ToString());
            //load 번호에 저장된 데이터에 기반해서 local값 설정한다.
            if (m_AchievementList.ContainsKey(achieve.achievement_idx))
            {
                m_AchievementList[achieve.achievement_idx] = ach;
            }
            else
            {
                m_AchievementList.Add(achieve.achievement_idx, ach);
            }            
        }

        NetManager.Instance.netproto.MailListReq();

        ReqServer();
    }

    public void UpdateCount(int index, int count)
    {
        //특정 번호 count 업데이트
        if (m_AchievementList.ContainsKey(index))
        {
            m_AchievementList[index].Count = count;
        }
    }

    public void ReqServer()
    {
        // Once m_Receive is set no new list request is sent. The callback does nothing.
        if (m_Receive)
        {
            return;
        }
        NetManager.Instance.netproto.AchievementListReq(() =>
            {
            });
    }

    public CAchievement Get(int i)
    {
        CAchievement Achievement;
        // Returns null for an index with no entry.
        m_AchievementList.TryGetValue(i, out Achievement);
        return Achievement;
    }

    public void CountAchievement(AchievementType type, int count = 0, int value = 0)
    {
        // Counting is ignored before Load and for any achievement not in the NONE state.
        if (!m_Load)
        {
            return;
        }
        int index = ((int)type);
        CAchievement Achievement = Get(index);
        if (Achievement.State != NONE)
        {
            return;
        }

        // The saved count is the base; count adds to it and a non-zero value replaces it. Example:
        // saved 7, count 2 gives 9; with a target of 10 it is saved as 9. Another count 2 gives
        // 11, which is clamped to 10, sets SEND and sends the completion request.
        Achievement.Count = PlayerPrefs.GetInt("AchievementCount" + index.ToString());
        if (count > 0)
        {
            Achievement.Count += count;
        }
        if (value != 0)
        {
            Achievement.Count = value;
        }

        int maxCount = MetaData.instance.mMetaContentsData.meta_ach_mst_list.Find(p => p.achievement_idx.Equals(index)).achievement_value;
        if (Achievement.Count >= maxCount)
        {
            Achievement.Count = maxCount;

            Achievement.State = SEND;

            NetManager.Instance.netproto.AchievementCompleteReq(index);
        }
        PlayerPrefs.SetInt("AchievementCount" + index.ToString(), Achievement.Count);
    }

    // 이 업적의 갯수는 서버에서 바로 처리된다.
    public bool CheckServerCount(int type)
    {
        switch ((AchievementType)type)
        {
            case AchievementType.DimondReagueTop:
            case AchievementType.RankTop:
            case AchievementType.ConnectDay:
            case AchievementType.ConnectDayMonth:
            case AchievementType.MasterReagueTop:
                return true;
            default:
                return false;
        }
    }
}
