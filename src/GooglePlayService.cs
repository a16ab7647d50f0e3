/*
 * Adapts the Google Play games connection to the PlayServiceBase interface. Connect registers the
 * connection and manager event handlers once and starts connecting, while Disconnect removes them
 * and resets all request and deferred state. Showing a leaderboard or achievements while not
 * connected records a deferred request and connects. A successful connection result, while the
 * main lobby window is open, triggers LoadPlayServiceData; the loaded callbacks then cache scores,
 * replace the completed-achievement list and replay any deferred show. Score and achievement
 * submissions go through NetworkManager, and only when NPAccount reports the game platform
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GooglePlayService : PlayServiceBase
{
    /// <summary>
    /// Stops the handlers from being registered twice when Connect is called again; Disconnect
    /// clears it so a later Connect registers them afresh.
    /// </summary>
    bool isEventListenerAdded = false;

    // none 일때는 loaded 호출 하면 됨.
    enum RequestServiceStatus
    {
        None = -1,

        /// <summary>
        /// Set just before a load call so LoadPlayServiceData does not issue a second load while
        /// one is pending; Responsed is set when the loaded event arrives, success or not, and only
        /// a reset to None allows another load.
        /// </summary>
        Requested,
        Responsed,
    }

    // none 일때는 loaded 호출 하면 됨.
    RequestServiceStatus leaderboardsRequestStatus = RequestServiceStatus.None;
    /// <summary>
    /// Tracked separately from leaderboardsRequestStatus; both go back to None on disconnect, on a
    /// player-disconnected event or on a failed connection result.
    /// </summary>
    RequestServiceStatus achievementsRequestStatus = RequestServiceStatus.None;


    /// <summary>
    /// A show request made while not connected, kept so the matching loaded callback can open it
    /// once data arrives; only one can be pending and the latest call wins.
    /// </summary>
    enum DeferredService
    {
        None = -1,

        ShowAchievement,
        ShowLeaderboard,
    }

    DeferredService deferredService = DeferredService.None;

    /// <summary>
    /// Returns true when the Play connection is established, or, even without one, when NPAccount
    /// reports the game platform enabled; serviceType is not consulted.
    /// </summary>
    override public bool IsAuthenticated(PlayServiceDefines.ServiceType serviceType)
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            return true;        
        else if(NPA.NPAccount.Instance.IsEnableGamePlatform() == true)
            return true;

        return false;
    }


    override public void Connect(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default)
    {
        // The funnel statistic is sent before the state check, so it is recorded on every call
        // made with no GameApp or from the lobby, even when already connecting or connected.
        if (GameApp.instance == null || GameApp.instance.gameSceneType == GameSceneType.Lobby)
            GameStatistics.instance.SendFunnel("구글아이디 연결");

        // Returns early while a connection is in progress or established, so repeated calls from
        // ShowLeaderBoard or ShowAchievement do not start a second connect.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTING || GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            return;

        if (!isEventListenerAdded)
        {
            GooglePlayConnection.instance.addEventListener(GooglePlayConnection.PLAYER_CONNECTED, OnPlayerConnected);
            GooglePlayConnection.instance.addEventListener(GooglePlayConnection.PLAYER_DISCONNECTED, OnPlayerDisconnected);
            GooglePlayConnection.instance.addEventListener(GooglePlayConnection.CONNECTION_RESULT_RECEIVED, OnConnectionResultReceived);

            GooglePlayManager.instance.addEventListener(GooglePlayManager.LEADERBOARDS_LOADED, OnLeaderBoardsLoaded);
            // SCORE_SUBMITED is handled by an empty method, so only the other five listeners
            // change state.
            GooglePlayManager.instance.addEventListener(GooglePlayManager.SCORE_SUBMITED, OnScoreSubmited);

            GooglePlayManager.instance.addEventListener(GooglePlayManager.ACHIEVEMENTS_LOADED, OnAchievementLoaded);

            isEventListenerAdded = true;
        }


        // The outcome arrives asynchronously through OnConnectionResultReceived and
        // OnPlayerConnected.
        GooglePlayConnection.instance.connect();
    }

    /// <summary>
    /// Signs out only when connected, then removes listeners and resets the login status and all
    /// request state, so the next Connect starts from scratch; cached leaderboardScore values are
    /// left as they are.
    /// </summary>
    override public void Disconnect()
    {
        // With the connection object already destroyed, it returns before touching anything,
        // leaving the listener flag and all state unchanged.
        if (GooglePlayConnection.IsDestroyed)
            return;

        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            AndroidNative.clearDefaultAccount();
            GooglePlayConnection.instance.disconnect();
        }

        GooglePlayConnection.instance.removeEventListener(GooglePlayConnection.PLAYER_CONNECTED, OnPlayerConnected);
        GooglePlayConnection.instance.removeEventListener(GooglePlayConnection.PLAYER_DISCONNECTED, OnPlayerDisconnected);
        GooglePlayConnection.instance.removeEventListener(GooglePlayConnection.CONNECTION_RESULT_RECEIVED, OnConnectionResultReceived);

        GooglePlayManager.instance.removeEventListener(GooglePlayManager.LEADERBOARDS_LOADED, OnLeaderBoardsLoaded);
        GooglePlayManager.instance.removeEventListener(GooglePlayManager.ACHIEVEMENTS_LOADED, OnAchievementLoaded);
        GooglePlayManager.instance.removeEventListener(GooglePlayManager.SCORE_SUBMITED, OnScoreSubmited);

        isEventListenerAdded = false;

        GameConfig.instance.requireGoogleGamesLogin = GoogleGamesLoginStatus.Disconnected;

        deferredService = DeferredService.None;

        leaderboardsRequestStatus = RequestServiceStatus.None;
        achievementsRequestStatus = RequestServiceStatus.None;
    }

    override public void ShowLeaderBoard(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default)
    {
        // Clears any earlier deferred request first, so only this one can be replayed.
        deferredService = DeferredService.None;

        // When not connected, remembers the request and connects; OnLeaderBoardsLoaded calls this
        // method again after a successful load, which then takes the connected branch.
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            deferredService = DeferredService.ShowLeaderboard;

            Connect();

            return;
        }

        // Outside the main lobby the call does nothing, and since the deferred flag is already
        // cleared it is not retried.
        if (GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.MainLobby) == true)
            GooglePlayManager.instance.showLeaderBoardsUI();
    }

    /// <summary>
    /// Mirrors ShowLeaderBoard, with OnAchievementLoaded doing the replay.
    /// </summary>
    override public void ShowAchievement(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default)
    {
        deferredService = DeferredService.None;

        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            deferredService = DeferredService.ShowAchievement;

            Connect();

            return;
        }

        if (GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.MainLobby) == true)
            GooglePlayManager.instance.showAchievementsUI();
    }


    override public void SubmitLeaderboardScore(PlayServiceDefines.LeaderboardType type, long optainScore, bool isAddValue)
    {
        // Does nothing unless NPAccount reports the game platform enabled.
        if (NPA.NPAccount.Instance.IsEnableGamePlatform() == false)
            return;

        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED && NPA.NPAccount.Instance.IsEnableGamePlatform() == false)
            return;


        // NOTE : 2016-03-21 - 리더보드 점수를 서버에 저장하던 방식에서 로컬에 저장하도록 변경했음.(GooglePlayService, GameCenterService)
        // 게임 중 어떤 에러로 인한 강제 종료등의 케이스에서 마지막으로 상태를 저장해야 하는데,
        // 변경된 리더보드 점수를 서버에 저장하려면 로비로 이동할때까지 최대 4개의 통신을 해야해서, 반영에 실패 할 가능성이 높아짐.
        // (프로필 변경, 리더보드 답변 통신 2개, 마지막 점수를 서버에 중복 업데이트 하는 통신 1개)

        if (leaderboardScore[type] == UNINITIALIZED_SCORE)
        {
            // NOTE : 2016-03-21 - 데이터를 동기화 하기 전에 점수를 더하는 케이스가 존재 할 수 있음.
            NetworkManager.instance.UpdateLeaderboard(PlayServiceDefines.leaderboardTable[type], optainScore, isAddValue);

            // The cache stays at UNINITIALIZED_SCORE here; only OnLeaderBoardsLoaded or
            // SetLeaderboardScore replace it, after which updates take the local path below. type
            // must be one of the five seeded keys, as MaxLeaderboardType throws
            // KeyNotFoundException at the first lookup.
            return;
        }
        else if (leaderboardScore[type] == -1)
        {
            // NOTE : 2016-03-21 - 리더보드 점수를 불러 오는 것에 에러가 난 경우. 마지막 점수에 영향주지 않기 위해 강제로 0으로 초기화.
            leaderboardScore[type] = 0;
        }

        // Example: with a cached 40, isAddValue true and optainScore 5 give 45 and send 45; with
        // isAddValue false, 40 sends nothing and 30 overwrites the cache and sends 30, since this
        // path replaces rather than keeping a maximum.
        if (isAddValue == true)
        {
            // 누적되는 리더보드는 항상 플러스로만
            leaderboardScore[type] += optainScore;
        }
        else
        {
            // 누적되믄 리더보드가 아니라면 현재 값과 다를때만 업데이트
            if (leaderboardScore[type] == optainScore)
                return;

            leaderboardScore[type] = optainScore;
        }

        string id = null;
        // Sends the full cached total, not the increment; a type missing from leaderboardTable
        // updates the cache but sends nothing.
        if (PlayServiceDefines.leaderboardTable.TryGetValue(type, out id) == true)
        {
            NetworkManager.instance.SubmitLeaderboardScore(id, leaderboardScore[type]);
        }
    }

    override public void CompleteAchievement(string achievementName)
    {
        if (NPA.NPAccount.Instance.IsEnableGamePlatform() == false)
            return;

        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED && NPA.NPAccount.Instance.IsEnableGamePlatform() == false)
            return;

        string id = null;
        // Maps the game achievement name to its platform id; unknown names are ignored, and
        // nothing is recorded locally.
        if (PlayServiceDefines.achievementTable.TryGetValue(achievementName, out id) == true)
        {
            NetworkManager.instance.CompleteAchievment(id);
        }
            
    }

    // NOTE : 2016-04-06 - 자진법(GDPR)으로 인해 로그인 사유를 명확하게 팝업에게 고지할 필요가 생김. 
    //                      게임에 들어 갈 때 강제로 구글 로그인 연결을 시도하던것을 업적 창을 열때나 리더보드 창을 열때로 변경.
    override public void LoadPlayServiceData(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default)
    {
        // Without an established connection it returns and the statuses stay None, so a later
        // successful connection result can load.
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
            return;

        // Each load is issued at most once until a reset to None; Responsed also blocks reloading,
        // even after a failed response.
        if (leaderboardsRequestStatus == RequestServiceStatus.None)
        {
            leaderboardsRequestStatus = RequestServiceStatus.Requested;

            GooglePlayManager.instance.loadLeaderBoards();
        }

        if (achievementsRequestStatus == RequestServiceStatus.None)
        {
            achievementsRequestStatus = RequestServiceStatus.Requested;

            GooglePlayManager.instance.loadAchievements();
        }
    }


    // 리더보드 리스트는 순서가 정해져 있으니,
    // 마지막 key에서 다음 key와 value를 반환.
    // End point에서 PlayServiceDefines.LeaderboardType.MaxLeaderboardType 반환.
    public static PlayServiceDefines.LeaderboardType findNextKeysFromLeaderboardType(string value)
    {
        // Linear search by id, returning the enum value after the match. Example: the id for
        // DimensionClearCount gives AchievementScore, the id for AttendanceCount gives
        // MaxLeaderboardType, and an unknown id also gives MaxLeaderboardType, so the last entry
        // and a miss look the same.
        foreach(KeyValuePair<PlayServiceDefines.LeaderboardType, string> item in PlayServiceDefines.leaderboardTable)
        {
            if(item.Value == value)
            {
                return item.Key + 1;
            }
        }

        return PlayServiceDefines.LeaderboardType.MaxLeaderboardType;
    }

    void OnPlayerConnected()
    {
        // Only sets the login status; data loading is driven from OnConnectionResultReceived.
        GameConfig.instance.requireGoogleGamesLogin = GoogleGamesLoginStatus.Succeeded;
    }

    void OnPlayerDisconnected()
    {
        // Drops any pending show request and lets both loads be issued again on the next
        // connection; cached scores are kept.
        deferredService = DeferredService.None;

        leaderboardsRequestStatus = RequestServiceStatus.None;
        achievementsRequestStatus = RequestServiceStatus.None;
    }


    void OnConnectionResultReceived(CEvent e)
    {
        // The event data is expected to be a GooglePlayConnectionResult, since rsp is dereferenced
        // directly.
        GooglePlayConnectionResult rsp = e.data as GooglePlayConnectionResult;

        if (GameApp.instance == null || GameApp.instance.gameSceneType == GameSceneType.Lobby)
            GameStatistics.instance.SendFunnel("구글아이디 연결2");

        // The cancel check is independent of the success branch below.
        if (rsp.code == GP_ConnectionResultCode.CANCELED)
        {
            GameConfig.instance.requireGoogleGamesLogin = GoogleGamesLoginStatus.Canceled;
        }

        // While outside the main lobby nothing loads, so a deferred show stays pending until a
        // later LoadPlayServiceData call completes a load.
        if (rsp.IsSuccess)
        {
            if (GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.MainLobby) == true)
                LoadPlayServiceData();
        }
        else
        {
            // Resets pending requests and load statuses so the next Connect and
            // LoadPlayServiceData start over.
            deferredService = DeferredService.None;

            leaderboardsRequestStatus = RequestServiceStatus.None;
            achievementsRequestStatus = RequestServiceStatus.None;
        }
    }

    void OnLeaderBoardsLoaded(CEvent e)
    {
        // Marked answered before the result is checked, so a failed load is not retried until a
        // disconnect or failed connection resets the status.
        leaderboardsRequestStatus = RequestServiceStatus.Responsed;

        GooglePlayResult rsp = e.data as GooglePlayResult;
        // A failure drops the pending show request instead of replaying it.
        if (rsp.isSuccess == false)
        {
            deferredService = DeferredService.None;

            return;
        }

        foreach (PlayServiceDefines.LeaderboardType key in PlayServiceDefines.leaderboardTable.Keys)
        {
            string leaderboardId = PlayServiceDefines.leaderboardTable[key];
            // Leaderboards the manager did not return keep their previous cached value; the others
            // take the current player's all-time score.
            if (GooglePlayManager.instance.GetLeaderBoard(leaderboardId) == null)
                continue;

            leaderboardScore[key] = GooglePlayManager.instance.GetLeaderBoard(leaderboardId).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME).score;
        }
    
        // ShowLeaderBoard clears the deferred flag itself before acting.
        if (deferredService == DeferredService.ShowLeaderboard)
        {
            ShowLeaderBoard();
        }
    }

    void OnAchievementLoaded(CEvent e)
    {
        achievementsRequestStatus = RequestServiceStatus.Responsed;

        GooglePlayResult rsp = e.data as GooglePlayResult;
        if(rsp.isSuccess == false)
        {
            deferredService = DeferredService.None;

            return;
        }

        List<string> completedAchievements = new List<string>();
        // Walks achievementIDs in order and collects the game ids whose platform achievement is
        // unlocked; entries the manager did not return count as not completed.
        for (int i = 0; i < PlayServiceDefines.achievementIDs.Length; i++)
        {
            string achievementID = PlayServiceDefines.achievementTable[PlayServiceDefines.achievementIDs[i]];

            GPAchievement achievement = null;

            if (GooglePlayManager.instance.achievements.TryGetValue(achievementID, out achievement) == true)
            {
                if (achievement != null && achievement.state == GPAchievementState.STATE_UNLOCKED)
                {
                    completedAchievements.Add(PlayServiceDefines.achievementIDs[i]);
                }
            }
        }

        // Passes the full list, empty when nothing is unlocked.
        PlayServiceManager.instance.ReplaceCompletedAchivements(completedAchievements);

        if (deferredService == DeferredService.ShowAchievement)
        {
            ShowAchievement();
        }
    }

    /// <summary>
    /// Registered and removed with the other listeners but takes no action.
    /// </summary>
    void OnScoreSubmited(CEvent e)
    {

    }
};
