/*
 * Converts UTC times and second counts into localized countdown, period and history strings, and
 * decides whether regions and dungeons may be entered. It also builds creature inventory records
 * from server info lists, switches outline shaders on character materials, and applies device
 * settings such as vibration, frame rate and screen sleep. Awake and Update store the current UTC
 * time as total seconds in the static _totalSecond, refreshing it every frame.
 * PossibleEnterDungeon chains the checks: it calls PossibleEnterRegion, which defers to
 * IsPreventRegion, and then CheckDungeonClearOrRoute. Coroutines restore autorotation and the
 * sleep timeout after fixed delays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class GameRule : MonoBehaviour
{
	/// <summary>
	/// Picks the coarsest unit whose count is positive: 1 day 5 hours gives the day/hour text with
	/// 1 and 5, and 0 days 0 hours 45 minutes gives the minute text. isExpired becomes true only
	/// when days, hours and minutes are not positive and seconds are at most zero. A past
	/// destination gives all-negative components, so it reports expired with 0 seconds.
	/// </summary>
	public string GetLeftTimeString(DateTime destinationTime, out bool isExpired)
	{
		string result = string.Empty;
		// The destination is measured against UtilFunc.GetUtcNow(), so callers pass it on the same
		// UTC clock.
		TimeSpan timeSpan = destinationTime.Subtract(UtilFunc.GetUtcNow());
		isExpired = false;
		if (timeSpan.Days > 0)
		{
			result = string.Format(StringTableManager.GetString(UIText.CommonDayHourLeft), timeSpan.Days, timeSpan.Hours);
		}
		else if (timeSpan.Hours > 0)
		{
			result = string.Format(StringTableManager.GetString(UIText.CommonHourMinuteLeft), timeSpan.Hours, timeSpan.Minutes);
		}
		else if (timeSpan.Minutes > 0)
		{
			result = string.Format(StringTableManager.GetString(UIText.CommonMinuteLeft), timeSpan.Minutes);
		}
		else if (timeSpan.Seconds <= 0)
		{
			isExpired = true;
			result = string.Format(StringTableManager.GetString(UIText.CommonSecondLeft), 0);
		}
		else
		{
			result = string.Format(StringTableManager.GetString(UIText.CommonSecondLeft), timeSpan.Seconds);
		}
		return result;
	}

	/// <summary>
	/// Truncates to whole seconds and splits the value into hours, minutes and seconds, leaving out
	/// zero parts. 3725.9 becomes 3725, then 1 hour (3600), 2 minutes (120) and 5 seconds. Zero or
	/// negative input leaves every part non-positive and returns an empty string.
	/// </summary>
	public string GetRemainingTimeString(float remainingTime)
	{
		int num = (int)remainingTime;
		int num2 = num / 3600;
		num -= num2 * 3600;
		int num3 = num / 60;
		num -= num3 * 60;
		int num4 = num;
		StringBuilder stringBuilder = new StringBuilder();
		// Counts the parts already appended, so a space is written before a part only when
		// something precedes it.
		int num5 = 0;
		if (num2 > 0)
		{
			stringBuilder.Append(num2);
			stringBuilder.Append(StringTableManager.GetString(UIText.CommonHourElapsed));
			num5++;
		}
		if (num3 > 0)
		{
			if (num5 > 0)
			{
				stringBuilder.Append(" ");
			}
			stringBuilder.Append(num3);
			stringBuilder.Append(StringTableManager.GetString(UIText.CommonMinute));
			num5++;
		}
		if (num4 > 0)
		{
			if (num5 > 0)
			{
				stringBuilder.Append(" ");
			}
			stringBuilder.Append(num4);
			stringBuilder.Append(StringTableManager.GetString(UIText.CommonSecond));
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Converts the destination into seconds remaining and reuses the numeric overload.
	/// </summary>
	public string GetDestTimeString(DateTime destTime, out bool isExpired)
	{
		TimeSpan timeSpan = destTime - UtilFunc.GetUtcNow();
		return this.GetDestTimeString(timeSpan.TotalSeconds, out isExpired);
	}

	/// <summary>
	/// Formats as zero-padded "hh : mm : ss" with no cap on hours, so 90061 seconds gives "25 : 01
	/// : 01". Values at or below zero report expired and return all zeros.
	/// </summary>
	public string GetDestTimeString(double timeValue, out bool isExpired)
	{
		if (timeValue <= 0.0)
		{
			isExpired = true;
			return string.Format("00 : 00 : 00", new object[0]);
		}
		// The cast drops fractions, so 0.4 seconds shows "00 : 00 : 00" while isExpired stays
		// false.
		int num = (int)timeValue;
		int num2 = num / 3600;
		num -= num2 * 3600;
		int num3 = num / 60;
		num -= num3 * 60;
		int num4 = num;
		if (num2 < 0 || num3 < 0 || num4 < 0)
		{
			isExpired = true;
			return string.Format("00 : 00 : 00", new object[0]);
		}
		isExpired = false;
		return string.Format("{0:d2} : {1:d2} : {2:d2}", num2, num3, num4);
	}

	/// <summary>
	/// Shows only hour and minute when the destination's day, month and year all equal those of
	/// UtilFunc.GetUtcNow(). Otherwise it shows year, month and day.
	/// </summary>
	public string GetDestPeriodString(DateTime destinationTime)
	{
		if (destinationTime.Day == UtilFunc.GetUtcNow().Day)
		{
			if (destinationTime.Month == UtilFunc.GetUtcNow().Month)
			{
				if (destinationTime.Year == UtilFunc.GetUtcNow().Year)
				{
					return string.Format(StringTableManager.GetString(UIText.ShopEventHourMinute), destinationTime.Hour, destinationTime.Minute);
				}
			}
		}
		return string.Format(StringTableManager.GetString(UIText.ShopEventYearMonthDay), destinationTime.Year, destinationTime.Month, destinationTime.Day);
	}

	/// <summary>
	/// Returns the time until stamina would reach maxStamina. leftTimeUpdateStamina covers the next
	/// point and each further missing point adds updataTimeStamina. With max 100, stamina 97,
	/// interval 300 and 120 left, the result is 2 * 300 + 120 = 720. Full or over-full stamina
	/// returns 0.
	/// </summary>
	public float GetTimeForFullStamina()
	{
		float num = 0f;
		LordUser lordUser = LordUserManager.instance.lordUser;
		if (lordUser.maxStamina <= lordUser.stamina)
		{
			return 0f;
		}
		// With exactly one point missing, only the time left to the next point counts.
		if (lordUser.maxStamina - lordUser.stamina > 1)
		{
			num = (float)(lordUser.maxStamina - lordUser.stamina - 1) * lordUser.updataTimeStamina;
		}
		num += lordUser.leftTimeUpdateStamina;
		return num;
	}

	/// <summary>
	/// Compares the shared GameRule.totalSecond with pastTotalSeconds. With past 1000, now 1061 and
	/// expiredTime 60, it returns true and outputs 1061 for the caller to store as the new past
	/// time. At exactly 60 seconds elapsed it returns false because the test is strict, and the
	/// output is then 0.
	/// </summary>
	public bool IsExpiredUpdateTime(int expiredTime, double pastTotalSeconds, out double updateTotalSeconds)
	{
		double totalSecond = GameRule.totalSecond;
		if (totalSecond - pastTotalSeconds > (double)expiredTime)
		{
			updateTotalSeconds = totalSecond;
			return true;
		}
		updateTotalSeconds = 0.0;
		return false;
	}

	/// <summary>
	/// Same test as the overload above, but the caller supplies the current time instead of the
	/// shared clock.
	/// </summary>
	public bool IsExpiredUpdateTime(double currentTotalSeconds, int expiredTime, double pastTotalSeconds, out double updateTotalSeconds)
	{
		if (currentTotalSeconds - pastTotalSeconds > (double)expiredTime)
		{
			updateTotalSeconds = currentTotalSeconds;
			return true;
		}
		updateTotalSeconds = 0.0;
		return false;
	}

	/// <summary>
	/// Daily adds the scheduler's seconds until the daily reset to now. Monthly returns midnight on
	/// the first day of next month: AddMonths carries December into January of the next year. Honor
	/// returns the scheduler's PVP refresh time, and any other type returns now.
	/// </summary>
	public DateTime GetLimitTime(LimitCountPeriodType type)
	{
		DateTime result = UtilFunc.GetUtcNow();
		switch (type)
		{
		case LimitCountPeriodType.Daily:
			return result.AddSeconds((double)GameScheduler.instance.leftTimeToUpdateDailyData);
		case LimitCountPeriodType.Monthly:
			result = result.AddMonths(1);
			result = new DateTime(result.Year, result.Month, 1);
			return result;
		case LimitCountPeriodType.Honor:
			return GameScheduler.instance.refreshPVPTime;
		}
		return result;
	}

	/// <summary>
	/// Month, day, hour and minute, each two digits and colon-separated, with no year, for example
	/// 03:07:14:05.
	/// </summary>
	public string GetHistoryTimeString(DateTime time)
	{
		return string.Format("{0:d2}:{1:d2}:{2:d2}:{3:d2}", new object[]
		{
			time.Month,
			time.Day,
			time.Hour,
			time.Minute
		});
	}

	/// <summary>
	/// Copies each friend costume into a List&lt;CostumeInfo&gt; so the main overload can take it.
	/// A null list stays null.
	/// </summary>
	public InventoryCreatureData CreateDummyInventoryCreature(CreatureInfo creatureInfo, LordType lordBelongType, CostumeInfo costumeInfo, List<CostumeInfo_forFriend> retentionCostumes_forFriend, List<EquipmentInfo> equipments, List<SoulGearInfo> soulGears, List<SoulGearInfo> retentionSoulGears)
	{
		List<CostumeInfo> list = null;
		if (retentionCostumes_forFriend != null)
		{
			list = new List<CostumeInfo>();
			for (int i = 0; i < retentionCostumes_forFriend.Count; i++)
			{
				list.Add(retentionCostumes_forFriend[i]);
			}
		}
		return this.CreateDummyInventoryCreature(creatureInfo, lordBelongType, costumeInfo, list, equipments, soulGears, retentionSoulGears);
	}

	/// <summary>
	/// Builds an InventoryCreatureData and attaches its retained costumes, retained soul gears and
	/// equipment, each with a fresh instance ID. The passed info objects are modified in place:
	/// crs_idx and the idx fields are overwritten.
	/// </summary>
	public InventoryCreatureData CreateDummyInventoryCreature(CreatureInfo creatureInfo, LordType lordBelongType, CostumeInfo costumeInfo, List<CostumeInfo> retentionCostumes, List<EquipmentInfo> equipments, List<SoulGearInfo> soulGears, List<SoulGearInfo> retentionSoulGears)
	{
		// Runs first because this crs_idx is copied below into the worn costume, the equipped soul
		// gears and every equipment.
		creatureInfo.crs_idx = GameRule.instance.GenerateInstanceID();
		InventoryCreatureData inventoryCreatureData = new InventoryCreatureData(creatureInfo, lordBelongType);
		if (retentionCostumes != null)
		{
			for (int i = 0; i < retentionCostumes.Count; i++)
			{
				CostumeInfo costumeInfo2 = retentionCostumes[i];
				// Costume codes are parsed as decimal integers, while soul gear codes below are
				// read as hex. Codes with no costume data are skipped.
				int id = int.Parse(costumeInfo2.costume_code);
				CostumeData dataWithValue = CostumeDataManager.GetDataWithValue(0, id);
				if (dataWithValue == null)
				{
					continue;
				}
				// Only costumes whose data belongs to this creature are kept. Of those, the one
				// whose code equals costumeInfo's code is linked and worn.
				if (GameRule.IsSameCreature(inventoryCreatureData.id, dataWithValue.creatureId))
				{
					bool flag = false;
					if (costumeInfo != null && costumeInfo2.costume_code.CompareTo(costumeInfo.costume_code) == 0)
					{
						costumeInfo2.crs_idx = creatureInfo.crs_idx;
						flag = true;
					}
					costumeInfo2.costume_idx = GameRule.instance.GenerateInstanceID();
					InventoryCostumeData inventoryCostumeData = new InventoryCostumeData(costumeInfo2);
					inventoryCreatureData.AddRetentionCostumes(inventoryCostumeData);
					if (flag)
					{
						// Every matching costume is added to the retention list first; only the
						// matched one is then set as worn.
						inventoryCreatureData.SetCostome(inventoryCostumeData, true);
					}
				}
			}
		}
		if (retentionSoulGears != null)
		{
			// The creature's numbering is computed once and compared against the numbering of each
			// soul gear's creature.
			GameRule.CreatureNumberingInfo creatureNumbering = GameRule.GetCreatureNumbering(inventoryCreatureData.dataId);
			for (int j = 0; j < retentionSoulGears.Count; j++)
			{
				SoulGearInfo soulGearInfo = retentionSoulGears[j];
				int id2 = DataFunc.ConvertHexU32(soulGearInfo.sg_code);
				SoulGearTable data = SoulGearTableManager.GetData(id2);
				if (creatureNumbering.IsSameCreature(GameRule.GetCreatureNumbering(data.creatureId)))
				{
					bool flag2 = false;
					if (soulGears != null)
					{
						for (int k = 0; k < soulGears.Count; k++)
						{
							// Linear search of soulGears: a retained soul gear whose code appears
							// there is linked to the creature and set as equipped.
							if (soulGears[k].sg_code.CompareTo(soulGearInfo.sg_code) == 0)
							{
								soulGearInfo.crs_idx = creatureInfo.crs_idx;
								flag2 = true;
								break;
							}
						}
					}
					soulGearInfo.sg_idx = GameRule.instance.GenerateInstanceID();
					InventorySoulGearData inventorySoulGearData = new InventorySoulGearData(soulGearInfo, true);
					inventoryCreatureData.AddRetentionSoulGear(inventorySoulGearData);
					if (flag2)
					{
						inventoryCreatureData.SetSoulGear(inventorySoulGearData, true);
					}
				}
			}
		}
		if (equipments != null)
		{
			// Every equipment entry is equipped without any creature matching.
			foreach (EquipmentInfo equipmentInfo in equipments)
			{
				equipmentInfo.crs_idx = creatureInfo.crs_idx;
				equipmentInfo.equip_idx = GameRule.instance.GenerateInstanceID();
				InventoryEquipmentData equipment = new InventoryEquipmentData(equipmentInfo);
				inventoryCreatureData.SetEquipment(equipment, true);
			}
		}
		// Called after all costumes, soul gears and equipment are attached.
		inventoryCreatureData.UpdateDynamicData();
		return inventoryCreatureData;
	}

	/// <summary>
	/// The friend costume is converted by assignment. Friend equipment is copied only when the list
	/// is non-empty; otherwise null is passed. Because retentionCostumes is still a friend list,
	/// the call resolves to the overload that converts it before reaching the main builder.
	/// </summary>
	public InventoryCreatureData CreateDummyInventoryCreature(CreatureInfo creatureInfo, LordType lordBelongType, CostumeInfo_forFriend costumeInfo_forFriend, List<CostumeInfo_forFriend> retentionCostumes, List<EquipmentInfo_forFriend> equipments_forFriend, List<SoulGearInfo> soulGears, List<SoulGearInfo> retentionSoulGears)
	{
		CostumeInfo costumeInfo = costumeInfo_forFriend;
		List<EquipmentInfo> list = null;
		if (equipments_forFriend != null && equipments_forFriend.Count > 0)
		{
			list = new List<EquipmentInfo>();
			foreach (EquipmentInfo_forFriend item in equipments_forFriend)
			{
				EquipmentInfo item2 = item;
				list.Add(item2);
			}
		}
		return this.CreateDummyInventoryCreature(creatureInfo, lordBelongType, costumeInfo, retentionCostumes, list, soulGears, retentionSoulGears);
	}

	/// <summary>
	/// Vibrates only when optionShake is 1. It locks autorotation to the current landscape side,
	/// and a coroutine re-enables both sides after 3 seconds. In any other orientation the flags
	/// are left alone, but the coroutine still runs.
	/// </summary>
	public void Vibrate()
	{
		if (GameConfig.instance.optionShake != 1)
		{
			return;
		}
		UnityEngine.Handheld.Vibrate();
		if (UnityEngine.Screen.orientation == ScreenOrientation.LandscapeLeft)
		{
			UnityEngine.Screen.autorotateToLandscapeLeft = true;
			UnityEngine.Screen.autorotateToLandscapeRight = false;
		}
		else if (UnityEngine.Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			UnityEngine.Screen.autorotateToLandscapeLeft = false;
			UnityEngine.Screen.autorotateToLandscapeRight = true;
		}
		// Each call starts its own coroutine without stopping earlier ones.
		base.StartCoroutine(this.OnFinishVibrate());
	}

	private IEnumerator OnFinishVibrate()
	{
		yield return new WaitForSeconds(3f);
		UnityEngine.Screen.autorotateToLandscapeLeft = true;
		UnityEngine.Screen.autorotateToLandscapeRight = true;
		yield break;
	}

	/// <summary>
	/// Invalid IDs and IDs with no region data are rejected here, because IsPreventRegion reports
	/// missing data as not prevented.
	/// </summary>
	public static bool PossibleEnterRegion(int regionID, bool isShowAlarm = false)
	{
		if (Global.IsInvalidValue(regionID))
		{
			return false;
		}
		RegionData data = RegionDataManager.GetData(regionID);
		if (data == null)
		{
			return false;
		}
		bool flag = GameRule.IsPreventRegion(regionID, isShowAlarm);
		return !flag;
	}

	/// <summary>
	/// LostIsland, DailyDungeon and Dimension regions are blocked only until their menu unlock.
	/// InfinityDungeon also requires possibleEnter 2 and GuildRaid requires 3. Any type not listed
	/// requires possibleEnter 1. The alarm appears only when the region is blocked and isShowAlarm
	/// is set.
	/// </summary>
	public static bool IsPreventRegion(int regionID, bool isShowAlarm = false)
	{
		RegionData data = RegionDataManager.GetData(regionID);
		if (data == null)
		{
			return false;
		}
		bool flag = false;
		RegionType regionType = (RegionType)data.regionType;
		if (regionType == RegionType.LostIsland)
		{
			if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.LostIsland))
			{
				flag = true;
			}
		}
		else if (regionType == RegionType.DailyDungeon)
		{
			if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.DailyDungeon))
			{
				flag = true;
			}
		}
		else if (regionType == RegionType.InfinityDungeon)
		{
			if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.InfinityDungeon))
			{
				flag = true;
			}
			else if (data.possibleEnter != 2)
			{
				flag = true;
			}
		}
		else if (regionType == RegionType.Dimension)
		{
			if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.DimensionBreak))
			{
				flag = true;
			}
		}
		else if (regionType == RegionType.GuildRaid)
		{
			if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.Guild))
			{
				flag = true;
			}
			else if (data.possibleEnter != 3)
			{
				flag = true;
			}
		}
		else if (data.possibleEnter != 1)
		{
			flag = true;
		}
		if (flag && isShowAlarm)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ClientMessage.PreventRegionEnter), null, false);
		}
		return flag;
	}

	/// <summary>
	/// Checks run in order: a valid ID, existing dungeon data, an enterable region (with no alarm),
	/// then clear or route progress.
	/// </summary>
	public static bool PossibleEnterDungeon(int dungeonID)
	{
		if (Global.IsInvalidValue(dungeonID))
		{
			return false;
		}
		DungeonData data = DungeonDataManager.GetData(dungeonID);
		if (data == null)
		{
			return false;
		}
		if (!GameRule.PossibleEnterRegion(data.regionId, false))
		{
			return false;
		}
		if (!GameRule.CheckDungeonClearOrRoute(dungeonID))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Dimension regions, and GuildRaid dungeons that are not Scenario, always pass. Otherwise a
	/// cleared dungeon passes. If it is not cleared: no route fails, a route whose predecessor is
	/// invalid or cleared passes, and a Normal-region dungeon equal to lastDungeonId passes.
	/// </summary>
	public static bool CheckDungeonClearOrRoute(int dungeonID)
	{
		DungeonData data = DungeonDataManager.GetData(dungeonID);
		if (data == null)
		{
			return false;
		}
		RegionData data2 = RegionDataManager.GetData(data.regionId);
		if (data2 == null)
		{
			return false;
		}
		DungeonType dungeonType = (DungeonType)data.dgType;
		RegionType regionType = (RegionType)data2.regionType;
		if (regionType == RegionType.Dimension || (regionType == RegionType.GuildRaid && dungeonType != DungeonType.Scenario))
		{
			return true;
		}
		// Scenario and Boss dungeons are checked through GetDungeonIDAsMissionNo(dungeonID, 0);
		// other types use dungeonID directly. The lastDungeonId test below still compares against
		// the original dungeonID.
		int num = (dungeonType != DungeonType.Scenario && dungeonType != DungeonType.Boss) ? dungeonID : GameRule.GetDungeonIDAsMissionNo(dungeonID, 0);
		bool flag = DungeonManager.instance.isClearDungeon(num, false);
		if (!flag)
		{
			RouteData routeAtDungeonId = RouteDataManager.GetRouteAtDungeonId(num);
			if (routeAtDungeonId == null)
			{
				return false;
			}
			if (Global.IsInvalidValue(routeAtDungeonId.predgId))
			{
				return true;
			}
			if (DungeonManager.instance.isClearDungeon(routeAtDungeonId.predgId, false))
			{
				return true;
			}
			if (regionType == RegionType.Normal && DungeonManager.instance.lastDungeonId == dungeonID)
			{
				return true;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Levels 0 to 2 turn vsync off so the rate taken from MaxFrameRate governs. Any other level
	/// turns on vsync at one per frame and resets targetFrameRate to -1.
	/// </summary>
	public static void ChangeMaxFrameRate(int level)
	{
		if (level < 0 || level > 2)
		{
			UnityEngine.QualitySettings.vSyncCount = 1;
			UnityEngine.Application.targetFrameRate = -1;
		}
		else
		{
			UnityEngine.QualitySettings.vSyncCount = 0;
			UnityEngine.Application.targetFrameRate = GameRule.instance.MaxFrameRate[level];
		}
	}

	/// <summary>
	/// Returns false when the character, its ResourceTemplate, the template's materials or any
	/// renderer is missing, and true otherwise, even if nothing changed. Edits go to
	/// sharedMaterials, so every renderer using those material assets is affected.
	/// </summary>
	public static bool CharacterOutlineOnOff(GameObject character, bool isOn, ResourceTemplate.MaterialMode materialMode)
	{
		if (character == null)
		{
			return false;
		}
		ResourceTemplate component = character.GetComponent<ResourceTemplate>();
		if (component == null || component.materials == null)
		{
			return false;
		}
		Renderer[] componentsInChildren = character.GetComponentsInChildren<Renderer>();
		if (componentsInChildren == null || componentsInChildren.Length <= 0)
		{
			return false;
		}
		foreach (Renderer renderer in componentsInChildren)
		{
			foreach (Material material in renderer.sharedMaterials)
			{
				if (ResourceManager.IsChangableForOutline(renderer, material))
				{
					string text = material.name;
					text = text.Replace(" (Instance)", string.Empty);
					text = text.ToLower();
					// Names are compared after " (Instance)" is stripped and the text is
					// lowercased. A "soul" material is matched against the template entry
					// containing "weapon".
					bool flag = text.IndexOf("soul") >= 0;
					bool flag2 = text.IndexOf("wing") >= 0;
					if (flag)
					{
						text = "weapon";
					}
					// Takes the first template entry whose lowercased name contains the normalized
					// text.
					MaterialInfo materialInfo = Array.Find<MaterialInfo>(component.materials, (MaterialInfo e) => e.materialName.ToLower().Contains(text));
					if (materialInfo != null)
					{
						bool flag3 = material.shader.name.Contains("Outline");
						// Wing materials re-enter this branch even when already outlined. Other
						// outlined materials are left as they are when turning on.
						if (!flag3 || flag2)
						{
							if (isOn)
							{
								if (GameRule.IsEnableUVAnimationNode(material.name))
								{
									material.shader = Shader.Find("MatCap/Vertex/Textured Multiply with Outline and UV");
								}
								else
								{
									material.shader = Shader.Find("MatCap/Vertex/Textured Multiply with Outline");
								}
								if (material.HasProperty("_Outline"))
								{
									component.ApplyEquipMaterialOutLineWidth(material, materialInfo.outlineWidth[(int)materialMode]);
								}
								if (material.HasProperty("_OutlineScale") && !flag)
								{
									// GUI mode uses a fixed multiple of modelScaleMultiInLobby.
									// Other modes divide the world x scale by the template's
									// outlineScale. Soul materials skip this property.
									float value = (materialMode != ResourceTemplate.MaterialMode.GUI) ? (character.transform.lossyScale.x / component.outlineScale) : (GameDefs.modelScaleMultiInLobby * 0.002501257f);
									material.SetFloat("_OutlineScale", value);
								}
								if (material.HasProperty("_OutlineColor"))
								{
									component.ApplyEquipMaterialOutLineColor(material, materialInfo.outlineColor);
								}
								// Skips the turn-off step below for a material just switched on.
								continue;
							}
						}
						if (flag3 && !isOn)
						{
							material.shader = Shader.Find("MatCap/Vertex/Textured Multiply");
						}
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// True only when the lowercased name contains "weapon" or "wing" and contains neither "mon"
	/// nor "lord" as substrings. "Weapon_Sword" gives true and "Lord_Weapon_01" gives false.
	/// </summary>
	public static bool IsEnableUVAnimationNode(string nodeName)
	{
		if (string.IsNullOrEmpty(nodeName))
		{
			return false;
		}
		string text = nodeName.ToLower();
		if (text.IndexOf("weapon") < 0 && text.IndexOf("wing") < 0)
		{
			return false;
		}
		if (text.IndexOf("mon") >= 0)
		{
			return false;
		}
		if (text.IndexOf("lord") >= 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// For English only, replaces every "th" in the formatted text by last digit: 21 becomes 21st
	/// and 3 becomes 3rd. Ranks ending in 11, 12 or 13 (mod 100) keep "th", so 112 stays 112th.
	/// </summary>
	public string GetRankingString(int rank)
	{
		string text = string.Format(StringTableManager.GetString(UIText.RankInteger), rank);
		if (GameConfig.instance.language == VALRITOLanguage.English)
		{
			int num = rank % 100;
			if (num != 11 && num != 12 && num != 13)
			{
				int num2 = rank % 10;
				if (num2 == 1)
				{
					text = text.Replace("th", "st");
				}
				else if (num2 == 2)
				{
					text = text.Replace("th", "nd");
				}
				else if (num2 == 3)
				{
					text = text.Replace("th", "rd");
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Seeds _totalSecond, the UTC ticks expressed in seconds since DateTime.MinValue, before the
	/// first Update runs.
	/// </summary>
	private void Awake()
	{
		GameRule._totalSecond = new TimeSpan(UtilFunc.GetUtcNow().Ticks).TotalSeconds;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Refreshes the shared seconds value once per frame.
	/// </summary>
	private void Update()
	{
		GameRule._totalSecond = new TimeSpan(UtilFunc.GetUtcNow().Ticks).TotalSeconds;
	}

	public static bool IsEnableAllStrategies(Character strategyCaster, Character strategyTarget)
	{
		// Evaluated left to right and stops at the first failure. It requires a caster with a
		// camp, a co-op advantage, and Advantage for job, moving type and attack direction.
		return !(strategyCaster == null) && !(strategyCaster.camp == null) && strategyCaster.camp.CanGetCoopPlayAdvantage(strategyCaster, strategyTarget) && GameRule.CompareJobAdvantage(strategyCaster, strategyTarget) == BattleAdvantageType.Advantage && GameRule.CompareMovingTypeAdvantage(strategyCaster) == BattleAdvantageType.Advantage && GameRule.CompareAttackDirectionAdvantage(strategyCaster, strategyTarget) == BattleAdvantageType.Advantage;
	}

	/// <summary>
	/// Ignores null or destroyed characters and handles only Player and Monster types. A Player or
	/// PVPMonster instance plays its death voice. A Player or Monster caster from another camp
	/// gains a kill count and its kill-enemy timing skill. Then every other live member of the
	/// killed character's camp gains an ally-killed count and timing skill.
	/// </summary>
	public static void CheckKillPrecondition(Character killedCharacter)
	{
		if (killedCharacter == null)
		{
			return;
		}
		if (killedCharacter.Destroyed)
		{
			return;
		}
		if (killedCharacter.characterType == CharacterType.Player || killedCharacter.characterType == CharacterType.Monster)
		{
			if (killedCharacter is Player || killedCharacter is PVPMonster)
			{
				JPVoiceTableManager.instance.PlayJPVoice(killedCharacter.data.id, JPVoiceType.Death);
			}
			Character caster = killedCharacter.stats.tsi.caster;
			if (caster != null)
			{
				if (caster.characterType == CharacterType.Player || caster.characterType == CharacterType.Monster)
				{
					if (caster.camp.campType != killedCharacter.camp.campType)
					{
						caster.effects.IncreaseConditionCount(EffectConditionType.PerKillEnemy, 1);
						caster.CastOtherTimingSkill(caster.assets.tile, CastOtherSkillTiming.KillEnemy);
					}
				}
			}
			foreach (Character character in killedCharacter.camp)
			{
				if (!(character == null))
				{
					if (!character.Destroyed)
					{
						if (character != killedCharacter)
						{
							character.effects.IncreaseConditionCount(EffectConditionType.PerAllyKilled, 1);
							character.CastOtherTimingSkill(character.assets.tile, CastOtherSkillTiming.AllyIsKilled);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Scans effect slots 0 to 3 and appends the effects whose precondition byte equals the given
	/// type. A null list or skill returns at once, before any clearing. Passing clearEffectList as
	/// false lets callers collect effects across several skills.
	/// </summary>
	public static void GetEffectListWithPrecondition(SkillData skillData, EffectConditionType partyMemberIdOnlyPlayerParty, List<SkillEffectTable> effectListWithPrecondition, bool clearEffectList = true)
	{
		if (effectListWithPrecondition == null)
		{
			return;
		}
		if (skillData == null)
		{
			return;
		}
		if (clearEffectList)
		{
			effectListWithPrecondition.Clear();
		}
		for (int i = 0; i < 4; i++)
		{
			SkillEffectTable effectWithIndex = SkillDataManager.GetEffectWithIndex(skillData, i);
			if (effectWithIndex != null)
			{
				if (effectWithIndex.precondition == (byte)partyMemberIdOnlyPlayerParty)
				{
					effectListWithPrecondition.Add(effectWithIndex);
				}
			}
		}
	}

	/// <summary>
	/// Returns the job that beats the given one: Paper gives Scissors, Rock gives Paper and
	/// Scissors gives Rock. Any other job gives None.
	/// </summary>
	public static JobType GetAdvantageJopType(JobType jobType)
	{
		JobType result = JobType.None;
		switch (jobType)
		{
		case JobType.Paper:
			result = JobType.Scissors;
			break;
		case JobType.Rock:
			result = JobType.Paper;
			break;
		case JobType.Scissors:
			result = JobType.Rock;
			break;
		}
		return result;
	}

	/// <summary>
	/// The first creature is accepted whatever its power because result starts null. Ties keep the
	/// earlier creature, and an empty list returns null.
	/// </summary>
	public static InventoryCreatureData GetBestCombatPowerCreature(List<InventoryCreatureData> creatureList)
	{
		int num = 0;
		InventoryCreatureData result = null;
		for (int i = 0; i < creatureList.Count; i++)
		{
			int combatPower = GameRule.GetCombatPower(creatureList[i]);
			if (result == null || num < combatPower)
			{
				num = combatPower;
				result = creatureList[i];
			}
		}
		return result;
	}

	/// <summary>
	/// -1 cancels any pending revert and keeps the screen awake. -2 restores the system setting,
	/// either now or after the 30-second coroutine. Other values do nothing.
	/// </summary>
	public void SetScreenSleepTimeOut(int option, bool immediate = false)
	{
		if (option == -1)
		{
			if (this.revertToSystemSetting != null)
			{
				base.StopCoroutine(this.revertToSystemSetting);
				this.revertToSystemSetting = null;
			}
			Screen.sleepTimeout = -1;
		}
		else if (option == -2)
		{
			if (immediate)
			{
				Screen.sleepTimeout = -2;
			}
			else
			{
				this.revertToSystemSetting = base.StartCoroutine(this.RevertToSystemSetting());
			}
		}
	}

	private IEnumerator RevertToSystemSetting()
	{
		// Uses realtimeSinceStartup, so the 30 seconds are not affected by Time.timeScale. It
		// polls once per frame.
		float waitUntil = Time.realtimeSinceStartup + 30f;
		while (Time.realtimeSinceStartup < waitUntil)
		{
			yield return null;
		}
		Screen.sleepTimeout = -2;
		yield break;
	}

	/// <summary>
	/// Two numberings match when group and numbering are equal. Job types may differ unless either
	/// one is JobType.Max, and jobLevel is ignored.
	/// </summary>
	public struct CreatureNumberingInfo
	{
		public bool IsSameCreature(GameRule.CreatureNumberingInfo otherNumbering)
		{
			if (this.jobType != otherNumbering.jobType)
			{
				if (this.jobType == JobType.Max || otherNumbering.jobType == JobType.Max)
				{
					return false;
				}
			}
			return this.creatureGroupType == otherNumbering.creatureGroupType && this.numbering == otherNumbering.numbering;
		}

		public CreatureGroupType creatureGroupType;

		public JobType jobType;

		public int numbering;

		public byte jobLevel;
	}

	/// <summary>
	/// Pairs a dungeon ID with a numbering value.
	/// </summary>
	public struct MonsterNumberingInfo
	{
		public int dungeonID;

		public int numbering;
	}
}
