/*
 * Keeps one Unity component that works as a shared event bus, with static state tying its lifetime
 * to the application. Most entries come as a triple: a delegate type, a public event of that type,
 * and a method that raises the event after a null check. Raising is synchronous. Subscribers run
 * on the caller's thread in the order they subscribed, and an exception from one stops the rest
 * and reaches the caller. The instance getter creates the object on demand, OnDestroy clears the
 * static reference, and OnApplicationQuit stops any new object being made. One event returns a
 * bool that is combined over all its subscribers, and two methods drop every subscriber of an
 * event at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's event hub. Windows and managers subscribe to the On* events, and the code that
/// changes the state calls the matching Update* method, which raises the event for every current
/// subscriber. Raising an event with no subscriber does nothing.
/// </summary>
public class EventGenerator : MonoBehaviour
{
	/// <summary>
	/// The live component, or null before first use and after it is destroyed. Unity's overloaded
	/// equality makes a destroyed component compare equal to null, so a destroyed instance is
	/// replaced on the next access.
	/// </summary>
	private static EventGenerator _instance = null;
	/// <summary>
	/// Static, so it outlives the component and any scene load. Nothing in this class sets it back
	/// to false, so once quitting has begun no new instance can be made.
	/// </summary>
	private static bool _isApplicationQuit = false;

	/// <summary>
	/// Made on first use and kept across scenes. Null once the application is quitting, so the
	/// callers that unsubscribe during teardown check it first.
	/// </summary>
	public static EventGenerator instance
	{
		get
		{
			// A fresh instance starts with empty events. If the old object was destroyed while the
			// application was not quitting, its subscribers are lost and must subscribe again to
			// the new one.
			if (_instance == null && _isApplicationQuit == false)
			{
				// The new GameObject holds only this component. DontDestroyOnLoad keeps it, and
				// every subscription, across scene changes, so a subscriber that dies with a scene
				// must unsubscribe itself. Otherwise the event keeps a reference to it and still
				// calls it.
				GameObject go = new GameObject("EventGenerator");
				_instance = go.AddComponent<EventGenerator>();
				DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}

	/// <summary>
	/// Unity calls OnApplicationQuit before it destroys objects at shutdown. The flag is therefore
	/// already set when subscribers unsubscribe in their own OnDestroy, and the getter returns null
	/// instead of building a new object.
	/// </summary>
	private void OnApplicationQuit()
	{
		_isApplicationQuit = true;
	}

	/// <summary>
	/// Clears the static reference only when this object is the registered one, so destroying any
	/// other EventGenerator component leaves the live instance in place.
	/// </summary>
	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	#region GUI and scenes

	public delegate void DelegateGUIEvent(GUIEventType guiEvent, WindowType windowType);
	public event DelegateGUIEvent OnGUIEvent;

	/// <summary>
	/// A call with only guiEvent passes WindowType.None. Delegates are immutable, so a handler that
	/// subscribes or unsubscribes while this raise runs affects only later raises, and this raise
	/// calls the list as it was when invoked.
	/// </summary>
	public void UpdateGUI(GUIEventType guiEvent, WindowType windowType = WindowType.None)
	{
		if (OnGUIEvent != null)
			OnGUIEvent(guiEvent, windowType);
	}

	public delegate void DelegateGUIPrefabsUpdate(GUIPrefabType type, GUIPrefabUpdateCMDType cmdType);
	public event DelegateGUIPrefabsUpdate OnGUIPrefabsUpdate;

	public delegate void DelegateGameScene(GameSceneEvent gameSceneEvent);
	public event DelegateGameScene OnGameScene;

	/// <summary>
	/// The scene event is passed on and not stored. A subscriber that joins after a raise never
	/// sees that earlier value, which holds for every event in this class.
	/// </summary>
	public void UpdateGameSceneEvent(GameSceneEvent gameSceneEvent)
	{
		if (OnGameScene != null)
			OnGameScene(gameSceneEvent);
	}

	public delegate void DelegateUpdateLanguage();
	public event DelegateUpdateLanguage OnUpdateLanguage;

	/// <summary>
	/// Carries no arguments, so each subscriber must look up whatever it needs when it is called.
	/// </summary>
	public void UpdateLanguage()
	{
		if (OnUpdateLanguage != null)
			OnUpdateLanguage();
	}

	public delegate void DelegateOptionEvent(OptionFlag optionFlag);
	public event DelegateOptionEvent OnOptionEvent;

	public delegate void DelegateGameAgreement(GameAgreementEvent agreementEvent);
	public event DelegateGameAgreement OnGameAgreementEvent;

	public void UpdateGameAgreement(GameAgreementEvent agreementEvent)
	{
		if (OnGameAgreementEvent != null)
			OnGameAgreementEvent(agreementEvent);
	}

	public delegate void DelegatePurchaseRestoration(PurchaseRestorationEvent restorationEvent);
	public event DelegatePurchaseRestoration OnPurchaseRestoration;

	public void UpdatePurchaseRestorationEvent(PurchaseRestorationEvent restorationEvent)
	{
		if (OnPurchaseRestoration != null)
			OnPurchaseRestoration(restorationEvent);
	}

	public delegate void DelegateMenuNotify(MenuNotifyType type, bool isNew);
	public event DelegateMenuNotify OnMenuNotify;

	/// <summary>
	/// A call with only the type passes true for isNew, so callers must pass false explicitly to
	/// report the opposite.
	/// </summary>
	public void UpdateMenuNotify(MenuNotifyType type, bool isNew = true)
	{
		if (OnMenuNotify != null)
			OnMenuNotify(type, isNew);
	}

	public delegate void DelegateTagEvent(TagEventType tagEventType);
	public event DelegateTagEvent OnTagEvent;

	/// <summary>
	/// Named TagEvent rather than with an Update prefix, but it raises OnTagEvent the same way as
	/// the other methods.
	/// </summary>
	public void TagEvent(TagEventType tagEventType)
	{
		if (OnTagEvent != null)
			OnTagEvent(tagEventType);
	}

	public delegate void DelegateChangePromotionProgress(PromotionProgress progress);
	public event DelegateChangePromotionProgress OnChangePromotionProgress;

	public void UpdatePromotionProgress(PromotionProgress progress)
	{
		if (OnChangePromotionProgress != null)
			OnChangePromotionProgress(progress);
	}

	public delegate void DelegatePotentialPopupEvent(PotentialPopupEventType eventType);
	public event DelegatePotentialPopupEvent OnPotentialPopupEvent;

	public void UpdatePotentailPopupEvent(PotentialPopupEventType eventType)
	{
		if (OnPotentialPopupEvent != null)
			OnPotentialPopupEvent(eventType);
	}

	public delegate void DelegatePotentialRestore(PotentialRestoreResultType resultType);
	public event DelegatePotentialRestore OnPotentialRestore;

	public void UpdatePotentialRestore(PotentialRestoreResultType resultType)
	{
		if (OnPotentialRestore != null)
			OnPotentialRestore(resultType);
	}

	public delegate void DelegateScoreTable(ScoreTableType tableType, int value);
	public event DelegateScoreTable OnScoreTable;

	/// <summary>
	/// value is an int handed on unchanged. This class attaches no meaning to it, so how it is read
	/// is left to subscribers according to tableType.
	/// </summary>
	public void UpdateScoreTable(ScoreTableType tableType, int value)
	{
		if (OnScoreTable != null)
			OnScoreTable(tableType, value);
	}

	public delegate void DelegateSmallInventory(SmallInventoryType inventoryType, long selectedInstanceID, long secondInstanceID, bool isAutoSelect);
	public event DelegateSmallInventory OnSmallInventory;

	/// <summary>
	/// Both instance ids and isAutoSelect reach every subscriber unchanged. No parameter has a
	/// default, so every caller supplies all four.
	/// </summary>
	public void UpdateSmallInventory(SmallInventoryType inventoryType, long selectedInstanceID, long secondInstanceID, bool isAutoSelect)
	{
		if (OnSmallInventory != null)
			OnSmallInventory(inventoryType, selectedInstanceID, secondInstanceID, isAutoSelect);
	}

	public delegate void DelegateAutoPlacementSpawn(int index, InventoryCreatureData creatureData);
	public event DelegateAutoPlacementSpawn OnAutoPlacementSpawn;

	/// <summary>
	/// index and creatureData are handed on as given; a null creatureData is not filtered out here.
	/// </summary>
	public void UpdateAutoPlacementSpawn(int index, InventoryCreatureData creatureData)
	{
		if (OnAutoPlacementSpawn != null)
			OnAutoPlacementSpawn(index, creatureData);
	}

	/// <summary>
	/// limitEvent is nullable so that one delegate type can serve both raising overloads below.
	/// </summary>
	public delegate void DelegateEquipExtractPopup(LimitCountEvent? limitEvent, long param);
	public event DelegateEquipExtractPopup OnEquipExtractPopup;
	/// <summary>
	/// Raises with a null limitEvent and a param of -1. Subscribers can tell this plain call from a
	/// limit-count call by checking limitEvent.HasValue.
	/// </summary>
	public void UpdateEquipExtractPopup()
	{
		if (OnEquipExtractPopup != null)
			OnEquipExtractPopup(null, -1L);
	}

	/// <summary>
	/// The LimitCountEvent converts implicitly to the nullable parameter, so subscribers see
	/// HasValue true. For example, an event value with param 42 reaches them as that value and 42.
	/// </summary>
	public void UpdateEquipExtractPopup(LimitCountEvent limitEvent, long param)
	{
		if (OnEquipExtractPopup != null)
			OnEquipExtractPopup(limitEvent, param);
	}

	public delegate void DelegateUpdateEquipmentDictionary();
	public event DelegateUpdateEquipmentDictionary OnUpdateEquipmentDictionary;

	public void UpdateEquipmentDictionraty()
	{
		if (OnUpdateEquipmentDictionary != null)
			OnUpdateEquipmentDictionary();
	}

	public delegate void DelegateHideGuideQuestUI();
	public event DelegateHideGuideQuestUI OnHideGuideQuestUIEvent;

	/// <summary>
	/// Only raises OnHideGuideQuestUIEvent; any hiding is done by the subscribers, and nothing
	/// happens when there are none.
	/// </summary>
	public void HideGuideQuestUI()
	{
		if (OnHideGuideQuestUIEvent != null)
			OnHideGuideQuestUIEvent();
	}

	public delegate void DelegateGuideQuestSubClear(int guideQuestSubId);
	public event DelegateGuideQuestSubClear OnGuideQuestSubClearEvent;

	/// <summary>
	/// Clearing and rewarding a guide quest sub id go through two separate events. A subscriber
	/// that needs both must subscribe to OnGuideQuestSubClearEvent and OnGuideQuestSubRewardEvent
	/// separately.
	/// </summary>
	public void UpdateGuideQuestSubClear(int guideQuestSubId)
	{
		if (OnGuideQuestSubClearEvent != null)
			OnGuideQuestSubClearEvent(guideQuestSubId);
	}

	public delegate void DelegateGuideQuestSubReward(int guideQuestSubId);
	public event DelegateGuideQuestSubReward OnGuideQuestSubRewardEvent;

	public void UpdateGuideQuestSubReward(int guideQuestSubId)
	{
		if (OnGuideQuestSubRewardEvent != null)
			OnGuideQuestSubRewardEvent(guideQuestSubId);
	}

	public delegate void DelegateSubScenarioEvent(SubScenarioEvent subScenarioEvent, int subSceneID);
	public event DelegateSubScenarioEvent OnSubScenarioEvent;

	public void UpdateSubScenarioEvent(SubScenarioEvent subScenarioEvent, int subSceneID)
	{
		if (OnSubScenarioEvent != null)
			OnSubScenarioEvent(subScenarioEvent, subSceneID);
	}

	public delegate void DelegateTutorialEvent(TutorialEvent tutorialEvent, long instanceID);
	public event DelegateTutorialEvent OnTutorialEvent;

	/// <summary>
	/// A call without instanceID passes -1.
	/// </summary>
	public void UpdateTutorialEvent(TutorialEvent tutorialEvent, long instanceID = -1)
	{
		if (OnTutorialEvent != null)
			OnTutorialEvent(tutorialEvent, instanceID);
	}

	public delegate void DelegateLaboratoryOpenComplete();
	public event DelegateLaboratoryOpenComplete OnLaboratoryOpenComplete;

	public void UpdateLaboratoryOpenComplete()
	{
		if (OnLaboratoryOpenComplete != null)
			OnLaboratoryOpenComplete();
	}

	public delegate void DelegateUpdateDailyData();
	public event DelegateUpdateDailyData OnUpdateDailyData;

	public void UpdateDailyData()
	{
		if (OnUpdateDailyData != null)
			OnUpdateDailyData();
	}

	public delegate void DelegatePostAttendanceEvent();
	public event DelegatePostAttendanceEvent OnPostAttendanceEvent;

	public void UpdatePostAttendanceEvent()
	{
		if (OnPostAttendanceEvent != null)
			OnPostAttendanceEvent();
	}

	public delegate void DelegateUpdateNewUserAttendanceButton();
	public event DelegateUpdateNewUserAttendanceButton OnUpdateNewUserAttendanceButtonEvent;

	public void UpdateNewUserAttendanceButton()
	{
		if (OnUpdateNewUserAttendanceButtonEvent != null)
			OnUpdateNewUserAttendanceButtonEvent();
	}

	#endregion

	#region Lord

	public delegate void DelegateLordInfo(LordFlag flag, LordFlagParameter parameter);
	public event DelegateLordInfo OnLordInfo;

	/// <summary>
	/// A call with only the flag passes LordFlagParameter.None.
	/// </summary>
	public void UpdateLordInfo(LordFlag flag, LordFlagParameter parameter = LordFlagParameter.None)
	{
		if (OnLordInfo != null)
			OnLordInfo(flag, parameter);
	}

	public delegate void DelegateLordEvent(LordEventType lordEventType, int param);
	public event DelegateLordEvent OnLordEvent;

	/// <summary>
	/// param is an int handed on as given; subscribers decide how to read it from lordEventType.
	/// </summary>
	public void LordEvent(LordEventType lordEventType, int param)
	{
		if (OnLordEvent != null)
			OnLordEvent(lordEventType, param);
	}

	public delegate void DelegateLordLevelupAlarm(int afterLevel);
	public event DelegateLordLevelupAlarm OnLordLevelupAlarm;

	public void UpdateLordLevelupAlarm(int afterLevel)
	{
		if (OnLordLevelupAlarm != null)
			OnLordLevelupAlarm(afterLevel);
	}

	public delegate void DelegateUpdateMasteryController(LordSkillMsteryEventType type);
	public event DelegateUpdateMasteryController OnUpdateMasteryController;

	public void UpdateMasteryController(LordSkillMsteryEventType type)
	{
		if (OnUpdateMasteryController != null)
			OnUpdateMasteryController(type);
	}

	public delegate void DelegateUpdateItem(int itemID);
	public event DelegateUpdateItem OnUpdateItem;

	/// <summary>
	/// Carries only the item id. UpdateItemInventory raises a different event that also carries the
	/// change type and the inventory entry, and neither method raises the other's event.
	/// </summary>
	public void UpdateItem(int itemID)
	{
		if (OnUpdateItem != null)
			OnUpdateItem(itemID);
	}

	public delegate void DelegateItemInventory(ItemInventoryEventType invenEvent, int dataID, InventoryItemData invenItem);
	public event DelegateItemInventory OnItemInventory;

	public void UpdateItemInventory(ItemInventoryEventType invenEvent, int dataID, InventoryItemData invenItem)
	{
		if (OnItemInventory != null)
			OnItemInventory(invenEvent, dataID, invenItem);
	}

	public delegate void DelegateCangeEventCoin(CoinEventStateType stateType);
	public event DelegateCangeEventCoin OnChangeEventCoin;

	public void UpdateEventCoinChangeState(CoinEventStateType stateType)
	{
		if (OnChangeEventCoin != null)
			OnChangeEventCoin(stateType);
	}

	#endregion

	#region Heroes and equipment

	public delegate void DelegateInventoryCreature(CreatureInventoryEventType invenEvent, long instanceID, bool isSuccess);
	public event DelegateInventoryCreature OnInventoryCreature;

	/// <summary>
	/// With its defaults, UpdateInventoryCreature(e) reports instanceID -1 and isSuccess true, so a
	/// failure must be reported by passing false explicitly.
	/// </summary>
	public void UpdateInventoryCreature(CreatureInventoryEventType invenEvent, long instanceID = -1, bool isSuccess = true)
	{
		if (OnInventoryCreature != null)
			OnInventoryCreature(invenEvent, instanceID, isSuccess);
	}

	public delegate void DelegateCreatureLevelUP(int creatureID, int beforeLevel, int afterLevel);
	public event DelegateCreatureLevelUP OnCreatureLevelUP;

	public void UpdateCreatureLevelUP(int creatureID, int beforeLevel, int afterLevel)
	{
		if (OnCreatureLevelUP != null)
			OnCreatureLevelUP(creatureID, beforeLevel, afterLevel);
	}

	public delegate void DelegateRebirthMaxAlram(int heroDataID);
	public event DelegateRebirthMaxAlram OnRebirthMaxAlram;

	public void UpdateRebirthMaxAlram(int heroDataID)
	{
		if (OnRebirthMaxAlram != null)
			OnRebirthMaxAlram(heroDataID);
	}

	public delegate void DelegateMonsterInventory(MonsterInventoryEventType invenEvent);
	public event DelegateMonsterInventory OnMonsterInventory;

	public void UpdateMonsterInventory(MonsterInventoryEventType invenEvent)
	{
		if (OnMonsterInventory != null)
			OnMonsterInventory(invenEvent);
	}

	public delegate void DelegateMonsterInventoryBack(MonsterInventoryTransferMenuType type);
	public event DelegateMonsterInventoryBack OnMonsterInventoryBackEvent;

	public void UpdateMonsterInventoryBack(MonsterInventoryTransferMenuType type)
	{
		if (OnMonsterInventoryBackEvent != null)
			OnMonsterInventoryBackEvent(type);
	}

	public delegate void DelegateEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID);
	public event DelegateEquipInventory OnEquipInventory;

	/// <summary>
	/// Uses the same defaults as the creature event, plus creatureInstanceID -1. For example,
	/// UpdateEquipInventory(e, 7) delivers e, 7, true and -1.
	/// </summary>
	public void UpdateEquipInventory(EquipInventoryEventType invenEvent, long instanceID = -1, bool isSuccess = true, long creatureInstanceID = -1)
	{
		if (OnEquipInventory != null)
			OnEquipInventory(invenEvent, instanceID, isSuccess, creatureInstanceID);
	}

	public delegate void DelegateEquipGoodsGet(EquipGoodsGetType eventType, long instanceID, int shopDataID);
	public event DelegateEquipGoodsGet OnEquipGoodsGet;

	/// <summary>
	/// shopDataID is -1 unless the caller passes one.
	/// </summary>
	public void UpdateEquipGoodsGet(EquipGoodsGetType eventType, long instanceID, int shopDataID = -1)
	{
		if (OnEquipGoodsGet != null)
			OnEquipGoodsGet(eventType, instanceID, shopDataID);
	}

	public delegate void DelegateEndComposeDirect(ComposeTypes type);
	public event DelegateEndComposeDirect OnEndComposeDirect;

	public void UpdateEndComposeDirect(ComposeTypes type)
	{
		if (OnEndComposeDirect != null)
			OnEndComposeDirect(type);
	}

	public delegate void DelegateCostume(CostumeEvent costumeEvent, int costumeID, long costumeInstanceID, long creatureInstanceID);
	public event DelegateCostume OnCostume;

	/// <summary>
	/// costumeID is required, and both instance ids default to -1.
	/// </summary>
	public void CostumeEvent(CostumeEvent costumeEvent, int costumeID, long costumeInstanceID = -1, long creatureInstanceID = -1)
	{
		if (OnCostume != null)
			OnCostume(costumeEvent, costumeID, costumeInstanceID, creatureInstanceID);
	}

	public delegate void DelegateSoulGear(SoulGearEvent soulGearEvent, int soulGearID, long soulGearInstanceID);
	public event DelegateSoulGear OnSoulGear;

	/// <summary>
	/// Every id is optional and defaults to -1, so a call with only the SoulGearEvent value is a
	/// valid raise.
	/// </summary>
	public void SoulGearEvent(SoulGearEvent soulGearEvent, int soulGearID = -1, long soulGearInstanceID = -1)
	{
		if (OnSoulGear != null)
			OnSoulGear(soulGearEvent, soulGearID, soulGearInstanceID);
	}

	public delegate void DelegateStatusEffectUpdate(StatusEffectEventType statusEffectEventType, Character owner, SkillEffectType skillEffectType);
	public event DelegateStatusEffectUpdate OnStatusEffectUpdate;

	/// <summary>
	/// owner is handed on as a reference to the caller's Character and is not copied, so
	/// subscribers see and act on the same object.
	/// </summary>
	public void UpdateStatusEffectUpdate(StatusEffectEventType statusEffectEventType, Character owner, SkillEffectType skillEffectType)
	{
		if (OnStatusEffectUpdate != null)
			OnStatusEffectUpdate(statusEffectEventType, owner, skillEffectType);
	}

	public delegate void DelegateUpdateAttackTeam();
	public event DelegateUpdateAttackTeam OnUpdateAttackTeam;

	public void UpdateAttackTeam()
	{
		if (OnUpdateAttackTeam != null)
			OnUpdateAttackTeam();
	}

	public delegate void DelegateUpdateAttackTeamSave(AttackTeamSaveKind kind);
	public event DelegateUpdateAttackTeamSave OnUpdateAttackTeamSave;

	public void UpdateAttackTeamSave(AttackTeamSaveKind kind)
	{
		if (OnUpdateAttackTeamSave != null)
			OnUpdateAttackTeamSave(kind);
	}

	public delegate void DelegateAttackTeamBack(AttackTeamTransferMenuType type);
	public event DelegateAttackTeamBack OnAttackTeamBackEvent;

	public void UpdateAttackTeamBack(AttackTeamTransferMenuType type)
	{
		if (OnAttackTeamBackEvent != null)
			OnAttackTeamBackEvent(type);
	}

	public delegate void DelegateUpdateExpedition(ExpeditionEvent expeditionEvent, long param);
	public event DelegateUpdateExpedition OnUpdateExpedition;

	/// <summary>
	/// A call without param passes -1.
	/// </summary>
	public void UpdateExpeditionEvent(ExpeditionEvent expeditionEvent, long param = -1)
	{
		if (OnUpdateExpedition != null)
			OnUpdateExpedition(expeditionEvent, param);
	}

	public delegate void DelegateUpdateGacha(GachaEvent gachaEvent, WindowType callerWindowType);
	public event DelegateUpdateGacha OnUpdateGacha;

	/// <summary>
	/// callerWindowType has no default, so every caller must supply one.
	/// </summary>
	public void UpdateGacha(GachaEvent gachaEvent, WindowType callerWindowType)
	{
		if (OnUpdateGacha != null)
			OnUpdateGacha(gachaEvent, callerWindowType);
	}

	#endregion

	#region Shop

	public delegate void DelegateShopBuyComplete(int shopID, Result_SHOP_BUY buyResult);
	public event DelegateShopBuyComplete OnShopBuyComplete;

	public void UpdateShopBuyComplete(int shopID, Result_SHOP_BUY buyResult)
	{
		if (OnShopBuyComplete != null)
			OnShopBuyComplete(shopID, buyResult);
	}

	/// <summary>
	/// Reuses DelegateShopBuyComplete, so one handler method can subscribe to both events. Only
	/// UpdateShopBuyReadyComplete raises this event, and UpdateShopBuyComplete does not.
	/// </summary>
	public event DelegateShopBuyComplete OnShopBuyReadyComplete;

	public void UpdateShopBuyReadyComplete(int shopID, Result_SHOP_BUY buyResult)
	{
		if (OnShopBuyReadyComplete != null)
			OnShopBuyReadyComplete(shopID, buyResult);
	}

	public delegate void DelegateShopOpenComplete();
	public event DelegateShopOpenComplete OnShopOpenComplete;

	public void UpdateShopOpenComplete()
	{
		if (OnShopOpenComplete != null)
			OnShopOpenComplete();
	}

	public delegate void DelegateSellShopItem();
	public event DelegateSellShopItem OnSellShopItem;

	public void UpdateShopSellItem()
	{
		if (OnSellShopItem != null)
			OnSellShopItem();
	}

	public delegate void DelegateContentsShopEvent(ContentsShopEvent contentsShopEvent, int shopID, int itemID);
	public event DelegateContentsShopEvent OnContentsShopEvent;

	/// <summary>
	/// A call without itemID passes -1.
	/// </summary>
	public void UpdateContentsShopEvent(ContentsShopEvent contentsShopEvent, int shopID, int itemID = -1)
	{
		if (OnContentsShopEvent != null)
			OnContentsShopEvent(contentsShopEvent, shopID, itemID);
	}

	#endregion

	#region Dungeon

	public delegate void DelegateDungeonEvent(DungeonEvent dungeonEvent);
	public event DelegateDungeonEvent OnDungeonEvent;

	public void DungeonEvent(DungeonEvent dungeonEvent)
	{
		if (OnDungeonEvent != null)
			OnDungeonEvent(dungeonEvent);
	}

	public delegate void DelegateDungeonClear(int dungeonID, bool isFirstClear);
	public event DelegateDungeonClear OnDungeonClear;

	/// <summary>
	/// isFirstClear is passed through as given; this class keeps no record of earlier clears to
	/// check it against.
	/// </summary>
	public void UpdateDungeonClear(int dungeonID, bool isFirstClear)
	{
		if (OnDungeonClear != null)
			OnDungeonClear(dungeonID, isFirstClear);
	}

	public delegate void DelegateDungeonClearAlram(DungeonType type);
	public event DelegateDungeonClearAlram OnDungeonClearAlram;

	public void UpdateDungeonClearAlram(DungeonType type)
	{
		if (OnDungeonClearAlram != null)
			OnDungeonClearAlram(type);
	}

	public delegate void DelegateDungeonResultReward(DungeonResultRewardType type);
	public event DelegateDungeonResultReward OnDungeonResultReward;

	public void UpdateDungeonResultReward(DungeonResultRewardType type)
	{
		if (OnDungeonResultReward != null)
			OnDungeonResultReward(type);
	}

	public delegate void DelegateInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram);
	public event DelegateInfinityDungeonEvent OnInfinityDungeonEvent;

	/// <summary>
	/// Neither parameter has a default, so every call states isShowAlram explicitly.
	/// </summary>
	public void UpdateInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
	{
		if (OnInfinityDungeonEvent != null)
			OnInfinityDungeonEvent(dungeonEvent, isShowAlram);
	}

	public delegate void DelegateRepeatPlay(RepeatPlayEvent repeatPlayEvent);
	public event DelegateRepeatPlay OnRepeatPlay;

	public void RepeatPlay(RepeatPlayEvent repeatPlayEvent)
	{
		if (OnRepeatPlay != null)
			OnRepeatPlay(repeatPlayEvent);
	}

	public delegate void DelegateWaveCompletion(int waveCount);
	public event DelegateWaveCompletion OnWaveCompletionEvent;

	/// <summary>
	/// waveCount is handed on as given and is not checked against any limit here.
	/// </summary>
	public void UpdateWaveCompletion(int waveCount)
	{
		if (OnWaveCompletionEvent != null)
			OnWaveCompletionEvent(waveCount);
	}

	public delegate void DelegateNormalStartGameCompleted();
	public event DelegateNormalStartGameCompleted OnNormalStartGameCompletedEvent;

	public void UpdateNormalStartGameCompleted()
	{
		if (OnNormalStartGameCompletedEvent != null)
			OnNormalStartGameCompletedEvent();
	}

	public delegate void DelegateDungeonBoardNetwork(BoardNetworkEventType eventType, ErrorCodes errorCode);
	public event DelegateDungeonBoardNetwork OnDungeonBoardNetworkEvent;

	/// <summary>
	/// errorCode arrives exactly as the caller passed it and is not checked here, so subscribers
	/// decide what counts as failure for each eventType. The achievement, dimension break and PVP
	/// network events below work the same way.
	/// </summary>
	public void UpdateDungeonBoardNetwork(BoardNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (OnDungeonBoardNetworkEvent != null)
			OnDungeonBoardNetworkEvent(eventType, errorCode);
	}

	public delegate void DelegateAchievementNetwork(AchievementNetworkEventType eventType, ErrorCodes errorCode);
	public event DelegateAchievementNetwork OnAchievementNetworkEvent;

	public void UpdateAchievementNetwork(AchievementNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (OnAchievementNetworkEvent != null)
			OnAchievementNetworkEvent(eventType, errorCode);
	}

	public delegate void DelegateAchievementReward(int achievementID);
	public event DelegateAchievementReward OnAchievementReward;

	public void UpdateAchievementReward(int achievementID)
	{
		if (OnAchievementReward != null)
			OnAchievementReward(achievementID);
	}

	public delegate void DelegateDimensionBreakNetwork(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode);
	public event DelegateDimensionBreakNetwork OnDimensionBreakNetworkEvent;

	public void UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (OnDimensionBreakNetworkEvent != null)
			OnDimensionBreakNetworkEvent(eventType, errorCode);
	}

	public delegate void DelegateDimensionBreakDirectionPopupCompleted();
	public event DelegateDimensionBreakDirectionPopupCompleted OnDimensionBreakDirectionPopupCompletedEvent;

	public void UpdateDimensionBreakDirectionPopupCompleted()
	{
		if (OnDimensionBreakDirectionPopupCompletedEvent != null)
			OnDimensionBreakDirectionPopupCompletedEvent();
	}

	public delegate void DelegateDimensionBreakMatchingPPRefresh();
	public event DelegateDimensionBreakMatchingPPRefresh OnDimensionBreakMatchingPPRefreshEvent;

	public void UpdateDimensionBreakMatchingPPRefresh()
	{
		if (OnDimensionBreakMatchingPPRefreshEvent != null)
			OnDimensionBreakMatchingPPRefreshEvent();
	}

	public delegate void DelegateDimensionBreakRouteDirection();
	public event DelegateDimensionBreakRouteDirection OnDimensionBreakRouteDirectionEvent;

	public void UpdateDimensionBreakRouteDirection()
	{
		if (OnDimensionBreakRouteDirectionEvent != null)
			OnDimensionBreakRouteDirectionEvent();
	}

	public delegate void DelegateDimensionBreakStartGameCompleted();
	public event DelegateDimensionBreakStartGameCompleted OnDimensionBreakStartGameCompletedEvent;

	public void UpdateDimensionBreakStartGameCompleted()
	{
		if (OnDimensionBreakStartGameCompletedEvent != null)
			OnDimensionBreakStartGameCompletedEvent();
	}

	public delegate void DelegatePVPNetwork(PVPNetworkEventType eventType, ErrorCodes errorCode);
	public event DelegatePVPNetwork OnPVPNetworkEvent;

	public void UpdatePVPNetwork(PVPNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (OnPVPNetworkEvent != null)
			OnPVPNetworkEvent(eventType, errorCode);
	}

	public delegate void DelegatePVPCheckTime();
	public event DelegatePVPCheckTime OnPVPCheckTimeEvent;

	public void UpdatePVPCheckTime()
	{
		if (OnPVPCheckTimeEvent != null)
			OnPVPCheckTimeEvent();
	}

	public delegate void DelegatePVPPopupGUIClosed(WindowType windowType);
	public event DelegatePVPPopupGUIClosed OnPVPPopupGUIClosedEvent;

	public void UpdatePVPPopupGUIClosed(WindowType windowType)
	{
		if (OnPVPPopupGUIClosedEvent != null)
			OnPVPPopupGUIClosedEvent(windowType);
	}

	public delegate void DelegatePVPStartGameCompleted();
	public event DelegatePVPStartGameCompleted OnPVPStartGameCompletedEvent;

	public void UpdatePVPStartGameCompleted()
	{
		if (OnPVPStartGameCompletedEvent != null)
			OnPVPStartGameCompletedEvent();
	}

	#endregion

	#region Friends and chat

	public delegate void DelegateFriend(FriendEventType friendEventType, long instanceID);
	public event DelegateFriend OnFriend;

	/// <summary>
	/// A call without instanceID passes -1.
	/// </summary>
	public void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
	{
		if (OnFriend != null)
			OnFriend(friendEventType, instanceID);
	}

	public delegate void DelegateFriendBack(FriendMenuTransferType transferType);
	public event DelegateFriendBack OnFriendBackEvent;

	public void UpdateFriendBack(FriendMenuTransferType transferType)
	{
		if (OnFriendBackEvent != null)
			OnFriendBackEvent(transferType);
	}

	public delegate void DelegateMail(MailEventType mailEventType);
	public event DelegateMail OnMailEvent;

	public void UpdateMailEvent(MailEventType mailEventType)
	{
		if (OnMailEvent != null)
			OnMailEvent(mailEventType);
	}

	public delegate void DelegateChattingAdd(string str, ChatTabType tabType, bool ignoreAlram, DateTime? chatTime);
	public event DelegateChattingAdd OnChattingAdd;

	/// <summary>
	/// chatTime defaults to null. The nullable type lets subscribers tell a call that gives no time
	/// from any real DateTime.
	/// </summary>
	public void UpdateChattingAdd(string str, ChatTabType tabType, bool ignoreAlram, DateTime? chatTime = null)
	{
		if (OnChattingAdd != null)
			OnChattingAdd(str, tabType, ignoreAlram, chatTime);
	}

	public delegate void DelegateChattingChanelChange(ChatTabType type);
	public event DelegateChattingChanelChange OnChattingChanelChange;

	public void UpdateChattingChanelChange(ChatTabType type)
	{
		if (OnChattingChanelChange != null)
			OnChattingChanelChange(type);
	}

	public delegate void DelegateChattingGuildNewAlram(bool isNew);
	public event DelegateChattingGuildNewAlram OnChattingGuildNewAlram;

	public void UpdateChattingGuildNewAlram(bool isNew)
	{
		if (OnChattingGuildNewAlram != null)
			OnChattingGuildNewAlram(isNew);
	}

	public delegate void DelegateChattingJoinWhenGuildJoin();
	public event DelegateChattingJoinWhenGuildJoin OnChattingJoinWhenGuildJoin;

	public void UpdateChattingJoinWhenGuildJoin()
	{
		if (OnChattingJoinWhenGuildJoin != null)
			OnChattingJoinWhenGuildJoin();
	}

	#endregion

	#region Guild

	public delegate void DelegateGuildLobbyDirectingEvent();
	public event DelegateGuildLobbyDirectingEvent OnGuildDirectingEvent;

	public void UpdateGuildDirectingEvent()
	{
		if (OnGuildDirectingEvent != null)
			OnGuildDirectingEvent();
	}

	public delegate void DelegatePostAfterReqGuildInfo();
	public event DelegatePostAfterReqGuildInfo OnPostAfterReqGuildInfoEvent;

	public void UpdatePostAfterReqGuildInfo()
	{
		if (OnPostAfterReqGuildInfoEvent != null)
			OnPostAfterReqGuildInfoEvent();
	}

	public delegate void DelegateGuildAttedanceNewmarkEvent(int count);
	public event DelegateGuildAttedanceNewmarkEvent OnGuildAttedanceNewMarkEvent;

	public void UpdateGuildAttendanceNewMark(int count)
	{
		// count is an int handed on unchanged, with no check against zero or any maximum.
		if (OnGuildAttedanceNewMarkEvent != null)
			OnGuildAttedanceNewMarkEvent(count);
	}

	public delegate void DelegateGuildAttendance();
	public event DelegateGuildAttendance OnGuildAttendanceEvent;

	public void UpdateGuildAttedance()
	{
		if (OnGuildAttendanceEvent != null)
			OnGuildAttendanceEvent();
	}

	public delegate void DelegateGuildRewardAttendanceOnLobby();
	public event DelegateGuildRewardAttendanceOnLobby OnGuildRewardAttendanceOnLobbyEvent;

	public void UpdateGuildRewardAttendanceOnLobby()
	{
		if (OnGuildRewardAttendanceOnLobbyEvent != null)
			OnGuildRewardAttendanceOnLobbyEvent();
	}

	public delegate void DelegateGuildDeny(long guildidx, GuildEventType eventType);
	public event DelegateGuildDeny OnGuildDenyEvent;

	public void UpdateDenyGuild(long guildidx, GuildEventType eventType)
	{
		if (OnGuildDenyEvent != null)
			OnGuildDenyEvent(guildidx, eventType);
	}

	public delegate void DelegateGuildEvent(GuildEventType eventType);
	public event DelegateGuildEvent OnGuildEvent;

	public void UpdateGuildEvent(GuildEventType eventType)
	{
		if (OnGuildEvent != null)
			OnGuildEvent(eventType);
	}

	public delegate void DelegateGuildMasterRequestMember(GuildManageType manageType);
	public event DelegateGuildMasterRequestMember OnGuildMasterRequestMember;

	public void UpdateGuildMasterRequestMember(GuildManageType manageType)
	{
		if (OnGuildMasterRequestMember != null)
			OnGuildMasterRequestMember(manageType);
	}

	public delegate void DelegateGuildNewMark(List<GuildMember> requestList);
	public event DelegateGuildNewMark OnGuildNewMarkEvent;

	/// <summary>
	/// The list is passed by reference, not copied. A subscriber that changes it changes the
	/// caller's list and what later subscribers see in the same raise.
	/// </summary>
	public void UpdateGuildNewMark(List<GuildMember> requestList)
	{
		if (OnGuildNewMarkEvent != null)
			OnGuildNewMarkEvent(requestList);
	}

	public delegate void DelegateGuildNotice(int inputType, string message);
	public event DelegateGuildNotice OnGuildNotice;

	/// <summary>
	/// inputType is a plain int, so no range check happens here, and message is forwarded even when
	/// null or empty.
	/// </summary>
	public void UpdateGuildNotice(int inputType, string message)
	{
		if (OnGuildNotice != null)
			OnGuildNotice(inputType, message);
	}

	public delegate void DelegateGuildNoticeEvent(GuildEvent eventType, GuildReserveEventData eventData);
	public event DelegateGuildNoticeEvent OnGuildNoticeEvent;

	/// <summary>
	/// eventData is handed on as a reference, so every subscriber receives the same object the
	/// caller passed.
	/// </summary>
	public void UpdateGuildNoticeEvent(GuildEvent eventType, GuildReserveEventData eventData)
	{
		if (OnGuildNoticeEvent != null)
			OnGuildNoticeEvent(eventType, eventData);
	}

	public delegate void DelegateGuildOpenLobby(GuildUserType usertype);
	public event DelegateGuildOpenLobby OnGuildOpenLobbyEvent;

	public void UpdateGuildOpenLobby(GuildUserType usertype)
	{
		if (OnGuildOpenLobbyEvent != null)
			OnGuildOpenLobbyEvent(usertype);
	}

	public delegate void DelegateGuildOpenTab(GuildNoMemberTabType type);
	public event DelegateGuildOpenTab OnGuildOpenTab;

	public void UpdateGuildOpenTab(GuildNoMemberTabType type)
	{
		if (OnGuildOpenTab != null)
			OnGuildOpenTab(type);
	}

	public delegate void DelegateGuildLobbyClose();
	public event DelegateGuildLobbyClose OnGuildLobbyCloseEvent;

	public void UpdateGuildLobbyClose()
	{
		if (OnGuildLobbyCloseEvent != null)
			OnGuildLobbyCloseEvent();
	}

	public delegate void DelegateCompleteChangeMark(string[] data);
	public event DelegateCompleteChangeMark OnCompleteChangeMark;

	/// <summary>
	/// The array is shared with the caller and with every subscriber, so changing an element in one
	/// handler shows in the next.
	/// </summary>
	public void UpdateGuildMarkComplete(string[] data)
	{
		if (OnCompleteChangeMark != null)
			OnCompleteChangeMark(data);
	}

	public delegate void DelegateGuildRequstErrorProcess(ErrorCodes errcode);
	public event DelegateGuildRequstErrorProcess OnGuildRequstErrorProcess;

	public void UpdateGuildRequstErrorProcess(ErrorCodes errcode)
	{
		if (OnGuildRequstErrorProcess != null)
			OnGuildRequstErrorProcess(errcode);
	}

	public delegate void DelegateJoinMenuRecommendGuild();
	public event DelegateJoinMenuRecommendGuild OnJoinMenuRecommendGuild;

	public void UpdateGuildRecommendGuild()
	{
		if (OnJoinMenuRecommendGuild != null)
			OnJoinMenuRecommendGuild();
	}

	public delegate void DelegateInvitedMemberList();
	public event DelegateInvitedMemberList OnInvitedMemberList;

	public void UpdateInviteMemberList()
	{
		if (OnInvitedMemberList != null)
			OnInvitedMemberList();
	}

	public delegate void DelegateRequstMemberList();
	public event DelegateRequstMemberList OnRequstMemberList;

	public void UpdateRequestMember()
	{
		if (OnRequstMemberList != null)
			OnRequstMemberList();
	}

	public delegate void DelegateUpdateRequestNewMark();
	public event DelegateUpdateRequestNewMark OnUpdateRequestNewMarkEvent;

	public void UpdateRequestNewMarkEvent()
	{
		if (OnUpdateRequestNewMarkEvent != null)
			OnUpdateRequestNewMarkEvent();
	}

	public delegate void DelegateRequestInviteNewMark(bool isShow);
	public event DelegateRequestInviteNewMark OnRequestInviteNewMark;

	public void UpdateRequstInviteNewMark(bool isShow)
	{
		if (OnRequestInviteNewMark != null)
			OnRequestInviteNewMark(isShow);
	}

	/// <summary>
	/// Unlike the other delegates this one returns a value. Invoking a multicast bool delegate
	/// directly yields only the last handler's result, which is why the raising method below walks
	/// the list itself.
	/// </summary>
	public delegate bool DelegateCloseMainLobbyEnterGuildMenu();
	public event DelegateCloseMainLobbyEnterGuildMenu OnCloseMainLobbyEnterGuildMenu;

	/// <summary>
	/// Returns true when one of the open windows closed itself and opened the guild menu.
	/// </summary>
	public bool UpdateCloseMainLobbyEnterGuildEvent()
	{
		// With no subscriber, no window handled the request, so the result is false.
		if (OnCloseMainLobbyEnterGuildMenu == null)
			return false;

		bool isHandled = false;
		// Calls each handler separately and ORs the results. For handlers returning false, true
		// and false the result is true, whereas a direct invoke would report only the last false.
		foreach (DelegateCloseMainLobbyEnterGuildMenu handler in OnCloseMainLobbyEnterGuildMenu.GetInvocationList())
		{
			// There is no early exit, so every handler runs even after an earlier one has returned
			// true.
			if (handler())
				isHandled = true;
		}
		return isHandled;
	}

	public delegate void DelegateMainLobbyCloseGuildButton();
	public event DelegateMainLobbyCloseGuildButton OnMainLobbyCloseGuildButtonEvent;

	public void UpdateMainLobbyCloseForGuildButtonEvent()
	{
		if (OnMainLobbyCloseGuildButtonEvent != null)
			OnMainLobbyCloseGuildButtonEvent();
	}

	public delegate void DelegateUpdateGuildRaidEvent(GuildRaidEventType eventType);
	public event DelegateUpdateGuildRaidEvent OnUpdateGuildRaidEvent;

	public void UpdateGuildRaidEvent(GuildRaidEventType eventType)
	{
		if (OnUpdateGuildRaidEvent != null)
			OnUpdateGuildRaidEvent(eventType);
	}

	public delegate void DelegateGuildRaidRank(GuildRaidRankEventType eventType);
	public event DelegateGuildRaidRank OnGuildRaidRank;

	public void UpdateGuildRaidRankEvent(GuildRaidRankEventType eventType)
	{
		if (OnGuildRaidRank != null)
			OnGuildRaidRank(eventType);
	}

	public delegate void DelegateUpdateGuildRaidScore(GuildRaidScoreGetType scoreType, int score);
	public event DelegateUpdateGuildRaidScore OnUpdateGuildRaidScore;

	/// <summary>
	/// score is passed on unchanged and is neither summed nor stored here, so a subscriber that
	/// shows a total must keep its own.
	/// </summary>
	public void UpdateGuildRaidScore(GuildRaidScoreGetType scoreType, int score)
	{
		if (OnUpdateGuildRaidScore != null)
			OnUpdateGuildRaidScore(scoreType, score);
	}

	public delegate void DelegateUpdateSetGuildRaidMercenary(long param);
	public event DelegateUpdateSetGuildRaidMercenary OnUpdateSetGuildRaidMercenary;

	/// <summary>
	/// A call without param passes -1.
	/// </summary>
	public void UpdateSetGuildRaidMercenaryEvent(long param = -1)
	{
		if (OnUpdateSetGuildRaidMercenary != null)
			OnUpdateSetGuildRaidMercenary(param);
	}

	public delegate void DelegateCloseGuildRaidAllClearInfoPopupWindow();
	public event DelegateCloseGuildRaidAllClearInfoPopupWindow OnCloseGuildRaidAllClearInfoPopupWindow;

	public void UpdateOnCloseGuildRaidAllClearInfoPopupWindow()
	{
		if (OnCloseGuildRaidAllClearInfoPopupWindow != null)
			OnCloseGuildRaidAllClearInfoPopupWindow();
	}

	public delegate void DelegateCloseGuildRaidNewSeasonPopup();
	public event DelegateCloseGuildRaidNewSeasonPopup OnCloseGuildRaidNewSeasonPopup;

	public void UpdateOnCloseGuildRaidNewSeasonPopup()
	{
		if (OnCloseGuildRaidNewSeasonPopup != null)
			OnCloseGuildRaidNewSeasonPopup();
	}

	/// <summary>
	/// Drops every subscriber of the guild lobby directing event, for example when the guild
	/// lobby closes.
	/// </summary>
	public void RemoveGuildDirectingEvent()
	{
		// A field-like event can be assigned only inside its declaring class, so this is the only
		// way to clear it wholesale. It drops subscribers from every object, and
		// UpdateGuildDirectingEvent then does nothing until something subscribes again.
		OnGuildDirectingEvent = null;
	}

	/// <summary>
	/// Drops every subscriber of the guild info event; they are one-shot listeners waiting for
	/// a guild info reply.
	/// </summary>
	public void RemovePostAfterReqGuildInfo()
	{
		// Clears the whole list in the same way, so each waiting subscriber receives at most the
		// raises made before this call and must subscribe again for the next reply.
		OnPostAfterReqGuildInfoEvent = null;
	}

	#endregion

}
