/*
 * Stores and reads guild-related records for the current lord through ES2. Each record's key is
 * built from the lord ID and a GuildPathType name, so every lord keeps separate entries per type.
 * Most records are pipe-delimited strings: SaveGuild picks the writer for a type, and LoadGuild
 * splits a stored string back into fields, returning null when nothing is stored. The has-new-info
 * flag is stored as a bool instead and is read only through LoadGuildHasNewInfo.
 */
using UnityEngine;
using System;

public class GuildFileManager {
  /// <summary>
  /// Read again on every access, so keys always follow whichever lord is current when a method
  /// runs.
  /// </summary>
  private long atPresentLordID {
    get {
      return LordUserManager.instance.myLordData.lordID;
    }
  }

  private DateTime utcNow
  {
    get {
      return UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart();
    }
  }

  public GuildFileManager()
  {

  }
  
  /// <summary>
  /// Shared singleton; all guild records go through this one instance.
  /// </summary>
  private static readonly GuildFileManager _instance = new GuildFileManager();

  public static GuildFileManager instance
  {
    get
    {
      return _instance;
    }
  }
  
  /// <summary>
  /// Concatenates the lord ID with the enum name, e.g. lord 42 and USERINFOGUILD give
  /// "42USERINFOGUILD", before VALRITOSaveFilePath turns it into the ES2 key.
  /// </summary>
  private string GetGuildIndentifier(GuildPathType type)
  {
    string indentifier = "";
    indentifier = atPresentLordID + type.ToString();
    return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOGuildUserData, indentifier);
  }
  
  private void Es2Save(string indentifier, string savedata)
  {
    ES2.Save<string>(savedata, indentifier);
  }
  
  /// <summary>
  /// Deleting only when the key exists lets removal of an absent record do nothing.
  /// </summary>
  private void Es2Remove(GuildPathType type)
  {
    string indentifier = GetGuildIndentifier(type);
    if (ES2.Exists(indentifier))
    {
      ES2.Delete(indentifier);
    }
  }

  public bool IsExist(GuildPathType type)
  {
    if (ES2.Exists(GetGuildIndentifier(type)))
    {
      return true;
    }
    else
    {
      return false;
    }
  }

  private string Es2Load(GuildPathType type)
  {
    string indentifier = GetGuildIndentifier(type);
    return ES2.Load<string>(indentifier);
  }

  /// <summary>
  /// Types not listed here write nothing; the new-info flag, new-info text and manager mark have
  /// their own save methods.
  /// </summary>
  public void SaveGuild(GuildPathType type)
  {
    switch (type)
    {
      case GuildPathType.USERINFOGUILD:
        SaveGuildUserInfo(type);
        break;
      
      case GuildPathType.REQUESTATTREWARD:
      case GuildPathType.ATTNEWMARKLOBBY:
      case GuildPathType.ATTREWARDBUTTON:
      case GuildPathType.RECEIVE_GUILDRAID_REWARD_INFO:
        SaveDateTimeUtc(type);
        break;
      
      case GuildPathType.ERRNEEDTIME:
        SaveJoinGuild(type);
        break;
    }
  }
  
  private void SaveGuildUserInfo(GuildPathType type)
  {
    GuildCustomInfo guildCustomInfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
    int targetMember = GuildSystemManager.instance.guilduserinfo.currentMemberType;
    string savedata;
    // Only member types 5 and 1 are written; for any other value nothing is saved and an earlier
    // record stays in place.
    if ((targetMember == 5) || (targetMember == 1))
    {
      // Field order is lord ID, guild index, guild name, master name, guild state, member type,
      // master lord index; readers of LoadGuild rely on these positions.
      savedata = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}"
        , LordUserManager.instance.myLordData.lordID
        , guildCustomInfo.guild_idx
        , guildCustomInfo.guild_name
        , guildCustomInfo.guild_master_name
        , guildCustomInfo.guild_state
        , targetMember
        , guildCustomInfo.guild_master_lord_idx);

      Es2Save(GetGuildIndentifier(type), savedata);
    }
  }

  /// <summary>
  /// Calls with any other type are ignored, so this can only write the flag key.
  /// </summary>
  public void SaveGuildHasNewInfo(GuildPathType type, bool isflag)
  {
    if(type != GuildPathType.HASNEWINFOGUILD)
    {
      return;
    }

    ES2.Save<bool>(isflag, GetGuildIndentifier(type));
  }

  public void SaveGuildNewInfo(GuildPathType type, string data)
  {
    if(type != GuildPathType.NEWNIFOGUILD)
    {
      return;
    }

    ES2.Save<string>(data, GetGuildIndentifier(type));
  }

  public bool LoadGuildHasNewInfo()
  {
    string key = GetGuildIndentifier(GuildPathType.HASNEWINFOGUILD);

    // A missing flag reads as false.
    if(ES2.Exists(key))
    {
      return ES2.Load<bool>(key);
    }
    return false;
  }

  /// <summary>
  /// Each nickname is followed by '|', then the lord ID and member count; members "A" and "B" for
  /// lord 7 give "A|B|7|2", and an empty list gives "7|0".
  /// </summary>
  public void SaveGuildManagerNewMark(System.Collections.Generic.List<GuildMember> reqmember)
  {
    string result = string.Empty;
    for(int i = 0; i < reqmember.Count; i++)
    {
      result += (reqmember[i].guild_member_nick + '|');
    }

    result += atPresentLordID.ToString() + '|' + reqmember.Count;

    Es2Save(GetGuildIndentifier(GuildPathType.MANAGERNEWMARK), result);
  }
  
  /// <summary>
  /// Saves the current UTC month, day and hour with a reset-hours value derived from the time left
  /// until UTC midnight.
  /// </summary>
  private void SaveDateTimeUtc(GuildPathType type)
  {
    //리셋 타임 체크
    int tmpTime = (int)GameScheduler.instance.leftTimeToUTCMidnight;
    // Whole hours left minus one, never below 1: 18000 s gives 5 - 1 = 4, while 7199 s keeps 1 and
    // 7200 s gives 2 - 1 = 1.
    int resetTime = 1;
    if (tmpTime >= 7200)
    {
      resetTime = (tmpTime / 3600) - 1;
    }

    //서버시간 받아옴
    //날짜 체크
    string savedata = string.Format("{0}|{1}|{2}|{3}|{4}"
      , atPresentLordID
      , utcNow.Month
      , utcNow.Day
      , utcNow.Hour
      , resetTime);
    
    Es2Save(GetGuildIndentifier(type), savedata);
  }
  
  private void SaveJoinGuild(GuildPathType type)
  {
    string savedata = string.Format("{0}", atPresentLordID);
    Es2Save(GetGuildIndentifier(type), savedata);
  }

  public void RemoveGuild(GuildPathType type)
  {
    Es2Remove(type);
  }
  
  /// <summary>
  /// Returns null, not an empty array, when no record exists for this lord and type.
  /// </summary>
  public string[] LoadGuild(GuildPathType type)
  {
    string[] EachField = null;
    
    if (IsExist(type))
    {
      string sBuf = Es2Load(type);
      EachField = sBuf.Split('|');
    }
    return EachField;
  }
}
