/*
 * Runs the matching scene. It shows two NPC opponents and the player, each with three 3D models, a
 * leader portrait, a league rank, a nickname and a country flag. Awake registers the scene, makes
 * sure a goods manager exists and builds the lineup from UserData.NPCList. Update then animates a
 * waiting label once per second and switches to the loading scene after seven ticks.
 */
using UnityEngine;
using GALBENO.PACKET;
using System.Collections.Generic;

public class MatchingMgr : SceneBase {
    /// <summary>
    /// Points at the most recently awakened MatchingMgr.
    /// </summary>
    public static MatchingMgr instance = null;
    public UILabel WaitLbl;
    /// <summary>
    /// Holds four frames of the waiting text: the base string followed by zero to three dots. The
    /// frames are built in Awake.
    /// </summary>
    public string[] WaitText;
    /// <summary>
    /// Counts the label updates. Update uses it both to choose the frame and to decide when to
    /// leave the scene.
    /// </summary>
    int WaitCount = 0;

    public GameObject[] NPC1;
    public UISprite NPC1LeaderSp;
    public UISprite NPC1RankSp;
    public UILabel NPC1NicknameLbl;
    public UISprite NPC1CountrySp;
    public GameObject[] User;
    public UISprite UserLeaderSp;
    public UISprite UserRankSp;
    public UILabel UserNicknameLbl;
    public UISprite UserCountrySp;
    public GameObject[] NPC2;
    public UISprite NPC2LeaderSp;
    public UISprite NPC2RankSp;
    public UILabel NPC2NicknameLbl;
    public UISprite NPC2CountrySp;

    public GameObject PromotionIcon;

    private int Count;
    /// <summary>
    /// Collects frame time until it reaches one second. It is then reset to zero.
    /// </summary>
    private float CountTime = 0F;
    /// <summary>
    /// Cleared once the scene change has been requested, so the request is made only once.
    /// </summary>
    private bool isLoading = true;

    private static GoodsMgr goodsinstance = null;
    public GameObject Goods;

    void Awake()
    {
        m_Scene = eScene.Matching3D;
        m_Awake();
        instance = this;
        // If no GoodsMgr exists in the scene, an instance of the Goods prefab is created.
        goodsinstance = FindObjectOfType(typeof(GoodsMgr)) as GoodsMgr;
        if (!goodsinstance)
        {
            GameObject goodsobj = (GameObject)Instantiate(Goods);
        }

        // NPCList needs at least two entries, and each entry needs a deck of at least three.
        SetMatchingInfo(UserData.instance.NPCList);

        WaitText = new string[4] { StringUtil.GetString(94), StringUtil.GetString(94) + ".", StringUtil.GetString(94) + "..", StringUtil.GetString(94) + "..." };
    }

    void Update()
    {
        if (isLoading)
        {
            CountTime += Time.deltaTime;

            // Ticks once per second. At each tick the label shows frame WaitCount % 4, so the text
            // cycles "", ".", "..", "..." after the base string.
            if (CountTime >= 1F)
            {
                CountTime = 0F;
                WaitLbl.text = WaitText[WaitCount % 4];
                WaitCount++;
            }

            // The label shows WaitCount 0 through 6, and WaitCount reaches 7 on the seventh tick.
            // The loading scene is therefore requested after about seven seconds.
            if (WaitCount > 6F)
            {
                SceneMgr.instance.OnSceneChangeCallBack(eScene.Loading3D);

                isLoading = false;

				// The back button is disabled from the moment the loading scene is requested.
				UserData.m_DisableBackButton = true;
            }
        }
    }

