/*
 * Wraps a play-service backend, a GooglePlayService created by the eagerly built singleton, and
 * keeps a local record of achievements already reported. CompleteAchievement reports an id once,
 * adds it to completedAchievementTable and saves the table through ES2 as a string of '0'/'1'
 * flags ordered like PlayServiceDefines.achievementIDs. ReplaceCompletedAchivements overwrites
 * that record with a list from the server. ShowAchievement first posts every achievement the
 * character has already passed, then opens the achievements screen. Most public calls swallow
 * exceptions, so callers get no error signal, and IsAuthenticated reports false on failure.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using NPA;
using NPA.GameService;

public class PlayServiceManager
{
    private static readonly PlayServiceManager _instance = new PlayServiceManager();
    private PlayServiceBase playService;

    // achievement save data
    private List<string> completedAchievementTable = new List<string>();
    private bool isLoadedCompletedAchievements = false;
    private readonly string tagCompletedAchievements = "clearedAchievements";

    private PlayServiceManager()
    {
        playService = new GooglePlayService();
    }

    public static bool IsGooglePlusUser()
    {
        return NPAccount.Instance.GetLoginType() == NPLoginType.NPLoginTypeGooglePlus;
    }

    public static PlayServiceManager instance
    {
        get { return _instance; }
    }

    /// Achievement가 종료된 리스트를 저장한다
    /// <param name="isNeedLoad">파일에서 로딩할지 여부</param>
    private bool SaveCompletedAchievements(bool isNeedLoad = true)
    {
        // Writes one flag per entry in achievementIDs, '1' when that id is in the table. With
        // isNeedLoad, the saved file is merged into the table first, so flags written earlier are
        // not dropped by writing only what is in memory. Returns false if anything throws.
        try {
            if (isNeedLoad == true && isLoadedCompletedAchievements == false)
                LoadCompletedAchievements();

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, tagCompletedAchievements);
            StringBuilder sb = new StringBuilder();

            // PlayServiceDefines에 정의된 achievementID 숫자만큼 굴린다.
            for (int i = 0; i < PlayServiceDefines.achievementIDs.Length; ++i) {
                if (completedAchievementTable.Contains(PlayServiceDefines.achievementIDs[i])) {
                    sb.Append('1');
                    continue;
                } else {
                    sb.Append('0');
                    continue;
                }
            }

            ES2.Save(sb.ToString(), savePath);
        } catch (Exception) {
            return false;
        }

        return true;
    }

    private bool LoadCompletedAchievements()
    {
        try {
            // The flag is set before reading, so a failed load is not retried by the next save.
            isLoadedCompletedAchievements = true;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, tagCompletedAchievements);
            string content = ES2.Exists(savePath) == true ? ES2.Load<string>(savePath) : "-1";
            // Character i of the saved string maps to achievementIDs[i], so that array's order
            // defines the file format. When the content is not valid per Global.IsValidValue, an
            // all-zero string of the array's length is written instead.
            if (Global.IsValidValue(content) == true) {
                for (int i = 0; i < content.Length; ++i) {
                    if (content[i] == '1') {
                        completedAchievementTable.Add(PlayServiceDefines.achievementIDs[i]);
                    }
                }
            } else {
                // content가 초기화 되지 않았다면 세이브를 초기화 해준다.
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < PlayServiceDefines.achievementIDs.Length; ++i)
                    sb.Append('0');
                ES2.Save(sb.ToString(), savePath);
            }
        } catch (Exception) {
            return false;
        }

        return true;
    }
    
    private void CompleteAllAchievements()
    {
        // 최초 연결시 캐릭터의 업적 상황에 맞는 업적 완료 포스팅
        foreach (string key in PlayServiceDefines.achievementTable.Keys) {
            // Keys of achievementTable are hex strings converted to the managed achievement id.
            // The unconverted key is what gets reported and stored.
            int achievementId = DataFunc.ConvertHexU32(key);
            AchieveData achieveData = AchieveDataManager.instance.GetDataByManagedAchievementId(achievementId);
            if (achieveData == null)
                continue;

            Achievement achievement = AchievementManager.instance.GetCurrentAchievement(achieveData);
            if (achievement == null)
                continue;

            int lastClearedOrder = achievement.desc.achieveOrder;
            int currentOrder = achieveData.achieveOrder;
            // Posts the key when the character's current achievement in that chain is past this
            // entry's order, or at the same order with isSubjected set. Example: entry order 2
            // with current order 3 is posted, while equal orders of 3 are posted only when
            // isSubjected is true. Keys already recorded are skipped inside CompleteAchievement.
            if (currentOrder < lastClearedOrder || (lastClearedOrder == currentOrder && achievement.isSubjected == true))
                CompleteAchievement(key);
        }
    }

    /// PlayService 데이터 로딩하기
    public void LoadPlayServiceData(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default)
    {
        try {
            playService.LoadPlayServiceData(serviceType);
        } catch (Exception) {
        }
    }

    public void Connect(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default)
    {
        // Goes through NetworkManager; serviceType is not used.
        try {
            NetworkManager.instance.ConnectGamePlatform();
        } catch (Exception) {
        }
    }

    public void Disconnect()
    {
        try {
            NetworkManager.instance.DisconnectGamePlatform();
        } catch (Exception) {
        }
    }

    /// <summary>
    /// Unlike the other wrappers, this call is not inside try/catch, so backend exceptions reach
    /// the caller.
    /// </summary>
    public void SetLeaderboardScore(string leaderboardId, long score)
    {
        playService.SetLeaderboardScore(leaderboardId, score);
    }

    public void ShowLeaderBoard(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default)
    {
        try {
            playService.ShowLeaderBoard(serviceType);
        } catch (Exception) {
        }
    }

    public void SubmitLeaderBoardScore(PlayServiceDefines.LeaderboardType type, int optainScore, bool isAddValue = true)
    {
        try {
            playService.SubmitLeaderboardScore(type, optainScore, isAddValue);
        } catch (Exception) {
        }
    }

    public void ShowAchievement(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default)
    {
        try {
            // Pending completions are posted before the screen is opened.
            CompleteAllAchievements();
            playService.ShowAchievement(serviceType);
        } catch (Exception) {
        }
    }

    /// 서버에서 받아온 클리어 리스트를 대체 한다
    /// <param name="newAchievements">덮어쓸 Achivement 목록</param>
    public void ReplaceCompletedAchivements(List<string> newAchievements)
    {
        completedAchievementTable.Clear();
        completedAchievementTable.AddRange(newAchievements);
        // Passing false skips the merge with the saved file, so the server list fully replaces the
        // local flags.
        SaveCompletedAchievements(false);
    }

    public void CompleteAchievement(string achievementName)
    {
        try {
            if (completedAchievementTable.Contains(achievementName) == false) {
                // The backend call comes before the table update. If it throws, the id stays
                // unrecorded and a later call tries again.
                playService.CompleteAchievement(achievementName);
                completedAchievementTable.Add(achievementName);

                SaveCompletedAchievements();
            }
        } catch (Exception) {
        }
    }

    public void ResetAchievements(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default)
    {
    }

    public bool IsAuthenticated(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default)
    {
        bool isAuthenticated = false;
        try {
            // Any exception leaves the result false.
            isAuthenticated = playService.IsAuthenticated(serviceType);
        } catch (Exception) {
        }

        return isAuthenticated;
    }
}
