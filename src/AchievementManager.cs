/*
 * Holds the player's achievements in six lists indexed by AchievementType, plus the achievement
 * point total, in one shared instance. Lists are filled through AddAchievement, ordered with Sort,
 * and searched by managed id, by subject id, or by tab and type. TakeAndApplyReward is the reward
 * path: it updates points, advances the rewarded achievement, writes the server's totals into the
 * user and inventory managers, raises events, and defers the reward popup until the reward
 * direction reports completion through OnRewardDirectCompleted.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager
{
#region Private Variables
	/// <summary>
	/// One list per AchievementType value; casts to int index this array, so type values have to
	/// stay within 0 to 5.
	/// </summary>
	List<Achievement>[] _achievements = new List<Achievement>[6];
	int _achievementPoint;
	
	/// <summary>
	/// Id of the achievement whose reward is being applied, or -1 when the last request matched no
	/// achievement; it is passed to UpdateAchievementReward.
	/// </summary>
	int _managedAchievementIdForReward = -1;
#endregion
	
#region Initialization / Finalization
	private AchievementManager()
	{
		for (int i = 0; i < _achievements.Length; ++i) {
			_achievements[i] = new List<Achievement>();
		}
	}
#endregion
	
#region Static variables
	private static readonly AchievementManager _instance = new AchievementManager();
#endregion
	
#region Properties
	public int achievementPoint {
		get { return _achievementPoint; }
	}
	
	public static AchievementManager instance {
		get {
			return _instance;
		}
	}
#endregion
	
#region Public Functions
	public void Clear()
	{
		// The lists are emptied but not reallocated, so none of the six entries becomes null after
		// construction.
		_achievementPoint = 0;
		
		foreach (List<Achievement> achievements in _achievements) {
			achievements.Clear();
		}
	}
	
	public void SetAchievementPoint(int achievementPoint)
	{
		// Every point change is also submitted as a leaderboard score, including the one made from
		// TakeAndApplyReward.
		_achievementPoint = achievementPoint;
		// 구글 리더보드 
		PlayServiceManager.instance.SubmitLeaderBoardScore(PlayServiceDefines.LeaderboardType.AchievementScore, achievementPoint, false);
	}
	
	public void AddAchievement(AchievementType achievementType, Achievement achievement)
	{
		if (achievement == null) {
			return;
		}
		
		_achievements[(int)achievementType].Add(achievement);
	}
	
	public Achievement GetAchievement(AchievementType achievementType, int managedAchievementId)
	{
		if (Global.IsInvalidValue(managedAchievementId)) {
			return null;
		}
		
		// Returns the first match by managed id, or null when none is in that list.
		return _achievements[(int)achievementType].Find(e => e.managedId == managedAchievementId);
	}
	
	public Achievement GetAchievementAt(AchievementType achievementType, int index)
	{
		if (index < 0 || index >= _achievements[(int)achievementType].Count) {
			return null;
		}
		
		return _achievements[(int)achievementType][index];
	}
	
	// 동 업적이지만 다른 단계의 단일/누적 업적을 확인 할 때 사용 (동일한 SubjectId를 뒤져서 업적을 찾음)
	public Achievement GetAchievementByManagedSubjectId(AchievementType achievementType, int managedAchievementId)
	{
		if (Global.IsInvalidValue(managedAchievementId)) {
			return null;
		}
		
		// Reduces the id to its subject the same way Achievement does, so passing any step of a
		// subject finds the entry currently tracking that subject.
		int managedSubjectId = DataFunc.ConvertHexU32(managedAchievementId.ToString("X6").Substring(0,4));
		return _achievements[(int)achievementType].Find(e => e.managedSubjectId == managedSubjectId);
	}
	
	public int GetCount(AchievementType achievementType)
	{
		return _achievements[(int)achievementType].Count;
	}
	
	public void Sort(AchievementType achievementType)
	{
		// 완료된 업적을 맨 뒤로 보내기 위해 분리
		List<Achievement> rewardedAchievements = _achievements[(int)achievementType].FindAll(e => e.isRewarded);
		// Rewarded entries are pulled out first so that the comparison below only ranks unrewarded
		// ones; they are appended back after their own sort.
		_achievements[(int)achievementType].RemoveAll(e => e.isRewarded);
		
		// 현재 완료되었고 완료 보상는 뒤로 보냄
		// 그다음 진행 중인 업적을 앞으로 보냄
		// 업적 id 오름차순
		_achievements[(int)achievementType].Sort((e1, e2) =>
		{
			// Subjected entries rank before in-progress ones, and ties fall back to ascending
			// managed id. Example: id 3 in progress, id 1 subjected and id 2 rewarded end up
			// ordered 1, 3, 2.
			int compareResult = (e1.isSubjected == e2.isSubjected) ? 0 : (e1.isSubjected) ? -1 : 1;
			if (compareResult == 0) {
				compareResult = e1.managedId - e2.managedId;
			}
			
			return compareResult;
		});
		
		// 업적 id 오름차순
		rewardedAchievements.Sort((e1, e2) =>
		{
			int compareResult = e1.managedId - e2.managedId;
			return compareResult;
		});
		
		// 정렬된 리스트 병합
		_achievements[(int)achievementType].AddRange(rewardedAchievements);
	}
	
	public void SortAll()
	{
		for (int i = 0; i < _achievements.Length; ++i) {
			// Casts each index 0 to 5 to AchievementType, relying on those values to cover the
			// whole array.
			Sort((AchievementType)i);
		}
	}
	
	public Achievement GetCurrentAchievement(AchieveData achieveData)
	{
		if (achieveData == null) {
			return null;
		}
		
		// 업적 데이터에서 업적 타입 정보 가져옴
		int achievementType = achieveData.achieveTap;
		int curAchieveType = achieveData.achieveType; // 누적/일회
		
		if (achievementType >= _achievements.Length || _achievements[achievementType] == null) {
			return null;
		}
				
		// Returns the first entry in list order whose description shares both tab and
		// accumulate/one-time type, so which entry is returned depends on the last Sort.
		for (int i = 0, count = _achievements[achievementType].Count; i < count; ++i) {
			AchieveData curAchieveData = _achievements[achievementType][i].desc;
			
			if (curAchieveData.achieveTap == achievementType &&
				curAchieveData.achieveType == curAchieveType) {
				
				return _achievements[achievementType][i];
			}
		}
		
		return null;
	}
	
	public bool IsExistRewardableAchievement()
	{
		// True as soon as any list holds an achievement that is subjected but not yet rewarded.
		foreach (List<Achievement> achievementList in _achievements) {
			foreach (Achievement achievement in achievementList) {
				if (achievement.isRewardable) {
					return true;
				}
			}
		}
		
		return false;
	}
	
	public bool IsExistRewardableAchievement(AchievementType achievementType)
	{
		foreach (Achievement achievement in _achievements[(int)achievementType]) {
			if (achievement.isRewardable) {
				return true;
			}
		}
		
		return false;
	}

	public void TakeAndApplyReward(AchievementType achievementType, int managedAchievementId, Result_REQ_REWARD_ACHIEVE rawAchievementRewardInfo)
	{
		// An unknown id clears the pending reward id and applies nothing from the server response.
		Achievement achievement = GetAchievement(achievementType, managedAchievementId);
		if (achievement == null) {
			_managedAchievementIdForReward = -1;
			return;
		}

		// Stored before any reward is applied so that the event raised at the end reports this id.
		_managedAchievementIdForReward = managedAchievementId;

		// reward_point is taken as the new point total, not as an increment.
		SetAchievementPoint(rawAchievementRewardInfo.reward_point);

		string achieveCode = "500501";
		// Uses the hard-coded code for the lookup: its first character, hex-converted, picks the
		// type list and the whole code picks the subject; the matched entry's progress is then set
		// to the new point total.
		Achievement kingCrownItem = GetAchievementByManagedSubjectId(
				(AchievementType)DataFunc.ConvertHexU32(achieveCode.Substring(0,1)), DataFunc.ConvertHexU32(achieveCode));
		if (kingCrownItem != null) {
			kingCrownItem.UpdateSubjectedConditionCount(rawAchievementRewardInfo.reward_point); 
		}

		// 완료 보상 처리
		if (!achievement.SetToRewarded()) {
			// 업적이 완료됨으로 리스트를 다시 정렬
			Sort(achievementType);
		}

		// 보상, 유저 정보 적용
		GUIManager.instance.rewardManager.Init();
		// The popup queue is emptied before the reward blocks below, since the creature reward
		// adds to it and OnRewardDirectCompleted later plays what was queued.
		RewardPopupManager.instance.Clear();

		LordUser lordUser = LordUserManager.instance.lordUser;
		LordFlag lordFlag = LordFlag.None;

		// The level-up reward reads the current level from lordData before UpdateServerData
		// overwrites it, so the popup can compare the old and the new level; the flags returned
		// replace None.
		if (rawAchievementRewardInfo.reward_lordexp != null && Global.IsValidValue(rawAchievementRewardInfo.reward_lordexp.lord_idx)) {
			GUIManager.instance.rewardManager.LordLevelUpReward(LordUserManager.instance.lordData.lordLevel, rawAchievementRewardInfo.reward_lordexp.lord_level, 
				rawAchievementRewardInfo.reward_lordexp.max_stamina, rawAchievementRewardInfo.reward_lordexp.bt_lord_point, rawAchievementRewardInfo.reward_lordexp.ut_lord_point); 
			lordFlag = LordUserManager.instance.UpdateServerData(rawAchievementRewardInfo.reward_lordexp, false);
		}
		
		if (Global.IsValidValue(rawAchievementRewardInfo.reward_gold))
		{
			// Server values are new totals: the difference from the local amount is logged as a
			// gain only when positive, then the total overwrites the local value. Example: with
			// 1000 gold held and reward_gold 1500, 500 is logged and gold becomes 1500.
			int addedGold = rawAchievementRewardInfo.reward_gold - lordUser.gold;
			if (addedGold > 0)
			{
				GameStatistics.instance.Gold("업적", addedGold);
			}
			
			lordUser.gold = rawAchievementRewardInfo.reward_gold;
			// Each applied currency adds its bit, so the single UpdateLordInfo call at the end
			// refreshes every changed field.
			lordFlag |= LordFlag.Gold;
		}
		
		if (Global.IsValidValue(rawAchievementRewardInfo.reward_jewelry))
		{
			int addedCash = rawAchievementRewardInfo.reward_jewelry - lordUser.cash;
			if (addedCash > 0)
			{
				GameStatistics.instance.Cash("업적", addedCash);
			}
			
			lordUser.cash = rawAchievementRewardInfo.reward_jewelry;
			lordFlag |= LordFlag.Cash;
		}
		
		if (Global.IsValidValue(rawAchievementRewardInfo.reward_manastone))
		{
			int addedManaStone = rawAchievementRewardInfo.reward_manastone - lordUser.manaStone;
			if (addedManaStone > 0)
			{
				GameStatistics.instance.Manastone("업적", addedManaStone);
			}
			
			lordUser.manaStone = rawAchievementRewardInfo.reward_manastone;
			lordFlag |= LordFlag.ManaStone;
		}
				
		if (Global.IsValidValue(rawAchievementRewardInfo.reward_friendship_point))
		{
			int addedFSP = rawAchievementRewardInfo.reward_friendship_point - lordUser.friendShipPoint;
			if (addedFSP > 0)
			{
				GameStatistics.instance.Friendship("업적", addedFSP);
			}
			
			lordUser.friendShipPoint = rawAchievementRewardInfo.reward_friendship_point;
			lordFlag |= LordFlag.FriendshipPoint;
		}
		
		if (Global.IsValidValue(rawAchievementRewardInfo.reward_stamina))
		{
			// Stamina is overwritten with no statistics logging, unlike the currencies above.
			lordUser.stamina = rawAchievementRewardInfo.reward_stamina;
			lordFlag |= LordFlag.Stamina;
		}
		
		// Each object reward is applied only when it is present and carries a valid index.
		if (rawAchievementRewardInfo.reward_genes != null && Global.IsValidValue(rawAchievementRewardInfo.reward_genes.gene_idx)) {
			GeneDataManager.instance.UpdateGene(rawAchievementRewardInfo.reward_genes);
			GameStatistics.instance.OptainGene(rawAchievementRewardInfo.reward_genes.gene_code);
		}
		
		if (rawAchievementRewardInfo.reward_creature != null && Global.IsValidValue(rawAchievementRewardInfo.reward_creature.crs_idx)) {
			InventoryCreatureData newCreature = new InventoryCreatureData(rawAchievementRewardInfo.reward_creature, LordType.Game);
			InventoryCreatureManager.instance.AddItem(newCreature);
			// Of the rewards handled here, only the creature is queued into the reward popup.
			RewardPopupManager.instance.AddRewardHero(newCreature, RecruitType.DNA);
		}
		
		if (rawAchievementRewardInfo.reward_monster != null && Global.IsValidValue(rawAchievementRewardInfo.reward_monster.mon_idx)) {
			InventoryMonsterData newMonster = new InventoryMonsterData(rawAchievementRewardInfo.reward_monster);
			InventoryMonsterManager.instance.AddItem(newMonster);
			InventoryMonsterManager.instance.SaveNewCreatureOptain(newMonster.instanceId);
			GameStatistics.instance.OptainMonster("업적", rawAchievementRewardInfo.reward_monster);
		}
		
		if (rawAchievementRewardInfo.reward_equipment != null && Global.IsValidValue(rawAchievementRewardInfo.reward_equipment.equip_idx)) {
			InventoryEquipmentData newItem = new InventoryEquipmentData(rawAchievementRewardInfo.reward_equipment);
			InventoryEquipmentManager.instance.AddItem(newItem);
			InventoryEquipmentManager.instance.SaveNewEquipmentOptain(newItem.instanceId);
			GameStatistics.instance.OptainEquipment("업적", rawAchievementRewardInfo.reward_equipment);
		}

		if (rawAchievementRewardInfo.equip_books != null) {
			foreach (var equipBook in rawAchievementRewardInfo.equip_books) {
				EquipmentDictionaryManager.instance.AddEquipmentDataID(equipBook.equip_code, equipBook.book_idx);
			}
			// The dictionary is saved once, after all book entries are added.
			EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
		}
		
		if (rawAchievementRewardInfo.reward_item != null && Global.IsValidValue(rawAchievementRewardInfo.reward_item.item_idx)) {
			InventoryItemManager.instance.UpdateItem(rawAchievementRewardInfo.reward_item);
		}

		// LordInfo에 관련된 업데이트는 LordInfoWindow 닫힘 → (보상 팝업 종료 후 - CheckRewardableAchievement() → TriggerWindowAndTutorial) 순서로 처리되기 때문에
		// LordInfoWindow에 반영되지 않음. 그래서 TriggerWindowAndTutorial보다 이벤트 처리기가 먼저 호출되도록 DirectRewardGUI 에 보상처리를 맡김!
		EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

		// 패킷처리는 MainGUI가 동작중이라가정, 씬내에 Direct연출 시간이 존재하는경우 대기 시키도록합니다.
		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent += OnRewardDirectCompleted;

		// 이벤트봉투 획득시 MainGUIElement가 갱신 될 수 있도록 핸들러를 통해 예외처리.
		EventGenerator.instance.UpdateAchievementReward( _managedAchievementIdForReward );
	}

	/// <summary>
	/// Unsubscribes itself before playing the queued popup, so each subscription made in
	/// TakeAndApplyReward triggers exactly one playback.
	/// </summary>
	private void OnRewardDirectCompleted()
	{
		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent -= OnRewardDirectCompleted;
		RewardPopupManager.instance.PlayReward();
	}

	// 업적 영구 계정 체크
	public void CheckAchievePermanentAccount()
	{
		if (GameConfig.isAccountRegistered) {
			// A missing saved id counts as -1, so for a registered account the request is sent
			// when nothing is stored or the stored lord id differs from the current one.
			long savedLordID = ES2.Exists(Global.tagRegisteredAccountInfo) ? ES2.Load<long>(Global.tagRegisteredAccountInfo) : -1;
			if (Global.IsInvalidValue(savedLordID) || savedLordID != LordUserManager.instance.lordData.lordID) {
				NetworkManager.instance.SendReqAchievePermanentAccount();
			}
		}
	}

	public SystemNotification SetAchievementToSubjected(int managedAchievementId)
	{
		// Returns null when the id has no table entry; otherwise a notification is built even if
		// no loaded achievement matches.
		AchieveData achieveData = AchieveDataManager.instance.GetDataByManagedAchievementId(managedAchievementId);
		if (achieveData != null) {
			AchievementType achieveType = (AchievementType)achieveData.achieveTap;
			// Looked up by the table's achieveNumber; a match has its count raised to the
			// condition.
			Achievement achievement = AchievementManager.instance.GetAchievement(achieveType, achieveData.achieveNumber);
			if (achievement != null) {
				achievement.SetToSubjected();
			}

			string typeString = string.Empty;
			switch (achieveType) {
				case AchievementType.Daily: typeString = StringTableManager.GetString(UIText.AchievementNotifyTagDaily); break;
				case AchievementType.Dungeon: typeString = StringTableManager.GetString(UIText.AchievementNotifyTagDungeon); break;
				case AchievementType.Battle: typeString = StringTableManager.GetString(UIText.AchievementNotifyTagBattle); break;
				case AchievementType.Hero: typeString = StringTableManager.GetString(UIText.AchievementNotifyTagHero); break;
				case AchievementType.Enchant: typeString = StringTableManager.GetString(UIText.AchievementNotifyTagEnchant); break;
				case AchievementType.Misc: typeString = StringTableManager.GetString(UIText.AchievementNotifyTagMisc); break;
				// Types without a case leave the tag empty, so the message then starts with a
				// space.
				default: break;
			}

			// 구글 플레이 달성 알림
			PlayServiceManager.instance.CompleteAchievement(System.Convert.ToString(achieveData.achieveNumber, 16));

			// The message is the type tag followed by the achievement name; the call just above
			// hands Play Services the achieveNumber as unpadded lowercase hex.
			return new SystemNotification(StringTableManager.GetString(UIText.AchievementSubjected),
										  string.Format("{0} {1}", typeString, achieveData.achieveName),
										  SystemNotificationIcon.Trophy);
		} else {
			return null;
		}
	}
#endregion
}
