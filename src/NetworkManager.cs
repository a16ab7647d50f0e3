/*
 * Applies the server's responses for equipment, costume, soul gear, nickname check, attack team,
 * sub story and friend or mail requests to the client's local state. Most handlers deserialize the
 * request they sent (postString) and parse the response against it through ParseRecievePacket. On
 * a non-SUCCESS error they show a server alarm and return. Otherwise they update the singleton
 * inventory, lord, friend or tutorial managers, and only then raise EventGenerator events so
 * listeners see the updated state. The public Process* methods hold the shared logic and take an
 * isSkipTurorial flag that suppresses or changes the events they raise.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Ionic.Zlib;
using System.Collections;
using System.Collections.Generic;
using TapjoyUnity;
using System.Net.Sockets;
using NPA;
using UnityEngine;

public partial class NetworkManager : MonoBehaviour, NPA.INPListenerType, NPA.INPListener, NPA.INPRecvNotificationListener, NPA.INPBannerListener, NPA.INPOnCloseListener, NPA.INPPlateListener, NPA.INPRuntimePermissionListener
{
	/// <summary>
	/// Handles the equipment-change response: each entry in resultPacket.equips is applied to its
	/// creature by state, every affected creature's model is rebuilt once, lord data and cash
	/// statistics are refreshed, achievements are announced, and a single SetEquipment event ends
	/// the handler.
	/// </summary>
	void OnSetEquipment(string postString, string responseString)
	{
		// The original request is deserialized so later steps can read fields that are not in the
		// response, such as shop_code for the cash statistics below.
		Packet_SET_EQUIPMENT packet = UtilFunc.JsonDeserialize<Packet_SET_EQUIPMENT> (postString);
		Result_SET_EQUIPMENT resultPacket = ParseRecievePacket<Result_SET_EQUIPMENT>(packet, responseString);
		// Unlike the other handlers, a failure here also reinitializes the tutorial manager before
		// the alarm is shown.
		if (resultPacket.ERROR != ErrorCodes.SUCCESS) {
			TutorialManager.instance.InitTutorialManager(true);
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}
		

		// Stays -1 unless some entry has state "E"; with several "E" entries the last one wins,
		// and that is what the final event carries.
		long equipIdx = -1L;

		// Ends up holding the creature of the last processed entry, whatever its state.
		long creatureIdx = -1L;


		// Destroyed ("D") equipment is collected so it can be reported to statistics in one call
		// after the loop.
		List<InventoryEquipmentData> enforceItems = new List<InventoryEquipmentData>();
		// Deduplicated list of touched creatures, so a creature that appears in two entries (for
		// example a swap that unequips one item and equips another) gets its model rebuilt only
		// once.
		List<InventoryCreatureData> updateCreature = new List<InventoryCreatureData>();

       
        foreach (EquipEquipmentInfo equip in resultPacket.equips)
		{
			// An unknown equip_idx is logged and skipped, so the remaining entries are still
			// applied.
			InventoryEquipmentData invenData = InventoryEquipmentManager.instance.GetItem(equip.equip_idx);
			if (invenData == null)
			{
				Debug.LogError("Not found equip in OnSetEquipment : "+ equip.equip_idx);
				continue;
			}
			
			// When crs_idx does not resolve to a creature, the fallback below uses the creature
			// the equipment is currently attached to.
			InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(equip.crs_idx);
			if (creatureData == null)
			{
				// 샷추에 경우 itemId가 crs_idx에 들어온다.
				creatureData = InventoryCreatureManager.instance.GetItem(invenData.creatureInstanceID);
			}

			// Recorded for every entry, so creatureIdx reflects the last entry processed.
			creatureIdx = creatureData.instanceId;
		
			// The state is upper-cased, so "e", "i" and "d" behave like "E", "I" and "D". Any
			// other state changes nothing, but the creature is still queued for a model update.
			string state = equip.equip_state.ToUpper();
			if (state.Equals("E"))
			{
				//모델이 바꼈으면 모델도 바꾸어 주어야 한다.
				creatureData.SetEquipment(invenData.instanceId, false);

				equipIdx = invenData.instanceId;
			}
			else if (state.Equals("I"))
			{
				// For belong items the remaining use count is taken from the server's belong_count
				// before the item is unequipped.
				if (invenData.isBelong()) {
					// 비전클리어에서 사용횟수 갱신
					invenData.unSetCount = equip.belong_count;
				}

				creatureData.UnSetEquipment(invenData.instanceId);
				
			}
			else if (state.Equals("D"))
			{
				// Added to the list before RemoveItem, so the data object is still available for
				// the statistics call after the loop.
				enforceItems.Add(invenData);
				
				// 파괴된따
				creatureData.UnSetEquipment(invenData.instanceId);
				// The creature is detached first and the item is removed from inventory
				// afterwards, so the creature no longer refers to an instance that has been
				// removed.
				InventoryEquipmentManager.instance.RemoveItem(invenData.instanceId);
			}
			
			// 부활, 개선 선택시 2개의 변경 정보가 있다.

			// 변경된 용병의 모델정보를  업데이트를 위해 리스트에 넣는다.
			if (updateCreature.Find(o => o.instanceId == creatureData.instanceId) == null) {	// 이미 추가 되었으면 리스트에 넣지 않는다.
				// Only the first occurrence of each creature instance is added.
				updateCreature.Add(creatureData);
			}
        }

		// 변경된 용병의 모델정보를 업데이트 한다.
		for (int i = 0; i < updateCreature.Count; i++) {
			// 성별도 몬스터 레벨도..
			updateCreature[i].UpdateModel();
		}

        //재화 갱신
        LordUser user = LordUserManager.instance.lordUser;

        // Cash is read before UpdateServerData so a drop can be measured afterwards. For example,
        // 500 before and 450 after reports 50 as consumed; an unchanged or higher balance reports
        // nothing.
        int prevCash = user.cash;

        // UpdateServerData returns flags describing what changed, and these are passed on to the
        // lord info event.
        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(resultPacket.lord_info);
        EventGenerator.instance.UpdateLordInfo(lordFlag);

		//장비 빌드업을 하면서 금액 차감이 있었는지 검사
        if (user.cash < prevCash)
            GameStatistics.instance.CashConsume("상점", packet.shop_code, prevCash - user.cash);

		// 칭호
        bool acheive = false;
        // A null array is skipped. Each entry with permanent_achieve set enqueues one
        // notification, and Notify is called once after the loop, only if at least one
        // notification was enqueued.
        if (resultPacket.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve info in resultPacket.permanent_achieve_arr)
            {
                if (info.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(info.acv_permanent_code)));
                    acheive = true;
                }
            }
        }
        if (acheive)
            SystemNotificationManager.instance.Notify();


        // Called even when nothing was destroyed, in which case the list is empty.
        GameStatistics.instance.RemoveEquipment("장비 교환", enforceItems);

		// Raised last, after inventory, models, lord data and achievements have all been updated.
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.SetEquipment, equipIdx, true, creatureIdx);
	}
	

	// 장비 초월 (장비로)
	void OnTranscendEquipmentByEquipment(string postString, string responseString)
	{
		// Handles the transcend response: the base equipment is refreshed from the response, and
		// the base and the consumed material are recorded into the shared result object before the
		// CompleteTranscend event is raised.
		Packet_TRANSCEND_EQUIPMENT packet = UtilFunc.JsonDeserialize<Packet_TRANSCEND_EQUIPMENT>(postString);
		Result_TRANSCEND_EQUIPMENT resultPacket = ParseRecievePacket<Result_TRANSCEND_EQUIPMENT>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		// Shared result object that is filled here so that listeners of the CompleteTranscend
		// event can read the base equipment and the material.
		EquipmentTranscendResult transcendResult = ItemTransfromResultContainer.instance.equipmentTranscendResult;
		
		// UpdateItem runs before GetItem, so the base recorded below already carries the
		// transcended state.
		InventoryEquipmentManager.instance.UpdateItem(resultPacket.equipment);

		InventoryEquipmentData baseEquipment = InventoryEquipmentManager.instance.GetItem(resultPacket.equipment.equip_idx);
		transcendResult.SetBaseEquipment(baseEquipment);
		
		// material_type is compared as an int. A value matching neither Equipment nor Item records
		// no material and consumes nothing.
		if (resultPacket.material_type == (int)RequestEquipmentMaterialType.Equipment)
		{
			// 사용된 장비를 기록
			InventoryEquipmentData usedEquipment = InventoryEquipmentManager.instance.GetItem(packet.stuff_idx);
			// The material's data and enchant count are read while it is still in inventory,
			// before RemoveItem drops it.
			transcendResult.SetMaterial(usedEquipment.data, usedEquipment.enchantCount);

			InventoryEquipmentManager.instance.RemoveItem(packet.stuff_idx);
		}
		else if (resultPacket.material_type == (int)RequestEquipmentMaterialType.Item)
		{
			// 사용된 아이템을 기록
			InventoryItemManager.instance.UpdateItem(resultPacket.item_used);
			// The item code arrives as a hex string and is converted to the integer code used by
			// events and the result object.
			int usedItemCode = DataFunc.ConvertHexU32(resultPacket.item_used.item_code);
			
			EventGenerator.instance.UpdateItem(usedItemCode);

			transcendResult.SetMaterial(usedItemCode);
		}

		//장비 초월 카운트
		EventGenerator.instance.UpdateEquipGoodsGet(EquipGoodsGetType.Transcend, resultPacket.equipment.equip_idx);
		
		//장비 칭호
        bool acheive = false;
        // Same achievement pattern as in OnSetEquipment: Notify is called once, and only if some
        // entry was enqueued.
        if (resultPacket.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve info in resultPacket.permanent_achieve_arr)
            {
                if (info.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(info.acv_permanent_code)));
                    acheive = true;
                }
            }
        }
        if (acheive)
            SystemNotificationManager.instance.Notify();
		
		// Raised after the material has been recorded and consumed.
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.CompleteTranscend, resultPacket.equipment.equip_idx);
	}
	
	

	/// <summary>
	/// Applies a costume change. The response can carry unset_costume, set_costume or both, and a
	/// creatureInstanceID of 0 marks the lord as the wearer. When set_costume is present it is
	/// applied and the method returns after a put-on event. The put-off event is raised only when
	/// the response contains an unset without a set.
	/// </summary>
	void OnSetCostume(string postString, string responseString)
	{
		Packet_SET_COSTUME packet = UtilFunc.JsonDeserialize<Packet_SET_COSTUME>(postString);
		Result_SET_COSTUME resultPacket = ParseRecievePacket<Result_SET_COSTUME>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		InventoryCostumeData costumeData = null;
		InventoryCreatureData creatureData = null;
		bool isLord = false;
		// IsValidValue filters out a placeholder costume index, so an empty unset block is
		// ignored.
		if (resultPacket.unset_costume != null && Global.IsValidValue(resultPacket.unset_costume.costume_idx)) {
			costumeData = InventoryCostumeManager.instance.GetItem(resultPacket.unset_costume.costume_idx);
			// The owner is read from the stored costume before UpdateItem overwrites it with the
			// unset state, so the former wearer is still known.
			if (costumeData.creatureInstanceID == 0) {
				LordUserManager.instance.lordData.SetCostume(null);
				costumeData = InventoryCostumeManager.instance.UpdateItem(resultPacket.unset_costume);
				isLord = true;
			} else {
				creatureData = InventoryCreatureManager.instance.GetItem(costumeData.creatureInstanceID);
				costumeData = InventoryCostumeManager.instance.UpdateItem(resultPacket.unset_costume);
			}
		}

		// Example: a creature switching from costume A to B gets A updated above, then B set here,
		// one model rebuild, and a single PutCostumeOnServer event for B; no put-off event is
		// raised for A.
		if (resultPacket.set_costume != null && Global.IsValidValue(resultPacket.set_costume.costume_idx)) {
			costumeData = InventoryCostumeManager.instance.UpdateItem(resultPacket.set_costume);
			if (costumeData.creatureInstanceID == 0) {
				LordUserManager.instance.lordData.SetCostume(costumeData.data);
				isLord = true;
				// 로드보스의 모델을 재생성해준다.
				LordUserManager.instance.CreateLordModel(true);
				
				// The creature argument is 0 for the lord, matching the creatureInstanceID
				// convention.
				EventGenerator.instance.CostumeEvent(CostumeEvent.PutCostumeOnServer, costumeData.dataId, costumeData.instanceId, 0);
			} else {
				creatureData = InventoryCreatureManager.instance.GetItem(costumeData.creatureInstanceID);
				creatureData.SetCostome(costumeData, false);
				// 변경된용병의 모델을 재생성해준다.
				GUIManager.instance.RemoveMemberModel(creatureData.instanceId);
				// The existing member model is removed and recreated, so the new costume becomes
				// visible.
				GUIManager.instance.CreateCreatureModel(creatureData, null);
				EventGenerator.instance.CostumeEvent(CostumeEvent.PutCostumeOnServer, costumeData.dataId, costumeData.instanceId, creatureData.instanceId);
			}
			// Returning here keeps the put-off handling below from also running after a swap.
			return;
		}
		
		// Reached only when an unset was processed without a set. costumeData and creatureData
		// then come from the unset branch.
		if (isLord) {
			// 로드보스의 모델을 재생성해준다.
			LordUserManager.instance.CreateLordModel(true);
			EventGenerator.instance.CostumeEvent(CostumeEvent.PutCostumeOffServer, costumeData.dataId, costumeData.instanceId, 0);
		} else {
			creatureData.SetCostome(null, false);
			// 변경된용병의 모델을 재생성해준다.
			GUIManager.instance.RemoveMemberModel(creatureData.instanceId);
			GUIManager.instance.CreateCreatureModel(creatureData, null);
			EventGenerator.instance.CostumeEvent(CostumeEvent.PutCostumeOffServer, costumeData.dataId, costumeData.instanceId, creatureData.instanceId);
		}
	}
	
	/// <summary>
	/// Delegates to ProcessSoulGearMake, which other callers can also use with the same response
	/// fields.
	/// </summary>
	void OnSoulGearMake(string postString, string responseString)
	{
		Packet_SOULGEAR_MAKE packet = UtilFunc.JsonDeserialize<Packet_SOULGEAR_MAKE>(postString);
		Result_SOULGEAR_MAKE resultPacket = ParseRecievePacket<Result_SOULGEAR_MAKE>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}
		
		ProcessSoulGearMake(resultPacket.soulgear, resultPacket.item_list);
	}
	
	/// <summary>
	/// Applies the consumed item counts (raising an item event for each one), adds the new soul
	/// gear to inventory, and attaches it to an owned creature of the same kind as retention with a
	/// stat refresh. The summon event is skipped when isSkipTurorial is set.
	/// </summary>
	public void ProcessSoulGearMake(SoulGearInfo soulGear, List<ItemInfo> item_list, bool isSkipTurorial = false) {
		// 사용한 아이템들 업데이트해줌
		for (int i = 0; i < item_list.Count; i++)
		{
			InventoryItemManager.instance.UpdateItem(item_list[i]);
			// Hex item code converted for the item event.
			int itemCode = DataFunc.ConvertHexU32(item_list[i].item_code);
			EventGenerator.instance.UpdateItem(itemCode);
		}
		
		InventorySoulGearData inventorySoulGearData = new InventorySoulGearData(soulGear, true);
		InventorySoulGearManager.instance.AddItem(inventorySoulGearData);
		
		// The creature is looked up by the soul gear's creature data id rather than by an instance
		// id; when none is owned, the soul gear just stays in inventory.
		InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(inventorySoulGearData.data.creatureId);
		

		if (creatureData != null)
		{
			// 이미 갯수 올려주고 있음
			creatureData.AddRetentionSoulGear(inventorySoulGearData);
			// 스탯정보 갱신
			creatureData.UpdateDynamicData();
		}

		// 튜토리얼 중이 아닐때
		if (!isSkipTurorial)
		{
			EventGenerator.instance.SoulGearEvent(SoulGearEvent.SummonSoulGear, inventorySoulGearData.dataId, inventorySoulGearData.instanceId);
		}
	}
	
	/// <summary>
	/// The creature index comes from the request, not the response.
	/// </summary>
	void OnSetSoulGear(string postString, string responseString)
	{
		Packet_SOULGEAR_SET packet = UtilFunc.JsonDeserialize<Packet_SOULGEAR_SET>(postString);
		Result_SET_SOULGEAR resultPacket = ParseRecievePacket<Result_SET_SOULGEAR>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}
		
		// crs_idx from the request is invalid when the player unequips, which ProcessSetSoulGear
		// handles with a fallback lookup.
		ProcessSetSoulGear(packet.crs_idx, resultPacket.soulgears);
	}

	/// <summary>
	/// Applies a soul gear equip or unequip. After UpdateItem, a soul gear with a valid
	/// creatureInstanceID goes to SetSoulGear, and one without goes to UnsetSoulGear. When both
	/// kinds appear, only the SetSoulGear path runs. Either path rebuilds the creature's model and,
	/// outside the tutorial skip, raises the matching event.
	/// </summary>
	public void ProcessSetSoulGear(long creatureInstanceID, List<SoulGearInfo> soulgears, bool isSkipTurorial = false) {
		// 착용하는 용병 혹은 탈착 용병
		InventoryCreatureData creatureData = null;
		
		// 착용했던 영혼석
		InventorySoulGearData prevSoulgear = null;
		
		// 착용한 영혼석
		InventorySoulGearData lastSoulgear = null;

		if (Global.IsValidValue(creatureInstanceID))
		{
			creatureData = InventoryCreatureManager.instance.GetItem(creatureInstanceID);
		}
		
		// The fallback reads the stored soul gears before UpdateItem changes them, so the former
		// owner can still be found. If several have a valid owner, the last one wins.
		if (creatureData == null) {
			// 착용했다가 장착해제 경우 crs_idx는 유효하지 않은 값이라 용병정보를 가져올 수 없으므로 soulgear에서 용별 정보 가져온다.
			for (int i = 0; i < soulgears.Count; i++) {
				InventorySoulGearData soulgear = InventorySoulGearManager.instance.GetItem(soulgears[i].sg_idx);
				if (Global.IsValidValue(soulgear.creatureInstanceID)) {
					creatureData = InventoryCreatureManager.instance.GetItem(soulgear.creatureInstanceID);
				}
			}
		}
		
		for (int i = 0; i < soulgears.Count; i++)
		{
			// UpdateItem returns the inventory object with the server's state applied, so its
			// creatureInstanceID now reflects the new owner.
			InventorySoulGearData soulGear = InventorySoulGearManager.instance.UpdateItem(soulgears[i]);
			if (Global.IsValidValue(soulGear.creatureInstanceID))
			{
				prevSoulgear = soulGear;
			}
			else
			{
				lastSoulgear = soulGear;
			}
		}
		
		// The equip branch takes precedence; the else-if means the unset branch runs only when no
		// updated soul gear has an owner.
		if (prevSoulgear != null)
		{
			creatureData.SetSoulGear(prevSoulgear, false);
			
			// 기존 모델 삭제
			GUIManager.instance.RemoveMemberModel(creatureData.instanceId);
			// The model is removed and recreated, so the soul gear change becomes visible.
			GUIManager.instance.CreateCreatureModel(creatureData, null);
			
			// 튜토리얼 중이 아닐때
			if (!isSkipTurorial)
			{
				EventGenerator.instance.SoulGearEvent(SoulGearEvent.PutSoulGearOnServer, prevSoulgear.dataId, prevSoulgear.instanceId);
			}
		}
		else if (lastSoulgear != null)
		{
			// creatureData here comes from the fallback lookup above, because crs_idx is invalid
			// when unequipping.
			creatureData.UnsetSoulGear(lastSoulgear.instanceId, false);
			
			// 기존 모델 삭제
			GUIManager.instance.RemoveMemberModel(creatureData.instanceId);
			GUIManager.instance.CreateCreatureModel(creatureData, null);
			
			// 튜토리얼 중이 아닐때
			if (!isSkipTurorial)
			{
				EventGenerator.instance.SoulGearEvent(SoulGearEvent.PutSoulGearOffServer, lastSoulgear.dataId, lastSoulgear.instanceId);
			}
		}
	}
	
	/// <summary>
	/// The outcome flag is_win and the updated soul gear come from the response.
	/// </summary>
	void OnSoulGearEnchant(string postString, string responseString)
	{
		Packet_SOULGEAR_ENCHANT packet = UtilFunc.JsonDeserialize<Packet_SOULGEAR_ENCHANT>(postString);
		Result_SOULGEAR_ENCHANT resultPacket = ParseRecievePacket<Result_SOULGEAR_ENCHANT>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}
		
		ProcessEnchantSoulGear(resultPacket.lord_info, resultPacket.item_list, resultPacket.is_win, resultPacket.soulgear);
	}

	/// <summary>
	/// Refreshes consumed items and lord info first, then picks one of three outcomes. A tutorial
	/// skip updates the soul gear and raises SkipTutorial regardless of isWin. A win updates it,
	/// raises SuccessGradeUp and may post to chat. A failure raises FailGradeUp with -1 ids and
	/// leaves the stored soul gear untouched.
	/// </summary>
	public void ProcessEnchantSoulGear(LordInfo lordInfo, List<ItemInfo> itemList, bool isWin, SoulGearInfo soulGear, bool isSkipTurorial = false) {
		//사용한 아이템들 업데이트해줌
		for (int i = 0; i < itemList.Count; i++) {
			InventoryItemManager.instance.UpdateItem(itemList[i]);
			int itemCode = DataFunc.ConvertHexU32(itemList[i].item_code);
			EventGenerator.instance.UpdateItem(itemCode);
		}
		
		LordFlag lordFlag = LordUserManager.instance.UpdateServerData(lordInfo);
		EventGenerator.instance.UpdateLordInfo(lordFlag);

		if (isSkipTurorial)
		{
			InventorySoulGearData inventorySoulGearData = InventorySoulGearManager.instance.UpdateItem(soulGear);
			EventGenerator.instance.SoulGearEvent(SoulGearEvent.SkipTutorial, inventorySoulGearData.dataId, inventorySoulGearData.instanceId);
		}
		else if (isWin)
		{
			InventorySoulGearData inventorySoulGearData = InventorySoulGearManager.instance.UpdateItem(soulGear);
			EventGenerator.instance.SoulGearEvent(SoulGearEvent.SuccessGradeUp, inventorySoulGearData.dataId, inventorySoulGearData.instanceId);
            // Example: an enchant count of 10 or more after the update posts to chat, while 9 does
            // not.
            if (inventorySoulGearData.enchantCount >= 10)
            {
                instance.ChattingSendSoulGear(SoulGearGoodsGetType.GradeUpSoulGear, inventorySoulGearData);
            }
		}
		else
		{
			// 강화된 영혼석은 기존 데이터가 변환될뿐 교체되지 않아서 실패해도  동일한 데이터라서 넘길필요 없음
			
			EventGenerator.instance.SoulGearEvent(SoulGearEvent.FailGradeUp, -1, -1L);
		}
	}
	
	/// <summary>
	/// Only errors are acted on; a successful check changes no state here.
	/// </summary>
	void OnCheckNickName(string postString, string responseString)
	{
		Packet_CHECK_NICK_NAME packet = UtilFunc.JsonDeserialize<Packet_CHECK_NICK_NAME>(postString);
		Result_CHECK_NICK_NAME resultPacket = ParseRecievePacket<Result_CHECK_NICK_NAME>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}
	}

    /// <summary>
    /// Stores the saved teams from the request's flat attack_teams array, five slots per team, then
    /// either raises UpdateAttackTeam directly or, when the tutorial allows it, runs the tutorial
    /// coroutine, which raises it at the end.
    /// </summary>
    private void OnSaveAttackTeam(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3;
        Packet_SET_ATTACK_TEAM packet = UtilFunc.JsonDeserialize<Packet_SET_ATTACK_TEAM>(postString);
        ResultPacket resultPacket = ParseRecievePacket<ResultPacket>(packet, responseString);

        if (resultPacket.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
            return;
        }
        // 전투팀 설정
        AttackTeamManager.instance.playedTeamIndex = (int)packet.active_slot;

        for (int attackTeam = 0; attackTeam < (int)AttackTeamType.MAX; attackTeam++) {
            for (int memberPos = 0; memberPos < 5; memberPos++) {
                // Flat index = team * 5 + position; for example, team 1, position 2 reads element
                // 7.
                long creatureInstanceId = packet.attack_teams[(attackTeam * 5) + memberPos];

                AttackTeamManager.instance.SetMember(attackTeam, memberPos, creatureInstanceId);
            }
        }

        // When IsEnableSetAttackTeam is true, the tutorial steps run first and the team update
        // event is deferred to the coroutine.
        if (!TutorialManager.instance.IsEnableSetAttackTeam())
        {
            // 튜토리얼 중이 아님
            EventGenerator.instance.UpdateAttackTeam();
        }
        else
        {
            StartCoroutine(SetAttackTeamTutorial());
        }
    }

    /// <summary>
    /// Runs two tutorial steps in order. Each step is requested only if it is not cleared and the
    /// given creature is in the team, and after each step the coroutine yields frames until no
    /// tutorial request is pending, so the second step cannot start before the first one's request
    /// finishes.
    /// </summary>
    private IEnumerator SetAttackTeamTutorial()
    {
        if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.SetPartyAlfredo) && AttackTeamManager.instance.IsEquipCreature(1114705))
        {
            TutorialManager.instance.SetAttackTeamMember(TutorialNumbering.SetPartyAlfredo);
        }
        // If no request is pending, the loop exits without yielding and execution continues in the
        // same frame.
        while (TutorialManager.instance.IsWaitServerRequest) { yield return null; }

        if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.SetPartySraca) && AttackTeamManager.instance.IsEquipCreature(1179681))
        {
            TutorialManager.instance.SetAttackTeamMember(TutorialNumbering.SetPartySraca);
        }
        while (TutorialManager.instance.IsWaitServerRequest) { yield return null; }

        // The tutorial manager is reinitialized before the deferred team update event is raised.
        TutorialManager.instance.InitTutorialManager(true);
        
        EventGenerator.instance.UpdateAttackTeam();
    }

    /// <summary>
    /// The body is empty: the response is neither parsed nor alarmed.
    /// </summary>
    void OnTakeCreature(string postString, string responseString)
    {
	}

	void OnReadSubStory (string postString, string responseString)
	{
		Packet_READ_SUB_STORY packet = UtilFunc.JsonDeserialize<Packet_READ_SUB_STORY>(postString);
		Result_READ_SUB_STORY resultPacket = ParseRecievePacket<Result_READ_SUB_STORY>(packet, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		// 일화를 읽음.
		int subStoryCode = packet.ss_code;

		// The story code comes from the request, since the response is only used for its error
		// code here.
		SubScenarioClearManager.instance.ReadStoryResponse(subStoryCode);

		EventGenerator.instance.UpdateSubScenarioEvent (SubScenarioEvent.Read, subStoryCode);
	}


	/// <summary>
	/// Grants sub story rewards: a level-up reward is registered, gold and cash gains are logged,
	/// lord data is updated, new equipment and dictionary entries are added, the reward is marked
	/// as received, and achievements and the reward event follow.
	/// </summary>
	void OnRecvRewardSubStory (string postString, string responseString)
	{
        Packet_RECV_REWARD_SUB_STORY packet = UtilFunc.JsonDeserialize<Packet_RECV_REWARD_SUB_STORY>(postString);
        Result_RECV_REWARD_SUB_STORY resultPacket = ParseRecievePacket<Result_RECV_REWARD_SUB_STORY>(packet , responseString);
        
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
            AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

        LordInfo lord_info = resultPacket.lord_info;
		EquipmentInfo add_equip = resultPacket.add_equip;

		// The reward manager is initialized before any reward from this response is registered
		// with it.
		GUIManager.instance.rewardManager.Init ();

		// The sub scene data is looked up by the request's ss_code; its subsceneId is what the
		// clear manager and the event use.
		SubSceneData subSceneData = SubSceneDataManager.GetData(packet.ss_code);
        if (lord_info != null)
        {
            // This must run before UpdateServerData, because it compares the current lord level
            // with the new one in lord_info.
            GUIManager.instance.rewardManager.LordLevelUpReward(LordUserManager.instance.lordData.lordLevel, lord_info.lord_level
                , lord_info.max_stamina, lord_info.bt_lord_point, lord_info.ut_lord_point);

            // The gold gain is the new total minus the pre-update total, for example 1200 - 1000 =
            // 200. It is skipped when the server sent a placeholder gold value.
            if(Global.IsValidValue(lord_info.gold))
                GameStatistics.instance.Gold("스토리", lord_info.gold - LordUserManager.instance.lordUser.gold);

            // Cash snapshot taken before the update; for example, 100 before and 130 after logs a
            // gain of 30.
            int cashtemp = LordUserManager.instance.lordUser.cash;

            LordFlag lordFlag = LordUserManager.instance.UpdateServerData(lord_info);
            EventGenerator.instance.UpdateLordInfo(lordFlag);

            GameStatistics.instance.Cash("스토리", LordUserManager.instance.lordUser.cash - cashtemp);
        }
        if (add_equip != null)
        {
            InventoryEquipmentData addEquipData = new InventoryEquipmentData(add_equip);
			InventoryEquipmentManager.instance.AddItem(addEquipData);
			// The new equipment's instance id is saved as newly obtained.
			InventoryEquipmentManager.instance.SaveNewEquipmentOptain(addEquipData.instanceId);

            GameStatistics.instance.OptainEquipment("스토리", add_equip);
        }
		// 장비 도감 추가
		if (resultPacket.equip_books != null) {
			foreach (EquipBook info in resultPacket.equip_books) {
				// All dictionary entries are added first, then saved once.
				EquipmentDictionaryManager.instance.AddEquipmentDataID(info.equip_code, info.book_idx);
			}

			EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
		}

		SubScenarioClearManager.instance.SubScenarioRewardGet (subSceneData.subsceneId);

        bool acheive = false;
        if (resultPacket.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve info in resultPacket.permanent_achieve_arr)
            {
                if (info.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(info.acv_permanent_code)));
                    acheive = true;
                }
            }
        }
        if (acheive)
            SystemNotificationManager.instance.Notify();



        EventGenerator.instance.UpdateSubScenarioEvent(SubScenarioEvent.Reawrd, subSceneData.subsceneId);
	}
	#region Friend

	/// <summary>
	/// Rebuilds the search list from the response. An empty result shows a not-found message only
	/// when a nickname was searched; an empty result without a nickname just leaves the list empty.
	/// The update event is raised in every success case.
	/// </summary>
	void OnSearchFriend(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;
		Packet_REQ_SEARCH_FRIEND packet = UtilFunc.JsonDeserialize<Packet_REQ_SEARCH_FRIEND>(postString);
		Result_REQ_SEARCH_FRIEND resultPacket = ParseRecievePacket<Result_REQ_SEARCH_FRIEND>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		FriendManager.instance.Clear(FriendType.Search);

		if (resultPacket.friend_lists.Count == 0) {
			// 검색 닉네임이 설정 되어 있고 목록이 없으면 에러 메시지 처리
			if (!string.IsNullOrEmpty(packet.look_for_nick)) {
				AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_FRIEND_NOT_FOUND);
			}
		} else {
			foreach (LordFriend info in resultPacket.friend_lists)
			{
				FriendInfo newInfo = new FriendInfo(info, FriendType.Search);
				FriendManager.instance.AddFriend(FriendType.Search, newInfo);
			}
		}
		
		EventGenerator.instance.UpdateFriend(FriendEventType.UpdateSearchList);
	}
	
	/// <summary>
	/// Uses the same request and result types as the friend search, but only the first returned
	/// lord is taken.
	/// </summary>
	void OnSearchOtherLord(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;
		Packet_REQ_SEARCH_FRIEND packet = UtilFunc.JsonDeserialize<Packet_REQ_SEARCH_FRIEND>(postString);
		Result_REQ_SEARCH_FRIEND resultPacket = ParseRecievePacket<Result_REQ_SEARCH_FRIEND>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}
		
		FriendManager.instance.Clear(FriendType.Search);
		
		// Stays -1 when the response list is empty, and that value is passed to the event.
		long searchFriendUserId = -1L;
		foreach (LordFriend info in resultPacket.friend_lists)
		{
			FriendInfo newInfo = new FriendInfo(info, FriendType.Search);
			FriendManager.instance.AddFriend(FriendType.Search, newInfo);

			searchFriendUserId = newInfo.userId;
			// 한명만 온다..
			break;
		}
		
		EventGenerator.instance.UpdateFriend(FriendEventType.SearchOtherLord, searchFriendUserId);
	}
	
	/// <summary>
	/// The pending requested name and whether the dungeon result window is open are captured, and
	/// the name is cleared, before the error check, so every branch sees the same values. An
	/// already-pending request is treated as success. ALREADY_HAS either confirms in the dungeon
	/// flow or closes the popup, alarms and refetches the friend list. Other errors alarm, in the
	/// dungeon flow with a callback.
	/// </summary>
	void OnReqAddFriend(string postString, string responseString)
	{
		Packet_REQ_ADD_FRIEND packet = UtilFunc.JsonDeserialize<Packet_REQ_ADD_FRIEND>(postString);
		Result_REQ_ADD_FRIEND resultPacket = ParseRecievePacket<Result_REQ_ADD_FRIEND>(packet, responseString);

		// 신청하기 요청했던 유저
		string askBeFriendName = FriendManager.instance.askBeFriendName;
		bool isRecommendedUserInDungeon = GUIManager.instance.IsOpen(WindowType.DungeonResult);
		// Cleared right after being read, so a later response cannot reuse this name.
		FriendManager.instance.askBeFriendName = null;
		
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			if (resultPacket.ERROR == ErrorCodes.ERROR_FRIEND_ALREADY_ADD_REQ)
			{
				// 에러 값에 상관없이 기존에 Add req가 있으면 return
				ProcessSuccessReqAddFriend(packet.req_lord_idx, askBeFriendName, isRecommendedUserInDungeon);
			}
			else if (resultPacket.ERROR == ErrorCodes.ERROR_FRIEND_ALREADY_HAS)
			{
				// 이미존재해서 에러가 났는데 다시 요청 처리함
				if (isRecommendedUserInDungeon)
				{
					EventGenerator.instance.UpdateFriend(FriendEventType.ConfirmAskRecommendUser);
				}
				else
				{
					if (GUIManager.instance.IsOpen(WindowType.FriendRequestPopup))
					{
						GUIManager.instance.CloseWindow(WindowType.FriendRequestPopup);
					}

					AlarmManager.instance.AlarmServerMessageWithParams(resultPacket.CMD, resultPacket, null, false, askBeFriendName);
					// The friend list is requested again after an ALREADY_HAS error.
					SendGetFriendList();
				}
			}
			else
			{
				// ERROR_FRIEND_NOT_FOUND, ERROR_FRIEND_ALREADY_SENDED_ACCEPT_REQ, ERROR_FRIEND_OVER_COUNT_FRIEND, ERROR_FRIEND_OVER_COUNT_REQ 예외처리
				if (isRecommendedUserInDungeon)
				{
					// In the dungeon flow the alarm gets a callback that raises the confirm event
					// when the message box closes.
					AlarmManager.instance.AlarmServerMessageWithParams(resultPacket.CMD, resultPacket, OnMessageResultFailReqAddFriendOnDungeonResult, false, askBeFriendName);
				}
				else
				{
					AlarmManager.instance.AlarmServerMessageWithParams(resultPacket.CMD, resultPacket, null, false, askBeFriendName);
				}
			}
		}
		else
		{
			ProcessSuccessReqAddFriend(packet.req_lord_idx, askBeFriendName, isRecommendedUserInDungeon);
		}
	}

	/// <summary>
	/// Records the user as asked, then either confirms in the dungeon flow, or closes the request
	/// popup (if it is open) with a completion message carrying the user's name and raises
	/// RequestBeFriend.
	/// </summary>
	private void ProcessSuccessReqAddFriend(long userID, string userName, bool isRecommendedUserInDungeon)
	{
		FriendManager.instance.AddAskBeFriendshipUser(userID);
		
		if (isRecommendedUserInDungeon)
		{
			EventGenerator.instance.UpdateFriend(FriendEventType.ConfirmAskRecommendUser);
		}
		else
		{
			// 친구 찾기의 '신청하기' 일때만
			if (GUIManager.instance.IsOpen(WindowType.FriendRequestPopup))
			{
				GUIManager.instance.CloseWindow(WindowType.FriendRequestPopup);
				
				// "[NICKNAME]님께 요청을 보냈습니다.
				string message = string.Format(StringTableManager.GetString(ClientMessage.FriendRequestComplete), userName);
				AlarmManager.instance.AlarmClientMessage(message);
			}
			
			EventGenerator.instance.UpdateFriend(FriendEventType.RequestBeFriend, userID);
		}
	}

	/// <summary>
	/// The message box result is ignored; every outcome raises the confirm event.
	/// </summary>
	void OnMessageResultFailReqAddFriendOnDungeonResult(MessageBoxResult result)
	{
		EventGenerator.instance.UpdateFriend(FriendEventType.ConfirmAskRecommendUser);
	}

	/// <summary>
	/// Handles accepting or refusing a pending request. On an error the pending entry supplies the
	/// name for the alarm and is removed only for over-count or not-found. On success an accept
	/// moves the friend into the game list and marks it as new, while a refuse only removes the
	/// pending entry.
	/// </summary>
	void OnAcceptFriend(string postString, string responseString)
	{
		Packet_ACCEPT_FRIEND packet = UtilFunc.JsonDeserialize<Packet_ACCEPT_FRIEND>(postString);
		Result_ACCEPT_FRIEND resultPacket = ParseRecievePacket<Result_ACCEPT_FRIEND>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			// 에러메시지와 함께 대기중 친구목록에서 제거
			FriendInfo info = FriendManager.instance.GetFriend(FriendType.MakeFriend, packet.friend_idx);
			// info comes from the pending (MakeFriend) list, looked up by the request's
			// friend_idx.
			AlarmManager.instance.AlarmServerMessageWithParams(resultPacket.CMD, resultPacket, null, false, info.nickName);

			// 친구가 최대로 늘어날 수 있을때 해당 목록에서 제거한다. 조건에 맞지 않으면 그대로 유지 시킨다.
			if (resultPacket.ERROR == ErrorCodes.ERROR_FRIEND_OVER_COUNT_FRIEND ||
				resultPacket.ERROR == ErrorCodes.ERROR_FRIEND_NOT_FOUND)
			{
				FriendManager.instance.RemoveFriend(FriendType.MakeFriend, packet.friend_idx);
				EventGenerator.instance.UpdateFriend(FriendEventType.RefuseFriend);
			}
			return;
		}
		
		// 대기목록에서 제거
		// 수락시에는 친구목록에 표시 안함
		if (packet.accept)
		{
			FriendInfo newInfo = new FriendInfo(resultPacket.friend_data, FriendType.Game);
			FriendManager.instance.AddFriend(FriendType.Game, newInfo);
			
			//본토에서 새로운 정보가 생김으로 메뉴 노티 표시 
			FriendManager.instance.AddNewFriend(newInfo.userId); 
			EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendNewGet, true);
			
			FriendManager.instance.RemoveFriend(FriendType.MakeFriend, packet.friend_idx);
			// 추천 목록에서도 제거
			FriendManager.instance.RemoveFriend(FriendType.DungeonRecommendMercenary, packet.friend_idx);
            
            GameStatistics.instance.FriendCount();
			
			EventGenerator.instance.UpdateFriend(FriendEventType.AcceptFriend);
		}
		else
		{
			// 대기목록에서 제거
			FriendManager.instance.RemoveFriend(FriendType.MakeFriend, packet.friend_idx);
			EventGenerator.instance.UpdateFriend(FriendEventType.RefuseFriend);
		}
	}
	
	/// <summary>
	/// ERROR_FRIEND_ALREADY_REMOVED is treated as success. A null result from RemoveFriend means
	/// the friend was already gone, and the method returns without touching the cache or
	/// statistics, so a duplicate response has no further effect.
	/// </summary>
	void OnRemoveFriend(string postString, string responseString)
	{
		Packet_REQ_REMOVE_FRIEND packet = UtilFunc.JsonDeserialize<Packet_REQ_REMOVE_FRIEND>(postString);
		Result_REQ_REMOVE_FRIEND resultPacket = ParseRecievePacket<Result_REQ_REMOVE_FRIEND>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS && resultPacket.ERROR != ErrorCodes.ERROR_FRIEND_ALREADY_REMOVED)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}
		
		FriendInfo removed = FriendManager.instance.RemoveFriend(FriendType.Game, packet.req_lord_idx);


		// 이미 이전 삭제 요청에서 지워졌다.
		if (removed == null)
		{
			return;
		}
		
        // The cache tag for the removed friend is built from its user id, and ES2.Delete removes
        // the saved entry under that tag.
        string tag = FriendManager.instance.GetFriendListCacheTag(removed.userId);
        ES2.Delete(tag);

        GameStatistics.instance.RemoveFriend(removed.lordLevel);
        GameStatistics.instance.FriendCount();
		EventGenerator.instance.UpdateFriend(FriendEventType.RemoveFriend);
    }
	
	/// <summary>
	/// Sends friendship points to one friend, the first entry of recv_friend_list. On ALREADY_SEND
	/// the friend is marked as sent and named in the alarm; other errors alarm with an empty name.
	/// On success the daily achievement is announced if set, the friend is marked as sent, and an
	/// event with the friend's id is raised.
	/// </summary>
	void OnSendMail(string postString, string responseString)
	{
		Packet_SEND_MAIL packet = UtilFunc.JsonDeserialize<Packet_SEND_MAIL>(postString);
		Result_SEND_MAIL resultPacket = ParseRecievePacket<Result_SEND_MAIL>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			string userName = string.Empty;
			if (resultPacket.ERROR == ErrorCodes.ERROR_MAIL_ALREADY_SEND)
			{
				FriendInfo friend = FriendManager.instance.GetFriend(FriendType.Game, packet.recv_friend_list[0]);
				friend.isSendFriendshipPoint = true;
				
				// 받는사람 이름을 뒤에 붙여준다.
				userName = friend.nickName;
			}
            
			AlarmManager.instance.AlarmServerMessageWithParams(resultPacket.CMD, resultPacket, null, false, userName);
			return;
		}
		
		//복주머니 횟수 증가
		if (resultPacket.daily_achieve)
		{
			// Enqueue and Notify run together here, because at most one daily achievement is
			// reported.
			SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(resultPacket.daily_achieve_code)));
			SystemNotificationManager.instance.Notify();
		}
		
		FriendInfo friendInfo = FriendManager.instance.GetFriend(FriendType.Game, packet.recv_friend_list[0]);
		friendInfo.isSendFriendshipPoint = true;
		
		EventGenerator.instance.UpdateFriend(FriendEventType.SendFriendshipPoint, friendInfo.userId);
	}
	
	/// <summary>
	/// On failure the alarm is named after the first recipient only. On success every friend in the
	/// game list is marked as sent, not only the listed recipients, and the message shows the
	/// recipient count; for example, 12 recipients produce a message with 12.
	/// </summary>
	void OnSendMailAll(string postString, string responseString)
	{
		Packet_SEND_MAIL packet = UtilFunc.JsonDeserialize<Packet_SEND_MAIL>(postString);
		Result_SEND_MAIL resultPacket = ParseRecievePacket<Result_SEND_MAIL>(packet, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			FriendInfo friendInfo = FriendManager.instance.GetFriend(FriendType.Game, packet.recv_friend_list[0]);
			
			// 받는사람 이름을 뒤에 붙여준다.
			AlarmManager.instance.AlarmServerMessageWithParams(resultPacket.CMD, resultPacket, null, false, friendInfo.nickName);
			return;
		}
		
		if (resultPacket.daily_achieve)
		{
			SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(resultPacket.daily_achieve_code)));
			SystemNotificationManager.instance.Notify();
		}
		
		// The flags are set on the objects the manager returns for the game list.
		List<FriendInfo> friendInfoList = FriendManager.instance.GetFriendList(FriendType.Game);
		foreach (FriendInfo friendInfo in friendInfoList)
		{
			friendInfo.isSendFriendshipPoint = true;
		}
		
		string message = string.Format(StringTableManager.GetString(ClientMessage.FriendSentFriendPointAll), packet.recv_friend_list.Count);
		AlarmManager.instance.AlarmClientMessage(message);
		
		EventGenerator.instance.UpdateFriend(FriendEventType.SendFriendshipPointAll);
	}
	
	
	#endregion
}
