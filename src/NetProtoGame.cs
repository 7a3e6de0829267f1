/*
 * Acts as the client for a REST game server. For each feature, a builder method fills a request
 * with the stored user id and auth token, records the request kind in CurNetworkRequest, and calls
 * a matching Send method that posts it through NetManager.Send. Before posting, each Send method
 * saves the packet in a static slot. When any response arrives it clears that slot, copies a
 * successful result into UserData, MetaData or GlobalData, and runs the caller's callback. A
 * failed response code goes to ErrorProcess, which shows a localized popup. A transport failure
 * goes to ServerError, whose retry button usually calls ReTryRequest to resend the saved packet.
 * Meta tables are chosen by a version check, then downloaded or read from encrypted cache files.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;
using TELDELIX;
using Newtonsoft.Json;
using GALBENO.PACKET;
using System.Linq;

/// <summary>
/// A MonoBehaviour, so Start and OnDestroy tie the SERVERERROR listener to this component's
/// lifetime. Request state lives in the fields below. Several of them are static, so every instance
/// shares them, and they outlive the component.
/// </summary>
public class NetProtoGame : MonoBehaviour
{
    #region UriPath
    /// <summary>
    /// Relative paths passed to NetManager.Send. The seven Meta paths also name the cache files:
    /// MetaBytesWriter and MetaBytesReader append them to the MetaData folder, and MetaBytesReader
    /// switches on them to choose which table to load.
    /// </summary>
    private const string MetaSystem = "/MetaSystem";
    private const string MetaCharacter = "/MetaCharacter";
    private const string MetaStore = "/MetaStore";
    private const string MetaUnlimit = "/MetaUnlimit";
    private const string MetaMission = "/MetaMission";
    private const string MetaItem = "/MetaItem";
    private const string MetaSkill = "/MetaSkill";
    private const string MetaContents = "/MetaContents";
    private const string VersionCheck = "/VersionCheck";
    private const string Register = "/Register";
    private const string SetPushKey = "/SetPushKey";
    private const string Login = "/Login";
    private const string GetUserData = "/GetUserData";
    private const string SetDeck = "/SetDeck";
    private const string CostumeBuy = "/CostumeBuy";
    private const string NameTagGradeUp = "/NameTagGradeUp";
    private const string CostumeGradeUp = "/CostumeGradeUp";
    private const string SkillLvUp = "/SkillLvUp";
    private const string SkillLvUpCommit = "/SkillLvUpCommit";
    private const string SkillLvUpComplete = "/SkillLvUpComplete";
    private const string UnlimitStart = "/UnlimitStart";
    private const string UnlimitResult = "/UnlimitResult";
    private const string MissionStart = "/MissionStart";
    private const string MissionResult = "/MissionResult";
    private const string UnlimitRevival = "/UnlimitRevival";
    private const string ReserveInApp = "/ReserveInApp";
    private const string ReserveInAppNametag = "/ReserveInAppNametag";
    private const string BuyItemOnStore = "/BuyItemOnStore";
    private const string DailyReward = "/DailyReward";
    private const string Rank = "/Rank";
    private const string League = "/League";
    private const string PlatformLogin = "/PlatformLogin";
    private const string PlatformSelect = "/PlatformSelect";
    private const string MailList = "/MailList";
    private const string MailReward = "/MailReward";
    private const string MailAllReward = "/MailAllReward";
    private const string AchievementList = "/AchievementList";
    private const string AchievementComplete = "/AchievementComplete";
    private const string AchievementGoogleComplete = "/AchievementGoogleComplete";
    private const string AchievementReward = "/AchievementReward";
    private const string AchievementAllReward = "/AchievementAllReward";
    private const string LoadingBug = "/LoadingBug";
    private const string BugReport = "/BugReport";
    /// <summary>
    /// The constant name differs from the path it holds. SendGamePauseReq posts to "/GamePause"
    /// through this constant.
    /// </summary>
    private const string PauseGame = "/GamePause";
    private const string Tutorial = "/Tutorial";
    private const string EarlyReward = "/EarlyReward";
    /// <summary>
    /// Used only by RequestAdsReward, which passes it to SendAdsReward as the sub-URL.
    /// SendAdsReward's resend lambda then reuses that same sub-URL.
    /// </summary>
    private const string ADRewardSubURL = "/ADReward";
    #endregion

    #region UriConst
    /// <summary>
    /// response_code is a string, and every handler compares it with Equals against this string.
    /// ErrorProcess receives every other code as the same string.
    /// </summary>
    const string SUCCESS = "0";
    const string APPVERSION = "1.0.0";
    #endregion

    #region NetworkFlag
    /// <summary>
    /// Read only by GetConnect, which returns its negation.
    /// </summary>
    bool bConnect = false;

    
    /// <summary>
    /// Each builder method sets this just before calling its Send method. ReTryRequest switches on
    /// it to choose which saved packet to resend and which follow-up handler to run. The Send
    /// methods never set it, so calling a Send method directly leaves the previous value in place.
    /// </summary>
    NetWorkRequest CurNetworkRequest;

    #endregion
    string autoNickname = string.Empty;
    /// <summary>
    /// Holds the selected locale across PlayerPrefs.DeleteAll while SendPlatformSelectReq switches
    /// accounts. It is written back once the wipe is done.
    /// </summary>
    string TempLocale = string.Empty;

    public AppDateThemeStageList stagedatauser;
    public AppDataGemStore gemdatauser;
    /// <summary>
    /// Counts meta table downloads still outstanding. The version check adds one for each table it
    /// requests, and each successful meta response subtracts one. A download that keeps failing
    /// leaves the count above zero.
    /// </summary>
    public int MetaDataCount = 0;
    public bool isStageEnd = false;

    /// <summary>
    /// These mail and achievement fields hold the UI targets of the last reward request, so
    /// ReTryRequest can pass them again. The reward Send methods set them before posting and null
    /// them when any response arrives.
    /// </summary>
    public static MailboxMgr m_MailBoxMgr;
    public static MaillboxData m_MailBox;
    public static List<MaillboxData> m_MailList;
    public static UIGrid m_Grid;
    public static AchievementMgr m_Ach = null;
    /// <summary>
    /// Restart flag of the last SendPlatformSelectReq. ReTryRequest reads it both to repeat the
    /// same choice and to pick its follow-up.
    /// </summary>
    public static bool m_Restart = false;
    /// <summary>
    /// One shared slot for the packet of most request types. SavePacket writes it and InitPacket
    /// clears it. Only one packet is kept, so starting a second request before the first is
    /// answered replaces the packet a retry would resend.
    /// </summary>
    public static Request m_Packet = null;
    /// <summary>
    /// Version check, register, push key, login and bug report keep their packets in these
    /// dedicated slots instead of m_Packet. Their Send methods set and clear the slots directly.
    /// </summary>
    public static VersionCheckReq m_VersionCheckPacket = null;
    public static RegisterReq m_RegisterPacket = null;
    public static RegisterPushKeyReq m_RegisterPushKeyPacket = null;
    public static LoginReq m_LoginPacket = null;
    public static BugReportReq m_BugReportReq = null;

    /// <summary>
    /// The skill row object given to SkillLvUpCommitReq or SkillLvUpCompleteReq. ReTryRequest calls
    /// its SkillItem component after a resend.
    /// </summary>
    GameObject SkillItemObj;
    /// <summary>
    /// Decides which shop component gets the ReserveInApp retry result: Cash uses ShopItemData and
    /// Costume uses ShopCostumeItemData. It is public, and nothing in this class assigns it.
    /// </summary>
    public ShopItemType ShopItem = ShopItemType.None;
    /// <summary>
    /// Set by ReserveInAppReq. The ReserveInApp retry reads components from it.
    /// </summary>
    GameObject ShopItemObj;
    /// <summary>
    /// Set by BuyItemOnStoreReq. Outside the shop scene, the BuyItemOnStore retry calls its
    /// InGameItemData component.
    /// </summary>
    GameObject InstanceItemObj;

    /// <summary>
    /// Chooses the Google or Facebook follow-up in the PlatformLogin and PlatformSelect retry
    /// handlers. Nothing in this class assigns it.
    /// </summary>
    public PlatformType Platform = 0;

    /// <summary>
    /// The last type given to EarlyRewardReq. The MissionResult retry reads it to pick a tutorial
    /// or trainer follow-up.
    /// </summary>
    eEARLY_REWARD EarlyRewardType;

    /// <summary>
    /// Subscribes the CEvent overload of ServerError to the shared SERVERERROR network event for as
    /// long as this component lives.
    /// </summary>
    void Start()
    {
        NetworkEvent.Instance.addEventListener("SERVERERROR", new DataEventHandlerFunction(ServerError));
    }

    /// <summary>
    /// Removes the listener added in Start by passing a new delegate built from the same method.
    /// </summary>
    void OnDestroy()
    {
        NetworkEvent.Instance.removeEventListener("SERVERERROR", new DataEventHandlerFunction(ServerError));
    }

    #region ReTry Network Request
    /// <summary>
    /// Resends the request named by CurNetworkRequest, using the packet saved when it was first
    /// sent. Each case casts m_Packet to its own request type, so the slot and the enum must
    /// describe the same request or the cast throws. A retry does not reuse the caller's original
    /// onComplete. It passes a fixed follow-up that calls the manager or UI object for that
    /// feature. LoadingBug, GamePause, Tutorial and AdsReward have no case here, so this method
    /// does not resend them.
    /// </summary>
    public void ReTryRequest()
    {
        switch (CurNetworkRequest)
        {
            case NetWorkRequest.VersionCheck:
                LoadingCircle.instance.Show();
                // The version check retry passes an empty callback, so nothing the original
                // onComplete did is repeated.
                SendVersionCheckReq(m_VersionCheckPacket, () =>{ });
                break;

            case NetWorkRequest.Register:
                LoadingCircle.instance.Show();
                SendRegisterReq(m_RegisterPacket, () => {
                    TitleMgr.instance.RegisterProcess(); });
                break;

            case NetWorkRequest.SetPushKey:
                // Unlike most cases, the push key resend does not show the loading circle first.
                SendRegisterPuskKeyReq(m_RegisterPushKeyPacket, () =>
                {
                    TitleMgr.instance.RegisterPuskKeyProcess();
                });
                break;

            case NetWorkRequest.Login:
                LoadingCircle.instance.Show();
                SendLoginReq(m_LoginPacket, () =>
                {
                    TitleMgr.instance.LoginProcess();
                });
                break;

            case NetWorkRequest.GetUserData:
                LoadingCircle.instance.Show();
                // From here on the packet comes from the shared m_Packet slot, which SavePacket
                // fills in each Send method.
                SendGetUserDataReq((GetUserDataReq)m_Packet, () => {
                    SceneMgr.instance.GetUserDataProcess();
                });
                break;

            case NetWorkRequest.SetDeck:
                LoadingCircle.instance.Show();
                SendSetDeckReq((SetDeckReq)m_Packet, () => {
                    MainMgr.instance.SetDeckProcess();
                });
                break;

            case NetWorkRequest.CostumeBuy:
                LoadingCircle.instance.Show();
                SendCostumeBuyReq((CostumeBuyReq)m_Packet, () => {
                    MemberMgr.instance.CostumeBuyProcess();
                });
                break;

            case NetWorkRequest.NameTagGradeUp:
                LoadingCircle.instance.Show();
                SendNameTagGradeUpReq((NameTagGradeUpReq)m_Packet, () => {
                    MemberMgr.instance.NameTagGradeUpProcess(); });
                break;

            case NetWorkRequest.CostumeGradeUp:
                LoadingCircle.instance.Show();
                SendCostumeGradeUpReq((CostumeGradeUpReq)m_Packet, () => {
                    MemberMgr.instance.CostumeGradeUpProcess();
                });
                break;

            case NetWorkRequest.SkillLvUp:
                LoadingCircle.instance.Show();
                SendSkillLvUpReq((SkillLvUpReq)m_Packet, () => {
                    MemberMgr.instance.SkillLvUpProcess();
                });
                break;

            case NetWorkRequest.SkillLvUpCommit:
                LoadingCircle.instance.Show();
                SendSkillLvUpCommitReq((SkillLvUpCommitReq)m_Packet, () => {
                    // SkillItemObj is the object last given to SkillLvUpCommitReq or
                    // SkillLvUpCompleteReq. Its SkillItem component handles the result.
                    SkillItemObj.GetComponent<SkillItem>().SkillLvUpCommitProcess();
                });
                break;

            case NetWorkRequest.SkillLvUpComplete:
                LoadingCircle.instance.Show();
                SendSkillLvUpCompleteReq((SkillLvUpCompleteReq)m_Packet, () => {
                    SkillItemObj.GetComponent<SkillItem>().SkillLvUpCompleteProcess();
                });
                break;

            case NetWorkRequest.UnlimitStart:
                LoadingCircle.instance.Show();
                SendUnlimitStartReq((UnlimitStartReq)m_Packet, () => {
                    // A resent run start goes straight to the Loading3D scene instead of calling a
                    // manager.
                    SceneMgr.instance.OnSceneChangeCallBack(eScene.Loading3D);
                });
                break;

            case NetWorkRequest.UnlimitResult:
                LoadingCircle.instance.Show();
                SendUnlimitResultReq((UnlimitResultReq)m_Packet, () => { });
                break;

            case NetWorkRequest.MissionStart:
                LoadingCircle.instance.Show();
                SendMissionStartReq((MissionStartReq)m_Packet, () =>
                {
                    // The follow-up depends on the scene the retry happens in. Main3D and Config3D
                    // hand off to their managers, and InGame reloads through Loading3D. Any other
                    // scene gets no follow-up.
                    if (SceneMgr.instance.CurrentScene.Equals(eScene.Main3D))
                    {
                        MainMgr.instance.MissionStartProcess();
                    }
                    else if (SceneMgr.instance.CurrentScene.Equals(eScene.Config3D))
                    {
                        ButtonConfigMgr.instance.MissionStartProcess();
                    }
                    else if (SceneMgr.instance.CurrentScene.Equals(eScene.InGame))
                    {
                        SceneMgr.instance.OnSceneChangeCallBack(eScene.Loading3D);
                    }
                });
                break;

            case NetWorkRequest.MissionResult:
                LoadingCircle.instance.Show();
                SendMissionResultReq((MissionResultReq)m_Packet, () =>
                {
                    // EarlyRewardType selects the tutorial or trainer follow-up. A value outside
                    // these five runs nothing after the resend.
                    if (EarlyRewardType.Equals(eEARLY_REWARD.RUN_TUTO))
                    {
                        InGameUIMgr.instance.Tutorial.RunTutorialRewardProcess();
                    }
                    else if (EarlyRewardType.Equals(eEARLY_REWARD.BATTLE_TUTO))
                    {
                        InGameUIMgr.instance.Tutorial.BattleTutorialRewardProcess();
                    }
                    else if (EarlyRewardType.Equals(eEARLY_REWARD.TRAINING_1))
                    {
                        UserData.instance.Trainer1Process();
                    }
                    else if (EarlyRewardType.Equals(eEARLY_REWARD.TRAINING_2))
                    {
                        UserData.instance.Trainer2Process();
                    }
                    else if (EarlyRewardType.Equals(eEARLY_REWARD.TRAINING_3))
                    {
                        UserData.instance.Trainer3Process();
                    }
                });
                break;

            case NetWorkRequest.UnlimitRevival:
                LoadingCircle.instance.Show();
                SendUnlimitRevivalReq((UnlimitRevivalReq)m_Packet, () => {
                    InGameUIMgr.instance.Infinity.UnlimitRevivalProcess();
                });
                break;

            case NetWorkRequest.ReserveInApp:
                LoadingCircle.instance.Show();
                SendReserveInAppReq((ReserveInAppReq)m_Packet, () =>
                {
                    // ShopItem decides which component on ShopItemObj handles the result. With
                    // ShopItemType.None nothing is called.
                    if (ShopItem.Equals(ShopItemType.Cash))
                    {
                        ShopItemObj.GetComponent<ShopItemData>().ReserveInAppProcess();
                    }
                    else if (ShopItem.Equals(ShopItemType.Costume))
                    {
                        ShopItemObj.GetComponent<ShopCostumeItemData>().ReserveInAppProcess();
                    }
                });
                break;

            case NetWorkRequest.ReserveInAppNametag:
                LoadingCircle.instance.Show();
                SendReserveNameTagInAppReq((ReserveInAppReq)m_Packet, () => {
                    MemberMgr.instance.ReserveNameTagInAppProcess();
                });
                break;

            case NetWorkRequest.BuyItemOnStore:
                LoadingCircle.instance.Show();
                SendBuyItemOnStoreReq((BuyItemOnStoreReq)m_Packet, () => {
                    // In the shop scene a retry only shows string 2000 in the alarm window. In
                    // other scenes the in-game item object stored by BuyItemOnStoreReq handles the
                    // result.
                    if (SceneMgr.instance.CurrentScene.Equals(eScene.Shop3D))
                    {
                        AlarmWindow.instance.Open(StringUtil.GetString(2000));
                    }
                    else
                    {
                        InstanceItemObj.GetComponent<InGameItemData>().BuyItemOnStoreProcess();
                    }
                });
                break;

            case NetWorkRequest.DailyReward:
                LoadingCircle.instance.Show();
                SendDailyRewardReq((DailyRewardReq)m_Packet, () => {
                    MainMgr.instance.DailyRewardProcess();
                });
                break;

            case NetWorkRequest.Rank:
                LoadingCircle.instance.Show();
                SendRankReq((RequestRank)m_Packet, () =>
                {
                    RankingMgr.instance.RankProcess();
                });
                break;

            case NetWorkRequest.League:
                LoadingCircle.instance.Show();
                SendLeagueReq((RequestLeague)m_Packet, () =>
                {
                    LeagueMgr.instance.LeagueProcess();
                });
                break;

            case NetWorkRequest.PlatformLogin:
                LoadingCircle.instance.Show();
                SendPlatformLoginReq((PlatformLoginReq)m_Packet, () => 
                {
                    // Both the platform and the current scene choose the handler. Any scene other
                    // than Setting3D or Main3D, or a Platform that is neither Google nor Facebook,
                    // gets no follow-up.
                    if (Platform.Equals(PlatformType.Google))
                    {
                        if (SceneMgr.instance.CurrentScene.Equals(eScene.Setting3D))
                        {
                            SettingMgr.instance.PlatformLoginProcessGoogle();
                        }
                        else if (SceneMgr.instance.CurrentScene.Equals(eScene.Main3D))
                        {
                            MainMgr.instance.PlatformLoginProcessGoogle();
                        }
                    }
                    else if (Platform.Equals(PlatformType.Facebook))
                    {
                        if (SceneMgr.instance.CurrentScene.Equals(eScene.Setting3D))
                        {
                            SettingMgr.instance.PlatformLoginProcessFacebook();
                        }
                        else if (SceneMgr.instance.CurrentScene.Equals(eScene.Main3D))
                        {
                            MainMgr.instance.PlatformLoginProcessFacebook();
                        }
                    }
                });
                break;

            case NetWorkRequest.PlatformSelect:
                LoadingCircle.instance.Show();
                // m_Restart still holds the flag from the first send, so the resend carries the
                // same restart choice.
                SendPlatformSelectReq((PlatformSelectReq)m_Packet, m_Restart, () =>
                {
                    // A restarting select calls the select handlers. Otherwise the retry continues
                    // with the platform login handler for the current Platform and scene.
                    if (m_Restart)
                    {
                        if (SceneMgr.instance.CurrentScene.Equals(eScene.Setting3D))
                        {
                            SettingMgr.instance.PlatformSelectProcess();
                        }
                        else if (SceneMgr.instance.CurrentScene.Equals(eScene.Main3D))
                        {
                            MainMgr.instance.PlatformSelectProcess();
                        }
                    }
                    else
                    {
                        if (Platform.Equals(PlatformType.Google))
                        {
                            if (SceneMgr.instance.CurrentScene.Equals(eScene.Setting3D))
                            {
                                SettingMgr.instance.PlatformLoginProcessGoogle();
                            }
                            else if (SceneMgr.instance.CurrentScene.Equals(eScene.Main3D))
                            {
                                MainMgr.instance.PlatformLoginProcessGoogle();
                            }
                        }
                        else if (Platform.Equals(PlatformType.Facebook))
                        {
                            if (SceneMgr.instance.CurrentScene.Equals(eScene.Setting3D))
                            {
                                SettingMgr.instance.PlatformLoginProcessFacebook();
                            }
                            else if (SceneMgr.instance.CurrentScene.Equals(eScene.Main3D))
                            {
                                MainMgr.instance.PlatformLoginProcessFacebook();
                            }
                        }
                    }
                    
                });
                break;

            // MailList's error popup resends its own request, so nothing is done here.
            case NetWorkRequest.MailList:
                break;

            case NetWorkRequest.MailReward:
                LoadingCircle.instance.Show();
                // The mail box, list and grid stored statically by the first SendMailRewardReq are
                // passed again.
                SendMailRewardReq((RequestMailReward)m_Packet, m_MailBox, m_MailList, m_Grid);
                break;

            case NetWorkRequest.MailAllReward:
                // The mail-all resend does not show the loading circle and passes the stored
                // MailboxMgr.
                SendMailAllRewardReq((RequestMailAllReward)m_Packet, m_MailBoxMgr);
                break;

            case NetWorkRequest.AchievementList:
                LoadingCircle.instance.Show();
                // The achievement list resend passes an empty follow-up. The response handler
                // alone updates AchievementProcess.
                SendAchievementListReq((RequestAchievementList)m_Packet, () =>
                {
                    
                });
                break;

            case NetWorkRequest.AchievementComplete:
                LoadingCircle.instance.Show();
                // Complete, Google complete and reward resends take no follow-up. Their response
                // handlers update AchievementProcess and any open achievement window themselves.
                SendAchievementCompleteReq((RequestAchievementComplete)m_Packet);
                break;

            case NetWorkRequest.AchievementGoogleComplete:
                LoadingCircle.instance.Show();
                SendAchievementGoogleCompleteReq((RequestAchievementGoogleComplete)m_Packet);
                break;

            case NetWorkRequest.AchievementReward:
                LoadingCircle.instance.Show();
                SendAchievementRewardReq((RequestAchievementReward)m_Packet);
                break;

            case NetWorkRequest.AchievementAllReward:
                LoadingCircle.instance.Show();
                SendAchievementAllRewardReq((RequestAchievementAllReward)m_Packet, m_Ach);
                break;

            case NetWorkRequest.BugReport:
                LoadingCircle.instance.Show();
                // Bug reports are resent from their own slot, m_BugReportReq, not from m_Packet.
                SendBugReportReq(m_BugReportReq, () => { MainMgr.instance.BugReportProcess(); });
                break;

            case NetWorkRequest.EarlyReward:
                LoadingCircle.instance.Show();
                // The early reward resend passes an empty follow-up. Only the MissionResult case
                // above reads EarlyRewardType.
                SendEarlyRewardReq((UserRewardReq)m_Packet, () => 
                {
                    
                });
                break;
        }
    }
    #endregion

    #region VersionCheck Network
    /// <summary>
    /// Sends the version check with client version fields Major 1, Minor 0 and Build 8. It records
    /// VersionCheck as the current request so a transport retry finds it.
    /// </summary>
    public void VersionCheckReq(System.Action onComplete)
    {
        VersionCheckReq req = new VersionCheckReq();
        req.Major = 1;
        req.Minor = 0;
        req.Build = 8;
        CurNetworkRequest = NetWorkRequest.VersionCheck;
        SendVersionCheckReq(req, onComplete);
    }

    /// <summary>
    /// On success, decides for each of the seven meta tables whether to download it or load the
    /// cached copy. A table is downloaded when the server's version is greater than the one in
    /// GlobalData, or when the stored "Version" preference is below 8. The server version is
    /// written to GlobalData before that download starts. Unlimit is handled first. When it must be
    /// downloaded, the other six checks run only inside its success callback.
    /// </summary>
    public void SendVersionCheckReq(VersionCheckReq req, System.Action onComplete)
    {
        // Saved in the dedicated slot that ReTryRequest's VersionCheck case reads.
        m_VersionCheckPacket = req;
        NetManager.Instance.Send<ResponseVersionCheck>(REST_METHOD.POST, VersionCheck, req,
             (ResponseVersionCheck res) =>
             {
                 // The slot is cleared on any response. Only a transport error leaves it filled
                 // for ReTryRequest.
                 m_VersionCheckPacket = null;

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // A missing preference is seeded with 0, so on a first run the "8 >" test
                     // below is true and every table is downloaded. This method writes no other
                     // value to the key.
                     if (!EncryptedPlayerPrefs.HasKey("Version"))
                     {
                         EncryptedPlayerPrefs.SetInt("Version", 0);
                     }

                     // Example: the server reports meta_unlimit 5 and GlobalData holds 4. Since 5
                     // > 4, MetaUnlimitVersion becomes 5 and the table is fetched. With both at 5
                     // and a stored Version of 8 or more, the cache file is read instead.
                     if (res.app_data.meta_unlimit > GlobalData.instance.MetaUnlimitVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                     {
                         // Counted before the request goes out. MetaUnlimitReq subtracts it again
                         // on success.
                         MetaDataCount++;
                         GlobalData.instance.MetaUnlimitVersion = res.app_data.meta_unlimit;
                         // The remaining six tables are checked inside this callback, which
                         // MetaUnlimitReq runs only after the unlimit table is written, stored and
                         // processed.
                         MetaUnlimitReq(delegate
                         {
                             if (res.app_data.meta_system > GlobalData.instance.MetaSystemVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                             {
                                 MetaDataCount++;
                                 GlobalData.instance.MetaSystemVersion = res.app_data.meta_system;
                                 MetaSystemReq();

                             }
                             else
                             {
                                 // A table that is up to date is loaded from its cache file.
                                 // FileMode.Open in MetaBytesReader throws if an earlier download
                                 // never wrote that file.
                                 MetaBytesReader(MetaSystem);
                             }

                             if (res.app_data.meta_character > GlobalData.instance.MetaCharacterVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                             {
                                 MetaDataCount++;
                                 GlobalData.instance.MetaCharacterVersion = res.app_data.meta_character;
                                 MetaCharacterReq();

                             }
                             else
                             {
                                 MetaBytesReader(MetaCharacter);
                             }

                             if (res.app_data.meta_store > GlobalData.instance.MetaStoreVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                             {
                                 MetaDataCount++;
                                 GlobalData.instance.MetaStoreVersion = res.app_data.meta_store;
                                 MetaStoreReq();

                             }
                             else
                             {
                                 MetaBytesReader(MetaStore);
                             }

                             if (res.app_data.meta_mission > GlobalData.instance.MetaMissionVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                             {
                                 MetaDataCount++;
                                 GlobalData.instance.MetaMissionVersion = res.app_data.meta_mission;
                                 MetaMissionReq();

                             }
                             else
                             {
                                 MetaBytesReader(MetaMission);
                             }

                             if (res.app_data.meta_skill > GlobalData.instance.MetaSkillVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                             {
                                 MetaDataCount++;
                                 GlobalData.instance.MetaSkillVersion = res.app_data.meta_skill;
                                 MetaSkillReq();

                             }
                             else
                             {
                                 MetaBytesReader(MetaSkill);
                             }

                             if (res.app_data.meta_contents > GlobalData.instance.MetaContentsVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                             {
                                 MetaDataCount++;
                                 GlobalData.instance.MetaContentsVersion = res.app_data.meta_contents;
                                 MetaContentsReq();

                             }
                             else
                             {
                                 MetaBytesReader(MetaContents);
                             }
                         });
                     }
                     else
                     {
                         // Unlimit is current, so it is read from cache and the same six checks
                         // run at once instead of inside a callback.
                         MetaBytesReader(MetaUnlimit);
                         if (res.app_data.meta_system > GlobalData.instance.MetaSystemVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                         {
                             MetaDataCount++;
                             GlobalData.instance.MetaSystemVersion = res.app_data.meta_system;
                             MetaSystemReq();

                         }
                         else
                         {
                             MetaBytesReader(MetaSystem);
                         }

                         if (res.app_data.meta_character > GlobalData.instance.MetaCharacterVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                         {
                             MetaDataCount++;
                             GlobalData.instance.MetaCharacterVersion = res.app_data.meta_character;
                             MetaCharacterReq();

                         }
                         else
                         {
                             MetaBytesReader(MetaCharacter);
                         }

                         if (res.app_data.meta_store > GlobalData.instance.MetaStoreVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                         {
                             MetaDataCount++;
                             GlobalData.instance.MetaStoreVersion = res.app_data.meta_store;
                             MetaStoreReq();

                         }
                         else
                         {
                             MetaBytesReader(MetaStore);
                         }

                         if (res.app_data.meta_mission > GlobalData.instance.MetaMissionVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                         {
                             MetaDataCount++;
                             GlobalData.instance.MetaMissionVersion = res.app_data.meta_mission;
                             MetaMissionReq();

                         }
                         else
                         {
                             MetaBytesReader(MetaMission);
                         }

                         if (res.app_data.meta_skill > GlobalData.instance.MetaSkillVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                         {
                             MetaDataCount++;
                             GlobalData.instance.MetaSkillVersion = res.app_data.meta_skill;
                             MetaSkillReq();

                         }
                         else
                         {
                             MetaBytesReader(MetaSkill);
                         }

                         if (res.app_data.meta_contents > GlobalData.instance.MetaContentsVersion || 8 > EncryptedPlayerPrefs.GetInt("Version"))
                         {
                             MetaDataCount++;
                             GlobalData.instance.MetaContentsVersion = res.app_data.meta_contents;
                             MetaContentsReq();

                         }
                         else
                         {
                             MetaBytesReader(MetaContents);
                         }
                     }
                     // onComplete is called as soon as the branch above has started its requests.
                     // It does not wait for their callbacks, so download progress shows only in
                     // MetaDataCount and the GlobalData Complete flags. On the unlimit download
                     // path, the other six checks may even run after this call.
                     onComplete();
                 }
                 else if (res.response_code.Equals(ResponseCode.GUMSU_CLIENT_VERSION))
                 {
                     Debug.Log("Change Server");
                     // This response code switches NetManager to the server given in dev_server
                     // and starts the meta version check again through TitleMgr. No tables are
                     // loaded on this path.
                     NetManager.Instance.ServerCahnge(res.app_data.dev_server);
                     TitleMgr.instance.CheckMetaVersion();
                 }
                 else
                 {
                     // Only this failure path closes the loading circle. After success it stays
                     // visible for the steps that follow.
                     LoadingCircle.instance.Close();
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 // The retry button goes through ReTryRequest, which finds the VersionCheck case
                 // through CurNetworkRequest and resends m_VersionCheckPacket.
                 ServerError("Packet=SendGetVersionCheckReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region Register Network
    /// <summary>
    /// Builds a new-account request from device information, the chosen nickname and the starting
    /// characters. country holds the name of Application.systemLanguage, not a region code.
    /// </summary>
    public void RegisterReq(string nickname, List<int> Characters, System.Action onComplete)
    {
        RegisterReq req = new RegisterReq();

        // device_id is Unity's SystemInfo.deviceUniqueIdentifier. os_type is the enum from
        // GetOsType, which reports ANDROID in the editor.
        req.device_id = SystemInfo.deviceUniqueIdentifier;
        req.device_model = SystemInfo.deviceModel;
        req.os_type = GetOsType();

        Debug.Log(Network.player.ipAddress);
        Debug.Log(Network.player.externalIP);
        // The address comes from the legacy Network API. When it reports the unassigned
        // placeholder, the code connects to a fixed game server with Network.Connect and reads
        // externalIP again.
        req.ipaddress = Network.player.externalIP;

        if (req.ipaddress.Equals("UNASSIGNED_SYSTEM_ADDRESS"))
        {
            Network.Connect("http://game-server.example:9600");
            req.ipaddress = Network.player.externalIP;
        }
        

        req.country = Application.systemLanguage.ToString();
        req.nickname = nickname;
        req.select_character_list = Characters;
        // CurNetworkRequest is set only after the packet is fully built, right before the send.
        CurNetworkRequest = NetWorkRequest.Register;

        SendRegisterReq(req, onComplete);
    }

    /// <summary>
    /// On success, stores the returned credentials, closes the legacy Network connection and runs
    /// onComplete. A duplicate nickname is shown in the title screen's error label instead of a
    /// popup, and onComplete is not run. Any other code goes to ErrorProcess.
    /// </summary>
    public void SendRegisterReq(RegisterReq req, System.Action onComplete)
    {
        m_RegisterPacket = req;
        NetManager.Instance.Send<ResponseRegister>(REST_METHOD.POST, Register, req,
             (ResponseRegister res) => {

                 LoadingCircle.instance.Close();
                 m_RegisterPacket = null;

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // Stored under the keys user_id, password and country. SendPlatformSelectReq
                     // writes the same three keys when it switches accounts.
                     EncryptedPlayerPrefs.SetString("user_id", res.app_data.user_id);
                     EncryptedPlayerPrefs.SetString("password", res.app_data.password);
                     EncryptedPlayerPrefs.SetString("country", res.app_data.country);

                     // Closes the connection that RegisterReq may have opened with Network.Connect
                     // during the address lookup.
                     Network.Disconnect();
                     onComplete();
                 }
                 else if (res.response_code.Equals(ResponseCode.DUPLICATE_NICKNAME))
                 {
                     // Shows string 10 in TitleMgr's error label. The loading circle was already
                     // closed above.
                     TitleMgr.instance.ErrorTextLbl.text = StringUtil.GetString(10);
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) => {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendGetRegisterReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region Login Network
    /// <summary>
    /// Builds a login for a stored id and password with no linked platform: platform_type is None
    /// and both platform keys are the string "0". onComplete defaults to null.
    /// </summary>
    public void LoginReq(string id, string pw, System.Action onComplete = null)
    {
        LoginReq req = new LoginReq();
        // os_type is cast to int here, while RegisterReq sends the enum value itself.
        req.os_type = (int)GetOsType();
        req.user_id = id;
        req.password = pw;
        req.platform_type = (int)PlatformType.None;
        req.google_key = "0";
        req.facebook_key = "0";
        CurNetworkRequest = NetWorkRequest.Login;
        SendLoginReq(req, onComplete);
    }

    /// <summary>
    /// On success, stores the league ranking data and the auth token in UserData, resets the
    /// ranking variation counters and recalculates the trainer grade before the optional
    /// onComplete. Every later builder copies the auth token stored here into its request.
    /// </summary>
    public void SendLoginReq(LoginReq req, System.Action onComplete)
    {
        m_LoginPacket = req;
        NetManager.Instance.Send<ResponseLogin>(REST_METHOD.POST, Login, req,
             (ResponseLogin res) => {

                 m_LoginPacket = null;

                 if (res.response_code.Equals(SUCCESS))
                 {
                     UnityEngine.Debug.Log(req.user_id);

                     // The whole login app_data is kept as UserLeagueRanking. The DailyReward,
                     // MailReward and League handlers later compare rankings against its league
                     // object.
                     UserData.instance.UserLeagueRanking = res.app_data;
                     UserData.instance.auth_token = res.app_data.auth_token;
                     // All three variations restart at 0 after login. The DailyReward, MailReward
                     // and League handlers set LeagueRankingVariation again later.
                     UserData.instance.LeagueRankingVariation = 0;
                     UserData.instance.DistanceRankingVariation = 0;
                     UserData.instance.HellRankingVariation = 0;
                     UserData.instance.SetTrainerGrade();

                     // League points go to the leaderboard only when GlobalData records a Google
                     // login.
                     if (GlobalData.instance.isGoogleLogin)
                     {
                         LeaderboardManager.SendLeaguePointToGoogleeaderboard();
                     }

                     if(onComplete != null)
                     {
                         onComplete.Invoke();
                     }
                 }
                 else
                 {
                     LoadingCircle.instance.Close();
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) => {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendGetLoginReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );


        Debug.Log("서버에 접속중입니다.....");
        Debug.Log("-------------");
    }
    #endregion

    #region RegisterPushKey Network
    /// <summary>
    /// Registers the device push key along with the locale from Util.getLocale2. It needs a prior
    /// login, since the user id and auth_token come from UserData.
    /// </summary>
    public void RegisterPuskKeyReq(string push_key, System.Action onComplete)
    {
        RegisterPushKeyReq req = new RegisterPushKeyReq();

        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.platform_type = 2;
        req.push_key = push_key;
        req.country = Util.getLocale2();

        // platform_type starts at 2, and the switch replaces it with 0 on Android and 1 on iOS.
        switch(GetOsType())
        {
            case eOS_TYPE.ANDROID:
                req.platform_type = 0;
                break;
            case eOS_TYPE.IOS:
                req.platform_type = 1;
                break;
        }

        CurNetworkRequest = NetWorkRequest.SetPushKey;
        SendRegisterPuskKeyReq(req, onComplete);
    }

    /// <summary>
    /// Uses its own packet slot and never touches the loading circle. A failed code goes to
    /// ErrorProcess, and a transport error offers the shared retry.
    /// </summary>
    public void SendRegisterPuskKeyReq(RegisterPushKeyReq req, System.Action onComplete)
    {
        m_RegisterPushKeyPacket = req;
        NetManager.Instance.Send<Response>(REST_METHOD.POST, SetPushKey, req,
            (Response res) => {

                m_RegisterPushKeyPacket = null;

                // onComplete runs before the success code is logged.
                if (res.response_code.Equals(SUCCESS))
                {
                    onComplete();
                    Debug.Log(res.response_code);
                }
                else
                {
                    ErrorProcess(res.response_code);
                }
             },
            (NetError e) => {
                Debug.Log("* NetError : " + e.ErrorInfo);
                ServerError("Packet=SendGetRegisterPuskKeyReq&Info=" + e.ErrorInfo,
                   new System.Action(ReTryRequest),
                   new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region GetUserData Network
    /// <summary>
    /// Requests the full user profile for the logged-in id and token.
    /// </summary>
    public void GetUserDataReq(System.Action onComplete)
    {
        GetUserDataReq req = new GetUserDataReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.GetUserData;
        SendGetUserDataReq(req, onComplete);
    }

    /// <summary>
    /// Replaces UserData.UserInfo with the server copy, derives the clock offset and the tutorial
    /// flags, then leaves the title screen or refreshes visible UI, and finally runs onComplete.
    /// </summary>
    public void SendGetUserDataReq(GetUserDataReq req, System.Action onComplete)
    {
        // Stored before posting, so ReTryRequest's GetUserData case can cast and resend it.
        SavePacket(req);

        NetManager.Instance.Send<ResponseGetUserData>(REST_METHOD.POST, GetUserData, req,
             (ResponseGetUserData res) => {

                 // The loading circle is closed and the packet slot cleared on every response,
                 // before the code is checked. The Send methods below follow the same order.
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // UserInfo is replaced as a whole. Later handlers that patch character, item
                     // and money fields all work on this object.
                     UserData.instance.UserInfo = res.app_data;
                     // ErrorTime is the server clock minus the device clock, as a TimeSpan. A
                     // server clock 5 seconds ahead of the device gives 00:00:05, and one 5
                     // seconds behind gives -00:00:05.
                     UserData.instance.ErrorTime = res.app_data.user.server_time - System.DateTime.Now;

                     // Each tutorial flag is the inverse of its reward flag: once run_tutorial is
                     // true the infinity tutorial is off, and once battle_tutorial is true the
                     // mission tutorial is off.
                     if (res.app_data.user.user_reward.run_tutorial)
                     {
                         UserData.isInfinityTutorial = false;
                     }
                     else
                     {
                         UserData.isInfinityTutorial = true;
                     }

                     if (res.app_data.user.user_reward.battle_tutorial)
                     {
                         UserData.isMissionTutorial = false;
                     }
                     else
                     {
                         UserData.isMissionTutorial = true;
                     }

                     // From the title scene a successful load moves to Main3D. In any other scene
                     // it refreshes the league panel (Main3D only) and the goods display, without
                     // a scene change.
                     if (SceneMgr.instance.CurrentScene.Equals(eScene.Title3D))
                     {
                         SceneMgr.instance.OnSceneChangeCallBack(eScene.Main3D);
                     }
                     else
                     {
                         if (SceneMgr.instance.CurrentScene.Equals(eScene.Main3D))
                         {
                             MainMgr.instance.SetLeagueInfo();
                         }

                         GoodsMgr.instance.SetGoodsInfo();
                     }
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) => {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendGetUserDataReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region SetDeckReq Network
    /// <summary>
    /// Sends the new deck. Each entry is later stored as a costume_id in the user's deck slots.
    /// </summary>
    public void SetDeckReq(List<int> leaders, System.Action onComplete)
    {
        SetDeckReq req = new SetDeckReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.deck_list = leaders;
        CurNetworkRequest = NetWorkRequest.SetDeck;
        SendSetDeckReq(req, onComplete);
    }

    /// <summary>
    /// On success, writes the sent deck into the local deck slots. The server's response body is
    /// not read.
    /// </summary>
    public void SendSetDeckReq(SetDeckReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseSetDeck>(REST_METHOD.POST, SetDeck, req,
             (ResponseSetDeck res) => {

                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // Copies the first three entries of the sent deck into the user's first three
                     // deck slots, so both lists need at least three elements or the indexer
                     // throws ArgumentOutOfRangeException. A deck of [11, 12, 13] sets slot 0 to
                     // 11, slot 1 to 12 and slot 2 to 13.
                     UserData.instance.UserInfo.user.user_deck_list[0].costume_id = req.deck_list[0];
                     UserData.instance.UserInfo.user.user_deck_list[1].costume_id = req.deck_list[1];
                     UserData.instance.UserInfo.user.user_deck_list[2].costume_id = req.deck_list[2];

                     onComplete();
                 }
                 else
                 {
                    ErrorProcess(res.response_code);
                 }
             },
             (NetError e) => {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendGetSetDeckReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region CostumeBuy Network
    /// <summary>
    /// Merges a character from a reward or purchase into the user's character list. A null argument
    /// is ignored. If a character with the same character_id exists, only its costume_list is
    /// replaced by the incoming one and its other fields stay. Otherwise the whole incoming object
    /// is appended.
    /// </summary>
    private void AddCostume(PacketCharacter info)
    {

        if (info == null)
        {
            return;
        }

        // Find returns null when no character has this id.
        PacketCharacter character = UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(info.character_id));

        // Contains on that null result is false for a list without null entries, so a new
        // character falls through to Add.
        if (UserData.instance.UserInfo.user.character_list.Contains(character))
        {
            UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(info.character_id)).costume_list = info.costume_list;
        }
        else
        {
            UserData.instance.UserInfo.user.character_list.Add(info);
        }
    }
    /// <summary>
    /// Buys a costume by id. The response carries the updated character and both balances.
    /// </summary>
    public void CostumeBuyReq(int costumeid, System.Action onComplete)
    {
        CostumeBuyReq req = new CostumeBuyReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.costume_id = costumeid;
        CurNetworkRequest = NetWorkRequest.CostumeBuy;
        SendCostumeBuyReq(req, onComplete);

    }

    /// <summary>
    /// On success, merges the returned character through AddCostume and takes both balances from
    /// the server before onComplete.
    /// </summary>
    public void SendCostumeBuyReq(CostumeBuyReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseCostumeBuy>(REST_METHOD.POST, CostumeBuy, req,
             (ResponseCostumeBuy res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // AddCostume ignores a null character_info, so a response without one still
                     // updates the balances.
                     AddCostume(res.app_data.character_info);
                     UserData.instance.UserInfo.user.money.gold_qty = res.app_data.gold_qty;
                     UserData.instance.UserInfo.user.money.rcash_qty = res.app_data.rcash_qty;
                     // Balances are overwritten with server totals rather than adjusted by a
                     // delta, then GoodsMgr redraws the currency display.
                     GoodsMgr.instance.SetGoodsInfo();

                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendGetCostumeBuyReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region NameTagGradeUp Network
    /// <summary>
    /// Raises a character's name tag grade, paid with game currency or through an in-app purchase.
    /// googlesignature and original are passed through as the store signature and purchase key. The
    /// iOS product id is always empty here.
    /// </summary>
    public void NameTagGradeUpReq(int charid, int nametaggrade, string googlesignature, string original, bool isCash, System.Action onComplete)
    {
        NameTagGradeUpReq req = new NameTagGradeUpReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.char_id = charid;
        req.nametag_grade = nametaggrade;
        req.os_type = (int)GetOsType();

        // With isCash the reserve code comes from a prior ReserveNameTagInAppReq, so that
        // reservation must finish first. Without it the code is an empty string.
        if (isCash)
        {
            req.reserve_code = UserData.instance.ReserveNameTagInAppCode;
        }
        else
        {
            req.reserve_code = string.Empty;
        }

        req.ios_product_id = string.Empty;
        req.google_signature_key = googlesignature;
        req.purchase_key = original;

        CurNetworkRequest = NetWorkRequest.NameTagGradeUp;
        SendNameTagGradeUpReq(req, onComplete);
    }

    /// <summary>
    /// On success, sets the new grade on the local character, takes both balances from the server
    /// and refreshes the goods display.
    /// </summary>
    public void SendNameTagGradeUpReq(NameTagGradeUpReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<GALBENO.PACKET.ResponseNameTagGradeUp>(REST_METHOD.POST, NameTagGradeUp, req,
             (GALBENO.PACKET.ResponseNameTagGradeUp res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // The character must already be in the local list. Otherwise Find returns
                     // null and setting nametag_grade throws NullReferenceException.
                     UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id)).nametag_grade = res.app_data.grade;
                     UserData.instance.UserInfo.user.money.gold_qty = res.app_data.gold_qty;
                     UserData.instance.UserInfo.user.money.rcash_qty = res.app_data.rcash_qty;
                     GoodsMgr.instance.SetGoodsInfo();
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendGetNameTagGradeUpReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region CostumeGradeUp Network
    /// <summary>
    /// Raises a costume's star grade. The response names both the character and the costume that
    /// changed.
    /// </summary>
    public void CostumeGradeUpReq(int costumeid, int grade, System.Action onComplete)
    {
        CostumeGradeUpReq req = new CostumeGradeUpReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.costume_id = costumeid;
        req.costume_grade = grade;
        CurNetworkRequest = NetWorkRequest.CostumeGradeUp;
        SendCostumeGradeUpReq(req, onComplete);
    }

    public void SendCostumeGradeUpReq(CostumeGradeUpReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseCostumeGradeUp>(REST_METHOD.POST, CostumeGradeUp, req,
             (ResponseCostumeGradeUp res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // Walks from the character to the costume using the ids in the response and
                     // sets star_grade. Both must already exist locally, or the chained Find
                     // dereferences null.
                     UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id)).costume_list.Find(p => p.costume_id.Equals(res.app_data.costume_id)).star_grade = res.app_data.grade;
                     UserData.instance.UserInfo.user.money.gold_qty = res.app_data.gold_qty;
                     UserData.instance.UserInfo.user.money.rcash_qty = res.app_data.rcash_qty;
                     GoodsMgr.instance.SetGoodsInfo();
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendGetCostumeGradeUpReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region SkillLvUp Network
    /// <summary>
    /// Starts a skill level-up. target says whether the skill belongs to the character itself or to
    /// one of its costumes, and costumeid is used only in the second case.
    /// </summary>
    public void SkillLvUpReq(int charid, int costumeid, eSKILL_TARGET_TYPE target, int skillid, int skilllevel, System.Action onComplete)
    {
        SkillLvUpReq req = new SkillLvUpReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.char_id = charid;
        req.costume_id = costumeid;
        req.target_type = target;
        req.skill_id = skillid;
        req.skill_lv = skilllevel;
        CurNetworkRequest = NetWorkRequest.SkillLvUp;
        SendSkillLvUpReq(req, onComplete);
    }

    /// <summary>
    /// On success, stamps the skill with the server mark time and the LEVEL_UP status, then takes
    /// both balances from the server.
    /// </summary>
    public void SendSkillLvUpReq(SkillLvUpReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseSkillLvUp>(REST_METHOD.POST, SkillLvUp, req,
             (ResponseSkillLvUp res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // target_type from the response chooses where the skill lives. CHARACTER
                     // means the character's own skill_list. Any other value means the skill_list
                     // of the costume with costume_id. Every assignment repeats the full lookup,
                     // so the character, costume and skill must all exist locally.
                     if (res.app_data.target_type.Equals(eSKILL_TARGET_TYPE.CHARACTER))
                     {
                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .skill_list.Find(q => q.skill_id.Equals(res.app_data.skill_id)).mark_date = res.app_data.mark_time;

                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .skill_list.Find(q => q.skill_id.Equals(res.app_data.skill_id)).status = eSKILL_STATUS_TYPE.LEVEL_UP;
                     }
                     else
                     {
                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .costume_list.Find(q => q.costume_id.Equals(res.app_data.costume_id)).skill_list
                             .Find(r => r.skill_id.Equals(res.app_data.skill_id)).mark_date = res.app_data.mark_time;

                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .costume_list.Find(q => q.costume_id.Equals(res.app_data.costume_id)).skill_list
                             .Find(r => r.skill_id.Equals(res.app_data.skill_id)).status = eSKILL_STATUS_TYPE.LEVEL_UP;
                     }
                     // Balances are taken from the server after the skill status change, then the
                     // goods display is refreshed.
                     UserData.instance.UserInfo.user.money.gold_qty = res.app_data.gold_qty;
                     UserData.instance.UserInfo.user.money.rcash_qty = res.app_data.rcash_qty;
                     GoodsMgr.instance.SetGoodsInfo();
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendGetSkillLvUpReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region SkillLvUpCommit Network
    /// <summary>
    /// Same fields as SkillLvUpReq, plus the UI row object kept in SkillItemObj so a retry can call
    /// back into it.
    /// </summary>
    public void SkillLvUpCommitReq(int charid, int costumeid, eSKILL_TARGET_TYPE target, int skillid, int skilllevel, GameObject go, System.Action onComplete)
    {
        SkillLvUpCommitReq req = new SkillLvUpCommitReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.char_id = charid;
        req.costume_id = costumeid;
        req.target_type = target;
        req.skill_id = skillid;
        req.skill_lv = skilllevel;
        // Stored before sending, so it is already set if the first attempt fails and ReTryRequest
        // runs.
        SkillItemObj = go;
        CurNetworkRequest = NetWorkRequest.SkillLvUpCommit;
        SendSkillLvUpCommitReq(req, onComplete);
    }

    /// <summary>
    /// On success, gives the skill the new level and mark time and returns it to ABLE status, at
    /// the same character or costume location as SkillLvUp, before updating balances.
    /// </summary>
    public void SendSkillLvUpCommitReq(SkillLvUpCommitReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseSkillLvUpCommit>(REST_METHOD.POST, SkillLvUpCommit, req,
             (ResponseSkillLvUpCommit res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // Level, mark time and status are written in three separate lookups. Each one
                     // needs the skill to exist, or it throws partway through the update.
                     if (res.app_data.target_type.Equals(eSKILL_TARGET_TYPE.CHARACTER))
                     {
                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .skill_list.Find(q => q.skill_id.Equals(res.app_data.skill_id)).lv = res.app_data.skill_lv;

                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .skill_list.Find(q => q.skill_id.Equals(res.app_data.skill_id)).mark_date = res.app_data.mark_time;

                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .skill_list.Find(q => q.skill_id.Equals(res.app_data.skill_id)).status = eSKILL_STATUS_TYPE.ABLE;
                     }
                     else
                     {
                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .costume_list.Find(q => q.costume_id.Equals(res.app_data.costume_id)).skill_list
                             .Find(r => r.skill_id.Equals(res.app_data.skill_id)).lv = res.app_data.skill_lv;

                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .costume_list.Find(q => q.costume_id.Equals(res.app_data.costume_id)).skill_list
                             .Find(r => r.skill_id.Equals(res.app_data.skill_id)).mark_date = res.app_data.mark_time;

                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .costume_list.Find(q => q.costume_id.Equals(res.app_data.costume_id)).skill_list
                             .Find(r => r.skill_id.Equals(res.app_data.skill_id)).status = eSKILL_STATUS_TYPE.ABLE;
                     }
                     UserData.instance.UserInfo.user.money.gold_qty = res.app_data.gold_qty;
                     UserData.instance.UserInfo.user.money.rcash_qty = res.app_data.rcash_qty;
                     GoodsMgr.instance.SetGoodsInfo();
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendGetSkillLvUpCommitReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region SkillLvUpComplete Network
    /// <summary>
    /// Mirrors SkillLvUpCommitReq field for field but posts to the SkillLvUpComplete path and
    /// records SkillLvUpComplete for retry.
    /// </summary>
    public void SkillLvUpCompleteReq(int charid, int costumeid, eSKILL_TARGET_TYPE target, int skillid, int skilllevel, GameObject go, System.Action onComplete)
    {
        SkillLvUpCompleteReq req = new SkillLvUpCompleteReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.char_id = charid;
        req.costume_id = costumeid;
        req.target_type = target;
        req.skill_id = skillid;
        req.skill_lv = skilllevel;
        SkillItemObj = go;
        CurNetworkRequest = NetWorkRequest.SkillLvUpComplete;
        SendSkillLvUpCompleteReq(req, onComplete);
    }

    /// <summary>
    /// Applies the same level, mark time and ABLE status as the commit handler. The two differ only
    /// in the path they post to and in the SkillItem method a retry calls.
    /// </summary>
    public void SendSkillLvUpCompleteReq(SkillLvUpCompleteReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseSkillLvUpComplete>(REST_METHOD.POST, SkillLvUpComplete, req,
             (ResponseSkillLvUpComplete res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     if (res.app_data.target_type.Equals(eSKILL_TARGET_TYPE.CHARACTER))
                     {
                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .skill_list.Find(q => q.skill_id.Equals(res.app_data.skill_id)).lv = res.app_data.skill_lv;

                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .skill_list.Find(q => q.skill_id.Equals(res.app_data.skill_id)).mark_date = res.app_data.mark_time;

                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .skill_list.Find(q => q.skill_id.Equals(res.app_data.skill_id)).status = eSKILL_STATUS_TYPE.ABLE;
                     }
                     else
                     {
                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .costume_list.Find(q => q.costume_id.Equals(res.app_data.costume_id)).skill_list
                             .Find(r => r.skill_id.Equals(res.app_data.skill_id)).lv = res.app_data.skill_lv;

                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .costume_list.Find(q => q.costume_id.Equals(res.app_data.costume_id)).skill_list
                             .Find(r => r.skill_id.Equals(res.app_data.skill_id)).mark_date = res.app_data.mark_time;

                         UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.character_id))
                             .costume_list.Find(q => q.costume_id.Equals(res.app_data.costume_id)).skill_list
                             .Find(r => r.skill_id.Equals(res.app_data.skill_id)).status = eSKILL_STATUS_TYPE.ABLE;
                     }
                     UserData.instance.UserInfo.user.money.gold_qty = res.app_data.gold_qty;
                     UserData.instance.UserInfo.user.money.rcash_qty = res.app_data.rcash_qty;
                     GoodsMgr.instance.SetGoodsInfo();
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendSkillLvUpCompleteReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region UnlimitStart Network
    /// <summary>
    /// Starts an infinity run with a character, costume, item list and theme.
    /// </summary>
    public void UnlimitStartReq(int charid, int costumeid, List<int> useitems, int themeid, System.Action onComplete)
    {
        UnlimitStartReq req = new UnlimitStartReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.character_id = charid;
        req.costume_id = costumeid;
        req.use_item_list = useitems;
        req.theme_id = themeid;

        // The mode is HELL_MODE if UserData.isInfinityHellMode is set when the request is built,
        // otherwise NONE. A retry resends the stored packet, so it keeps that mode.
        if (UserData.isInfinityHellMode)
        {
            req.mode = eGAME_MODE.HELL_MODE;
        }
        else
        {
            req.mode = eGAME_MODE.NONE;
        }

        CurNetworkRequest = NetWorkRequest.UnlimitStart;
        SendUnlimitStartReq(req, onComplete);
    }

    /// <summary>
    /// On success, updates consumed item counts and runs onComplete. The ReTryRequest path instead
    /// moves to the Loading3D scene.
    /// </summary>
    public void SendUnlimitStartReq(UnlimitStartReq req, System.Action onComplete)
    {
        SavePacket(req);
        Debug.Log("UnlimitStartReq");
        NetManager.Instance.Send<GALBENO.PACKET.ResponseUnlimitStart>(REST_METHOD.POST, UnlimitStart, req,
             (GALBENO.PACKET.ResponseUnlimitStart res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // Only counts are copied back. Each returned inventory entry sets cnt on the
                     // matching item already in item_list, and an id not in that list makes Find
                     // return null and the assignment throw. A null list leaves the inventory
                     // untouched.
                     if (res.app_data.user_inven_list != null)
                     {
                         for (int i = 0; i < res.app_data.user_inven_list.Count; i++)
                         {
                             UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(res.app_data.user_inven_list[i].item_id)).cnt = res.app_data.user_inven_list[i].cnt;
                         }
                     }

                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendUnlimitStartReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region UnlimitResult Network
    /// <summary>
    /// Copies the run results from the caller's object into a new request, adding the current user
    /// id and token. Fields of the caller's object not listed here are not sent.
    /// </summary>
    public void UnlimitResultReq(UnlimitResultReq UnlimitResultInfo, System.Action onComplete)
    {
        UnlimitResultReq req = new UnlimitResultReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.character_id = UnlimitResultInfo.character_id;
        req.costume_id = UnlimitResultInfo.costume_id;
        req.distance = UnlimitResultInfo.distance;
        req.run_time = UnlimitResultInfo.run_time;
        req.get_gold = UnlimitResultInfo.get_gold;
        req.get_rshoes = UnlimitResultInfo.get_rshoes;
        req.get_rcash = UnlimitResultInfo.get_rcash;
        req.theme_id = UnlimitResultInfo.theme_id;
        req.gold_item = UnlimitResultInfo.gold_item;
        req.complete_try_idx_list = UnlimitResultInfo.complete_try_idx_list;

        // The mode is derived again from the hell-mode flag at send time. Any mode set on the
        // caller's object is ignored.
        if (UserData.isInfinityHellMode)
        {
            req.mode = eGAME_MODE.HELL_MODE;
        }
        else
        {
            req.mode = eGAME_MODE.NONE;
        }

        CurNetworkRequest = NetWorkRequest.UnlimitResult;
        SendUnlimitResultReq(req, onComplete);
    }

    /// <summary>
    /// On success, runs onComplete, fills the result window with the full response, counts currency
    /// rewards toward achievements and updates the leaderboard.
    /// </summary>
    public void SendUnlimitResultReq(UnlimitResultReq req, System.Action onComplete)
    {
        SavePacket(req);
        Debug.Log("UnlimitResultReq");
        NetManager.Instance.Send<ResponseUnlimitResult>(REST_METHOD.POST, UnlimitResult, req,
             (ResponseUnlimitResult res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // onComplete runs before the result window is filled and before achievements
                     // are counted.
                     onComplete();
                     InGameUIMgr.instance.SetInfinityResultWindow(res);

                     // Each gold entry and each rcash entry is counted on its own. Three gold
                     // rewards of 100 make three CheckAchievementReward calls of 100 each, not one
                     // of 300.
                     if(res.app_data.reward_list.gold_list != null)
                     {
                         foreach (PacketReward_Gold gold in res.app_data.reward_list.gold_list)
                         {
                             CheckAchievementReward(gold.AddGold, 0L);
                         }
                     }

                     if(res.app_data.reward_list.rcash_list != null)
                     {
                         foreach (PacketReward_RCash rcash in res.app_data.reward_list.rcash_list)
                         {
                             CheckAchievementReward(0L, rcash.AddRCash);
                         }
                     }

                     // As after login, the leaderboard is updated only for a Google sign-in.
                     if (GlobalData.instance.isGoogleLogin)
                     {
                         LeaderboardManager.SendLeaguePointToGoogleeaderboard();
                     }
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendUnlimitResultReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region UnlimitRevival Network
    /// <summary>
    /// Requests a revival during an infinity run, using only the user id and token.
    /// </summary>
    public void UnlimitRevivalReq(System.Action onComplete)
    {
        UnlimitRevivalReq req = new UnlimitRevivalReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.UnlimitRevival;
        SendUnlimitRevivalReq(req, onComplete);
    }

    /// <summary>
    /// On success, takes rcash_qty from the server and runs onComplete. The ReTryRequest path
    /// instead calls the infinity UI's revival handler.
    /// </summary>
    public void SendUnlimitRevivalReq(UnlimitRevivalReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseUnlimitRevival>(REST_METHOD.POST, UnlimitRevival, req,
             (ResponseUnlimitRevival res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // Only rcash_qty is read from the response, and the goods display is not
                     // refreshed here.
                     UserData.instance.UserInfo.user.money.rcash_qty = res.app_data.rcash_qty;
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendUnlimitRevivalReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region MissionStart Network
    /// <summary>
    /// Starts a mission with a deck, items, mission id and theme. The response also supplies the
    /// opponents that are stored as NPCList.
    /// </summary>
    public void MissionStartReq(List<int> mydeck, List<int> useitems, int missionid, int themeid, System.Action onComplete)
    {
        MissionStartReq req = new MissionStartReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.deck_list = mydeck;
        req.use_item_list = useitems;
        req.mission_id = missionid;
        req.theme_id = themeid;
        CurNetworkRequest = NetWorkRequest.MissionStart;
        SendMissionStartReq(req, onComplete);
    }

    /// <summary>
    /// On success, updates item counts, stores the opponent list and the shoe data, then runs
    /// onComplete.
    /// </summary>
    public void SendMissionStartReq(MissionStartReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseMissionStart>(REST_METHOD.POST, MissionStart, req,
             (ResponseMissionStart res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // Same rule as the run start: returned entries only update counts of items
                     // already owned, and a null list changes nothing.
                     if (res.app_data.user_inven_list != null)
                     {
                         for (int i = 0; i < res.app_data.user_inven_list.Count; i++)
                         {
                             UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(res.app_data.user_inven_list[i].item_id)).cnt = res.app_data.user_inven_list[i].cnt;
                         }
                     }
                     // The opponent list and the rshoes object are replaced whole by the server
                     // values.
                     UserData.instance.NPCList = res.app_data.user_list;
                     UserData.instance.UserInfo.user.money.rshoes = res.app_data.rshoes;
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendMissionStartReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region MissionResult Network
    /// <summary>
    /// Copies the mission outcome from the caller's object into a new request with the current user
    /// id and token.
    /// </summary>
    public void MissionResultReq(MissionResultReq MissionReulstInfo, System.Action onComplete)
    {
        MissionResultReq req = new MissionResultReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.ranking = MissionReulstInfo.ranking;
        req.mission_id = MissionReulstInfo.mission_id;
        req.theme_id = MissionReulstInfo.theme_id;
        req.play_time = MissionReulstInfo.play_time;
        req.out_count = MissionReulstInfo.out_count;
        req.deck_list = MissionReulstInfo.deck_list;
        req.out_list = MissionReulstInfo.out_list;
        req.npc_user_list = MissionReulstInfo.npc_user_list;
        CurNetworkRequest = NetWorkRequest.MissionResult;
        SendMissionResultReq(req, onComplete);
    }

    /// <summary>
    /// On success, runs onComplete, shows the result window, counts currency rewards and rank
    /// achievements, and updates the leaderboard.
    /// </summary>
    public void SendMissionResultReq(MissionResultReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseMissionResult>(REST_METHOD.POST, MissionResult, req,
             (ResponseMissionResult res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     onComplete();
                     // The ranking passed to the window and checked below is the one this client
                     // sent, not a value from the response.
                     InGameUIMgr.instance.SetMissionResultWindow(res, req.ranking);

                     if (res.app_data.reward_list.gold_list != null)
                     {
                         foreach (PacketReward_Gold gold in res.app_data.reward_list.gold_list)
                         {
                             CheckAchievementReward(gold.AddGold, 0L);
                         }
                     }

                     if (res.app_data.reward_list.rcash_list != null)
                     {
                         foreach (PacketReward_RCash rcash in res.app_data.reward_list.rcash_list)
                         {
                             CheckAchievementReward(0L, rcash.AddRCash);
                         }
                     }

                     // Rank 1 counts both MissionRank1 and Daily_Mission. Rank 3 counts
                     // MissionRank3. Any other ranking counts neither.
                     if (req.ranking == 1)
                     {
                         AchievementProcess.Instance.CountAchievement(AchievementType.MissionRank1, 1, 0);
                         AchievementProcess.Instance.CountAchievement(AchievementType.Daily_Mission, 1, 0);
                     }

                     if (req.ranking == 3)
                     {
                         AchievementProcess.Instance.CountAchievement(AchievementType.MissionRank3, 1, 0);
                     }


                     if (GlobalData.instance.isGoogleLogin)
                     {
                         LeaderboardManager.SendLeaguePointToGoogleeaderboard();
                     }
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendMissionResultReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region BuyItemOnStore Network
    /// <summary>
    /// Completes a store purchase. The signature and purchase key come from the caller, while
    /// payment_key and ios_product_id are empty. go is kept for the retry path outside the shop
    /// scene.
    /// </summary>
    public void BuyItemOnStoreReq(int id, string googlesignature, string original, eUSE_ROUTE route, GameObject go, System.Action onComplete)
    {
        BuyItemOnStoreReq req = new BuyItemOnStoreReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.product_idx = id;
        req.os_type = (int)GetOsType();
        // Always sends UserData.ReserveInAppCode, which SendReserveInAppReq stores. The
        // reservation must therefore succeed before this purchase is built.
        req.reserve_code = UserData.instance.ReserveInAppCode;
        req.route_type = route;
        req.payment_key = string.Empty;
        req.ios_product_id = string.Empty;
        req.google_signature_key = googlesignature;
        req.purchase_key = original;
        // Stored before sending, so a retry started by the first transport failure can reach it.
        InstanceItemObj = go;

        CurNetworkRequest = NetWorkRequest.BuyItemOnStore;
        SendBuyItemOnStoreReq(req, onComplete);
    }

    /// <summary>
    /// On success, applies product-specific contents by product index range, counts currency gains
    /// toward achievements, takes balances and shoe data from the server, and runs onComplete.
    /// </summary>
    public void SendBuyItemOnStoreReq(BuyItemOnStoreReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseBuyItemOnStore>(REST_METHOD.POST, BuyItemOnStore, req,
             (ResponseBuyItemOnStore res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // Product indexes 300 to 399 add characters. An owned character is replaced
                     // at its index by the server's copy, and a new one is appended. The shop then
                     // plays the costume effect for the returned AddCostume.
                     if ((req.product_idx >= 300 && req.product_idx < 400))
                     {
                         for (int i = 0; i < res.app_data.addCharacter.Count; i++)
                         {
                             // When Find returns null, IndexOf gives -1 and Contains is false, so
                             // the loop appends and never uses the -1 index.
                             PacketCharacter character = UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.addCharacter[i].character_id));

                             int index = UserData.instance.UserInfo.user.character_list.IndexOf(character);

                             if (UserData.instance.UserInfo.user.character_list.Contains(character))
                             {
                                 UserData.instance.UserInfo.user.character_list[index] = res.app_data.addCharacter[i];

                                 UserData.instance.UserInfo.user.character_list
                                     .Find(p => p.character_id.Equals(res.app_data.addCharacter[i].character_id)).nametag_grade
                                         = res.app_data.addCharacter[i].nametag_grade;

                                 UserData.instance.UserInfo.user.character_list
                                     .Find(p => p.character_id.Equals(res.app_data.addCharacter[i].character_id)).costume_list
                                         = res.app_data.addCharacter[i].costume_list;
                             }
                             else
                             {
                                 UserData.instance.UserInfo.user.character_list.Add(res.app_data.addCharacter[i]);
                             }
                         }

                         // Runs once after all returned characters are merged.
                         ShopMgr.instance.StartCostumeEffect(res.app_data.AddCostume);
                     }
                     else if ((req.product_idx >= 500 && req.product_idx < 600))
                     {
                         // Product indexes 500 to 599 rebuild the whole item list from the
                         // response, so an owned item that is not returned is dropped. Each entry
                         // gets sub_cate SUPPLIES and lv -1. Indexes outside both ranges skip
                         // these branches and change only the balances below.
                         List<PacketReward_Item> ItemList = new List<PacketReward_Item>();

                         for (int i = 0; i < res.app_data.addItem.item_list.Count; i++)
                         {
                             PacketReward_Item item = new PacketReward_Item();
                             item.item_id = res.app_data.addItem.item_list[i].item_id;
                             item.cnt = res.app_data.addItem.item_list[i].item_cnt;
                             item.sub_cate = eITEM_SUB_CATE.SUPPLIES;
                             item.lv = -1;

                             ItemList.Add(item);
                         }

                         // The new list replaces UserInfo.user.item_list as a whole.
                         UserData.instance.UserInfo.user.item_list = ItemList;
                     }

                     // The deltas are taken before the balances are overwritten. Holding 1000 gold
                     // and receiving a total of 1500 gives +500, which counts toward gold
                     // achievements. A purchase that spent gold gives a negative delta, which
                     // CheckAchievementReward ignores.
                     long gold = res.app_data.gold - UserData.instance.UserInfo.user.money.gold_qty;
                     long rcash = res.app_data.rcash - UserData.instance.UserInfo.user.money.rcash_qty;

                     Debug.Log("gold = " + gold);
                     Debug.Log("rcash = " + rcash);

                     CheckAchievementReward(gold, rcash);

                     // After the deltas are counted, both balances are replaced by the server
                     // totals.
                     UserData.instance.UserInfo.user.money.gold_qty = res.app_data.gold;
                     UserData.instance.UserInfo.user.money.rcash_qty = res.app_data.rcash;

                     // Shoes are capped at 100: a server count of 130 is stored as 100, while 80
                     // stays 80.
                     if (res.app_data.rshoes.count > 100)
                     {
                         UserData.instance.UserInfo.user.money.rshoes.cnt = 100;
                     }
                     else
                     {
                         UserData.instance.UserInfo.user.money.rshoes.cnt = res.app_data.rshoes.count;
                     }

                     // The shoe mark time comes from mark_date in the response and is stored as
                     // mark_time.
                     UserData.instance.UserInfo.user.money.rshoes.mark_time = res.app_data.rshoes.mark_date;
                     GoodsMgr.instance.SetGoodsInfo();

                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendBuyItemOnStoreReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region ReserveInApp Network
    /// <summary>
    /// Reserves an in-app purchase for a name tag. The reserve date comes from UserData.GetNowTime.
    /// </summary>
    public void ReserveNameTagInAppReq(int productid, System.Action onComplete)
    {
        ReserveInAppReq req = new ReserveInAppReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.product_idx = productid;
        // platform_type is GOOGLE on Android and NONE on iPhone and on every other platform.
        if (Application.platform == RuntimePlatform.Android) { req.platform_type = ePLATFORM_TYPE.GOOGLE; }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) { req.platform_type = ePLATFORM_TYPE.NONE; }
        else { req.platform_type = ePLATFORM_TYPE.NONE; }
        req.reserve_date = UserData.instance.GetNowTime();
        CurNetworkRequest = NetWorkRequest.ReserveInAppNametag;
        SendReserveNameTagInAppReq(req, onComplete);
    }

    /// <summary>
    /// On success, stores the reserve code for the name tag purchase and runs onComplete.
    /// </summary>
    public void SendReserveNameTagInAppReq(ReserveInAppReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseReserveInApp>(REST_METHOD.POST, ReserveInAppNametag, req,
             (ResponseReserveInApp res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     Debug.Log("res.app_data.reserve_code = " + res.app_data.reserve_code);

                     // NameTagGradeUpReq sends this code when isCash is true.
                     UserData.instance.ReserveNameTagInAppCode = res.app_data.reserve_code;

                     Debug.Log("UserData.instance.ReserveNameTagInAppCode = " + UserData.instance.ReserveNameTagInAppCode);

                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendReserveNameTagInAppReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }

    /// <summary>
    /// The same reservation for shop products, posted to the ReserveInApp path. go is kept as
    /// ShopItemObj so the retry can reach the shop item.
    /// </summary>
    public void ReserveInAppReq(int productid, GameObject go, System.Action onComplete)
    {
        ReserveInAppReq req = new ReserveInAppReq();
        ShopItemObj = go;
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.product_idx = productid;
        if (Application.platform == RuntimePlatform.Android) { req.platform_type = ePLATFORM_TYPE.GOOGLE; }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) { req.platform_type = ePLATFORM_TYPE.NONE; }
        else { req.platform_type = ePLATFORM_TYPE.NONE; }
        req.reserve_date = UserData.instance.GetNowTime();
        CurNetworkRequest = NetWorkRequest.ReserveInApp;
        SendReserveInAppReq(req, onComplete);
    }

    /// <summary>
    /// On success, stores the reserve code for BuyItemOnStoreReq and runs onComplete. It also logs
    /// how long the round trip took.
    /// </summary>
    public void SendReserveInAppReq(ReserveInAppReq req, System.Action onComplete)
    {
        SavePacket(req);
        // The response lambda captures ReqTime, so the logged difference is the time from posting
        // until this response was handled.
        System.DateTime ReqTime = System.DateTime.Now;
        NetManager.Instance.Send<ResponseReserveInApp>(REST_METHOD.POST, ReserveInApp, req,
             (ResponseReserveInApp res) =>
             {
                 Debug.Log("Response Time = " + System.DateTime.Now);
                 Debug.Log("AAAA =" + (System.DateTime.Now - ReqTime));

                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // BuyItemOnStoreReq sends this code with the purchase.
                     UserData.instance.ReserveInAppCode = res.app_data.reserve_code;
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendReserveInAppReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region PlatformLogin Network
    /// <summary>
    /// Checks a platform account given its type, platform id and access key, on behalf of the
    /// logged-in user.
    /// </summary>
    public void PlatformLoginReq(ePLATFORM_TYPE type, string id, string key, System.Action onComplete)
    {
        PlatformLoginReq req = new PlatformLoginReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.platform_type = type;

        req.platform_id = id;

        req.accesskey = key;

        CurNetworkRequest = NetWorkRequest.PlatformLogin;
        SendPlatformLoginReq(req, onComplete);
    }

    /// <summary>
    /// Handles three response codes as non-errors, each ending in onComplete. Every other code goes
    /// to ErrorProcess.
    /// </summary>
    public void SendPlatformLoginReq(PlatformLoginReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponsePlatformLogin>(REST_METHOD.POST, PlatformLogin, req,
             (ResponsePlatformLogin res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 // Only SUCCESS shows the connect popup with the response data, and only in
                 // Setting3D or Main3D. PLATFORM_NOT_FOUND_USER and SAME_USER run onComplete with
                 // no popup.
                 if (res.response_code.Equals(SUCCESS))
                 {
                     if (SceneMgr.instance.CurrentScene.Equals(eScene.Setting3D))
                     {
                         SettingMgr.instance.SetConnectPopup(res.app_data);
                     }
                     else if (SceneMgr.instance.CurrentScene.Equals(eScene.Main3D))
                     {
                         MainMgr.instance.SetConnectPopup(res.app_data);
                     }

                     onComplete();
                 }
                 else if (res.response_code.Equals(ResponseCode.PLATFORM_NOT_FOUND_USER))
                 {
                     onComplete();
                 }
                 else if (res.response_code.Equals(ResponseCode.SAME_USER))
                 {
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendPlatformLoginReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region PlatformSelect Network
    /// <summary>
    /// Tells the server which of two accounts to keep for a platform link. restart decides whether
    /// the client then wipes local data and restarts under the selected account.
    /// </summary>
    public void PlatformSelectReq(ePLATFORM_TYPE type, string id, string key, string selectid, string notselectid, bool restart, System.Action onComplete)
    {
        PlatformSelectReq req = new PlatformSelectReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.platform_type = type;

        req.platform_id = id;

        req.accesskey = key;

        // The ids of the account to keep and of the account not kept.
        req.select_user_id = selectid;
        req.not_select_user_id = notselectid;

        CurNetworkRequest = NetWorkRequest.PlatformSelect;
        SendPlatformSelectReq(req, restart, onComplete);
    }

    /// <summary>
    /// On success, runs onComplete, then, when restart is set, clears local preferences, stores the
    /// selected account's credentials and returns to the title scene.
    /// </summary>
    public void SendPlatformSelectReq(PlatformSelectReq req, bool restart, System.Action onComplete)
    {
        SavePacket(req);
        // Stored in the static before posting, so ReTryRequest repeats the same choice and picks
        // matching follow-ups.
        m_Restart = restart;

        NetManager.Instance.Send<ResponsePlatformSelect>(REST_METHOD.POST, PlatformSelect, req,
             (ResponsePlatformSelect res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // onComplete runs before the restart steps, so it still sees the current
                     // scene and data.
                     onComplete();

                     // restart is the captured parameter, which equals m_Restart as set above.
                     if (restart)
                     {
                         EncryptedPlayerPrefs.DeleteKey("user_id");
                         EncryptedPlayerPrefs.DeleteKey("InfinityCostumeIndex");
                         // The locale is read before DeleteAll and written back after it, so the
                         // language choice survives while every other PlayerPrefs entry is
                         // removed.
                         TempLocale = PlayerPrefs.GetString("rm_selected_locale");
                         PlayerPrefs.DeleteAll();
                         PlayerPrefs.Save();

                         // Destroys the object held in AchievementProcess.s_GameObject before the
                         // scene change.
                         Destroy(AchievementProcess.s_GameObject);

                         PlayerPrefs.SetString("rm_selected_locale", TempLocale);

                         // The selected account's id, password and country are written after all
                         // deletions, under the same keys SendRegisterReq uses.
                         EncryptedPlayerPrefs.SetString("user_id", res.app_data.user_id);
                         EncryptedPlayerPrefs.SetString("password", res.app_data.password);
                         EncryptedPlayerPrefs.SetString("country", res.app_data.country);
                         
                         // The SceneMgr flags are set before the change to Title3D is requested.
                         SceneMgr.instance.isNoBack = false;
                         SceneMgr.instance.isRestart = true;

                         SceneMgr.instance.OnSceneChangeCallBack(eScene.Title3D);
                     }
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendPlatformSelectReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region DailyReward Network
    /// <summary>
    /// Claims the daily reward for the logged-in user.
    /// </summary>
    public void DailyRewardReq(System.Action onComplete)
    {
        DailyRewardReq req = new DailyRewardReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.DailyReward;
        SendDailyRewardReq(req, onComplete);
    }

    /// <summary>
    /// On success, applies the reward described by the local contents meta, updates league data
    /// from the response and refreshes goods before onComplete.
    /// </summary>
    public void SendDailyRewardReq(DailyRewardReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseDailyReward>(REST_METHOD.POST, DailyReward, req,
             (ResponseDailyReward res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // The reward is read from the local contents meta at the current daily_count,
                     // which this handler does not advance. daily_count must be a valid index into
                     // meta_attend_list. For a GOLD entry of 500, gold_qty grows by 500 and 500
                     // counts toward gold achievements.
                     int reward_amount = MetaData.instance.mMetaContentsData.meta_attend_list[UserData.instance.UserInfo.user.daily_check.daily_count].attend_reward_amount;
                     switch (MetaData.instance.mMetaContentsData.meta_attend_list[UserData.instance.UserInfo.user.daily_check.daily_count].attend_reward_type)
                     {
                         case eITEM_MAIN_CATE.GOLD:
                             UserData.instance.UserInfo.user.money.gold_qty += reward_amount;
                             CheckAchievementReward(reward_amount, 0L);
                             break;
                         case eITEM_MAIN_CATE.RCASH:
                             UserData.instance.UserInfo.user.money.rcash_qty += reward_amount;
                             CheckAchievementReward(0L, reward_amount);
                             break;
                         // Shoes are added, then capped at 100: 95 plus 10 becomes 100.
                         case eITEM_MAIN_CATE.RSHOES:
                             UserData.instance.UserInfo.user.money.rshoes.cnt += reward_amount;

                             if (UserData.instance.UserInfo.user.money.rshoes.cnt > 100)
                             {
                                 UserData.instance.UserInfo.user.money.rshoes.cnt = 100;
                             }
                             break;
                         // League point rewards are added to the local league and pushed to the
                         // leaderboard at once. A few steps later the whole league object is
                         // replaced from the response.
                         case eITEM_MAIN_CATE.LPOINT:
                             UserData.instance.UserLeagueRanking.league.league_point += reward_amount;
                             LeaderboardManager.SendLeaguePointToGoogleeaderboard();
                             break;
                     }

                     // Variation is the old rank minus the new rank, so moving from 15th to 10th
                     // stores +5 and falling from 10th to 15th stores -5. It must be computed
                     // before the league object is replaced.
                     int variation = UserData.instance.UserLeagueRanking.league.ranking - res.app_data.league.ranking;
                     UserData.instance.LeagueRankingVariation = variation;
                     UserData.instance.UserLeagueRanking.league = res.app_data.league;
                     // SetTrainerGrade runs after the new league is stored.
                     UserData.instance.SetTrainerGrade();

                     if (GlobalData.instance.isGoogleLogin)
                     {
                         LeaderboardManager.SendLeaguePointToGoogleeaderboard();
                     }

                     GoodsMgr.instance.SetGoodsInfo();

                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendDailyRewardReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region LoadingBugReq Network
    /// <summary>
    /// Reports a loading problem with only the user id and token.
    /// </summary>
    public void LoadingBugReq()
    {
        LoadingBugReq req = new LoadingBugReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.LoadingBug;
        SendLoadingBugReq(req);
    }

    /// <summary>
    /// Success does nothing beyond closing the loading circle. No transport error handler is passed
    /// to Send.
    /// </summary>
    public void SendLoadingBugReq(LoadingBugReq req)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseLoadingBug>(REST_METHOD.POST, LoadingBug, req,
             (ResponseLoadingBug res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {

                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             null
         );
    }
    #endregion

    #region BugReport Network
    /// <summary>
    /// Builds report_data as a query-style string of scene, error and message, with the values
    /// appended as given. Only the user id is set, not the auth token.
    /// </summary>
    public void BugReportReq(string error, string message, System.Action onComplete)
    {
        BugReportReq req = new BugReportReq();
        req.user_id = UserData.instance.get_userid();

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // The scene is appended as its enum's integer value. With scene value 3 the result is
        // "scene=3&error=<error>&message=<message>".
        sb.Append("scene="); sb.Append((int)SceneMgr.instance.CurrentScene); sb.Append("&");
        sb.Append("error="); sb.Append(error); sb.Append("&");
        sb.Append("message="); sb.Append(message);
        req.report_data = sb.ToString();

        CurNetworkRequest = NetWorkRequest.BugReport;
        SendBugReportReq(req, onComplete);
    }

    /// <summary>
    /// Uses the dedicated m_BugReportReq slot, and onComplete may be null. No transport error
    /// handler is passed.
    /// </summary>
    public void SendBugReportReq(BugReportReq req, System.Action onComplete)
    {
        m_BugReportReq = req;

        NetManager.Instance.Send<ResponseBugReport>(REST_METHOD.POST, BugReport, req,
             (ResponseBugReport res) =>
             {
                 LoadingCircle.instance.Close();
                 m_BugReportReq = null;

                 if (res.response_code.Equals(SUCCESS))
                 {
                     if(onComplete != null)
                     {
                         onComplete();
                     }
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             null
         );
    }
    #endregion

    #region EarlyReward
    /// <summary>
    /// Claims a one-time reward of the given type. The type is stored in EarlyRewardType for the
    /// MissionResult retry.
    /// </summary>
    public void EarlyRewardReq(eEARLY_REWARD type, System.Action onComplete)
    {
        UserRewardReq req = new UserRewardReq();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.reward_type = type;
        EarlyRewardType = type;
        CurNetworkRequest = NetWorkRequest.EarlyReward;
        SendEarlyRewardReq(req, onComplete);
    }

    /// <summary>
    /// On success, adds currency and items, applies any costume reward with its GRADE_UP or REFUND
    /// outcome, and runs onComplete. On failure, also hides the reward windows.
    /// </summary>
    public void SendEarlyRewardReq(UserRewardReq req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseUserReward>(REST_METHOD.POST, EarlyReward, req,
             (ResponseUserReward res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // A type above NONE_TYPE sets the sign trainer level to its distance from
                     // NONE_TYPE. A type whose underlying value is NONE_TYPE plus 2 gives level 2.
                     // NONE_TYPE or lower leaves the level unchanged.
                     if (req.reward_type > eEARLY_REWARD.NONE_TYPE)
                     {
                         UserData.instance.SignTrainerLevel = (int)req.reward_type - (int)eEARLY_REWARD.NONE_TYPE;
                     }

                     // Gold and rcash are added to the current balances. Both popup flags are
                     // reset before the costume outcome may set one of them.
                     UserData.instance.UserInfo.user.money.gold_qty += res.app_data.reward_gold;
                     UserData.instance.UserInfo.user.money.rcash_qty += res.app_data.reward_rcash;
                     UserData.instance.isRefund = false;
                     UserData.instance.isRewardGradeUp = false;

                     // Reward items are merged: an owned item has its count increased, and a new
                     // one is appended with sub_cate SUPPLIES and lv -1. Owning 3 of an item and
                     // receiving 2 leaves 5.
                     for (int i = 0; i < res.app_data.reward_item.Count; i++)
                     {
                         PacketReward_Item item = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(res.app_data.reward_item[i].item_id));

                         if (UserData.instance.UserInfo.user.item_list.Contains(item))
                         {
                             UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(res.app_data.reward_item[i].item_id)).cnt += res.app_data.reward_item[i].cnt;
                         }
                         else
                         {
                             PacketReward_Item item1 = new PacketReward_Item();
                             item1.item_id = res.app_data.reward_item[i].item_id;
                             item1.cnt = res.app_data.reward_item[i].cnt;
                             item1.sub_cate = eITEM_SUB_CATE.SUPPLIES;
                             item1.lv = -1;
                             UserData.instance.UserInfo.user.item_list.Add(item1);
                         }
                     }

                     // A null reward_costume_info skips all costume handling, leaving both popup
                     // flags false.
                     if(res.app_data.reward_costume_info != null)
                     {
                         // The first costume of the reward character is recorded, so its
                         // costume_list needs at least one entry.
                         UserData.instance.EarlyRewardCharacterIdx = res.app_data.reward_costume_info.costume_list[0].costume_id;

                         // NEW appends the character. Any other status replaces an owned character
                         // with the server copy, or appends it if missing, and then GRADE_UP or
                         // REFUND set their flags.
                         if (res.app_data.reward_costume_status.Equals(eGACHA_COSTUME_STATE.NEW))
                         {
                             UserData.instance.UserInfo.user.character_list.Add(res.app_data.reward_costume_info);
                         }
                         else
                         {
                             PacketCharacter character = UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(res.app_data.reward_costume_info.character_id));

                             int index = UserData.instance.UserInfo.user.character_list.IndexOf(character);

                             if (UserData.instance.UserInfo.user.character_list.Contains(character))
                             {
                                 UserData.instance.UserInfo.user.character_list[index] = res.app_data.reward_costume_info;

                                 UserData.instance.UserInfo.user.character_list
                                     .Find(p => p.character_id.Equals(res.app_data.reward_costume_info.character_id)).nametag_grade
                                         = res.app_data.reward_costume_info.nametag_grade;

                                 UserData.instance.UserInfo.user.character_list
                                     .Find(p => p.character_id.Equals(res.app_data.reward_costume_info.character_id)).costume_list 
                                         = res.app_data.reward_costume_info.costume_list;
                             }
                             else
                             {
                                 UserData.instance.UserInfo.user.character_list.Add(res.app_data.reward_costume_info);
                             }

                             // Only these two statuses set a flag. Any other non-NEW status only
                             // merges the character.
                             if (res.app_data.reward_costume_status.Equals(eGACHA_COSTUME_STATE.GRADE_UP))
                             {
                                 UserData.instance.isRewardGradeUp = true;
                             }
                             else if (res.app_data.reward_costume_status.Equals(eGACHA_COSTUME_STATE.REFUND))
                             {
                                 UserData.instance.isRefund = true;

                                 // A refund is labelled RCASH with the rcash amount when any rcash
                                 // came back. Otherwise it is labelled GOLD with the gold amount,
                                 // which may be 0.
                                 if (res.app_data.reward_rcash > 0)
                                 {
                                     UserData.instance.RefundType = eMONEY_TYPE.RCASH;
                                     UserData.instance.RefundValue = res.app_data.reward_rcash;
                                 }
                                 else if (res.app_data.reward_gold > 0)
                                 {
                                     UserData.instance.RefundType = eMONEY_TYPE.GOLD;
                                     UserData.instance.RefundValue = res.app_data.reward_gold;
                                 }
                                 else
                                 {
                                     UserData.instance.RefundType = eMONEY_TYPE.GOLD;
                                     UserData.instance.RefundValue = res.app_data.reward_gold;
                                 }
                             }
                         }
                     }

                     onComplete();
                 }
                 else
                 {
                     // On failure the reward and trainer level-up windows are hidden. The in-game
                     // ones are hidden only in the InGame scene, the SceneMgr ones always.
                     ErrorProcess(res.response_code);

                     if (SceneMgr.instance.CurrentScene.Equals(eScene.InGame))
                     {
                         InGameUIMgr.instance.EarlyRewardWindow.gameObject.SetActive(false);
                         InGameUIMgr.instance.TrainerLevelUpWindow.SetActive(false);
                     }

                     SceneMgr.instance.EarlyRewardWindow.gameObject.SetActive(false);
                     SceneMgr.instance.TrainerLevelUp.SetActive(false);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendEarlyRewardReq&Info=" + e.ErrorInfo,
                    new System.Action(ReTryRequest),
                    new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    /// <summary>
    /// Feeds currency gains into achievement counters. Positive gold counts toward Gold,
    /// Gold1000000 and Daily_Gold, and also GoldAmusepark when a map manager exists and its map
    /// type is AMUSEPARK. Positive rcash counts only toward Daily_RCash. Zero or negative amounts
    /// are skipped, which is why callers can pass a spending delta.
    /// </summary>
    private void CheckAchievementReward(long add_gold, long add_rcash)
    {
        if (add_gold > 0L)
        {
            // Each counter gets the full amount, cast from long to int. In C#'s default unchecked
            // context an amount above int.MaxValue wraps.
            AchievementProcess.Instance.CountAchievement(AchievementType.Gold, (int)add_gold, 0);
			AchievementProcess.Instance.CountAchievement(AchievementType.Gold1000000, (int)add_gold, 0);
			AchievementProcess.Instance.CountAchievement(AchievementType.Daily_Gold, (int)add_gold, 0);

			// RMMapManager.instance is tested for truth first, so without a map manager the
			// amusement park counter is skipped.
			if (RMMapManager.instance && RMMapManager.instance.m_MapType == MapType.AMUSEPARK)
				AchievementProcess.Instance.CountAchievement(AchievementType.GoldAmusepark, (int)add_gold, 0);
		}

        // rcash feeds a single daily counter.
        if (add_rcash > 0L)
        {
            AchievementProcess.Instance.CountAchievement(AchievementType.Daily_RCash, (int)add_rcash, 0);
        }
    }

    #region MailList Network
    /// <summary>
    /// Requests the user's mail list. MailList is recorded so ReTryRequest reaches its empty case.
    /// </summary>
    public void MailListReq()
    {
        RequestMailList req = new RequestMailList();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.MailList;
        SendMailListReq(req);
    }

    /// <summary>
    /// Fills the static MailboxMgr.m_PacketMailList and then sets m_ReceiveMailList to signal that
    /// the list is ready. Its transport retry resends this same req directly instead of going
    /// through ReTryRequest.
    /// </summary>
    public void SendMailListReq(RequestMailList req)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseMailList>(REST_METHOD.POST, MailList, req,
             (ResponseMailList res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // The list is cleared first. A null mail_list therefore leaves it empty while
                     // still marking the list as received.
                     MailboxMgr.m_PacketMailList.Clear();

                     // The early return skips the copy loop but sets the received flag first.
                     if (res.app_data.mail_list == null)
                     {
                        MailboxMgr.m_ReceiveMailList = true;
                        return;
                     }

                     foreach (MailList mail in res.app_data.mail_list)
                     {
                         MailboxMgr.m_PacketMailList.Add(mail);
                     }

                     MailboxMgr.m_ReceiveMailList = true;
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 // The retry lambda captures req, so the resend posts the same packet even after
                 // InitPacket has cleared m_Packet.
                 ServerError("Packet=SendMailListReq&Info=" + e.ErrorInfo,
                        new System.Action(() => SendMailListReq(req)),
                        new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region TsetMailWrite Network
    /// <summary>
    /// Asks the server to send a test mail to this user. Its error popup resends it.
    /// </summary>
    public void TsetMailWriteReq()
    {
        RequestMailWrite req = new RequestMailWrite();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        SendTsetMailWriteReq(req);
    }

    /// <summary>
    /// Posts to the literal path "/TestMail", which has no constant above. Success only logs, and
    /// transport errors resend the same req through a lambda.
    /// </summary>
    public void SendTsetMailWriteReq(RequestMailWrite req)
    {
        SavePacket(req);

        // The path is written inline here, unlike the other requests.
        NetManager.Instance.Send<ResponseMailWrite>(REST_METHOD.POST, "/TestMail", req,
             (ResponseMailWrite res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     Debug.Log("Test Mail Receive!!!");
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendTsetMailWriteReq&Info=" + e.ErrorInfo,
                        new System.Action(() => SendTsetMailWriteReq(req)),
                        new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region MailReward Network
    /// <summary>
    /// Claims one mail by mailbox id. The box, list and grid are optional UI targets that
    /// MailboxMgr.DeleteMail uses to remove the claimed entry.
    /// </summary>
    public void MailRewardReq(long index, MaillboxData mail_box, List<MaillboxData> mail_list = null, UIGrid grid = null)
    {
        RequestMailReward req = new RequestMailReward();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.mailbox_id = index;

        CurNetworkRequest = NetWorkRequest.MailReward;
        SendMailRewardReq(req, mail_box, mail_list, grid);
    }

    /// <summary>
    /// On success, removes the mail from the UI, adds the rewards, merges items and costumes, and
    /// updates league data and goods.
    /// </summary>
    public void SendMailRewardReq(RequestMailReward req, MaillboxData mail_box, List<MaillboxData> mail_list = null, UIGrid grid = null)
    {
        SavePacket(req);

        // Stored statically so ReTryRequest can resend with the same targets. They are cleared on
        // any response.
        m_MailBox = mail_box;
        m_MailList = mail_list;
        m_Grid = grid;

        NetManager.Instance.Send<ResponseMailReward>(REST_METHOD.POST, MailReward, req,
             (ResponseMailReward res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();
                 m_MailBox = null;
                 m_MailList = null;
                 m_Grid = null;

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // The handler uses the captured parameters here, since the statics were
                     // nulled just above. The mail is removed from the UI before money and items
                     // are applied.
                     MailboxMgr.instance.DeleteMail(mail_box, mail_list, grid);

                     Debug.Log(req.mailbox_id + " MailRewardReq " + res.app_data.reward_gold + ", " + res.app_data.reward_rcash);

                     // Gold, rcash and shoes are added as deltas, unlike purchases, which
                     // overwrite balances with totals.
                     UserData.instance.UserInfo.user.money.gold_qty += res.app_data.reward_gold;
                     UserData.instance.UserInfo.user.money.rcash_qty += res.app_data.reward_rcash;
                     UserData.instance.UserInfo.user.money.rshoes.cnt += res.app_data.reward_rshoes;

                     // The same 100 cap on shoes as in the other reward paths.
                     if (UserData.instance.UserInfo.user.money.rshoes.cnt > 100)
                     {
                         UserData.instance.UserInfo.user.money.rshoes.cnt = 100;
                     }

                     // Only positive gold and rcash reach the counters inside
                     // CheckAchievementReward.
                     CheckAchievementReward(res.app_data.reward_gold, res.app_data.reward_rcash);
                     if (res.app_data.reward_item != null)
                     {

                         // AddItem appends each reward item as a new entry, even when the same
                         // item id is already owned.
                         foreach (PacketGItem iteminfo in res.app_data.reward_item)
                         {
                             AddItem(iteminfo);
                         }
                     }

                     // Each costume reward goes through AddCostume, which replaces the costume
                     // list of an owned character or appends a new one.
                     if (res.app_data.reward_costume_info != null)
                     {
                         foreach (PacketCharacter costuminfo in res.app_data.reward_costume_info)
                         {
                             AddCostume(costuminfo);
                         }
                     }

                     // The same old-minus-new ranking variation as SendDailyRewardReq, computed
                     // before the league is replaced.
                     int variation = UserData.instance.UserLeagueRanking.league.ranking - res.app_data.league.ranking;
                     UserData.instance.LeagueRankingVariation = variation;
                     UserData.instance.UserLeagueRanking.league = res.app_data.league;
                     UserData.instance.SetTrainerGrade();

                     if (GlobalData.instance.isGoogleLogin)
                     {
                         LeaderboardManager.SendLeaguePointToGoogleeaderboard();
                     }

                     GoodsMgr.instance.SetGoodsInfo();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendMailRewardReq&Info=" + e.ErrorInfo,
                        new System.Action(ReTryRequest),
                        new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region MailAllReward Network
    /// <summary>
    /// Claims every mail reward at once. box receives the reward popup data.
    /// </summary>
    public void MailAllRewardReq(MailboxMgr box)
    {
        RequestMailAllReward req = new RequestMailAllReward();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.MailAllReward;
        SendMailAllRewardReq(req, box);
    }

    /// <summary>
    /// On success, opens the reward popup through box, then applies money, items and costumes the
    /// same way as a single mail reward, without the league update.
    /// </summary>
    public void SendMailAllRewardReq(RequestMailAllReward req, MailboxMgr box)
    {
        SavePacket(req);

        // Stored statically for ReTryRequest and cleared when any response arrives.
        m_MailBoxMgr = box;

        NetManager.Instance.Send<ResponseMailAllReward>(REST_METHOD.POST, MailAllReward, req,
             (ResponseMailAllReward res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();
                 m_MailBoxMgr = null;

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // box is the captured parameter, not m_MailBoxMgr, which has just been
                     // cleared. RewardsOpen receives the whole reward payload before the balances
                     // change.
                     box.RewardsOpen(res.app_data);

                     Debug.Log("MailAllRewardReq " + res.app_data.reward_gold + ", " + res.app_data.reward_rcash);

                     // Amounts are added as deltas, and shoes are capped at 100 just below.
                     UserData.instance.UserInfo.user.money.gold_qty += res.app_data.reward_gold;
                     UserData.instance.UserInfo.user.money.rcash_qty += res.app_data.reward_rcash;
                     UserData.instance.UserInfo.user.money.rshoes.cnt += res.app_data.reward_rshoes;

                     if (UserData.instance.UserInfo.user.money.rshoes.cnt > 100)
                     {
                         UserData.instance.UserInfo.user.money.rshoes.cnt = 100;
                     }

                     CheckAchievementReward(res.app_data.reward_gold, res.app_data.reward_rcash);
                     if (res.app_data.reward_item != null)
                     {

                         foreach (PacketGItem iteminfo in res.app_data.reward_item)
                         {
                             AddItem(iteminfo);
                         }
                     }

                     if (res.app_data.reward_costume_info != null)
                     {
                         foreach (PacketCharacter costuminfo in res.app_data.reward_costume_info)
                         {
                             AddCostume(costuminfo);
                         }
                     }

                     GoodsMgr.instance.SetGoodsInfo();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendMailAllRewardReq&Info=" + e.ErrorInfo,
                        new System.Action(ReTryRequest),
                        new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region AchievementList Network
    /// <summary>
    /// Requests the achievement list from the server.
    /// </summary>
    public void AchievementListReq(System.Action onComplete)
    {
        RequestAchievementList req = new RequestAchievementList();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.AchievementList;
        SendAchievementListReq(req, onComplete);
    }

    /// <summary>
    /// On success, updates each local achievement from its server entry, marks the list as received
    /// and runs onComplete.
    /// </summary>
    public void SendAchievementListReq(RequestAchievementList req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseAchievementList>(REST_METHOD.POST, AchievementList, req,
             (ResponseAchievementList res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // Each server entry updates the local achievement with the same id.
                     foreach (Achievement_Info info in res.app_data.achievement_list)
                     {
                         MTB_ACHIEVEMENT_MST mst = MetaData.instance.mMetaContentsData.meta_ach_mst_list.Find(p => p.achievement_idx.Equals(info.achievement_id));
                         // The meta entry is looked up by achievement_idx and must exist, because
                         // its achievement_type is read for incomplete achievements.
                         AchievementProcess.CAchievement ach = AchievementProcess.Instance.Get(info.achievement_id);

                         // The count is taken from the server only when CheckServerCount allows it
                         // for this id.
                         if (AchievementProcess.Instance.CheckServerCount(info.achievement_id))
                         {
                             ach.Count = info.achievement_count;
                         }

                         // State is 2 when rewarded, 1 when complete and 0 otherwise. Rewarded
                         // wins when both flags are set.
                         if (info.is_reward)
                         {
                             ach.State = 2;
                         }
                         else if (info.is_complete)
                         {
                             ach.State = 1;
                         }
                         else
                         {
                             ach.State = 0;

                             // For an incomplete achievement whose meta achievement_type is 0, the
                             // count is reset to 0, overriding any server count set above.
                             if (mst.achievement_type == 0)
                             {
                                 ach.Count = 0;
                             }
                         }

                         // is_google from the server sets whether the achievement counts as
                         // already sent to Google Play.
                         ach.SendGooglePlay = info.is_google;

                         Debug.Log(info.achievement_id + " RequestAchievementComplete " + ach.State);
                     }
                     // Set only after every entry has been applied.
                     AchievementProcess.Instance.m_Receive = true;

                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendAchievementListReq&Info=" + e.ErrorInfo,
                        new System.Action(ReTryRequest),
                        new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region AchievementComplete Network
    /// <summary>
    /// Reports that one achievement is complete.
    /// </summary>
    public void AchievementCompleteReq(int index)
    {
        RequestAchievementComplete req = new RequestAchievementComplete();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.achievement_id = index;
        CurNetworkRequest = NetWorkRequest.AchievementComplete;
        SendAchievementCompleteReq(req);
    }

    /// <summary>
    /// On success, marks the achievement complete and refreshes an open achievement window.
    /// </summary>
    public void SendAchievementCompleteReq(RequestAchievementComplete req)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseAchievementComplete>(REST_METHOD.POST, AchievementComplete, req,
             (ResponseAchievementComplete res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // State 1 means complete but not yet rewarded. SendAchievementRewardReq later
                     // moves it to 2.
                     AchievementProcess.Instance.Get(req.achievement_id).State = 1;
                     if (AchievementMgr.m_IsOpened)
                     {
                         // FindObjectOfType searches the scene for the window only when
                         // AchievementMgr.m_IsOpened is set, and a null result is skipped.
                         AchievementMgr ach = Object.FindObjectOfType<AchievementMgr>();
                         if (ach != null)
                         {
                             ach.RefreshUI();
                         }
                     }

                     Debug.Log(req.achievement_id + " AchievementCompleteReq");
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendAchievementCompleteReq&Info=" + e.ErrorInfo,
                        new System.Action(ReTryRequest),
                        new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region AchievementGoogleComplete Network
    /// <summary>
    /// Reports that one achievement was completed on Google Play.
    /// </summary>
    public void AchievementGoogleCompleteReq(int index)
    {
        RequestAchievementGoogleComplete req = new RequestAchievementGoogleComplete();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.achievement_id = index;
        CurNetworkRequest = NetWorkRequest.AchievementGoogleComplete;
        SendAchievementGoogleCompleteReq(req);
    }

    /// <summary>
    /// On success, sets SendGooglePlay on the local achievement.
    /// </summary>
    public void SendAchievementGoogleCompleteReq(RequestAchievementGoogleComplete req)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseAchievementGoogleComplete>(REST_METHOD.POST, AchievementGoogleComplete, req,
             (ResponseAchievementGoogleComplete res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // The same flag the achievement list sets from is_google.
                     AchievementProcess.Instance.Get(req.achievement_id).SendGooglePlay = true;

                     Debug.Log(req.achievement_id + " AchievementCompleteReq");
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendAchievementGoogleCompleteReq&Info=" + e.ErrorInfo,
                        new System.Action(ReTryRequest),
                        new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    /// <summary>
    /// Appends a reward item to the user's inventory, ignoring null. sub_cate comes from the store
    /// meta entry with the matching item_idx, so the item must exist in meta_item_data_list. The
    /// entry is always added as new, never merged with an owned one of the same id.
    /// </summary>
    private void AddItem(PacketGItem packet)
    {
        if (packet == null)
        {
            return;
        }

        PacketReward_Item packet1 = new PacketReward_Item();
        // Find returns null for an unknown id, and reading item_kind from it throws.
        packet1.sub_cate = MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx.Equals(packet.item_id)).item_kind;
        packet1.item_id = packet.item_id;
        packet1.cnt = packet.cnt;
        // lv is not set here, unlike the purchase and early reward paths, which use -1.
        UserData.instance.UserInfo.user.item_list.Add(packet1);
    }

    #region AchievementReward Network
    /// <summary>
    /// Claims the reward of one achievement.
    /// </summary>
    public void AchievementRewardReq(int index)
    {
        RequestAchievementReward req = new RequestAchievementReward();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.achievement_id = index;
        CurNetworkRequest = NetWorkRequest.AchievementReward;
        SendAchievementRewardReq(req);
    }

    /// <summary>
    /// On success, marks the achievement rewarded, adds the rewards and refreshes an open
    /// achievement window and the goods display.
    /// </summary>
    public void SendAchievementRewardReq(RequestAchievementReward req)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseAchievementReward>(REST_METHOD.POST, AchievementReward, req,
             (ResponseAchievementReward res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // State 2 marks the reward as claimed.
                     AchievementProcess.Instance.Get(req.achievement_id).State = 2;

                     Debug.Log(req.achievement_id + " AchievementRewardReq " + res.app_data.reward_gold + ", " + res.app_data.reward_rcash);

                     UserData.instance.UserInfo.user.money.gold_qty += res.app_data.reward_gold;
                     UserData.instance.UserInfo.user.money.rcash_qty += res.app_data.reward_rcash;
                     UserData.instance.UserInfo.user.money.rshoes.cnt += res.app_data.reward_rshoes;

                     if (UserData.instance.UserInfo.user.money.rshoes.cnt > 100)
                     {
                         UserData.instance.UserInfo.user.money.rshoes.cnt = 100;
                     }

                     CheckAchievementReward(res.app_data.reward_gold, res.app_data.reward_rcash);

                     // The single reward item and the single costume go through AddItem and
                     // AddCostume, which both return early on null.
                     AddItem(res.app_data.reward_item);
                     AddCostume(res.app_data.reward_costume_info);

                     // An open achievement window is found in the scene and asked to recheck its
                     // rewards.
                     if (AchievementMgr.m_IsOpened)
                     {
                         AchievementMgr ach = Object.FindObjectOfType<AchievementMgr>();
                         if (ach != null)
                         {
                             ach.RewardAchieveCheck();
                         }
                     }

                     GoodsMgr.instance.SetGoodsInfo();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendAchievementRewardReq&Info=" + e.ErrorInfo,
                        new System.Action(ReTryRequest),
                        new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region AchievementAllReward Network
    /// <summary>
    /// Claims every achievement reward at once.
    /// </summary>
    public void AchievementAllRewardReq(AchievementMgr ach)
    {
        RequestAchievementAllReward req = new RequestAchievementAllReward();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.AchievementAllReward;
        SendAchievementAllRewardReq(req, ach);
    }

    /// <summary>
    /// On success, opens the reward popup through ach, then applies money, items and costumes the
    /// same way as the mail-all path.
    /// </summary>
    public void SendAchievementAllRewardReq(RequestAchievementAllReward req, AchievementMgr ach)
    {
        SavePacket(req);

        // Kept statically for ReTryRequest. The response handler uses the captured ach parameter
        // instead.
        m_Ach = ach;

        NetManager.Instance.Send<ResponseAchievementAllReward>(REST_METHOD.POST, AchievementAllReward, req,
             (ResponseAchievementAllReward res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();
                 m_Ach = null;

                 if (res.response_code.Equals(SUCCESS))
                 {
                     // ach is the captured parameter. m_Ach has already been cleared.
                     ach.RewardsOpen(res.app_data);

                     Debug.Log("AchievementAllRewardReq " + res.app_data.reward_gold + ", " + res.app_data.reward_rcash);

                     UserData.instance.UserInfo.user.money.gold_qty += res.app_data.reward_gold;
                     UserData.instance.UserInfo.user.money.rcash_qty += res.app_data.reward_rcash;
                     UserData.instance.UserInfo.user.money.rshoes.cnt += res.app_data.reward_rshoes;

                     if (UserData.instance.UserInfo.user.money.rshoes.cnt > 100)
                     {
                         UserData.instance.UserInfo.user.money.rshoes.cnt = 100;
                     }

                     CheckAchievementReward(res.app_data.reward_gold, res.app_data.reward_rcash);
                     if (res.app_data.reward_item != null)
                     {

                         foreach (PacketGItem iteminfo in res.app_data.reward_item)
                         {
                             AddItem(iteminfo);
                         }
                     }

                     if (res.app_data.reward_costume_info != null)
                     {
                         foreach (PacketCharacter costuminfo in res.app_data.reward_costume_info)
                         {
                             AddCostume(costuminfo);
                         }
                     }

                     GoodsMgr.instance.SetGoodsInfo();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=SendAchievementAllRewardReq&Info=" + e.ErrorInfo,
                        new System.Action(ReTryRequest),
                        new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region GamePause Network
    /// <summary>
    /// Tells the server the game was paused.
    /// </summary>
    public void GamePauseReq()
    {
        RequestGamePause req = new RequestGamePause();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.GamePause;
        SendGamePauseReq(req);
    }

    /// <summary>
    /// Success does nothing, failed codes go to ErrorProcess, and transport errors are only logged,
    /// with no popup or retry.
    /// </summary>
    public void SendGamePauseReq(RequestGamePause req)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseGamePause>(REST_METHOD.POST, PauseGame, req,
             (ResponseGamePause res) =>
             {
                 LoadingCircle.instance.Close();
                 InitPacket();

                 // Success leaves the local state unchanged.
                 if (res.response_code.Equals(SUCCESS))
                 {

                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
             }
         );
    }
    #endregion

    #region Tutorial Network
    /// <summary>
    /// Reports a tutorial game mode for the logged-in user.
    /// </summary>
    public void TutorialReq(int mode)
    {
        TutorialReq req = new TutorialReq();

        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.game_mode = mode;

        CurNetworkRequest = NetWorkRequest.Tutorial;
        SendTutorialReq(req);
    }

    /// <summary>
    /// The response is not inspected, and transport errors are only logged.
    /// </summary>
    public void SendTutorialReq(TutorialReq req)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseTutorial>(REST_METHOD.POST, Tutorial, req,
             (ResponseTutorial res) =>
             {
                 // Only the saved packet is cleared. The loading circle is not closed here.
                 InitPacket();
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
             }
         );
    }
    #endregion

    #region Meta Network
    public void GetMetaData()
    {
    }

    /// <summary>
    /// Downloads the system meta table. On success the whole response is serialized to JSON,
    /// encrypted with NetIO.Encrypt and written to the cache file. Its app_data then becomes the
    /// live table, MetaDataCount drops by one and the Complete flag is set. A transport error
    /// retries this same method, not ReTryRequest.
    /// </summary>
    public void MetaSystemReq()
    {
        MetaSystemReq req = new MetaSystemReq();

        NetManager.Instance.Send<ResponseSystemMeta>(REST_METHOD.POST, MetaSystem, req,
             (GALBENO.PACKET.ResponseSystemMeta res) =>
             {
                 if (res.response_code.Equals(SUCCESS))
                 {
                     // The full response, not just app_data, is cached. MetaBytesReader therefore
                     // deserializes it back as the response type and takes app_data.
                     string jstring = JsonConvert.SerializeObject(res);
                     byte[] encstring = NetIO.Encrypt(jstring.ToString());
                     MetaBytesWriter(encstring, MetaSystem);
                     MetaData.instance.mMetaSystemData = res.app_data;
                     // Decremented only on success. The increment happened in the version check
                     // before the first attempt.
                     MetaDataCount--;
                     GlobalData.instance.MetaSystemComplete = true;
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 // A retry calls MetaSystemReq again, which does not increment MetaDataCount
                 // again. The original increment is still the one a later success takes away.
                 ServerError("Packet=MetaSystemReq&Info=" + e.ErrorInfo,
                        new System.Action(MetaSystemReq),
                        new System.Action<string>(ReportError));
             }
         );
    }

    /// <summary>
    /// Downloads the character meta table, then caches it, stores it and counts it down the same
    /// way as MetaSystemReq.
    /// </summary>
    public void MetaCharacterReq()
    {
        // The character, store, unlimit, mission, skill and contents downloads post a null body.
        // Only the system table sends a request object.
        NetManager.Instance.Send<ResponseCharacterMeta>(REST_METHOD.POST, MetaCharacter, null,
             (ResponseCharacterMeta res) =>
             {
                 if (res.response_code.Equals(SUCCESS))
                 {
                     string jstring = JsonConvert.SerializeObject(res);
                     byte[] encstring = NetIO.Encrypt(jstring.ToString());
                     MetaBytesWriter(encstring, MetaCharacter);
                     MetaData.instance.mMetaCharacterData = res.app_data;
                     MetaDataCount--;
                     GlobalData.instance.MetaCharacterComplete = true;
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=MetaCharacterReq&Info=" + e.ErrorInfo,
                        new System.Action(MetaCharacterReq),
                        new System.Action<string>(ReportError));
             }
         );
    }

    /// <summary>
    /// Writes an encrypted meta blob to persistentDataPath/MetaData + lowpath + ".bytes". lowpath
    /// begins with a slash, so MetaSkill becomes .../MetaData/MetaSkill.bytes.
    /// </summary>
    private void MetaBytesWriter(byte[] res, string lowpath)
    {
        // The folder is created when missing, so the first download on a device can write into it.
        string path = UnityEngine.Application.persistentDataPath + "/MetaData";

        System.IO.DirectoryInfo DI = new System.IO.DirectoryInfo(path);
        if(!DI.Exists)
        {
            DI.Create();
        }

        System.IO.FileInfo MI = new System.IO.FileInfo(path + lowpath + ".bytes");
        if(MI.Exists)
        {
            string filePath = path + lowpath + ".bytes";
            // Any old file is deleted before the new one is created.
            System.IO.File.Delete(filePath);
        }

        string fileInfo = path + lowpath + ".bytes";
        // FileMode.Create creates the file or truncates an existing one.
        using (System.IO.BinaryWriter sw = new System.IO.BinaryWriter(System.IO.File.Open(fileInfo, System.IO.FileMode.Create)))
        {
            // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, so the reader
            // can treat the whole file length as the payload.
            sw.Write(res);       
            sw.Close();
        }
        Debug.Log("MetaBytesWriter : " + lowpath);
    }

    /// <summary>
    /// Loads one cached meta table. It reads the whole file, decrypts it with NetIO.Decrypt,
    /// deserializes the stored response and keeps its app_data in MetaData, then sets the table's
    /// Complete flag. Unlike the download path, it leaves MetaDataCount unchanged.
    /// </summary>
    public void MetaBytesReader(string lowpath)
    {
        string path = UnityEngine.Application.persistentDataPath + "/MetaData" + lowpath + ".bytes";
        // FileMode.Open throws when the file is missing, so a table can only be read after an
        // earlier download wrote it.
        System.IO.FileStream fStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.IO.BinaryReader reader = new System.IO.BinaryReader(fStream);
        // The file length is cast to int and the whole file is read in one call.
        int size = (int)reader.BaseStream.Length;
        byte[] bytebuffer = null;
        
        bytebuffer = reader.ReadBytes(size);
        reader.Close();
        fStream.Close();
        Debug.Log("MetaBytesReader : " + lowpath);

        // lowpath must be one of the seven Meta constants. Any other value reads the file but
        // loads nothing.
        switch(lowpath)
        {
            case MetaSystem:
                MetaData.instance.mMetaSystemData = JsonConvert.DeserializeObject<ResponseSystemMeta>(NetIO.Decrypt(bytebuffer)).app_data;
                GlobalData.instance.MetaSystemComplete = true;
            break;

            case MetaCharacter:
                MetaData.instance.mMetaCharacterData = JsonConvert.DeserializeObject<ResponseCharacterMeta>(NetIO.Decrypt(bytebuffer)).app_data;
                GlobalData.instance.MetaCharacterComplete = true;
            break;

            case MetaStore:
                MetaData.instance.mMetaStoreData = JsonConvert.DeserializeObject<ResponseStoreMeta>(NetIO.Decrypt(bytebuffer)).app_data;
                GlobalData.instance.MetaStoreComplete = true;
                break;

            case MetaUnlimit:
                MetaData.instance.mMetaUnlimitData = JsonConvert.DeserializeObject<ResponseUnlimitMeta>(NetIO.Decrypt(bytebuffer)).app_data;
                // As after a download, unlimit data gets SetUnlimitMapData only when it is not
                // null.
                if (MetaData.instance.mMetaUnlimitData != null)                
                {
                    MetaData.instance.mMetaUnlimitData.SetUnlimitMapData();                
                }

                GlobalData.instance.MetaUnlimitComplete = true;
                break;

            case MetaMission:
                MetaData.instance.mMetaMissionData = JsonConvert.DeserializeObject<ResponseMissionMeta>(NetIO.Decrypt(bytebuffer)).app_data;
                GlobalData.instance.MetaMissionComplete = true;
                break;

            case MetaSkill:
                MetaData.instance.mMetaSkillData = JsonConvert.DeserializeObject<ResponseSkillMeta>(NetIO.Decrypt(bytebuffer)).app_data;
                GlobalData.instance.MetaSkillComplete = true;
                break;

            case MetaContents:
                MetaData.instance.mMetaContentsData = JsonConvert.DeserializeObject<ResponseContentsMeta>(NetIO.Decrypt(bytebuffer)).app_data;
                // Contents data always gets SetAIData after loading, matching MetaContentsReq.
                MetaData.instance.mMetaContentsData.SetAIData();
                GlobalData.instance.MetaContentsComplete = true;
                break;
        }
    }
    /// <summary>
    /// Downloads the store meta table. AddItem later reads item kinds from it.
    /// </summary>
    public void MetaStoreReq()
    {
        NetManager.Instance.Send<ResponseStoreMeta>(REST_METHOD.POST, MetaStore, null,
             (ResponseStoreMeta res) =>
             {
                 if (res.response_code.Equals(SUCCESS))
                 {
                     string jstring = JsonConvert.SerializeObject(res);
                     byte[] encstring = NetIO.Encrypt(jstring.ToString());
                     MetaBytesWriter(encstring, MetaStore);
                     MetaData.instance.mMetaStoreData = res.app_data;
                     MetaDataCount--;
                     GlobalData.instance.MetaStoreComplete = true;
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=MetaStoreReq&Info=" + e.ErrorInfo,
                        new System.Action(MetaStoreReq),
                        new System.Action<string>(ReportError));
             }
         );
    }

    /// <summary>
    /// The only meta download with a callback. onComplete runs after the table is cached and
    /// processed.
    /// </summary>
    public void MetaUnlimitReq(System.Action onComplete)
    {
        NetManager.Instance.Send<ResponseUnlimitMeta>(REST_METHOD.POST, MetaUnlimit, null,
             (ResponseUnlimitMeta res) =>
             {
                 if (res.response_code.Equals(SUCCESS))
                 {
                     string jstring = JsonConvert.SerializeObject(res);
                     byte[] encstring = NetIO.Encrypt(jstring.ToString());
                     MetaBytesWriter(encstring, MetaUnlimit);
                     MetaData.instance.mMetaUnlimitData = res.app_data;

                     // Map data is built only when app_data is not null. The count and flag are
                     // updated either way.
                     if (MetaData.instance.mMetaUnlimitData != null)
                     {
                         MetaData.instance.mMetaUnlimitData.SetUnlimitMapData();
                     }
                     
                     MetaDataCount--;
                     GlobalData.instance.MetaUnlimitComplete = true;
                     // Runs the remaining six table checks queued by the version check.
                     onComplete();
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("*( NetError : " + e.ErrorInfo);
                 // The retry lambda keeps the same onComplete, so the six remaining checks still
                 // run after a successful retry.
                 ServerError("Packet=MetaUnlimitReq&Info=" + e.ErrorInfo,
                        new System.Action(() => MetaUnlimitReq(onComplete)),
                        new System.Action<string>(ReportError));
             }
         );
    }

    /// <summary>
    /// Downloads the mission meta table with the same cache, store, count and retry steps as the
    /// other tables.
    /// </summary>
    public void MetaMissionReq()
    {
        NetManager.Instance.Send<ResponseMissionMeta>(REST_METHOD.POST, MetaMission, null,
             (ResponseMissionMeta res) =>
             {
                 if (res.response_code.Equals(SUCCESS))
                 {
                     string jstring = JsonConvert.SerializeObject(res);
                     byte[] encstring = NetIO.Encrypt(jstring.ToString());
                     MetaBytesWriter(encstring, MetaMission);
                     MetaData.instance.mMetaMissionData = res.app_data;
                     MetaDataCount--;
                     GlobalData.instance.MetaMissionComplete = true;
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=MetaMissionReq&Info=" + e.ErrorInfo,
                        new System.Action(MetaMissionReq),
                        new System.Action<string>(ReportError));
             }
         );
    }

    /// <summary>
    /// Downloads the skill meta table in the same way.
    /// </summary>
    public void MetaSkillReq()
    {
        NetManager.Instance.Send<ResponseSkillMeta>(REST_METHOD.POST, MetaSkill, null,
             (ResponseSkillMeta res) =>
             {
                 if (res.response_code.Equals(SUCCESS))
                 {
                     string jstring = JsonConvert.SerializeObject(res);
                     byte[] encstring = NetIO.Encrypt(jstring.ToString());
                     MetaBytesWriter(encstring, MetaSkill);
                     MetaData.instance.mMetaSkillData = res.app_data;
                     MetaDataCount--;
                     GlobalData.instance.MetaSkillComplete = true;
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=MetaSkillReq&Info=" + e.ErrorInfo,
                        new System.Action(MetaSkillReq),
                        new System.Action<string>(ReportError));
             }
         );
    }

    /// <summary>
    /// Downloads the contents meta table, which DailyReward and the achievement list read from.
    /// </summary>
    public void MetaContentsReq()
    {
        NetManager.Instance.Send<ResponseContentsMeta>(REST_METHOD.POST, MetaContents, null,
             (ResponseContentsMeta res) =>
             {
                 if (res.response_code.Equals(SUCCESS))
                 {
                     string jstring = JsonConvert.SerializeObject(res);
                     byte[] encstring = NetIO.Encrypt(jstring.ToString());
                     MetaBytesWriter(encstring, MetaContents);
                     MetaData.instance.mMetaContentsData = res.app_data;
                     // SetAIData runs on the freshly stored table, before the count drops.
                     MetaData.instance.mMetaContentsData.SetAIData();
                     MetaDataCount--;
                     GlobalData.instance.MetaContentsComplete = true;
                 }
                 else
                 {
                     ErrorProcess(res.response_code);
                 }
             },
             (NetError e) =>
             {
                 Debug.Log("* NetError : " + e.ErrorInfo);
                 ServerError("Packet=MetaContentsReq&Info=" + e.ErrorInfo,
                        new System.Action(MetaContentsReq),
                        new System.Action<string>(ReportError));
             }
         );
    }
    #endregion

    #region Rank Network
    /// <summary>
    /// Requests the ranking list.
    /// </summary>
    public void RankReq(System.Action onComplete)
    {
        RequestRank req = new RequestRank();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.Rank;
        SendRankReq(req, onComplete);
    }

    /// <summary>
    /// On success, hands the period and rank list to RankingMgr and runs the optional onComplete.
    /// </summary>
    public void SendRankReq(RequestRank req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseRank>(REST_METHOD.POST, Rank, req,
            (ResponseRank res) => {

                LoadingCircle.instance.Close();
                InitPacket();

                if (res.response_code.Equals(SUCCESS))
                {
                    // The static builder gets the data before onComplete runs.
                    RankingMgr.buildRankList(res.app_data.period_date, res.app_data.rank_list);

                    if(onComplete != null)
                    {
                        onComplete.Invoke();
                    }
                }
                else
                {
                    ErrorProcess(res.response_code);
                }
            },
            (NetError e) => {
                Debug.Log("* NetError : " + e.ErrorInfo);
                ServerError("Packet=SendRankReq&Info=" + e.ErrorInfo,
                        new System.Action(ReTryRequest),
                        new System.Action<string>(ReportError));
            }
        );
    }
    #endregion

    #region League Network
    /// <summary>
    /// Requests league standings.
    /// </summary>
    public void LeagueReq(System.Action onComplete)
    {
        RequestLeague req = new RequestLeague();
        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        CurNetworkRequest = NetWorkRequest.League;
        SendLeagueReq(req, onComplete);
    }

    /// <summary>
    /// On success, builds the league view, updates the ranking variation and trainer grade, and
    /// runs onComplete.
    /// </summary>
    public void SendLeagueReq(RequestLeague req, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<ResponseLeague>(REST_METHOD.POST, League, req,
            (ResponseLeague res) => {

                LoadingCircle.instance.Close();
                InitPacket();

                if (res.response_code.Equals(SUCCESS))
                {
                    // The league view is built first.
                    LeagueMgr.buildLeague(res.app_data);

                    // Old rank minus new rank, as in SendDailyRewardReq: moving from 8th to 3rd
                    // stores +5.
                    int variation = UserData.instance.UserLeagueRanking.league.ranking - res.app_data.league.ranking;
                    UserData.instance.LeagueRankingVariation = variation;
                    UserData.instance.UserLeagueRanking.league = res.app_data.league;
                    UserData.instance.SetTrainerGrade();
                    onComplete();
                }
                else
                {
                    ErrorProcess(res.response_code);
                }
            },
            (NetError e) => {
                Debug.Log("* NetError : " + e.ErrorInfo);
                ServerError("Packet=SendLeagueReq&Info=" + e.ErrorInfo,
                        new System.Action(ReTryRequest),
                        new System.Action<string>(ReportError));
            }
        );
    }
    #endregion

    #region Ads Reward Network
    /// <summary>
    /// Reports a rewarded ad view with a transaction id, raw sidByte data, whether it revives the
    /// player, and the OS type.
    /// </summary>
    public void RequestAdsReward(string trans_id, byte[] sidByte, bool isRevive, System.Action onComplete)
    {
        RequestADReward req = new RequestADReward();

        req.user_id = UserData.instance.get_userid();
        req.auth_token = UserData.instance.auth_token;
        req.trans_id = trans_id;
        // sidByte is passed through unchanged.
        req.sidByte = sidByte;
        req.isRevive = isRevive;
        req.os_type = GetOsType();

        CurNetworkRequest = NetWorkRequest.AdsReward;
        SendAdsReward(req, ADRewardSubURL, onComplete);
    }

    /// <summary>
    /// On success, runs the optional onComplete. Its retry lambda resends this exact request,
    /// sub-URL and callback without going through ReTryRequest.
    /// </summary>
    private void SendAdsReward(RequestADReward req, string subURL, System.Action onComplete)
    {
        SavePacket(req);

        NetManager.Instance.Send<Response>(REST_METHOD.POST, subURL, req,
            (Response res) => {

                LoadingCircle.instance.Close();
                InitPacket();

                if (res.response_code.Equals(SUCCESS))
                {
                    if(onComplete != null)
                    {
                        onComplete();
                    }
                }
                else
                {
                    ErrorProcess(res.response_code);
                }
            },
            (NetError e) => {
                RMDebug.LogError("* NetError : " + e.ErrorInfo);
                // The error text uses the request's type name instead of a fixed packet label.
                ServerError("Packet=" + req.GetType().ToString() + "&Info=" + e.ErrorInfo,
                        new System.Action(() => SendAdsReward(req, subURL, onComplete)),
                        new System.Action<string>(ReportError));
                // The loading circle is closed again after ServerError has already closed it and
                // opened the popup.
                LoadingCircle.instance.Close();
            }
        );
    }
    #endregion

    #region ErrorProcess
    /// <summary>
    /// Shared transport error popup. Retry runs onRetry, usually ReTryRequest, and the
    /// report button passes the error text to obReport. The text is also written to the error log
    /// file first.
    /// </summary>
    private void ServerError(string e, System.Action onRetry, System.Action<string> obReport)
    {
        LoadingCircle.instance.Close();
        // SceneMgr is told a popup is open and which object it is before the popup is shown.
        SceneMgr.instance.isPopupOpen = true;
        SceneMgr.instance.CurPopup = MsgPopupWindow.instance.gameObject;
        // The text is written to the log file before the popup opens, so it is recorded even if no
        // button is pressed.
        Util.ErrorlogToFile(e);

        // Either action may be null and is then skipped when its button is pressed. The popup uses
        // string 1020 and MessageType.RCASH.
        MsgPopupWindow.instance.Open3(
            ()=>
            {
                if(onRetry != null)
                {
                    onRetry();
                }
            },
            ()=>
            {
                if(obReport != null)
                {
                    obReport(e);
                }
            },
            StringUtil.GetString(1020),
            MessageType.RCASH);
    }
    /// <summary>
    /// Handler for the SERVERERROR network event registered in Start. It logs the event data and
    /// opens a popup with string 1021 whose button runs ReTryRequest through Retry.
    /// </summary>
    private void ServerError(CEvent e)
    {
        Debug.Log("NetProtoGame ServerError");
        Debug.Log(e.data);
        LoadingCircle.instance.Close();

        MsgPopupWindow.instance.Open(Retry, null, StringUtil.GetString(1021), MessageType.NONE);
    }

    /// <summary>
    /// Wraps ReTryRequest so it can be passed as the popup button action.
    /// </summary>
    void Retry()
    {
        ReTryRequest();
    }

    /// <summary>
    /// The report button handler for the transport error popup. It quits the application and does
    /// not use the text it receives.
    /// </summary>
    private void ReportError(string str)
    {
        Application.Quit();
    }
    #endregion

    #region GetFunc
    /// <summary>
    /// Returns the negation of bConnect.
    /// </summary>
    public bool GetConnect()
    {
        return !bConnect;
    }

    /// <summary>
    /// Maps the running platform to eOS_TYPE.
    /// </summary>
    public eOS_TYPE GetOsType()
    {
        eOS_TYPE type;

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                type = eOS_TYPE.ANDROID;
                break;

            case RuntimePlatform.IPhonePlayer:
                type = eOS_TYPE.IOS;
                break;

            // Every other platform, including the editor, is reported as ANDROID.
            default:
                type = eOS_TYPE.ANDROID;
                break;
        }

        return type;
    }
    #endregion

    #region Error Process
    /// <summary>
    /// Shows a popup for a failed response code. Every listed numeric code except 80000, 99998 and
    /// 99999 opens a popup with no button action, showing localized string id 82000 plus the code.
    /// So -1000 shows 81000, -1 shows 81999, 100 shows 82100 and 1407 shows 83407.
    /// </summary>
    private void ErrorProcess(string errorCode)
    {
        switch (errorCode)
        {
            #region NET Error
            // Negative codes follow the same rule: -100 shows 81900 and -920 shows 81080.
            case "-1000":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81000), MessageType.NONE);
                break;
            case "-1001":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(80999), MessageType.NONE);
                break;
            case "-1002":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(80998), MessageType.NONE);
                break;
            case "-1003":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(80997), MessageType.NONE);
                break;
            case "-1004":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(80996), MessageType.NONE);
                break;
            case "-1005":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(80995), MessageType.NONE);
                break;
            case "-100":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81900), MessageType.NONE);
                break;
            case "-101":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81899), MessageType.NONE);
                break;
            case "-102":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81898), MessageType.NONE);
                break;
            case "-103":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81897), MessageType.NONE);
                break;
            case "-104":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81896), MessageType.NONE);
                break;
            case "-105":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81895), MessageType.NONE);
                break;
            case "-106":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81894), MessageType.NONE);
                break;
            case "-107":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81893), MessageType.NONE);
                break;
            case "-108":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81892), MessageType.NONE);
                break;
            case "-109":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81891), MessageType.NONE);
                break;
            case "-110":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81890), MessageType.NONE);
                break;
            case "-111":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81889), MessageType.NONE);
                break;
            case "-112":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81888), MessageType.NONE);
                break;
            case "-113":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81887), MessageType.NONE);
                break;
            case "-114":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81886), MessageType.NONE);
                break;
            case "-115":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81885), MessageType.NONE);
                break;
            case "-116":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81884), MessageType.NONE);
                break;
            case "-117":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81883), MessageType.NONE);
                break;
            case "-118":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81882), MessageType.NONE);
                break;
            case "-119":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81881), MessageType.NONE);
                break;
            case "-120":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81880), MessageType.NONE);
                break;
            case "-121":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81879), MessageType.NONE);
                break;
            case "-122":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81878), MessageType.NONE);
                break;
            case "-123":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81877), MessageType.NONE);
                break;
            case "-124":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81876), MessageType.NONE);
                break;
            case "-125":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81875), MessageType.NONE);
                break;
            case "-126":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81874), MessageType.NONE);
                break;
            case "-127":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81873), MessageType.NONE);
                break;
            case "-128":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81872), MessageType.NONE);
                break;
            case "-129":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81871), MessageType.NONE);
                break;
            case "-130":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81870), MessageType.NONE);
                break;
            case "-131":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81869), MessageType.NONE);
                break;
            case "-132":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81868), MessageType.NONE);
                break;
            case "-133":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81867), MessageType.NONE);
                break;
            case "-134":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81866), MessageType.NONE);
                break;
            case "-135":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81865), MessageType.NONE);
                break;
            case "-200":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81800), MessageType.NONE);
                break;
            case "-700":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81300), MessageType.NONE);
                break;
            case "-701":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81299), MessageType.NONE);
                break;
            case "-702":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81298), MessageType.NONE);
                break;
            case "-703":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81297), MessageType.NONE);
                break;
            case "-704":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81296), MessageType.NONE);
                break;
            case "-705":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81295), MessageType.NONE);
                break;
            case "-706":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81294), MessageType.NONE);
                break;
            case "-707":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81293), MessageType.NONE);
                break;
            case "-708":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81292), MessageType.NONE);
                break;
            case "-709":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81291), MessageType.NONE);
                break;
            case "-710":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81290), MessageType.NONE);
                break;
            case "-711":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81289), MessageType.NONE);
                break;
            case "-800":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81200), MessageType.NONE);
                break;
            case "-801":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81199), MessageType.NONE);
                break;
            case "-900":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81100), MessageType.NONE);
                break;
            case "-901":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81099), MessageType.NONE);
                break;
            case "-902":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81098), MessageType.NONE);
                break;
            case "-903":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81097), MessageType.NONE);
                break;
            case "-904":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81096), MessageType.NONE);
                break;
            case "-910":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81090), MessageType.NONE);
                break;
            case "-911":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81089), MessageType.NONE);
                break;
            case "-912":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81088), MessageType.NONE);
                break;
            case "-920":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81080), MessageType.NONE);
                break;
            case "-1":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81999), MessageType.NONE);
                break;
            case "-10":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(81990), MessageType.NONE);
                break;
            #endregion
            #region REST Error
            // Positive codes add the code to 82000: 701 shows 82701, 1005 shows 83005 and 2003
            // shows 84003.
            case "100":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82100), MessageType.NONE);
                break;
            case "101":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82101), MessageType.NONE);
                break;
            case "102":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82102), MessageType.NONE);
                break;
            case "103":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82103), MessageType.NONE);
                break;
            case "104":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82104), MessageType.NONE);
                break;
            case "105":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82105), MessageType.NONE);
                break;
            case "106":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82106), MessageType.NONE);
                break;
            case "501":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82501), MessageType.NONE);
                break;
            case "700":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82700), MessageType.NONE);
                break;
            case "701":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82701), MessageType.NONE);
                break;
            case "702":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82702), MessageType.NONE);
                break;
            case "703":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82703), MessageType.NONE);
                break;
            case "704":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82704), MessageType.NONE);
                break;
            case "705":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82705), MessageType.NONE);
                break;
            case "706":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82706), MessageType.NONE);
                break;
            case "801":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82801), MessageType.NONE);
                break;
            case "802":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82802), MessageType.NONE);
                break;
            case "803":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82803), MessageType.NONE);
                break;
            case "804":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82804), MessageType.NONE);
                break;
            case "805":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82805), MessageType.NONE);
                break;
            case "806":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82806), MessageType.NONE);
                break;
            case "807":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82807), MessageType.NONE);
                break;
            case "808":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82808), MessageType.NONE);
                break;
            case "900":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82900), MessageType.NONE);
                break;
            case "901":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82901), MessageType.NONE);
                break;
            case "902":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82902), MessageType.NONE);
                break;
            case "903":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82903), MessageType.NONE);
                break;
            case "904":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82904), MessageType.NONE);
                break;
            case "905":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82905), MessageType.NONE);
                break;
            case "906":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82906), MessageType.NONE);
                break;
            case "907":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82907), MessageType.NONE);
                break;
            case "908":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82908), MessageType.NONE);
                break;
            case "909":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82909), MessageType.NONE);
                break;
            case "910":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82910), MessageType.NONE);
                break;
            case "911":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(82911), MessageType.NONE);
                break;
            case "1000":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83000), MessageType.NONE);
                break;
            case "1001":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83001), MessageType.NONE);
                break;
            case "1002":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83002), MessageType.NONE);
                break;
            case "1003":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83003), MessageType.NONE);
                break;
            case "1004":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83004), MessageType.NONE);
                break;
            case "1005":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83005), MessageType.NONE);
                break;
            case "1006":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83006), MessageType.NONE);
                break;
            case "1007":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83007), MessageType.NONE);
                break;
            case "1008":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83008), MessageType.NONE);
                break;
            case "1009":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83009), MessageType.NONE);
                break;
            case "1010":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83010), MessageType.NONE);
                break;
            case "1011":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83011), MessageType.NONE);
                break;
            case "1012":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83012), MessageType.NONE);
                break;
            case "1013":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83013), MessageType.NONE);
                break;
            case "1014":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83014), MessageType.NONE);
                break;
            case "1100":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83100), MessageType.NONE);
                break;
            case "1101":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83101), MessageType.NONE);
                break;
            case "1102":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83102), MessageType.NONE);
                break;
            case "1103":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83103), MessageType.NONE);
                break;
            case "1104":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83104), MessageType.NONE);
                break;
            case "1105":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83105), MessageType.NONE);
                break;
            case "1106":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83106), MessageType.NONE);
                break;
            case "1107":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83107), MessageType.NONE);
                break;
            case "2000":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84000), MessageType.NONE);
                break;
            case "2001":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84001), MessageType.NONE);
                break;
            case "2002":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84002), MessageType.NONE);
                break;
            case "2003":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84003), MessageType.NONE);
                break;
            case "2004":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84004), MessageType.NONE);
                break;
            case "2005":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84005), MessageType.NONE);
                break;
            case "2006":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84006), MessageType.NONE);
                break;
            case "2007":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84007), MessageType.NONE);
                break;
            case "2008":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84008), MessageType.NONE);
                break;
            case "2009":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84009), MessageType.NONE);
                break;
            case "2010":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84010), MessageType.NONE);
                break;
            case "2011":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(84011), MessageType.NONE);
                break;
                #endregion

            #region FATAL Error
            // These codes continue the same rule: 1200 shows 83200 and 1900 shows 83900. A code
            // left out of the list, such as 1402, falls to the default case.
            case "1200":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83200), MessageType.NONE);
                break;
            case "1201":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83201), MessageType.NONE);
                break;
            case "1202":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83202), MessageType.NONE);
                break;
            case "1203":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83203), MessageType.NONE);
                break;
            case "1300":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83300), MessageType.NONE);
                break;
            case "1301":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83301), MessageType.NONE);
                break;
            case "1302":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83302), MessageType.NONE);
                break;
            case "1400":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83400), MessageType.NONE);
                break;
            case "1401":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83401), MessageType.NONE);
                break;
            case "1403":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83403), MessageType.NONE);
                break;
            case "1404":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83404), MessageType.NONE);
                break;
            case "1405":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83405), MessageType.NONE);
                break;
            case "1406":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83406), MessageType.NONE);
                break;
            case "1407":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83407), MessageType.NONE);
                break;
            case "1408":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83408), MessageType.NONE);
                break;
            case "1409":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83409), MessageType.NONE);
                break;
            case "1410":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83410), MessageType.NONE);
                break;
            case "1411":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83411), MessageType.NONE);
                break;
            case "1412":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83412), MessageType.NONE);
                break;
            case "1413":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83413), MessageType.NONE);
                break;
            case "1414":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83414), MessageType.NONE);
                break;
            case "1415":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83415), MessageType.NONE);
                break;
            case "1416":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83416), MessageType.NONE);
                break;
            case "1417":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83417), MessageType.NONE);
                break;
            case "1500":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83500), MessageType.NONE);
                break;
            case "1501":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83501), MessageType.NONE);
                break;
            case "1502":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83502), MessageType.NONE);
                break;
            case "1503":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83503), MessageType.NONE);
                break;
            case "1504":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83504), MessageType.NONE);
                break;
            case "1505":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83505), MessageType.NONE);
                break;
            case "1506":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83506), MessageType.NONE);
                break;
            case "1600":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83600), MessageType.NONE);
                break;
            case "1601":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83601), MessageType.NONE);
                break;
            case "1602":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83602), MessageType.NONE);
                break;
            case "1603":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83603), MessageType.NONE);
                break;
            case "1700":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83700), MessageType.NONE);
                break;
            case "1701":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83701), MessageType.NONE);
                break;
            case "1702":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83702), MessageType.NONE);
                break;
            case "1703":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83703), MessageType.NONE);
                break;
            case "1704":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83704), MessageType.NONE);
                break;
            case "1705":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83705), MessageType.NONE);
                break;
            case "1706":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83706), MessageType.NONE);
                break;
            case "1707":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83707), MessageType.NONE);
                break;
            case "1800":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83800), MessageType.NONE);
                break;
            case "1900":
                MsgPopupWindow.instance.Open(null, null, StringUtil.GetString(83900), MessageType.NONE);
                break;
            // 80000 quits the application when the popup's button is pressed.
            case "80000":
                MsgPopupWindow.instance.Open(GameExit, null, StringUtil.GetString(1000), MessageType.NONE);
                break;
            // 99998 is ignored with no popup.
            case "99998":
                break;
            // 99999 routes the popup button to OnClickGoMarkget.
            case "99999":
                MsgPopupWindow.instance.Open(OnClickGoMarkget, null, StringUtil.GetString(1001), MessageType.NONE);
                break;
                #endregion
            // An unlisted code shows the raw code string as the message.
            default:
                MsgPopupWindow.instance.Open(null, null, errorCode, MessageType.NONE);
                break;
        }
    }
    /// <summary>
    /// Quits the application.
    /// </summary>
    public void GameExit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Deletes every file in the MetaData cache folder, then opens the store page: a market URI on
    /// Android, the store web page on iPhone. Other platforms only clear the cache.
    /// </summary>
    public void OnClickGoMarkget()
    {
        string path = UnityEngine.Application.persistentDataPath + "/MetaData";

        System.IO.DirectoryInfo DI = new System.IO.DirectoryInfo(path);
        if (DI.Exists)
        {
            // Only files directly inside the folder are deleted, and the folder itself stays.
            string[] files = System.IO.Directory.GetFiles(path);
            foreach (string s in files)
            {
                System.IO.File.Delete(s);
            }
        }

        // The platform check runs after the cache is cleared, so the cache is cleared on every
        // platform.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("market://details?id=YOUR_APP_ID");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(@"https://itunes.apple.com/app/running-man-3d/idYOUR_APP_ID");
        }
    }
    #endregion

    #region NetworkEvent
    public void ServerReponse()
    {

    }
    #endregion

    #region Func
    /// <summary>
    /// Clears the shared retry slot. Every Send method that calls SavePacket calls this as soon as
    /// any response arrives, so only a transport error leaves a packet for ReTryRequest.
    /// </summary>
    public void InitPacket()
    {
        m_Packet = null;
    }

    /// <summary>
    /// Stores the outgoing packet as the one ReTryRequest will resend. Each Send method calls it
    /// before posting, replacing any earlier packet.
    /// </summary>
    public void SavePacket(Request packet)
    {
        m_Packet = packet;
    }

    /// <summary>
    /// Returns the saved packet, or null after a response has cleared it.
    /// </summary>
    public Request GetPacket()
    {
        return m_Packet;
    }

    /// <summary>
    /// True only between a SavePacket call and the next InitPacket, that is, while a request is
    /// unanswered or failed in transport.
    /// </summary>
    public bool IsPacketExist()
    {
        if (m_Packet != null)
        {
            return true;
        }

        return false;
    }
    #endregion
}
