/*
 * Collects reward animations in a queue and plays them one after another. Creature skill or
 * friendship openings, a first adventure clear that opens the fifth attack slot, an expedition
 * artifact discovery and LordLevelUpReward each instantiate an inactive element from the
 * WidgetGUIPrefabs window, parent it under this object and append it. PlayDirection starts the
 * first element. Each element's completion event calls OnCompleteDirect, which starts the next
 * element until none can play, and then AllComplete raises OnCompleteRewardDirectEvent. With a
 * specific direction type only matching elements play, and the others stay queued for a later
 * call.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardDirectGUIManager : MonoBehaviour
{
	public delegate void OnCompleteRewardDirectHandler();
	public event OnCompleteRewardDirectHandler OnCompleteRewardDirectEvent;

	/// <summary>
	/// Set by PlayDirection(bool) and reset to false by the typed overload.
	/// </summary>
	private bool isOnlyCreature = false;

	/// <summary>
	/// Pending elements in insertion order. Each element is removed just before it starts, so the
	/// list holds only elements that have not played.
	/// </summary>
	private List<LevelUPRewardDirectBaseElement> directionElements = new List<LevelUPRewardDirectBaseElement>();
	/// <summary>
	/// Filter used by PlayEachElement, where All plays every element in order. AllComplete resets
	/// it to All.
	/// </summary>
	private RewardPopupDirectionType directionType = RewardPopupDirectionType.All;

	#region Unity Event Function
	private void Awake()
	{
		// 해당 이벤트들은 정리가 필수적임.
		EventGenerator.instance.OnInventoryCreature += OnGameInventory;
		// The handlers are added once here and removed in OnDestroy, so events fill the queue for
		// this object's whole life, including while it is disabled.
		EventGenerator.instance.OnDungeonClear += OnDungeonClear;
		EventGenerator.instance.OnUpdateExpedition += OnUpdateExpedition;
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		if (directionElements != null)
		{
			// These elements were instantiated under this object but never played, so their
			// objects are destroyed along with the list.
			for (int i=0; i<directionElements.Count; i++)
			{
				if (directionElements[i] != null)
				{
					// 연출은 보여주지 않고 여기에다가 갑자기 추가해도 연출할 것이 있다고 목록에 있는 경우가 있어 여기서 제거함.
					Destroy(directionElements[i].gameObject);
				}
			}

			directionElements.Clear();
		}

		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnInventoryCreature -= OnGameInventory;
			EventGenerator.instance.OnDungeonClear -= OnDungeonClear;
			EventGenerator.instance.OnUpdateExpedition -= OnUpdateExpedition;
		}
	}
	#endregion

	public void Init()
	{
		// Drops every queued element without playing it and empties the list.
		for (int i=0; i<directionElements.Count; i++)
		{
			Destroy(directionElements[i].gameObject);
		}

		directionElements.Clear();
	}

	public void PlayDirection(RewardPopupDirectionType rewardDirectionType)
	{
		directionType = rewardDirectionType;
		isOnlyCreature = false;

		// When PlayEachElement finds no element of the requested type it returns false, so
		// completion is reported at once.
		if (directionElements.Count > 0)
		{
			if (!PlayEachElement())
			{
				AllComplete();
			}
		}
		else
		{
			AllComplete();
		}
	}
	public void PlayDirection(bool onlyCreature = false)
    {
        // Plays the whole queue in order, regardless of element type. In All mode PlayEachElement
        // always starts the head element, so its result is not checked.
        directionType = RewardPopupDirectionType.All;
        isOnlyCreature = onlyCreature;
       
		if (directionElements.Count > 0)
		{
			PlayEachElement();
		}
		else
		{
			AllComplete();
		}
	}

	/// <summary>
	/// true 면 남아 있는 연출이 있다는 것, false 면 모두 연출함.
	/// 리스트에서 뺀다.
	/// </summary>
	/// <returns></returns>
	private bool PlayEachElement()
	{
		// All mode takes the head of the list, and typed mode takes the first element whose
		// GetRewardPopupDirectionType matches. The element is removed before it plays because
		// OnCompleteDirect reads the list again once the element finishes. The loop returns right
		// after RemoveAt, so the index shift does not matter.
		if (directionType == RewardPopupDirectionType.All)
		{
			LevelUPRewardDirectBaseElement lastorder = directionElements[0];
			directionElements.RemoveAt(0);

			lastorder.OnCompleteDirectionEvent += OnCompleteDirect;
			lastorder.PlayDirect();

			return true;
		}
		else
		{
			for (int i=0; i<directionElements.Count; i++)
			{
				LevelUPRewardDirectBaseElement element = directionElements[i];

				if (directionType != element.GetRewardPopupDirectionType())
				{
					continue;
				}

				directionElements.RemoveAt(i);

				element.OnCompleteDirectionEvent += OnCompleteDirect;
				element.PlayDirect();

				return true;
			}

			return false;
		}
	}

	private void AllComplete()
	{
		if (OnCompleteRewardDirectEvent != null)
		{
			OnCompleteRewardDirectEvent();
		}

		// The dungeon result window is told about skill openings only when the finished run
		// covered them, meaning the type was CreatureOpenSkill or All.
		if (GUIManager.instance.IsOpen(WindowType.DungeonResult))
		{
			if (directionType == RewardPopupDirectionType.CreatureOpenSkill ||
				directionType == RewardPopupDirectionType.All)
			{
				EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.SkillOpen);
			}
		}

		// A typed run leaves non-matching elements queued for a later call, while an All run
		// clears whatever is left.
		if (directionType == RewardPopupDirectionType.All)
		{
			directionElements.Clear();
		}

		directionType = RewardPopupDirectionType.All;
	}

	public void LordLevelUpReward(int beforeLevel, int afterLevel, int maxStamina, int battlePoint, int supportPoint)
	{
		// Nothing is queued unless the level actually rose.
		int levelUpCount = afterLevel - beforeLevel;

		if (levelUpCount <= 0)
		{
			return;
		}

		// The stored lord values serve as the before baseline, so this call has to come before the
		// new values are written there. Each gain is clamped at 0: a maxStamina of 65 against a
		// stored 60 gives 5, and 55 against 60 gives 0.
		LordData beforeLordData = LordUserManager.instance.lordData;
		LordUser beforeLordUser = LordUserManager.instance.lordUser;

		int defaultMaxStamina = 0;
		if (maxStamina > beforeLordUser.maxStamina)
		{
			defaultMaxStamina = maxStamina - beforeLordUser.maxStamina;
		}

		int battlePointAdd = 0;
		if (battlePoint > beforeLordData.battlePoint)
		{
			battlePointAdd = battlePoint - beforeLordData.battlePoint;
		}

		int supportPointAdd = 0;
		if (supportPoint > beforeLordData.supportPoint)
		{
			supportPointAdd = supportPoint - beforeLordData.supportPoint;
		}

		WidgetGUIPrefabs widgetGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		LevelUPRewardDirectLordElement lordElement = Instantiate(widgetGUI.getLordLevelUPElementPrefab) as LevelUPRewardDirectLordElement;
		UtilFunc.SetTransform(lordElement.gameObject, transform, widgetGUI.getLordLevelUPElementPrefab.transform);
		// The element stays inactive while queued, and its level-up values are filled in now.
		lordElement.gameObject.SetActive(false);

		lordElement.UpdateLordLevelupInfo(beforeLevel, afterLevel, defaultMaxStamina, battlePointAdd, supportPointAdd);

		directionElements.Add(lordElement);
	}

	#region Event
	private void OnCompleteDirect()
	{
		// An empty list means nothing is left to play. Otherwise the next element starts, and a
		// typed run with no further matches also ends here.
		if (directionElements.Count == 0)
		{
			AllComplete();
			return;
		}

		bool isSuccess = PlayEachElement();

		if (!isSuccess)
		{
			AllComplete();
		}
	}

	private void OnGameInventory(CreatureInventoryEventType invenEvent, long instanceID, bool isSuccess)
	{
		bool isSkill = false;
		bool isLove = false;

		int openSkillIndex = 0;

		// Second, third and passive skill openings map to slots 1, 2 and 3, and friendship C2 and
		// C3 map to 1 and 2. Every other inventory event is ignored.
		if (invenEvent == CreatureInventoryEventType.OpenSecondSkill)
		{
			isSkill = true;
			openSkillIndex = 1;
		}
		else if (invenEvent == CreatureInventoryEventType.OpenThirdSkill)
		{
			isSkill = true;
			openSkillIndex = 2;
		}
		else if (invenEvent == CreatureInventoryEventType.OpenPassiveSkill)
		{
			isSkill = true;
			openSkillIndex = 3;
		}
		else if (invenEvent == CreatureInventoryEventType.OpenLoveC2)
		{
			isLove = true;
			openSkillIndex = 1;
		}
		else if (invenEvent == CreatureInventoryEventType.OpenLoveC3)
		{
			isLove = true;
			openSkillIndex = 2;
		}
		else
		{
			return;
		}

		WidgetGUIPrefabs widgetGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		if (isSkill)
		{
			LevelUPRewardDirectOpenSkillElement skillElement = Instantiate(widgetGUI.getSkillElementPrefab) as LevelUPRewardDirectOpenSkillElement;
			UtilFunc.SetTransform(skillElement.gameObject, transform, widgetGUI.getSkillElementPrefab.transform);
			skillElement.gameObject.SetActive(false);

			// The element is queued only when UpdateCreatureSkill accepts the creature and slot.
			if (skillElement.UpdateCreatureSkill(instanceID, openSkillIndex))
			{
				directionElements.Add(skillElement);
			}
		}
		else if (isLove)
		{
			RebirthRewardDirectFriendlyElement friendlyElement = Instantiate(widgetGUI.getFriendlyElementPrefab) as RebirthRewardDirectFriendlyElement;
			UtilFunc.SetTransform(friendlyElement.gameObject, transform, widgetGUI.getSkillElementPrefab.transform);
			friendlyElement.gameObject.SetActive(false);

			if (friendlyElement.UpdateFriendly(instanceID, openSkillIndex))
			{
				directionElements.Add(friendlyElement);
			}
		}
	}

	private void OnDungeonClear(int dungeonID, bool isFirstClear)
	{
		// Only a first clear counts, and only for a dungeon in an Adventure region that
		// DungeonManager reports as cleared.
		if (isFirstClear == false)
		{
			return;
		}

		// 새 미션을 확인해야 한다.
		DungeonData data = DungeonDataManager.GetData(dungeonID);

		RegionData regionData = RegionDataManager.GetData(data.regionId);
		if (regionData == null)
		{
			return;
		}

		GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId(regionData.regionId);
		if (gameStageType != GameStageType.Adventure)
		{ 
			return;
		}

		if (DungeonManager.instance.isClearDungeon(dungeonID, false) == false)
		{
			return;
		}

		// 공격 팀 5번 째 슬롯 유효 체크.
		AddAttackTeamSlot();

		// The next mission type is the current value plus one as a byte, so 1 becomes 2, and
		// GetDungeonIDAsMissionNo maps it to that mission's dungeon. If there is no next dungeon,
		// no notice is sent.
		DungeonMissionType curMissionType = GameRule.GetDungeonMissionType(dungeonID);
		DungeonMissionType nextMissionType = (DungeonMissionType)(byte)((byte)curMissionType + 1);

		int nextDungeonID = GameRule.GetDungeonIDAsMissionNo(dungeonID, (byte)nextMissionType);
		DungeonData nextData = DungeonDataManager.GetData(nextDungeonID);

		if (nextData == null)
		{
			return;
		}

		// The notice names the cleared dungeon and the newly opened mission type, and Notify shows
		// it.
		string message = string.Format(StringTableManager.GetString(UIText.OpenMissionDesc), data.dgName, StringTableManager.GetString(nextMissionType));
		SystemNotificationManager.instance.Enqueue(StringTableManager.GetString(UIText.OpenChallengeTitle), message, SystemNotificationIcon.Mission);
		SystemNotificationManager.instance.Notify();
	}

	private void AddAttackTeamSlot()
	{
		// The slot animation is queued only when the current dungeon is the one GameRule returns
		// for MenuLockType.AttackTeamSlot5.
		if (DungeonManager.instance.curDungeonId == GameRule.GetDungeonIDAsOpenMenu(MenuLockType.AttackTeamSlot5))
		{
			WidgetGUIPrefabs widgetGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

			AttackTeamSlotDirectElement attackTeamSlotElement = Instantiate(widgetGUI.getAttackTeamSlotElement) as AttackTeamSlotDirectElement;
			UtilFunc.SetTransform(attackTeamSlotElement.gameObject, transform, widgetGUI.getAttackTeamSlotElement.transform);
			attackTeamSlotElement.gameObject.SetActive(false);

			attackTeamSlotElement.UpdateAttackTeamSlot(5);
			directionElements.Add(attackTeamSlotElement);
		}
	}

	private void OnUpdateExpedition(ExpeditionEvent expeditionEvent, long param)
	{
		// Only artifact discoveries are animated. The artifact type comes from the reward that
		// ExpeditionManager already holds.
		if (expeditionEvent != ExpeditionEvent.DiscoverArtifact)
		{
			return;
		}

		ExpeditionServerReward reward = ExpeditionManager.instance.expeditionServerReward;

        WidgetGUIPrefabs widgetGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
	    
		ExpeditionArtifactDirectElement artifactElement = Instantiate(widgetGUI.getExpeditionArtifactElement) as ExpeditionArtifactDirectElement;
		UtilFunc.SetTransform(artifactElement.gameObject, transform, widgetGUI.getExpeditionArtifactElement.transform);
		artifactElement.gameObject.SetActive(false);

		artifactElement.SetArtifaceType(reward.expeditionArtifactType);

		directionElements.Add(artifactElement);
	}
	#endregion
}
