/*
 * Base for platform play services: every operation is a virtual no-op, IsAuthenticated returns
 * false, and subclasses override what their platform supports. It owns the per-leaderboard score
 * cache that subclasses share, with each known type starting at UNINITIALIZED_SCORE.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Security.Cryptography;

public class PlayServiceBase
{
    /// <summary>
    /// Marks a type with no synced score; GooglePlayService sends updates straight to
    /// NetworkManager while a type holds it.
    /// </summary>
    protected static readonly long UNINITIALIZED_SCORE = -99;

    /// <summary>
    /// Values are ObscuredLong from the imported anti-cheat library and convert implicitly to and
    /// from long; MaxLeaderboardType has no entry, so indexing with it throws.
    /// </summary>
    protected Dictionary<PlayServiceDefines.LeaderboardType, ObscuredLong> leaderboardScore = new Dictionary<PlayServiceDefines.LeaderboardType, ObscuredLong>() {
        { PlayServiceDefines.LeaderboardType.DungeonScore, UNINITIALIZED_SCORE },
        { PlayServiceDefines.LeaderboardType.PVPWinCount, UNINITIALIZED_SCORE },
        { PlayServiceDefines.LeaderboardType.DimensionClearCount, UNINITIALIZED_SCORE },
        { PlayServiceDefines.LeaderboardType.AchievementScore, UNINITIALIZED_SCORE },
        { PlayServiceDefines.LeaderboardType.AttendanceCount, UNINITIALIZED_SCORE }
    };

    ObscuredInt remainTurn;

    /// <summary>
    /// Overwrites the cached score of the type whose id equals leaderboardId, stopping at the first
    /// match; an unknown id changes nothing. Replacing UNINITIALIZED_SCORE moves GooglePlayService
    /// submissions to the local-cache path.
    /// </summary>
    virtual public void SetLeaderboardScore(string leaderboardId, long score)
    {
        foreach(PlayServiceDefines.LeaderboardType item in PlayServiceDefines.leaderboardTable.Keys)
        {
            if (PlayServiceDefines.leaderboardTable[item].Equals(leaderboardId))
            {
                leaderboardScore[item] = score;
                return;
            }
        }
    }


    virtual public void Connect(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default) { }
    virtual public void Disconnect() { }
    

    virtual public void ShowLeaderBoard(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default) { }
    virtual public void SubmitLeaderboardScore(PlayServiceDefines.LeaderboardType type, long optainScore, bool isAddValue = true) { }
    
    virtual public void ShowAchievement(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default) { }
    virtual public void CompleteAchievement(string achievementName) { }
    virtual public void ResetAchievements(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default) { }

    virtual public bool IsAuthenticated(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default) { return false; }

    virtual public void LoadPlayServiceData(PlayServiceDefines.ServiceType serviceType = PlayServiceDefines.ServiceType.Default) { }
    
}
