/*
 * Reports the player's league point as a score to a Google Play Games leaderboard and opens that
 * leaderboard's UI. Both score overloads send the score and only log the outcome. Opening the UI
 * on Android needs the local user to be authenticated. If they are not, it first authenticates,
 * then logs in to the game server with the Play Games user id and access token, and opens the
 * board only after that login returns.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using BH;
using GALBENO.PACKET;

public class LeaderboardManager {

    public LeaderboardManager()
    {
    }


    /// <summary>
    /// 클라이언트 서버 갱신용.
    /// </summary>
    public static void SendLeaguePointToGoogleeaderboard()
    {
        string LeaderboardID = "LEADERBOARD_ID_PLACEHOLDER";
        // Reads the point from UserData's current league ranking, so that data must be loaded
        // before this call. Success or failure is only logged and never retried.
        PlayGamesPlatform.Instance.ReportScore(UserData.instance.UserLeagueRanking.league.league_point, LeaderboardID,
            (bool success) =>
            {
                if (success)
                    Debug.Log("Leaderboard updated");
                else
                    Debug.Log("구글게임서비스 오류.");
            });
    }
    
    /// <summary>
    /// 클라이언트서버 갱신용.()
    /// </summary>
    /// <param name="point">UserData.UserLeagueRanking.league.league_point</param>
    public static void SendLeaguePointToGoogleeaderboard(long point)
    {
        string LeaderboardID = "LEADERBOARD_ID_PLACEHOLDER";
        // Same report as the parameterless overload, but with a caller-supplied score instead of
        // the stored league point.
        PlayGamesPlatform.Instance.ReportScore(point, LeaderboardID,
            (bool _success) =>
            {
                if (_success)
                    Debug.Log("Leaderboard updated");
                else
                    Debug.Log("구글게임서비스 오류.");
            });
    }
    public static void ShowLeaderboardUI()
    {

        // On any other platform the method does nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (PlayGamesPlatform.Instance.localUser.authenticated)
            {
                string LeaderboardID = "LEADERBOARD_ID_PLACEHOLDER";

                PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardID);
            }
            else
            {
                // Authentication goes through Unity's Social API. Its callback decides whether the
                // server login and the UI opening happen at all.
                Social.localUser.Authenticate((bool _success) =>
                    {
                        if (_success)
                        {                            
                            // The leaderboard opens only inside the login-success callback. It
                            // needs the Play Games user id and access token that the
                            // authentication just made available.
                            NetManager.Instance.netproto.PlatformLoginReq(ePLATFORM_TYPE.GOOGLE,
                                PlayGamesPlatform.Instance.GetUserId(), PlayGamesPlatform.Instance.GetAccessToken(),
                                () =>
                                {
                                    // The Google-login flag is set only after the server accepts
                                    // the platform login.
                                    GlobalData.instance.isGoogleLogin = true;
                                    string LeaderboardID = "LEADERBOARD_ID_PLACEHOLDER";

                                    PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardID);
                                });                                   

                        }

                        else
                            RMDebug.LogWarning("Not Authenticated");
                    });
            }
        }
    }
}
