/*
 * Shared constants for play services: the service and leaderboard enums, the ordered game-side
 * achievement ids, and two tables mapping leaderboard types and game achievement ids to platform
 * ids. GooglePlayService reads leaderboardTable both ways, by type for submission and by value for
 * reverse lookup, and walks achievementIDs in order to build the completed list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayServiceDefines
{
    /// <summary>
    /// Default is the default argument throughout PlayServiceBase; GooglePlayService ignores the
    /// value.
    /// </summary>
    public enum ServiceType
    {
        Default,

        GooglePlayGames,            // Google Play Game Service
        AppleGameCenter,            // Apple Game Center
    }

    /// <summary>
    /// Values must stay consecutive, since findNextKeysFromLeaderboardType returns key + 1;
    /// MaxLeaderboardType is its end marker, so it must stay last and has no table entry.
    /// </summary>
    public enum LeaderboardType
    {
        DungeonScore,
        PVPWinCount,
        DimensionClearCount,
        AchievementScore,
        AttendanceCount,

        MaxLeaderboardType,
    }

    // 보이는 순서대로 정렬한 것. 화면에 보여지지는 않음.
    public static readonly string[] achievementIDs = {

        "100103",
        "100107",
        "100110",
        "100202",
        "100206",
        "100208",
        "100301",
        "100305",
        "100307",
        "100401",
        "100404",
        "100406",
        "200201",
        "200203",
        "200206",
        "200401",
        "200403",
        "200406",

        "304805",
        "304905",
        "305005",
        "305105",

        "400101",
        "400104",
        "400106",

        "500101",
        "500104",
        "500107",
        "500112",

        "400201",
        "400205",
        "400208",

        "400501",
        "400506",
        "400510",

        "500301",
        "500303",
        "500305"
    };

    /// <summary>
    /// Keys cover every LeaderboardType except MaxLeaderboardType, matching the keys seeded in
    /// PlayServiceBase.leaderboardScore; ids should be unique, because reverse lookups stop at the
    /// first match.
    /// </summary>
    public static readonly Dictionary<LeaderboardType, string> leaderboardTable = new Dictionary<LeaderboardType, string>() {

        // 던전 점수
        { LeaderboardType.DungeonScore,                 "YOUR_LEADERBOARD_ID_DUNGEON_SCORE" },

        // PVP 승리횟수
        { LeaderboardType.PVPWinCount,                  "YOUR_LEADERBOARD_ID_PVP_WIN_COUNT" },

        // 차원관문 클리어 횟수
        { LeaderboardType.DimensionClearCount,          "YOUR_LEADERBOARD_ID_DIMENSION_CLEAR_COUNT" },

        // 업적 점수
        { LeaderboardType.AchievementScore,             "YOUR_LEADERBOARD_ID_ACHIEVEMENT_SCORE" },

        // 출석 횟수
        { LeaderboardType.AttendanceCount,              "YOUR_LEADERBOARD_ID_ATTENDANCE_COUNT" },
    
    };

    /// <summary>
    /// Built by indexing achievementIDs, which works because static initializers run in declaration
    /// order. Entries 0 to 37 cover all 38 ids; OnAchievementLoaded indexes this table for each id,
    /// so an id added to the array without an entry here throws KeyNotFoundException, and a
    /// duplicate id makes this initializer throw.
    /// </summary>
    public static readonly Dictionary<string, string> achievementTable = new Dictionary<string, string>() {

        { achievementIDs[0],  "YOUR_ACHIEVEMENT_ID_01" },

        { achievementIDs[1],  "YOUR_ACHIEVEMENT_ID_02" },

        { achievementIDs[2],  "YOUR_ACHIEVEMENT_ID_03" },

        { achievementIDs[3],  "YOUR_ACHIEVEMENT_ID_04" },

        { achievementIDs[4],  "YOUR_ACHIEVEMENT_ID_05" },

        { achievementIDs[5],  "YOUR_ACHIEVEMENT_ID_06" },

        { achievementIDs[6],  "YOUR_ACHIEVEMENT_ID_07" },

        { achievementIDs[7],  "YOUR_ACHIEVEMENT_ID_08" },

        { achievementIDs[8],  "YOUR_ACHIEVEMENT_ID_09" },

        { achievementIDs[9],  "YOUR_ACHIEVEMENT_ID_10" },

        { achievementIDs[10], "YOUR_ACHIEVEMENT_ID_11" },

        { achievementIDs[11], "YOUR_ACHIEVEMENT_ID_12" },

        { achievementIDs[12], "YOUR_ACHIEVEMENT_ID_13" },

        { achievementIDs[13], "YOUR_ACHIEVEMENT_ID_14" },

        { achievementIDs[14], "YOUR_ACHIEVEMENT_ID_15" },

        { achievementIDs[15], "YOUR_ACHIEVEMENT_ID_16" },

        { achievementIDs[16], "YOUR_ACHIEVEMENT_ID_17" },

        { achievementIDs[17], "YOUR_ACHIEVEMENT_ID_18" },

        { achievementIDs[18], "YOUR_ACHIEVEMENT_ID_19" },

        { achievementIDs[19], "YOUR_ACHIEVEMENT_ID_20" },

        { achievementIDs[20], "YOUR_ACHIEVEMENT_ID_21" },

        { achievementIDs[21], "YOUR_ACHIEVEMENT_ID_22" },

        { achievementIDs[22], "YOUR_ACHIEVEMENT_ID_23" },

        { achievementIDs[23], "YOUR_ACHIEVEMENT_ID_24" },

        { achievementIDs[24], "YOUR_ACHIEVEMENT_ID_25" },

        { achievementIDs[25], "YOUR_ACHIEVEMENT_ID_26" },

        { achievementIDs[26], "YOUR_ACHIEVEMENT_ID_27" },

        { achievementIDs[27], "YOUR_ACHIEVEMENT_ID_28" },

        { achievementIDs[28], "YOUR_ACHIEVEMENT_ID_29" },

        { achievementIDs[29], "YOUR_ACHIEVEMENT_ID_30" },

        { achievementIDs[30], "YOUR_ACHIEVEMENT_ID_31" },

        { achievementIDs[31], "YOUR_ACHIEVEMENT_ID_32" },

        { achievementIDs[32], "YOUR_ACHIEVEMENT_ID_33" },

        { achievementIDs[33], "YOUR_ACHIEVEMENT_ID_34" },

        { achievementIDs[34], "YOUR_ACHIEVEMENT_ID_35" },

        { achievementIDs[35], "YOUR_ACHIEVEMENT_ID_36" },

        { achievementIDs[36], "YOUR_ACHIEVEMENT_ID_37" },

        { achievementIDs[37], "YOUR_ACHIEVEMENT_ID_38" },

    };

    /// <summary>
    /// Plain holder for one leaderboard's score and id.
    /// </summary>
    public class LeaderboardScoreResponse
    {
        public long score;
        public string leaderboardId;
    }
}
