/*
 * Tracks the player's guide quest progress. A two-level dictionary, keyed by quest id and then
 * sub-quest id, holds one GuideQuestSubDataNoTable per sub-quest row from the lobby quest tables,
 * and server quest lists overwrite their states. SetCurrentQuest picks the first sub-quest that
 * has not been rewarded as the current one. Game-event hooks (dungeon clear, skill level-up,
 * enchant, smelt, potential, gene culture, hero acquisition) test that sub-quest's clear type and
 * table values and, when they are met, ask NetworkManager to send a sub-quest clear. The order of
 * calls matters: the dictionary is built, server states are applied, and SetCurrentQuest runs;
 * until then the hooks return early on a null current sub-quest.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-sub-quest record: the ids, the progress state, the table rows looked up at construction, and
/// a flag for the "new" mark.
/// </summary>
public class GuideQuestSubDataNoTable
{
    public int questId;
    public int questSubId;
    public GuideQuestSubState state;
    
    public LobbyQuest currentQuestTable;
    public LobbyQuestSub currentQuestSubTable;
    public LobbyQuestReward currentQuestRewardTable;
    
    public bool showNewMark;

    public GuideQuestSubDataNoTable(int quest_code, int quest_code_sub, GuideQuestSubState quest_state)
    {
        questId = quest_code;
        questSubId = quest_code_sub;
        state = quest_state;
        
        
        // The reward row is looked up by the sub-quest id, not the quest id. Hooks below check
        // currentQuestSubTable for null before using it, so a sub-quest without a table row does
        // not trigger sends.
        currentQuestTable = LobbyQuestManager.GetData(questId);
        currentQuestSubTable = LobbyQuestSubManager.GetData(questSubId);
        currentQuestRewardTable = LobbyQuestRewardManager.GetData(questSubId);
        
        // The mark starts on for every sub-quest, but hasGuideQuestNewInfo reports it only while
        // the current sub-quest is NOT_CLEAR.
        showNewMark = true;
    }
    
    public void SetShowThisQuestNew(bool value)
    {
        showNewMark = value;
    }
}

public class GuideQuestManager
{
    public GuideQuestManager()
    {
        InitGuideQuestClear();

        // Lives as long as the instance, which is never replaced, so it is not removed again.
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnAchievementReward -= OnEventShowAchievementReward;
            EventGenerator.instance.OnAchievementReward += OnEventShowAchievementReward;
        }
    }

    /// <summary>
    /// Created when the type is initialized, so the constructor builds the quest dictionary from
    /// the lobby tables as they are at that moment. SetGuideQuestClear rebuilds it later.
    /// </summary>
    static readonly GuideQuestManager _instance = new GuideQuestManager();
    public bool OpenGuideQuestWindowOnce
    {
        get
        {
            // Only a false cached value triggers a read, so a true value is served from memory
            // afterwards. While it stays false, each read checks the save file again, and a
            // missing file yields false.
            if (_openGuideQuestWindowOnce == false)
            {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOGuideQuest, "GuideQuestOpenGuideQuestWindowOnce");
                if (ES2.Exists(savePath))
                    _openGuideQuestWindowOnce = ES2.Load<bool>(savePath);
                else
                    _openGuideQuestWindowOnce = false;
            }
            return _openGuideQuestWindowOnce;
        }
    }
    
    bool _openGuideQuestWindowOnce;
    
    public bool defferedResult { get { return _defferedResult; } set { _defferedResult = value; } }
    bool _defferedResult;
    
    /// <summary>
    /// Maps a reward type byte to RewardType. Any code not listed, 0 included, falls through to
    /// RewardType.None. For example, 14 gives Equipment and 7 gives None.
    /// </summary>
    public static RewardType GetRewardType( byte btype )
	{
		switch( btype )
		{
		case 1 : return RewardType.RedRuby;
		case 2 : return RewardType.Gold;
		case 3 : return RewardType.FriendshipPoint;
		case 4 : return RewardType.ManaStone;
		case 5 : return RewardType.Coin;
		case 6 : return RewardType.Stamina;
		case 14: return RewardType.Equipment;
		case 15: return RewardType.Monster;
		case 17: return RewardType.Item;
		case 19: return RewardType.Gacha;
		case 27: return RewardType.GachaSet;
		}
		return RewardType.None;
	}
    
    /// <summary>
    /// Writes to the same save path the getter reads, so a true value is still reported after the
    /// cached field is lost.
    /// </summary>
    public void SetOpenGuideQuestWindowOnce(bool value)
    {
        _openGuideQuestWindowOnce = value;
        string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOGuideQuest, "GuideQuestOpenGuideQuestWindowOnce");
        ES2.Save<bool>(_openGuideQuestWindowOnce, savePath);
    }

    public bool ShowClearedQuestAutomatically
    {
        get { return _showClearedQuestAutomatically; }
    }
    private bool _showClearedQuestAutomatically;
    public void SetShowClearedQuestAutomatically(bool value)
    {
        //지금창이 띄워져있으면 셋팅하지 않음
        var mainLobbyGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
        // A request to turn the flag on is dropped while the main lobby window exists and is
        // active. A request to turn it off is always applied.
        if( (mainLobbyGUI != null) && (mainLobbyGUI.gameObject.activeSelf == true) && value)
            return;
        
        _showClearedQuestAutomatically = value;
    }
    
    public GuideQuestSubDataNoTable CurruntQuestSub { get { return curruntQuestSub; } }
    GuideQuestSubDataNoTable curruntQuestSub;

    public static GuideQuestManager instance { get { return _instance; } }
    
    /// <summary>
    /// Returns true only when a clear request was sent, which needs the client-side check below to
    /// pass. The ids sent come from the sub table row, not from the record's own id fields.
    /// </summary>
    public bool ChecekQuestClearAndSend()
    {
        if(curruntQuestSub == null)
            return false;
        
        
        if(IsClearedCurrentQuestButNotSend()==true)
        {
            NetworkManager.instance.SendGuideQuestSubClear( curruntQuestSub.currentQuestSubTable.questId ,  curruntQuestSub.currentQuestSubTable.questSubId , 1);
            return true;
        }
        
        return false;
    }


    /// <summary>
    /// 아직 클라이언트에서만 클리어 체크함. 서버에 보내지지 않음.
    /// 서버에 보내서 클리어 체크할때 이함수를 이용해도 된다.
    /// </summary>
    /// <returns></returns>
    public bool IsClearedCurrentQuestButNotSend()
    {
        if(curruntQuestSub == null)
            return false;
        
        //이함수는 보내지 않은 상황만 판단함.
        if( curruntQuestSub.state != GuideQuestSubState.NOT_CLEAR )        
            return false;
        
        // Clear types without a case here (Enchant, Smelt, ChangePotential, the smelt, rebirth and
        // CoCo dungeon types) end in false. Those are only sent from their event hooks.
        switch( (GuideQuestSubClearType) curruntQuestSub.currentQuestSubTable.clearType )
        {
            case GuideQuestSubClearType.ScenarioClear:
            {
                // For scenario quests, clearValue02 is the dungeon id that must be cleared.
                int clear_dungeon_id = curruntQuestSub.currentQuestSubTable.clearValue02;
                bool ret = DungeonManager.instance.isClearDungeon(clear_dungeon_id, false);
                
                if(ret == true)
                {
                    return true;
                }
                
                return false;
            }
            case GuideQuestSubClearType.OwnCharacter:
            {
                // For own-character quests, clearValue02 is the creature code and clearValue01 is
                // the required level.
                int check_crs_code = curruntQuestSub.currentQuestSubTable.clearValue02;
                int check_level = curruntQuestSub.currentQuestSubTable.clearValue01;
                
                var invenData = InventoryCreatureManager.instance.GetItemAsSameCreature(check_crs_code);
                if(invenData == null)
                    return false;
                
                var quest_code = GameRule.GetCreatureNumbering( check_crs_code );
                
                // A higher owned grade than the code's job level clears the quest outright; an
                // equal grade also needs the level. Example: jobLevel 2 with an owned creature at
                // grade 2, level 30, and a requirement of 25 gives true. Grade 1 gives false.
                if (quest_code.jobLevel < invenData.grade)
                    return true;
                else if (quest_code.jobLevel == invenData.grade)
                {
                    if (check_level <= invenData.level)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            
            case GuideQuestSubClearType.SkillLevelup:
            {
                // Clears when any owned creature that matches a culture reward row with valueNo 1
                // has any of its four skill base levels at or above clearValue01. Example: with a
                // requirement of 5, skills 3 and 5 succeed at the second slot.
                int skill_level  = curruntQuestSub.currentQuestSubTable.clearValue01;
                SkillData skill;
                foreach( InventoryCreatureData data in InventoryCreatureManager.instance.creatureItems )
                {
                    bool EnableCulture = false;
                    foreach( LaboratoryCultureReward laboratoryCultureReward in LaboratoryCultureRewardManager.instance.data )
                    {
                        if(laboratoryCultureReward.valueNo != 1)
                            continue;
                        
                        if(GameRule.IsSameCreature(data.dataId,laboratoryCultureReward.creatureId))
                        {
                            EnableCulture = true;
                            break;
                        }
                    }
                    
                    if(EnableCulture == false)
                        continue;
                    
                    
                    for (int i = 0; i < 4; ++i)
                    {
                        skill = SkillDataManager.GetDataAtIndexInCreatureData(data.data,  i);
                        var level = GameRule.instance.GetSkillBaseLevel(skill,data);
                        
                        if(level >= skill_level)
                        {
                            return true;
                        }
                    }
                    
                }
                return false;
            }
            // Same skill test as SkillLevelup, but restricted to the single creature named by
            // clearValue02.
            case GuideQuestSubClearType.CheckSkillLevel:
            {
                bool result = IsClearedCheckSkillLevel();
                return result;                
            }
            
            case GuideQuestSubClearType.DoGeneCulture:
            {
                // The result is inverted: CheckEnableGeneCulture returns false only when every
                // listed creature is owned with all four skills at 10 or above, which counts as
                // cleared.
                bool result = CheckEnableGeneCulture();
                if(result == false)
                    return true;
                return false;                
            }
            
            // Counted as cleared whenever it is current, because SetCurrentQuest selects such a
            // sub-quest only after all its siblings are rewarded.
            case GuideQuestSubClearType.AllSubClear:
            {
                return true;                                
            }
        }
        return false;
    }
    
    /// <summary>
    /// Returns true as soon as one listed creature is missing or has a skill base level below 10.
    /// It returns false only when all of them pass on all four slots.
    /// </summary>
    private bool CheckEnableGeneCulture()
    {
        int[] set_code = new int[]{ 1245201, 1179681, 1114241, 1114705 };
        
        foreach(int code in set_code)
        {
            // Each listed creature must be owned; a missing one keeps the quest uncleared.
            var data = InventoryCreatureManager.instance.GetItemAsSameCreature( code );            
            if(data == null)
                return true;
            SkillData skill;
            
            for (int i = 0; i < 4; ++i)
            {
                skill = SkillDataManager.GetDataAtIndexInCreatureData(data.data,  i);
                var level = GameRule.instance.GetSkillBaseLevel(skill,data);
            
                if(level < 10)
                {
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Returns false when the creature in clearValue02 is not owned. Otherwise it returns true at
    /// the first of its four skills whose base level reaches clearValue01.
    /// </summary>
    private bool IsClearedCheckSkillLevel()
    {
        if(curruntQuestSub == null)
            return false;
        
        int skill_level  = curruntQuestSub.currentQuestSubTable.clearValue01;
        int check_crs_code = curruntQuestSub.currentQuestSubTable.clearValue02;
        
        var invenData = InventoryCreatureManager.instance.GetItemAsSameCreature(check_crs_code);
        if(invenData == null)
            return false;
        
        SkillData skill = null;
        for (int i = 0; i < 4; ++i)
        {
            skill = SkillDataManager.GetDataAtIndexInCreatureData(invenData.data,  i);
            var level = GameRule.instance.GetSkillBaseLevel(skill,invenData);
            if(level >= skill_level)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sends a clear only when the current sub-quest is an unsent ScenarioClear whose target
    /// dungeon id equals the given one.
    /// </summary>
    public void SendQuideQuestDungeonClear( int clearDungeonid)
    {
        if(curruntQuestSub==null)
            return;
        
        if(curruntQuestSub.currentQuestSubTable == null)
            return;
        
        if(curruntQuestSub.currentQuestSubTable.clearType != (int)GuideQuestSubClearType.ScenarioClear)
            return;
        
        if( curruntQuestSub.state != GuideQuestSubState.NOT_CLEAR )
            return;
        
        int condition = curruntQuestSub.currentQuestSubTable.clearValue02;
        
        if(condition != clearDungeonid )
            return;
        
        NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.currentQuestSubTable.questId,curruntQuestSub.currentQuestSubTable.questSubId , 1 );
    }
    
    /// <summary>
    /// Only scenario quests are re-sent. Passing the quest's own target dungeon makes the id
    /// comparison in the overload succeed, so the request repeats whenever the sub-quest is still
    /// NOT_CLEAR.
    /// </summary>
    public void ReSendServerRequest()
    {
        if(curruntQuestSub == null)
            return;
        
        if(curruntQuestSub.currentQuestSubTable == null)
            return;
        
        switch( (GuideQuestSubClearType) curruntQuestSub.currentQuestSubTable.clearType )
        {
            case GuideQuestSubClearType.ScenarioClear:
	            SendQuideQuestDungeonClear( curruntQuestSub.currentQuestSubTable.clearValue02 );
                break;
        }
    }


    
    /// <summary>
    /// Quest id maps to sub-quest id, which maps to the record. It is filled from the tables by
    /// InitGuideQuestClear, and states are updated in place afterwards.
    /// </summary>
    private Dictionary<int , Dictionary< int , GuideQuestSubDataNoTable>> guideQuestClearAll = new Dictionary<int , Dictionary< int , GuideQuestSubDataNoTable>>();
    public void SetGuideQuestClear( List<LobbyQuestInfo> lobby_quest_list )
    {
        if (guideQuestClearAll == null)
            return;
        
        // Rebuilding first resets every state to NOT_CLEAR. Sub-quests absent from the server list
        // therefore stay NOT_CLEAR instead of keeping stale states.
        InitGuideQuestClear();
            
        foreach( LobbyQuestInfo questInfo in lobby_quest_list )
        {
            SetGuideQuestClear(questInfo);
        }
    }
    
    public void SetGuideQuestClear(LobbyQuestInfo questInfo)
    {
        SetGuideQuestSubClearDic(questInfo);
    }

    /// <summary>
    /// Only records that already exist from the tables are updated. Ids that are unknown to the
    /// tables are ignored without error.
    /// </summary>
    public void SetGuideQuestSubClearDic(LobbyQuestInfo questInfo)
    {
        if (guideQuestClearAll.ContainsKey(questInfo.quest_code))
        {
            var pair = guideQuestClearAll[questInfo.quest_code];

            if (pair.ContainsKey(questInfo.quest_code_sub))
            {
                pair[questInfo.quest_code_sub].state = (GuideQuestSubState)questInfo.quest_state;
            }
        }
    }

    internal void SetCurrentQuest(int questId , int questSubId)
    {
        // Indexes both levels directly, so an id pair missing from the dictionary throws
        // KeyNotFoundException instead of clearing the selection.
        curruntQuestSub = guideQuestClearAll[questId][questSubId];
    }

    /// <summary>
    /// Walks quests and sub-quests in dictionary enumeration order and takes the first sub-quest
    /// not in GET_REWARD. Sub-quests without a table row are skipped. An AllSubClear sub-quest is
    /// taken only when its siblings are all rewarded; otherwise the search moves on. When nothing
    /// qualifies, the current sub-quest stays null.
    /// </summary>
    internal void SetCurrentQuest()
    {
        int questId = -1;
        int questSubId = -1;
        
        // Cleared first, so a search that finds nothing leaves no stale selection.
        curruntQuestSub = null;
        
        foreach (int key in guideQuestClearAll.Keys)
        {
            var questSubPair = guideQuestClearAll[key];
            questId = key;
            foreach (var subKey in questSubPair.Keys)
            {
                if (questSubPair.ContainsKey(subKey))
                {
                    if (questSubPair[subKey].state != GuideQuestSubState.GET_REWARD)
                    {
                        questSubId = subKey;
                        LobbyQuestSub tempTable = LobbyQuestSubManager.GetData(questSubId);

                        if (tempTable == null)
                        {
                            continue;
                        }
                            
                        
                        if(tempTable.clearType == (int)GuideQuestSubClearType.AllSubClear)
                        {
                            if(OtherSubQuestAllCleared(tempTable))
                            {
                                curruntQuestSub = questSubPair[subKey];
                                return;                                
                            }
                        }
                        else
                        {
                            curruntQuestSub = questSubPair[subKey];
                            return; 
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when every other sub-quest of the same quest is in GET_REWARD. A quest whose only
    /// sub-quest is the AllSubClear one returns true at once. The quest id must be in the
    /// dictionary, or the indexer throws.
    /// </summary>
    private bool OtherSubQuestAllCleared(LobbyQuestSub questSubTemp)
    {
     var questSubPair = guideQuestClearAll[questSubTemp.questId];
     foreach (var subKey in questSubPair.Keys)
     {
        if(questSubTemp.questSubId == subKey)
            continue;
        
         if (questSubPair.ContainsKey(subKey))
         {
             if (questSubPair[subKey].state != GuideQuestSubState.GET_REWARD)
             {
                 return false;
             }
         }
     }
     
     return true;
    }

    /// <summary>
    /// The hero id is converted with ConvertDecToHex before matching. Only two ids map to a dungeon
    /// id; every other id gives -1.
    /// </summary>
    public int GetDungeonIdToGetHero(int heroId)
    {
        switch(DataFunc.ConvertDecToHex( heroId ))
        {
            case 120021:
            {                
                return  1052736;
            }
            
            case 110001:
            {
                return 1052800;
            }
        }
        
        return -1;
    }    
    
	/// <summary>
	/// Adds one empty inner dictionary per quest row, then one NOT_CLEAR record per sub-quest row.
	/// Sub-quest rows whose quest id has no quest row are skipped. A duplicate quest id or
	/// sub-quest id in the tables makes Add throw ArgumentException.
	/// </summary>
	public void InitGuideQuestClear()
	{
        guideQuestClearAll.Clear();
        foreach (LobbyQuest temp in LobbyQuestManager.instance.data)
        {
            guideQuestClearAll.Add(temp.questId, new Dictionary<int, GuideQuestSubDataNoTable>() );
        }

        foreach (LobbyQuestSub temp in LobbyQuestSubManager.instance.data)
        {
            if (!guideQuestClearAll.ContainsKey(temp.questId))
            {
                continue;
            }
            guideQuestClearAll[temp.questId].Add(temp.questSubId, new GuideQuestSubDataNoTable(temp.questId, temp.questSubId, GuideQuestSubState.NOT_CLEAR));
        }
	}

    internal void ShowQuestReward(LobbyQuestInfo lobby_quest )
    {
        var questReward = LobbyQuestRewardManager.GetData(lobby_quest.quest_code_sub);
        
        if(curruntQuestSub == null)
            return ;
        
        // The reward update event fires only when the reported sub-quest is the current one;
        // rewards for other sub-quests raise nothing here.
        if(lobby_quest.quest_code_sub == curruntQuestSub.questSubId)
        {
            EventGenerator.instance.UpdateGuideQuestSubReward(curruntQuestSub.questSubId);
        }
    }

    private void OnEventShowAchievementReward(int managedAchievementId)
    {

    }

    /// <summary>
    /// True only when the current sub-quest is NOT_CLEAR and its new mark is still on. Every other
    /// state, or no current sub-quest, gives false.
    /// </summary>
    public bool hasGuideQuestNewInfo
    {
        get
        {
            
            if(CurruntQuestSub == null)
                return false;
            
            if(CurruntQuestSub.state == GuideQuestSubState.NOT_CLEAR)
            {
                if(CurruntQuestSub.showNewMark)
                    return true;
            }
            else if(CurruntQuestSub.state == GuideQuestSubState.CLEAR_AND_NEED_REWARD)
            {
                    return false;
            }
            else if(CurruntQuestSub.state == GuideQuestSubState.GET_REWARD)
            {
                    return false;
            }
            
                        
            return false;
        }
    }
    
    /// <summary>
    /// Both checks below need a NOT_CLEAR sub-quest of the type somewhere and also the current
    /// sub-quest to be of that type. Because the current sub-quest has one clear type, at most one
    /// branch sends.
    /// </summary>
    public void SkillLevelUpQuest(CreatureInfo creature)
    {
        if(curruntQuestSub == null)
            return;
        
        if(creature == null)
            return;
        
        if(curruntQuestSub.currentQuestSubTable == null)
            return;
        
        if(curruntQuestSub.state != GuideQuestSubState.NOT_CLEAR )
            return;
        
        //하이드로 퀘스트
        if(IsNotClearQuest(GuideQuestSubClearType.SkillLevelup) == true)
        {
            if(curruntQuestSub.currentQuestSubTable.clearType == (int)GuideQuestSubClearType.SkillLevelup)
            {
                // For SkillLevelup, the creature that just leveled must match a culture reward row
                // with valueNo 1. Skill levels are not compared in this hook.
                bool sameCreature = false;

                foreach( LaboratoryCultureReward laboratoryCultureReward in LaboratoryCultureRewardManager.instance.data )
                {
                    if(laboratoryCultureReward.valueNo != 1)
                        continue;
                    
                    // The creature code goes through ConvertU32 and then ConverHexToDec before it
                    // is compared with the table creature ids.
                    int convertCode = DataFunc.ConvertU32(creature.crs_code);
                    convertCode = DataFunc.ConverHexToDec(convertCode);
                    if(GameRule.IsSameCreature(convertCode, laboratoryCultureReward.creatureId))
                    {
                        sameCreature = true;
                        break;
                    }
                }

                if(sameCreature)
                {
                    NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.currentQuestSubTable.questId,curruntQuestSub.currentQuestSubTable.questSubId , 1 );
                }
            }
        }
        if(IsNotClearQuest( GuideQuestSubClearType.CheckSkillLevel) == true)
        {
            //사이언 퀘스트
            if(curruntQuestSub.currentQuestSubTable.clearType == (int)GuideQuestSubClearType.CheckSkillLevel )
            {
                int convertCode = DataFunc.ConvertU32(creature.crs_code);
                convertCode = DataFunc.ConverHexToDec(convertCode);   
                if(GameRule.IsSameCreature(convertCode, curruntQuestSub.currentQuestSubTable.clearValue02))
                {
                    // Any one of the four skill levels reaching clearValue01 is enough. Example: a
                    // requirement of 5 with skill levels 1, 5, 2, 0 sends.
                    if( creature.skill_level_01 >= curruntQuestSub.currentQuestSubTable.clearValue01 || 
                        creature.skill_level_02 >= curruntQuestSub.currentQuestSubTable.clearValue01 ||
                        creature.skill_level_03 >= curruntQuestSub.currentQuestSubTable.clearValue01 ||
                        creature.skill_level_04 >= curruntQuestSub.currentQuestSubTable.clearValue01
                       )
                    {
                        NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.currentQuestSubTable.questId, curruntQuestSub.currentQuestSubTable.questSubId, 1);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// For dungeon-type quests, the cleared dungeon's region must be one of the regions listed for
    /// the current clear type. Other clear types leave enableSendClear false.
    /// </summary>
    public void SendQuideQuestDungeonClear(DungeonData curDungeonData)
    {        
        if(curruntQuestSub==null)
            return;
        
        if(curruntQuestSub.currentQuestSubTable == null)
            return;
        
        if(curDungeonData ==null)
            return;
        
        bool enableSendClear = false;
        
        if(curruntQuestSub.state == GuideQuestSubState.NOT_CLEAR)
        {
            switch((GuideQuestSubClearType) curruntQuestSub.currentQuestSubTable.clearType )
            {
                case GuideQuestSubClearType.ClearSmeltDungeon:

                    if(curDungeonData.regionId == GameDefs.RegionSmeltWeapon 
                       || curDungeonData.regionId == GameDefs.RegionSmeltShield 
                       || curDungeonData.regionId == GameDefs.RegionSmeltAccessary
                       || curDungeonData.regionId == DataFunc.ConverHexToDec(711) //아크의 전투방식 세팅법 퀘스
                       )
                        {
                            enableSendClear = true;
                        }
                break;
                case GuideQuestSubClearType.ClearRebirthDungeon:
                    if(curDungeonData.regionId == DataFunc.ConverHexToDec(703) || curDungeonData.regionId == DataFunc.ConverHexToDec(704) || curDungeonData.regionId == DataFunc.ConverHexToDec(705)
                       )
                    {
                        enableSendClear = true;
                    }
                break;
                case GuideQuestSubClearType.ClearCoCoDungeon:
                    if(curDungeonData.regionId == DataFunc.ConverHexToDec(700) || curDungeonData.regionId == DataFunc.ConverHexToDec(701) || curDungeonData.regionId == DataFunc.ConverHexToDec(702)
                       )
                    {
                        enableSendClear = true;
                    }
                break;
            }
        }
        
        if(enableSendClear ==true)
        {
            NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.currentQuestSubTable.questId,curruntQuestSub.currentQuestSubTable.questSubId , 1 );
        }
    }

    /// <summary>
    /// Enchant hook. After the shared guards it sends whenever the current sub-quest has this clear
    /// type, with no further condition.
    /// </summary>
    public void EquipmentForceQuest()
    {        
        if(curruntQuestSub == null)
            return;
        
        if(curruntQuestSub.currentQuestSubTable == null)
            return;
        
        if(curruntQuestSub.state != GuideQuestSubState.NOT_CLEAR )
            return;
        
        if(IsNotClearQuest( GuideQuestSubClearType.Enchant)==true)
        {
            if(curruntQuestSub.currentQuestSubTable.clearType == (int)GuideQuestSubClearType.Enchant)
            {
                NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.currentQuestSubTable.questId,curruntQuestSub.currentQuestSubTable.questSubId , 1 );
            }
        }
    }

    /// <summary>
    /// Smelt hook. It uses the same guard-and-send pattern as the enchant hook.
    /// </summary>
    public void EquipmentSmeltQuest()
    {
        if(curruntQuestSub == null)
            return;
        
        if(curruntQuestSub.currentQuestSubTable == null)
            return;
        
        if(curruntQuestSub.state != GuideQuestSubState.NOT_CLEAR )
            return;
        
        if(IsNotClearQuest( GuideQuestSubClearType.Smelt)==true)
        {
            if(curruntQuestSub.currentQuestSubTable.clearType == (int)GuideQuestSubClearType.Smelt)
            {
                NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.currentQuestSubTable.questId,curruntQuestSub.currentQuestSubTable.questSubId , 1 );
            }
        }
    }
    
        
    /// <summary>
    /// Potential-change hook. It uses the same guard-and-send pattern.
    /// </summary>
    public void PotentialQuest()
    {
        if(curruntQuestSub == null)
            return;
        
        if(curruntQuestSub.currentQuestSubTable == null)
            return;
        
        if(curruntQuestSub.state != GuideQuestSubState.NOT_CLEAR )
            return;
        
        if(IsNotClearQuest( GuideQuestSubClearType.ChangePotential)==true)
        {
            if(curruntQuestSub.currentQuestSubTable.clearType == (int)GuideQuestSubClearType.ChangePotential)
            {
                NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.currentQuestSubTable.questId,curruntQuestSub.currentQuestSubTable.questSubId , 1 );
            }
        }
    }
    
    /// <summary>
    /// Gene culture hook. It sends on any call while the current sub-quest is DoGeneCulture. It
    /// does not run the four-creature check that IsClearedCurrentQuestButNotSend applies.
    /// </summary>
    public void GeneLaboratoryQuest()
    {
        if(curruntQuestSub == null)
            return;
        
        if(curruntQuestSub.currentQuestSubTable == null)
            return;
        
        if(curruntQuestSub.state != GuideQuestSubState.NOT_CLEAR )
            return;
        
        if(IsNotClearQuest( GuideQuestSubClearType.DoGeneCulture)==true)
        {
            if(curruntQuestSub.currentQuestSubTable.clearType == (int)GuideQuestSubClearType.DoGeneCulture)
            {
                NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.currentQuestSubTable.questId,curruntQuestSub.currentQuestSubTable.questSubId , 1 );
            }
        }
    }

    
    /// <summary>
    /// Scans all records for a NOT_CLEAR sub-quest whose table clear type matches. The clear type
    /// is read from the table looked up by sub-quest id, and rows without a table are skipped.
    /// </summary>
    private bool IsNotClearQuest(GuideQuestSubClearType questType)
    {
        foreach (int key in guideQuestClearAll.Keys)
        {
            var quest_pair = guideQuestClearAll[key];
            
            foreach (int subKey in quest_pair.Keys)
            {
                if (!quest_pair.ContainsKey(subKey))
                {   
                    continue;
                }
                
                if (quest_pair[subKey].state == GuideQuestSubState.NOT_CLEAR)
                {
                    LobbyQuestSub quest_sub = LobbyQuestSubManager.GetData(subKey);
                    if (quest_sub == null)
                        continue;

                    if (quest_sub.clearType == (int)questType)
                        return true;
                }
            }
        }
        return false;
    }
           
    
    
    /// <summary>
    /// Unlike the grade-aware check above, this requires the converted creature code to equal
    /// clearValue02 exactly and the level to reach clearValue01. Example: with a requirement of 20,
    /// level 20 sends and level 19 does not.
    /// </summary>
    internal void SendGuideQuestHeroGet(CreatureInfo reward_creature)
    {
        if(curruntQuestSub == null)
            return;

        if(reward_creature == null)
            return;

        if(curruntQuestSub.currentQuestSubTable == null)
            return;

        if(curruntQuestSub.currentQuestSubTable.clearType != (int)GuideQuestSubClearType.OwnCharacter )  
            return;
        
        if(curruntQuestSub.state != GuideQuestSubState.NOT_CLEAR )
            return;
                
        int clear_jobCode = curruntQuestSub.currentQuestSubTable.clearValue02;
        int clear_lev = curruntQuestSub.currentQuestSubTable.clearValue01;

        int rewardU32 = DataFunc.ConvertHexU32(reward_creature.crs_code);

        if(clear_jobCode != rewardU32) 
        {
            return;
        }
        
        if (reward_creature.crs_level < clear_lev)
            return;
            
        NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.currentQuestSubTable.questId,curruntQuestSub.currentQuestSubTable.questSubId , 1 );
    }

    internal void SendGuideQuestHeroGet(InventoryCreatureData creature)
    {
        if (curruntQuestSub == null)
            return;

        if (creature == null)
            return;

        if (curruntQuestSub.currentQuestSubTable == null)
            return;

        if (curruntQuestSub.currentQuestSubTable.clearType != (int)GuideQuestSubClearType.OwnCharacter)
            return;

        if (curruntQuestSub.state != GuideQuestSubState.NOT_CLEAR)
            return;

        int clear_jobCode = curruntQuestSub.currentQuestSubTable.clearValue02;
        int clear_lev = curruntQuestSub.currentQuestSubTable.clearValue01;

        // The inventory variant compares the creature's id field directly with clearValue02,
        // without converting it.
        int rewardU32 = creature.id;

        if (clear_jobCode != rewardU32)
        {
            return;
        }

        if (creature.level < clear_lev)
            return;

        NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.currentQuestSubTable.questId, curruntQuestSub.currentQuestSubTable.questSubId, 1);
    }
}