    /// <summary>
    /// Builds the three lineups in the same way: NPC 1 from npcs[0], the player from their own
    /// deck, and NPC 2 from npcs[1]. Each lineup puts a model from SceneMgr.Models, indexed by the
    /// costume_id, under each of its three slots.
    /// </summary>
    public void SetMatchingInfo(List<MissionUser> npcs)
    {
        //npc1
        for (int i = 0; i < 3; i++)
        {
            // Each slot's costume_id is used directly as the index into SceneMgr.instance.Models.
            GameObject obj = (GameObject)Instantiate(SceneMgr.instance.Models[npcs[0].deck_list[i].costume_id]);

            obj.transform.parent = NPC1[i].transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            obj.name = npcs[0].deck_list[i].costume_id.ToString();
            // The model and all its children are moved to the "UI" layer.
            InfinityMgr.ChangeLayersRecursively(obj.transform, "UI");

            Transform[] ts = obj.GetComponentsInChildren<Transform>();

            for (int j = 0; j < ts.Length; j++)
            {
                if (ts[j].name.Equals("name"))
                {
                    MeshRenderer meshRenderer = ts[j].gameObject.GetComponent<MeshRenderer>();

                    // While the scene is Matching3D, the model's floating name plate is hidden,
                    // since the nickname label already shows the name.
                    if (SceneMgr.instance.CurrentScene.Equals(eScene.Matching3D))
                    {
                        meshRenderer.enabled = false;
                    }
                }
            }
        }

        // The portrait shown is that of the first deck member.
        NPC1LeaderSp.spriteName = "CharPic" + string.Format("{0:D4}", npcs[0].deck_list[0].costume_id);
        // The league number is padded to two digits, so league 3 gives "MainGrade03".
        NPC1RankSp.spriteName = "MainGrade" + string.Format("{0:D2}", (int)npcs[0].league);
        NPC1NicknameLbl.text = npcs[0].nickname;

        // The country sprite is used only when the atlas has a sprite with exactly that name.
        // Otherwise the "IBH" sprite is shown.
        UISpriteData countrydata = NPC1CountrySp.atlas.spriteList.Find(p => p.name.Equals(npcs[0].country));
        if (NPC1CountrySp.atlas.spriteList.Contains(countrydata))
            NPC1CountrySp.spriteName = npcs[0].country;
        else
            NPC1CountrySp.spriteName = "IBH";

        //user
        for (int i = 0; i < 3; i++)
        {
            // The player's models come from user_deck_list, which needs at least three entries.
            GameObject obj = (GameObject)Instantiate(SceneMgr.instance.Models[UserData.instance.UserInfo.user.user_deck_list[i].costume_id]);

            obj.transform.parent = User[i].transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            obj.name = UserData.instance.UserInfo.user.user_deck_list[i].costume_id.ToString();
            InfinityMgr.ChangeLayersRecursively(obj.transform, "UI");

            Transform[] ts = obj.GetComponentsInChildren<Transform>();

            for (int j = 0; j < ts.Length; j++)
            {
                if (ts[j].name.Equals("name"))
                {
                    MeshRenderer meshRenderer = ts[j].gameObject.GetComponent<MeshRenderer>();

                    if (SceneMgr.instance.CurrentScene.Equals(eScene.Matching3D))
                    {
                        meshRenderer.enabled = false;
                    }
                }
            }
        }

        UserLeaderSp.spriteName = "CharPic" + string.Format("{0:D4}", UserData.instance.UserInfo.user.user_deck_list[0].costume_id);
        // The player's rank is taken from the league ranking data, not from the NPC entries.
        UserRankSp.spriteName = "MainGrade" + string.Format("{0:D2}", (int)UserData.instance.UserLeagueRanking.league.league_type);
        UserNicknameLbl.text = UserData.instance.UserInfo.user.nickname;

        // The player's country is read from the encrypted player prefs under "country", and the
        // same atlas check and "IBH" fallback apply.
        UISpriteData countrydata2 = UserCountrySp.atlas.spriteList.Find(p => p.name.Equals(EncryptedPlayerPrefs.GetString("country")));
        if (UserCountrySp.atlas.spriteList.Contains(countrydata2))
            UserCountrySp.spriteName = EncryptedPlayerPrefs.GetString("country");
        else
            UserCountrySp.spriteName = "IBH";

        //npc2
        for (int i = 0; i < 3; i++)
        {
            // The second opponent comes from npcs[1].
            GameObject obj = (GameObject)Instantiate(SceneMgr.instance.Models[npcs[1].deck_list[i].costume_id]);

            obj.transform.parent = NPC2[i].transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            obj.name = npcs[1].deck_list[i].costume_id.ToString();
            InfinityMgr.ChangeLayersRecursively(obj.transform, "UI");

            Transform[] ts = obj.GetComponentsInChildren<Transform>();

            for (int j = 0; j < ts.Length; j++)
            {
                if (ts[j].name.Equals("name"))
                {
                    MeshRenderer meshRenderer = ts[j].gameObject.GetComponent<MeshRenderer>();

                    if (SceneMgr.instance.CurrentScene.Equals(eScene.Matching3D))
                    {
                        meshRenderer.enabled = false;
                    }
                }
            }
        }

        NPC2LeaderSp.spriteName = "CharPic" + string.Format("{0:D4}", npcs[1].deck_list[0].costume_id);
        NPC2RankSp.spriteName = "MainGrade" + string.Format("{0:D2}", (int)npcs[1].league);
        NPC2NicknameLbl.text = npcs[1].nickname;

        UISpriteData countrydata3 = NPC2CountrySp.atlas.spriteList.Find(p => p.name.Equals(npcs[1].country));
        if (NPC2CountrySp.atlas.spriteList.Contains(countrydata3))
            NPC2CountrySp.spriteName = npcs[1].country;
        else
            NPC2CountrySp.spriteName = "IBH";
    }
}
