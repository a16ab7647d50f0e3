/*
 * Tracks, for each package-shop sale popup, whether it may be shown, builds the data its window
 * displays, opens that window, and keeps the per-popup state in an encrypted JSON file with one
 * file per game server and lord. CheckAndShowPopup gets the event controls for a scene and
 * refreshes each popup's state through GetPopupShowDataWithReset and ResetPopupShowData. It then
 * applies IsPassedPopupShowCondition and IsPassedPopupEventCondition, and OpenGUI fills a window
 * from GeneratePackageSaleData and GeneratePackageProductDatas. Once a popup is shown,
 * UpdatePopupShowData records it and saves the file. Expiry times come from server records merged
 * by SetPopupShowServerData. The state list is loaded lazily by the instance getter, and each save
 * writes a temp file that FlushSaveFile renames over the real file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PackageShopManager
{
	/// <summary>
	/// Persisted state for one popup id. lastShowTicks of 0 means no show has been recorded since
	/// the last reset. expiryShowTicks of 0 means no server expiry is known, and an expiry of 0
	/// never blocks a popup.
	/// </summary>
	public class PopupShowData
	{
		public int popupId;
		public bool dontShowAgainToday;
		public bool canShowAgainInLobby;
		public int showCount;
		/// <summary>
		/// Local DateTime.Now ticks taken when UpdatePopupShowData counts a show;
		/// ResetPopupShowData measures the refresh boundary from this value.
		/// </summary>
		public long lastShowTicks;
		/// <summary>
		/// Copied from _popupShowServerDatas; compared against DateTime.Now.Ticks for daily-limited
		/// popups that have showDays set.
		/// </summary>
		public long expiryShowTicks;
	}

	/// <summary>
	/// Root object of the save file. fileFormatVersion is initialized from the constant, so every
	/// new save carries the current version, and LoadPopupDataFromFile rejects any other value.
	/// </summary>
	public class PopupData
	{
		public List<PackageShopManager.PopupShowData> popupShowDatas;
		public int fileFormatVersion = FILE_FORMAT_VERSION;
	}

	/// <summary>
	/// Expiry derived from a server record. It is held in memory only and is never written to the
	/// save file.
	/// </summary>
	public class PopupShowServerData
	{
		public int popupId;
		public long expiryShowTicks;
	}

	#region 세이브 경로 및 파일 포멧 버전 정의

	/// <summary>
	/// {0} is the hash of the game server URL and {1} is the lord id, so each server and lord pair
	/// gets its own save file.
	/// </summary>
	private static readonly string SAVE_FILE_PATH_FORMAT = Global.defaultDataPath + "/{0}.{1}.PackageShop.json";
	/// <summary>
	/// Appended to the full save path, so the temp file sits beside the real one with ".temp" after
	/// ".json".
	/// </summary>
	private static readonly string TEMP_FILE_EXT = ".temp";
	/// <summary>
	/// A loaded file whose version differs from this value is treated as corrupt, deleted, and
	/// replaced by an empty list.
	/// </summary>
	private static readonly int FILE_FORMAT_VERSION = 6;

	#endregion

	/// <summary>
	/// Holds the date string of the last time the lobby group window was opened. The property
	/// getter reloads it from ES2 whenever Global.IsInvalidValue reports it, and the setter writes
	/// it back.
	/// </summary>
	public string _packageGroupLastShowTime = string.Empty;
	/// <summary>
	/// Null until LoadPopupDataFromFile runs; the instance getter treats null as "not loaded yet".
	/// </summary>
	private List<PackageShopManager.PopupShowData> _popupShowDatas;
	/// <summary>
	/// Null until the first SetPopupShowServerData call; every lookup returns expiry 0 while it is
	/// null.
	/// </summary>
	private List<PackageShopManager.PopupShowServerData> _popupShowServerDatas;

	/// <summary>
	/// Recomputed on every access from the current server URL and lord id, so it needs
	/// LordUserManager's lordData to be available.
	/// </summary>
	private string SaveFilePath {
		get { return string.Format(PackageShopManager.SAVE_FILE_PATH_FORMAT, NetworkDefine.urlGameServer.GetHashCode(), LordUserManager.instance.lordData.lordID); }
	}

	public string packageGroupLastShowTime {
		get {
			// Reads the stored string only while the cached value is invalid; a missing ES2 entry
			// yields an empty string, which CheckAndShowPopup treats as never shown.
			if(Global.IsInvalidValue(_packageGroupLastShowTime)) {
				string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "packageGroupLastShowTime");
				_packageGroupLastShowTime = ES2.Exists(filePath) ? ES2.Load<string>(filePath) : string.Empty;
			}

			return _packageGroupLastShowTime;
		}

		set {
			// An unchanged value skips the ES2 write entirely.
			if(_packageGroupLastShowTime == value) {
				return;
			}
			_packageGroupLastShowTime = value;

			string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "packageGroupLastShowTime");
			ES2.Save(_packageGroupLastShowTime, filePath);
		}
	}

	/// <summary>
	/// Private so that the static _instance below is the only object.
	/// </summary>
	private PackageShopManager() {
	}

	/// <summary>
	/// Created eagerly, but its state is loaded on first access through the getter below, once lord
	/// data is expected to exist.
	/// </summary>
	private static readonly PackageShopManager _instance = new PackageShopManager();
	public static PackageShopManager instance {
		get {
			// LoadPopupDataFromFile always assigns a non-null list in its finally block, so this
			// load runs at most once unless it is called directly.
			if(_instance._popupShowDatas == null) {
				_instance.LoadPopupDataFromFile();
			}

			return _instance;
		}
	}

	#region Common

	/// <summary>
	/// 팝업을 화면에 표시하고자 하는 장소에서 호출한다.
	/// 호출만으로 필요한 조건을 검사하여 팝업 표시 여부를 결정하며, 표시할 팝업이 없을 경우에는 호출자에서 별다른 Handling 없이 후속처리를 계속 진행할 수 있다.
	/// </summary>
	public bool CheckAndShowPopup(PackageShopPopupSceneType sceneType, WindowGUI.OnCloseHandler onClosePopup = null) {
		// No controls for the scene returns false, and the caller simply continues.
		PackageEventControl[] packageEventControls = PackageEventControlManager.instance.GetAllPackageEventControlBySceneType(sceneType);
		if(packageEventControls.Length == 0) {
			return false;
		}
		PackageShopManager.PopupShowData tgtPopupShowData = null;

		// Only LOBBY has a case, so every other scene type falls through to false.
		switch(sceneType) {
			case PackageShopPopupSceneType.LOBBY: {
				// An empty string means the group window has never been recorded as shown.
				if(packageGroupLastShowTime != string.Empty) {
					DateTime cachedTime = DateTime.Parse(packageGroupLastShowTime);
					// Each of day, month and year is compared separately against now. When all
					// three are at least today's, the group window counts as already shown today,
					// and the group window is skipped.
					if(cachedTime.Day >= DateTime.Now.Day && cachedTime.Month >= DateTime.Now.Month && cachedTime.Year >= DateTime.Now.Year) {
						// In the already-shown case only the INVENTORY_FULL_POTION_SHOP popup is
						// considered, and the first control matching it decides the result. Each
						// control visited on the way gets its state created or reset in memory.
						for(int i = 0; i < packageEventControls.Length; i++) {
							tgtPopupShowData = GetPopupShowDataWithReset(packageEventControls[i]);
							if(tgtPopupShowData.popupId == (int) PackageShopPopupId.INVENTORY_FULL_POTION_SHOP) {
								if(!IsPassedPopupShowCondition(tgtPopupShowData, packageEventControls[i])) {
									return false;
								}
								PackagePopUpTable tgtPackagePopUpTable = PackagePopUpTableManager.GetData(tgtPopupShowData.popupId);
								if(tgtPackagePopUpTable == null) {
									return false;
								}
								return OpenGUI(tgtPopupShowData, tgtPackagePopUpTable, onClosePopup, true);
							}
						}
						// No control targeted the level-up popup.
						return false;
					}
				}

				// Stored before opening, so a later lobby call on the same day takes the branch
				// above.
				packageGroupLastShowTime = DateTime.Now.ToLongDateString();
				// The close handler is attached after OpenWindow has been called on the returned
				// window.
				PackageShopGroupGUI packageGroupWindow = GUIManager.instance.OpenAndReturnWindow(WindowType.PackageShopGroupGUI) as PackageShopGroupGUI;
				packageGroupWindow.OpenWindow();
				packageGroupWindow.OnCloseEvent += onClosePopup;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the stored entry for the control's target popup, first resetting it if its refresh
	/// time has passed. A missing entry is created zeroed, with the server expiry if one is known.
	/// A null list or a null control returns null.
	/// </summary>
	public PackageShopManager.PopupShowData GetPopupShowDataWithReset(PackageEventControl popupEventData) {
		if(_popupShowDatas == null) {
			return null;
		}
		if(popupEventData == null) {
			return null;
		}

		PackageShopManager.PopupShowData popupShowData = _popupShowDatas.Find((PackageShopManager.PopupShowData e) => {
			return e.popupId == popupEventData.targetpopupId;
		});
		if(popupShowData != null) {
			ResetPopupShowData(popupShowData, popupEventData);
		} else {
			popupShowData = new PackageShopManager.PopupShowData();
			popupShowData.popupId = popupEventData.targetpopupId;
			popupShowData.dontShowAgainToday = false;
			popupShowData.canShowAgainInLobby = false;
			popupShowData.showCount = 0;
			popupShowData.lastShowTicks = 0;
			popupShowData.expiryShowTicks = GetExpiryShowTicks(popupShowData.popupId);
			// Added only in memory; it reaches disk on the next SavePopupDataToFile.
			_popupShowDatas.Add(popupShowData);
		}
		return popupShowData;
	}

	private void ResetPopupShowData(PackageShopManager.PopupShowData popupShowData, PackageEventControl popupEventData) {
		// Nothing to reset: either no show has been recorded, or a reset already ran and cleared
		// the ticks.
		if(popupShowData.lastShowTicks == 0) {
			return;
		}

		DateTime nowDateTime = DateTime.Now;
		// The stored ticks carry no Kind, so they are read with the Kind of the current local
		// time.
		DateTime lastShowDateTime = new DateTime(popupShowData.lastShowTicks, nowDateTime.Kind);
		// 11:30 AM - 12:02 PM 이라는 기준점에서, 12:02 PM를 오늘로 볼 것인지 아니면 11:30 AM를 오늘로 볼 것인지에 대해 12:02 PM를 오늘로 보아야 한다고 논의
		DateTime refreshDateTime = new DateTime(lastShowDateTime.Year, lastShowDateTime.Month, lastShowDateTime.Day, 0, 0, 0, lastShowDateTime.Kind).AddMinutes(EventManager.instance.midnightOffsetMinute);
		if(refreshDateTime.CompareTo(lastShowDateTime) <= 0) {
			refreshDateTime = refreshDateTime.AddDays(1);
		}

		// Before the refresh point the entry is left untouched.
		if(nowDateTime.CompareTo(refreshDateTime) >= 0) {
			popupShowData.dontShowAgainToday = false;
			popupShowData.canShowAgainInLobby = false;
			// DailyLimit always zeroes the count. MonthlyLimit zeroes it only when the month or
			// year changed since the last show. Other limit types keep their count across days.
			switch((PackageShopPopupLimitType) popupEventData.showType) {
				case PackageShopPopupLimitType.DailyLimit:
					popupShowData.showCount = 0;
					break;
				case PackageShopPopupLimitType.MonthlyLimit:
					if(lastShowDateTime.Year != nowDateTime.Year || lastShowDateTime.Month != nowDateTime.Month) {
						popupShowData.showCount = 0;
					}
					break;
			}
			// Clearing the ticks makes later resets no-ops until UpdatePopupShowData records
			// another show.
			popupShowData.lastShowTicks = 0;
			// Re-reads the server expiry, which may have arrived since the entry was created.
			popupShowData.expiryShowTicks = GetExpiryShowTicks(popupShowData.popupId);
		}
	}

	/// <summary>
	/// Decides automatic display. The level-up inventory popup has its own path, and every other
	/// popup is checked against its dismissal flags, show count and re-show probability.
	/// </summary>
	private bool IsPassedPopupShowCondition(PackageShopManager.PopupShowData popupShowData, PackageEventControl popupEventData) {
		// Needs the event conditions, no prior show, and a lord level equal to one of the first
		// six level-up reward thresholds.
		if(popupShowData.popupId == (int) PackageShopPopupId.INVENTORY_FULL_POTION_SHOP) {
			if(!IsPassedPopupEventCondition(popupShowData, popupEventData)) {
				return false;
			}

			// LevelUp 패키지는 순수 레벨에 의존하기에 Show 횟수를 레벨 달성 만큼 가질 필요가 없다.
			if(popupShowData.showCount >= 1) {
				return false;
			}

			// 레벨업 패키지를 통해 보상 받지 않은 레벨업 보상이 1개라도 있다면 0%의 확률로도 항상 패키지는 레벨업 시점에 보여져야 한다.
			bool packageConditionPassed = false;
			// Only indices 0 to 5 are read. For example, lord level 10 passes if any of those six
			// entries has levelAchieve 10.
			for(int i = 0 ; i < 6 ; i++) {
				int nextLevel = LvUpRewardManager.GetDataAtIndex(i).levelAchieve;
				if(LordUserManager.instance.lordData.lordLevel == nextLevel) {
					packageConditionPassed = true;
					break;
				}
			}
			if(!packageConditionPassed) {
				return false;
			}
		} else {
			// A popup the user dismissed for today, or one moved to a lobby button, is not shown
			// automatically again until ResetPopupShowData clears these flags.
			if(popupShowData.dontShowAgainToday) {
				return false;
			}
			if(popupShowData.canShowAgainInLobby) {
				return false;
			}
			if(!IsPassedPopupEventCondition(popupShowData, popupEventData)) {
				return false;
			}
			// The first show needs no roll. Later shows need a count below showNum and a passed
			// roll at showReshowrate. With showNum 3, count 2 rolls and count 3 fails.
			if(popupShowData.showCount >= 1) {
				if(popupShowData.showCount >= popupEventData.showNum) {
					return false;
				} else {
					if(!UtilFunc.PassProbability(popupEventData.showReshowrate)) {
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Each configured condition is applied only when Global.IsValidValue accepts its field, and
	/// the first failing condition returns false. The button path reuses this check too.
	/// </summary>
	public bool IsPassedPopupEventCondition(PackageShopManager.PopupShowData popupShowData, PackageEventControl popupEventData) {
		// For the level-up popup, an applied level-up package with unclaimed rewards skips every
		// later check, purchasability included.
		if(popupShowData.popupId == (int) PackageShopPopupId.INVENTORY_FULL_POTION_SHOP && GameRule.IsLevelupPackageApplied() && GameRule.IsReceivedAllLevelupPackageReward() == false) {
			return true;
		}

		// 전제 조건
		if(!this.CheckPurchasability(popupShowData.popupId)) {
			return false;
		}

		// For a daily-limited popup with showDays set, a known expiry at or before now blocks it.
		// An expiry of 0 never blocks.
		if(popupEventData.showType == (int) PackageShopPopupLimitType.DailyLimit && popupEventData.showDays > 0) {
			if (popupShowData.expiryShowTicks != 0 && popupShowData.expiryShowTicks <= DateTime.Now.Ticks) {
				return false;
			}
		}

		// conditionDungeonchecktype
		if(Global.IsValidValue(popupEventData.conditionDungeonchecktype) && Global.IsValidValue(popupEventData.conditionDungeonId)) {
			// Type 0 requires the dungeon to have been played, type 1 cleared, and type 2
			// clear-failed. Any other type adds no requirement.
			if(popupEventData.conditionDungeonchecktype == 0) {
				if(!DungeonManager.instance.IsPlayedDungeon(popupEventData.conditionDungeonId)) {
					return false;
				}
			} else if(popupEventData.conditionDungeonchecktype == 1) {
				if(!DungeonManager.instance.isClearDungeon(popupEventData.conditionDungeonId)) {
					return false;
				}
			} else if(popupEventData.conditionDungeonchecktype == 2) {
				if(!DungeonManager.instance.IsClearFailedDungeon(popupEventData.conditionDungeonId)) {
					return false;
				}
			}
		}

		// conditionTotalcash
		if(Global.IsValidValue(popupEventData.conditionTotalcash) && ShopManager.instance.totalTier < popupEventData.conditionTotalcash) {
			return false;
		}

		// conditionTotalcashMonth
		if(Global.IsValidValue(popupEventData.conditionTotalcashMonth) && ShopManager.instance.monthTier < popupEventData.conditionTotalcashMonth) {
			return false;
		}

		// conditionLordLvOver
		if(Global.IsValidValue(popupEventData.conditionLordLvOver) && LordUserManager.instance.lordData.lordLevel < popupEventData.conditionLordLvOver) {
			return false;
		}

		// conditionLordLvBelow
		if(Global.IsValidValue(popupEventData.conditionLordLvBelow) && LordUserManager.instance.lordData.lordLevel > popupEventData.conditionLordLvBelow) {
			return false;
		}

		// conditionCreatureId
		if(Global.IsValidValue(popupEventData.conditionCreatureId) && InventoryCreatureManager.instance.GetItemAsSameCreature(popupEventData.conditionCreatureId) == null && InventoryMonsterManager.instance.GetItemAsSameDataID(popupEventData.conditionCreatureId) == null) {
			return false;
		}

		// conditionCreatureLv
		if(Global.IsValidValue(popupEventData.conditionCreatureLv)) {
			// Passes if any owned creature reaches the required level; used creatures are not
			// searched here.
			bool currentGrade = false;
			foreach(InventoryCreatureData inventoryCreatureData in InventoryCreatureManager.instance.items) {
				if(inventoryCreatureData.level >= popupEventData.conditionCreatureLv) {
					currentGrade = true;
					break;
				}
			}
			if(!currentGrade) {
				return false;
			}
		}

		// conditionCreatureRank
		if(Global.IsValidValue(popupEventData.conditionCreatureRank)) {
			bool currentGrade = false;
			foreach(InventoryCreatureData inventoryCreatureData in InventoryCreatureManager.instance.items) {
				if(inventoryCreatureData.grade >= popupEventData.conditionCreatureRank) {
					currentGrade = true;
					break;
				}
			}
			if(!currentGrade) {
				return false;
			}
		}

		// conditionEquipType
		if(Global.IsValidValue(popupEventData.conditionEquipType)) {
			// Type 0 needs any non-set piece and type 1 any set piece. The search covers items
			// first and then usedItems. Any other type value never matches, so the popup fails.
			bool currentCheck = false;
			// conditionEquipType 0 : 일반, 1 : 세트
			foreach(InventoryEquipmentData inventoryEquipmentData in InventoryEquipmentManager.instance.items) {
				if(inventoryEquipmentData.isSetEquip()) {
					if(popupEventData.conditionEquipType == 1) {
						currentCheck = true;
					}
				} else {
					if(popupEventData.conditionEquipType == 0) {
						currentCheck = true;
					}
				}

				if(currentCheck) {
					break;
				}
			}
			if(!currentCheck) {
				foreach(InventoryEquipmentData inventoryEquipmentData in InventoryEquipmentManager.instance.usedItems) {
					if(inventoryEquipmentData.isSetEquip()) {
						if(popupEventData.conditionEquipType == 1) {
							currentCheck = true;
						}
					} else {
						if(popupEventData.conditionEquipType == 0) {
							currentCheck = true;
						}
					}

					if(currentCheck) {
						break;
					}
				}
			}
			if(!currentCheck) {
				return false;
			}
		}

		// conditionEquipQuality
		if(Global.IsValidValue(popupEventData.conditionEquipQuality)) {
			// Passes if any piece in items or usedItems has quality at or above the threshold.
			bool currentGrade = false;
			foreach(InventoryEquipmentData inventoryEquipmentData in InventoryEquipmentManager.instance.items) {
				if(inventoryEquipmentData.data.quality >= popupEventData.conditionEquipQuality) {
					currentGrade = true;
					break;
				}
			}
			if(!currentGrade) {
				foreach(InventoryEquipmentData inventoryEquipmentData in InventoryEquipmentManager.instance.usedItems) {
					if(inventoryEquipmentData.data.quality >= popupEventData.conditionEquipQuality) {
						currentGrade = true;
						break;
					}
				}
			}
			if(!currentGrade) {
				return false;
			}
		}

		// conditionCountry
		if(Global.IsValidValue(popupEventData.conditionCountry) && (int)NetworkManager.instance.GetCountry() != popupEventData.conditionCountry) {
			return false;
		}

		// conditionPurchasecheckType
		if(Global.IsValidValue(popupEventData.conditionPurchasecheckType) && Global.IsValidValue(popupEventData.conditionPurchasecheckId)) {
			int totalProductCount;
			// The count is the number of products in the checked group for which
			// IsEnableDailyPurchase is false. An empty group fails outright.
			int checkedPurchaseCount = this.GetPurchaseLimitedPackageProductCount(popupEventData.conditionPurchasecheckId, out totalProductCount);
			if(totalProductCount == 0) {
				return false;
			}

			if(popupEventData.conditionPurchasecheckType == 0) {
				// 모든 패키지 ID들이 구매되어 있어야 할 경우에 구매된 개수가 이벤트 체크 패키지 ID 갯수와 다르다면 이벤트 체크에 실패한다.
				if(checkedPurchaseCount < totalProductCount) {
					return false;
				}
			} else if(popupEventData.conditionPurchasecheckType == 1) {
				// 패키지 ID가 하나라도 구매 되어 있어야 할 경우에 패키지 ID 중 하나라도 구매 이력이 없으면 이벤트 체크에 실패한다.
				if(checkedPurchaseCount < 1) {
					return false;
				}
			} else if(popupEventData.conditionPurchasecheckType == 2) {
				// 패키지 ID 중 구매한 이력이 하나도 없어야 하는 경우에 패키지 ID 중 하나라도 구매 이력이 존재한다면 이벤트 체크에 실패한다.
				if(checkedPurchaseCount > 0) {
					return false;
				}
			}
		}

		// conditionMonthlydelivery
		if(Global.IsValidValue(popupEventData.conditionMonthlydelivery)) {
			// 0 : 정기배달 적용상태일 때 표시, 1 : 정기배달 미 적용상태일 때 표시
			if(popupEventData.conditionMonthlydelivery == 0) {
				if(LordUserManager.instance.lordUser.monthlyDeliveryRemainCount <= 0) {
					return false;
				}
			} else if(popupEventData.conditionMonthlydelivery == 1) {
				if(LordUserManager.instance.lordUser.monthlyDeliveryRemainCount > 0) {
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Refreshes every stored entry that has an event control, then collects the table rows of
	/// those that pass the button condition. Resets happen only in memory and are not saved here.
	/// </summary>
	public List<PackagePopUpTable> GetPopupButtonDatasInLobby() {
		List<PackagePopUpTable> popUpTableDatas = new List<PackagePopUpTable>();

		PackageEventControl tgtPackageEventControl = null;
		PackagePopUpTable tgtPackagePopUpTable = null;
		foreach(PackageShopManager.PopupShowData popupShowData in _popupShowDatas) {
			tgtPackageEventControl = PackageEventControlManager.GetData(popupShowData.popupId);
			if(tgtPackageEventControl != null) {
				ResetPopupShowData(popupShowData, tgtPackageEventControl);
				if(IsPassedPopupButtonCondition(popupShowData, tgtPackageEventControl)) {
					tgtPackagePopUpTable = PackagePopUpTableManager.GetData(popupShowData.popupId);
					if(tgtPackagePopUpTable != null) {
						popUpTableDatas.Add(tgtPackagePopUpTable);
					}
				}
			}
		}
		return popUpTableDatas;
	}

	/// <summary>
	/// The opposite gate of the automatic path: only popups flagged canShowAgainInLobby qualify,
	/// and they still need the event conditions.
	/// </summary>
	private bool IsPassedPopupButtonCondition(PackageShopManager.PopupShowData popupShowData, PackageEventControl popupEventData) {
		if(!popupShowData.canShowAgainInLobby) {
			return false;
		}
		if(!IsPassedPopupEventCondition(popupShowData, popupEventData)) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Runs the quantity check, then the sales-period check. When isShowAlarm is true, only the
	/// message of the first failing check is shown. An unknown popup id fails without a message.
	/// </summary>
	public bool CheckPurchasability(int packagePopupId, bool isShowAlarm = false) {
		PackagePopUpTable tgtPackagePopUpTable = PackagePopUpTableManager.GetData(packagePopupId);
		if(tgtPackagePopUpTable == null) {
			return false;
		}

		// // 그룹 수량 판매량, 그룹 기간 체크
		if(!this.IsPackageGroupInQuantityAvailable(tgtPackagePopUpTable)) {
			if(isShowAlarm) {
				AlarmManager.instance.AlarmClientMessage(ClientMessage.PurchaseLimitPackageQuantity);
			}
			return false;
		}
		if(!this.IsPackageGroupOnSalesPeriod(tgtPackagePopUpTable)) {
			if(isShowAlarm) {
				AlarmManager.instance.AlarmClientMessage(ClientMessage.PurchaseLimitPackageSalesPeriod);
			}
			return false;
		}

		return true;
	}

	/// <summary>
	/// Fails when group-wide purchases reach packagegroupPurchaselimit, for example used counts 2
	/// and 3 against a limit of 5. It also fails when the count from
	/// GetPurchaseLimitedPackageProductCount reaches packageproductPurchaselimit.
	/// </summary>
	private bool IsPackageGroupInQuantityAvailable(PackagePopUpTable popupConfigData) {
		bool IsAvailable = true;

		// 그룹 내 모든 항목 합
		if(IsAvailable && Global.IsValidValue(popupConfigData.packagegroupPurchaselimit)) {
			if(GetPurchasedPackageProductCount(popupConfigData.packagegroupId) >= popupConfigData.packagegroupPurchaselimit) {
				IsAvailable = false;
			}
		}

		// 그룹 내 일괄적인 항목 수량
		if(IsAvailable && Global.IsValidValue(popupConfigData.packageproductPurchaselimit)) {
			int productCount;
			int bringDayLimitedPackageProductCount = GetPurchaseLimitedPackageProductCount(popupConfigData.packagegroupId, out productCount);
			if(bringDayLimitedPackageProductCount >= popupConfigData.packageproductPurchaselimit) {
				IsAvailable = false;
			}
		}

		return IsAvailable;
	}

	/// <summary>
	/// totalProductCount receives the number of shop rows in the group. The return value counts
	/// rows for which IsEnableDailyPurchase is false, so 3 rows with one such row return 1 and set
	/// the total to 3.
	/// </summary>
	private int GetPurchaseLimitedPackageProductCount(int packageGroupId, out int totalProductCount) {
		ShopData[] shopDatasInGroup = ShopDataManager.instance.GetAllShopDatasByPackageGroupId(packageGroupId);
		totalProductCount = shopDatasInGroup.Length;

		int buyPossibleCount = 0;
		for(int i = 0 ; i < shopDatasInGroup.Length ; i++) {
			if(!ShopManager.instance.IsEnableDailyPurchase(shopDatasInGroup[i].shopId)) {
				buyPossibleCount++;
			}
		}
		return buyPossibleCount;
	}

	/// <summary>
	/// Sums usedCount of the ShopPurchaseCount limit infos across the group; rows without an info
	/// add nothing.
	/// </summary>
	private int GetPurchasedPackageProductCount(int packageGroupId) {
		ShopData[] shopDatas = ShopDataManager.instance.GetAllShopDatasByPackageGroupId(packageGroupId);

		int purchaseCount = 0;
		LimitCountInfo tgtLimitCountInfo = null;

		for(int i = 0 ; i < shopDatas.Length ; i++) {
			tgtLimitCountInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.ShopPurchaseCount, shopDatas[i].shopId);
			if(tgtLimitCountInfo != null) {
				purchaseCount += tgtLimitCountInfo.usedCount;
			}
		}

		return purchaseCount;
	}

	/// <summary>
	/// Every product that has event info must have now within its start and end times, both
	/// inclusive. Products without info are ignored, so an empty group passes.
	/// </summary>
	private bool IsPackageGroupOnSalesPeriod(PackagePopUpTable popupConfigData) {
		DateTime dateTimeOfToday = DateTime.Now;

		ShopData[] shopDatasInGroup = ShopDataManager.instance.GetAllShopDatasByPackageGroupId(popupConfigData.packagegroupId);
		ShopEventInfo tgtShopEventInfo = null;
		for(int i = 0 ; i < shopDatasInGroup.Length ; i++) {
			tgtShopEventInfo = ShopManager.instance.GetPackageEventInfo(shopDatasInGroup[i].shopId);
			if(tgtShopEventInfo == null) {
				continue;
			}

			if(dateTimeOfToday.CompareTo(tgtShopEventInfo.startTime) < 0) {
				return false;
			}
			if(dateTimeOfToday.CompareTo(tgtShopEventInfo.endTime) > 0) {
				return false;
			}
		}
		return true;
	}

	public void CloseAllPopupedGUI() {
		// Finds every package window under the shared GUI root, including ones opened by OpenGUI.
		PackageShopBaseGUI[] packageShopBaseGUIs = GUIManager.instance.guiPrefabListManager.unionGUIGameObject.GetComponentsInChildren<PackageShopBaseGUI>();
		for(int i = 0 ; i < packageShopBaseGUIs.Length ; i++) {
			packageShopBaseGUIs[i].CloseWindow();
		}
	}

	/// <summary>
	/// Opens a stored popup directly, skipping every show and event condition. Ids with no stored
	/// entry or no table row are ignored, and the statistics record it as not event-opened.
	/// </summary>
	public void ShowPopup(int packagePopupId, WindowGUI.OnCloseHandler onClosePopup = null) {
		PackageShopManager.PopupShowData popupShowData = _popupShowDatas.Find((PackageShopManager.PopupShowData e) => {
			return e.popupId == packagePopupId;
		});
		if(popupShowData == null) {
			return;
		}

		PackagePopUpTable tgtPackagePopUpTable = PackagePopUpTableManager.GetData(popupShowData.popupId);
		if(tgtPackagePopUpTable == null) {
			return;
		}

		this.OpenGUI(popupShowData, tgtPackagePopUpTable, onClosePopup, false);
	}

	private bool OpenGUI(PackageShopManager.PopupShowData popupShowData, PackagePopUpTable popupConfigData, WindowGUI.OnCloseHandler onClosePopup, bool isEventOpen) {
		string guiResourcePath = null;
		bool openGroupGUI = false;
		// Several popup types share one window: NewDouble, NewTriple and NewQuad all use
		// PackageShopNewGUI. A type with no case leaves the path null, and the method returns
		// false further down.
		switch((PackageShopPopupType) popupConfigData.popupType) {
			case PackageShopPopupType.Single:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.PackageShopSingleGUI);
				break;
			case PackageShopPopupType.Triple:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.PackageShopTripleGUI);
				break;
			case PackageShopPopupType.List:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.PackageShopListGUI);
				break;
			case PackageShopPopupType.MDOnly:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.PackageShopMDGUI);
				break;
			case PackageShopPopupType.Quad:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.PackageShopQuadGUI);
				break;
			case PackageShopPopupType.ADOnly:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.PackageShopADGUI);
				break;
			case PackageShopPopupType.ForHero:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.PackageShopForHeroGUI);
				break;
			case PackageShopPopupType.ForHero2:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.PackageShopForHero2GUI);
				break;
			case PackageShopPopupType.ForHero3:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.PackageShopForHero3GUI);
				break;
			case PackageShopPopupType.NewDouble:
			case PackageShopPopupType.NewTriple:
			case PackageShopPopupType.NewQuad:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.PackageShopNewGUI);
				break;
			case PackageShopPopupType.ForLevelUp:
				guiResourcePath = ResourceManager.GetPathGUI(WindowType.LevelUpPackagePopupGUI);
				break;
		}

		bool result = false;

		if(openGroupGUI) {
			NewbieEventGUI newbieEventGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.NewbieEvent) as NewbieEventGUI;
			newbieEventGUI.SelectTab((int) NewbieEventType.Package);

			result = true;
		} else {
			if(string.IsNullOrEmpty(guiResourcePath)) {
				return false;
			}
			// Instantiated under the shared GUI root, the same root CloseAllPopupedGUI and the
			// depth count below search.
			var guiGameObject = ResourceManager.CreateGUIPrefab(guiResourcePath, GUIManager.instance.guiPrefabListManager.unionGUIGameObject);
			if(guiGameObject == null) {
				return false;
			}

			guiGameObject.SetActive(false);// 생성 직후에 OpenWindow를 하면 OpenWindow 호출이 무시된다
			PackageShopBaseGUI packageShopBaseGUI = guiGameObject.GetComponent<PackageShopBaseGUI>();
			if(packageShopBaseGUI == null) {
				return false;
			}
			// Both data sets are assigned before OpenWindow so that the window can use them when
			// it opens.
			packageShopBaseGUI.SetPackageSaleData(this.GeneratePackageSaleData(popupShowData, popupConfigData));
			packageShopBaseGUI.SetPackageProductDatas(this.GeneratePackageProductDatas(popupConfigData.packagegroupId));

			if(onClosePopup != null) {
				packageShopBaseGUI.OnCloseEvent += onClosePopup;
			}
			// GUI 중첩이 일어나므로 GUI끼리 Depth 차이를 주어서 상단 패키지를 클릭했을 때 그것만 눌러질 수 있도록 해야한다.
			int depth = GUIManager.instance.guiPrefabListManager.unionGUIGameObject.GetComponentsInChildren<PackageShopBaseGUI>().Length * 2;
			packageShopBaseGUI.GetComponent<UIPanel>().depth += depth;

			result = packageShopBaseGUI.OpenWindow();
		}

		// popupShowData.popupId는 마케팅 트래킹 및 클로버 프로파일 수집 등, 예를 들면 PackageShopOpen_4, PackageShopOpen_5 등으로, 필요에 의해 GameStatistcs에서 적절히 분파 가능하다.
		GameStatistics.instance.PackageShopOpen(popupShowData.popupId.ToString(), isEventOpen);

		return result;
	}

	#endregion

	#region Info

	/// <summary>
	/// canShowAgainInLobby follows whether the table defines an event button. NewDouble always
	/// skips the close confirmation. Other types skip it only when a lobby button exists and the
	/// popup has been shown before, so showCount 0 keeps the confirmation.
	/// </summary>
	public PackageSaleData GeneratePackageSaleData(PackageShopManager.PopupShowData popupShowData, PackagePopUpTable popupConfigData) {
		PackageSaleData packageSaleData = new PackageSaleData();
		packageSaleData.popupId = popupShowData.popupId;
		packageSaleData.popupTitle = popupConfigData.popupTite;
		packageSaleData.popupDesc = this.GeneratePackageSaleDesc(popupShowData, popupConfigData, PackageEventControlManager.GetData(popupShowData.popupId));
		packageSaleData.canShowAgainInLobby = Global.IsValidValue(popupConfigData.eventButton);
		if(popupConfigData.popupType == (int) PackageShopPopupType.NewDouble) {
			packageSaleData.dontShowConfirmWhenClose = true;
		} else {
			packageSaleData.dontShowConfirmWhenClose = packageSaleData.canShowAgainInLobby && popupShowData.showCount != 0;
		}
		return packageSaleData;
	}

	// packageSaleData.showType : 0, packageSaleData.showDays : 3 인 경우 패키지 표시 날짜가 2월 2일 오후 9시 32분 32초 이면 표시되는 남은 일 수는 2월 5일 오전 00시 00초까지 카운트한다.
	public string[] GeneratePackageSaleDesc(int packagePopupId) {
		// Gathers the stored entry, table row and event control for the id; if any of them is
		// null, the result is three empty strings.
		return GeneratePackageSaleDesc(_popupShowDatas.Find((PackageShopManager.PopupShowData e) => {
			return e.popupId == packagePopupId;
		}), PackagePopUpTableManager.GetData(packagePopupId), PackageEventControlManager.GetData(packagePopupId));
	}

	/// <summary>
	/// Builds three lines from table columns 15 to 17. A column shaped "format@codes" is formatted
	/// with each comma-separated code expanded: 1 gives remaining days, 2 gives group purchases
	/// over the group limit, and 3 gives the limited count over the per-product limit. Unknown
	/// codes become empty.
	/// </summary>
	private string[] GeneratePackageSaleDesc(PackageShopManager.PopupShowData popupShowData, PackagePopUpTable popupConfigData, PackageEventControl popupEventData) {
		string[] packageSaleDesc = new string[] { string.Empty, string.Empty, string.Empty };

		if(popupShowData != null && popupConfigData != null && popupEventData != null) {
			for(int i = 0 ; i < 3 ; i++) {
				string tgtDescFormat = popupConfigData.GetValueAtIndex(15 + i).ToString();
				string[] format_Params = tgtDescFormat.Split(new char[] { '@' });
				// Text without exactly one '@' is used as is.
				if(format_Params.Length == 2) {
					string[] descParams = format_Params[1].Split(new char[] { ',' });
					string[] expandedDescParams = new string[descParams.Length];
					for(int j = 0 ; j < descParams.Length ; j++) {
						expandedDescParams[j] = string.Empty;

						if(descParams[j] == "1") {
							if(popupEventData.showType == (int) PackageShopPopupLimitType.DailyLimit && popupEventData.showDays > 0) {
								// -1인 경우는 원서버와 클라이언트 시간이 동일하지 않은 경우 실수 할 가능성이 있다. 그렇더라도, 실제 남은 날짜를 출력하는 것이므로 노이즈를 가져올 수 있다라는 판단을 한다.
								int remainDays = -1;
								if(popupShowData.expiryShowTicks == 0) {
									// With no known expiry, the full showDays is displayed.
									remainDays = popupEventData.showDays;
								} else {
									DateTime nowDateTime = DateTime.Now;
									// Counts whole days from today's refresh point to the expiry.
									// With a zero offset and an expiry at midnight three days
									// ahead, this gives 3. An expiry before the refresh point
									// leaves -1.
									DateTime refreshDateTime = new DateTime(nowDateTime.Year, nowDateTime.Month, nowDateTime.Day, 0, 0, 0, nowDateTime.Kind).AddMinutes(EventManager.instance.midnightOffsetMinute);
									DateTime expiryDateTime = new DateTime(popupShowData.expiryShowTicks, nowDateTime.Kind);
									if(refreshDateTime.CompareTo(expiryDateTime) <= 0) {
										remainDays = expiryDateTime.Subtract(refreshDateTime).Days;
									}
								}
								expandedDescParams[j] = remainDays.ToString();
							}
						} else if(descParams[j] == "2") {
							if(Global.IsValidValue(popupConfigData.packagegroupPurchaselimit)) {
								int totalBringPurchasedDaysInGroup = this.GetPurchasedPackageProductCount(popupConfigData.packagegroupId);
								expandedDescParams[j] = string.Format("{0}/{1}", totalBringPurchasedDaysInGroup, popupConfigData.packagegroupPurchaselimit);
							}
						} else if(descParams[j] == "3") {
							if(Global.IsValidValue(popupConfigData.packageproductPurchaselimit)) {
								int totalProductCount;
								int totalBringPurchasedDaysInTargetGroup = this.GetPurchaseLimitedPackageProductCount(popupConfigData.packagegroupId, out totalProductCount);
								expandedDescParams[j] = string.Format("{0}/{1}", totalBringPurchasedDaysInTargetGroup, popupConfigData.packageproductPurchaselimit);
							}
						}
					}

					packageSaleDesc[i] = string.Format(format_Params[0], expandedDescParams);
				} else {
					// Text with no '@', or with more than one, is used as is, and no placeholders
					// are replaced in it.
					packageSaleDesc[i] = tgtDescFormat;
				}
			}
		}

		return packageSaleDesc;
	}

	/// <summary>
	/// Builds one product entry per shop row whose package data exists. The row's items come from
	/// the productId1 to productId20 columns, and each column is parsed as an int that is kept only
	/// when valid.
	/// </summary>
	public List<PackageProductData> GeneratePackageProductDatas(int packageGroupId) {
		ShopData[] shopDatasInGroup = ShopDataManager.instance.GetAllShopDatasByPackageGroupId(packageGroupId);

		List<PackageProductData> packageProductDatas = new List<PackageProductData>(shopDatasInGroup.Length);

		PackageProductData tgtPackageProductData = null;
		PackageData tgtPackageData = null;
		int id = 0;
		for(int i = 0 ; i < shopDatasInGroup.Length ; i++) {
			tgtPackageData = PackageDataManager.GetData(shopDatasInGroup[i].packageId);
			if(tgtPackageData == null) {
				continue;
			}
			tgtPackageProductData = new PackageProductData(shopDatasInGroup[i]);
			// PackageProductid1 ~ PackageProductid20
			for(int j = (int) PackageProduct.productId1 ; j <= (int) PackageProduct.productId20 ; j++) {
				// int.Parse throws if a column's text is not an integer.
				id = int.Parse(tgtPackageData.GetValueAtIndex(j).ToString());
				if(Global.IsValidValue(id)) {
					tgtPackageProductData.AddItemShopData(ShopDataManager.GetData(id));
				}
			}
			tgtPackageProductData.mainItemCount = tgtPackageData.mainNum;
			tgtPackageProductData.subItemCount = tgtPackageData.subNum;
			tgtPackageProductData.tableDecoSprite = tgtPackageData.packageImage;

			packageProductDatas.Add(tgtPackageProductData);
		}

		// 정렬
		packageProductDatas.Sort(delegate(PackageProductData e1, PackageProductData e2) {
			return e1.packageShopData.displayNum - e2.packageShopData.displayNum;
		});

		return packageProductDatas;
	}

	#endregion

	#region Save & Load

	/// <summary>
	/// Requires both a stored entry and an event control, and returns silently otherwise. Counting
	/// a show bumps showCount and stamps the local time. Both flags are overwritten on every call,
	/// and the file is saved each time.
	/// </summary>
	public void UpdatePopupShowData(int packagePopupId, bool isUpdateShowCount, bool dontShowAgainToday, bool canShowAgainInLobby) {
		PackageShopManager.PopupShowData popupShowData = _popupShowDatas.Find((PackageShopManager.PopupShowData e) => {
			return e.popupId == packagePopupId;
		});
		if(popupShowData == null) {
			return;
		}

		PackageEventControl popupEventData = PackageEventControlManager.GetData(packagePopupId);
		if(popupEventData == null) {
			return;
		}

		if(isUpdateShowCount) {
			popupShowData.showCount++;
			popupShowData.lastShowTicks = DateTime.Now.Ticks;
			// Daily-limited popups with showDays get the known server expiry. When none is known,
			// a request is sent and 0 is stored for now.
			popupShowData.expiryShowTicks = this.UpdateExpiryShowTicksAsync(popupShowData.popupId, popupEventData);
		}
		popupShowData.dontShowAgainToday = dontShowAgainToday;
		popupShowData.canShowAgainInLobby = canShowAgainInLobby;
		this.SavePopupDataToFile();
	}

	/// <summary>
	/// Re-reads the server expiry into the stored entry without saving.
	/// </summary>
	public void RefreshPopupShowData(int packagePopupId) {
		PackageShopManager.PopupShowData popupShowData = _popupShowDatas.Find((PackageShopManager.PopupShowData e) => {
			return e.popupId == packagePopupId;
		});
		if(popupShowData == null) {
			return;
		}

		popupShowData.expiryShowTicks = this.GetExpiryShowTicks(packagePopupId);
	}

	// 전사 포션에서 패키지 및 MD 팝업이 뜨는 대상을 별도로 구분하는 대신 공통 처리. (회의 결과)
	public void InitializePopupShowCount(int packagePopupId) {
		PackageShopManager.PopupShowData popupShowData = _popupShowDatas.Find((PackageShopManager.PopupShowData e) => {
			return e.popupId == packagePopupId;
		});
		if(popupShowData == null) {
			return;
		}
		popupShowData.showCount = 0;
	}

	public void LoadPopupDataFromFile() {
		// Applies a leftover temp file from an interrupted save before reading.
		this.FlushSaveFile();

		PackageShopManager.PopupData popupData = null;
		System.IO.StreamReader streamReader = null;
		try {
			streamReader = new System.IO.StreamReader(this.SaveFilePath);
			// The file content is decrypted with the key and IV from SecureDataManager before it
			// is deserialized; the same pair encrypts it in SavePopupDataToFile.
			string decryptedDataString = UtilFunc.DecryptString(streamReader.ReadToEnd(), SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV());
			streamReader.Close();
			streamReader.Dispose();
			streamReader = null;

			popupData = UtilFunc.JsonDeserialize<PackageShopManager.PopupData>(decryptedDataString);
			if(popupData == null) {
				throw new Exception("popupData == null");
			}
			// A version mismatch is routed through the same catch as corrupt data, so the old file
			// is deleted rather than migrated.
			if(popupData.fileFormatVersion != FILE_FORMAT_VERSION) {
				throw new Exception("popupData.fileFormatVersion != FILE_FORMAT_VERSION");
			}
			if(popupData.popupShowDatas == null) {
				throw new Exception("popupData.popupShowDatas == null");
			}
		} catch(Exception) {
			popupData = null;
			if(streamReader != null) {
				streamReader.Close();
				streamReader.Dispose();
			}
			streamReader = null;
			// A missing file also lands here, and File.Delete does not throw for a nonexistent
			// file.
			System.IO.File.Delete(this.SaveFilePath);
		} finally {
			if(popupData == null) {
				popupData = new PackageShopManager.PopupData();
				popupData.popupShowDatas = new List<PackageShopManager.PopupShowData>();
			}
			// Always runs, so _popupShowDatas is non-null after any load.
			_popupShowDatas = popupData.popupShowDatas;
		}
	}

	public void SavePopupDataToFile() {
		// fileFormatVersion comes from the field initializer, so the saved version always matches
		// the current constant.
		PackageShopManager.PopupData popupData = new PackageShopManager.PopupData();
		popupData.popupShowDatas = this._popupShowDatas;

		System.IO.StreamWriter streamWriter = null;
		try {
			// Writes to the temp path first; the real file is replaced only after the write and
			// close succeed.
			streamWriter = new System.IO.StreamWriter(this.SaveFilePath + TEMP_FILE_EXT);
			string serializedDataString = UtilFunc.JsonSerialize(popupData);
			streamWriter.Write(UtilFunc.EncryptString(serializedDataString, SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV()));
			streamWriter.Close();
			streamWriter.Dispose();
			streamWriter = null;

			this.FlushSaveFile();
		} catch(Exception) {
			if(streamWriter != null) {
				streamWriter.Close();
				streamWriter.Dispose();
			}
			streamWriter = null;
			System.IO.File.Delete(this.SaveFilePath + TEMP_FILE_EXT);
		}
	}

	/// <summary>
	/// Moves a finished temp file over the real one; it is called after every save and before every
	/// load.
	/// </summary>
	private void FlushSaveFile() {
		// 저장할 때 쓰던 도중에 강제 종료되는 상황을 방지하기 위해 임시 파일에 일단 저장 후 Rename 처리
		if(System.IO.File.Exists(this.SaveFilePath + TEMP_FILE_EXT)) {
			// File.Move throws if the destination exists, so the old file is deleted first.
			System.IO.File.Delete(this.SaveFilePath);
			System.IO.File.Move(this.SaveFilePath + TEMP_FILE_EXT, this.SaveFilePath);
		}
	}

	/// <summary>
	/// Returns the expiry ticks of the matching server record, or 0 when there is no server data or
	/// no record for the id.
	/// </summary>
	private long GetExpiryShowTicks(int packagePopupId) {
		// _popupShowServerDatas의 경우 EnterGame 커맨드의 최초 응답 메시지에서 정의된다.
		if(_popupShowServerDatas == null) {
			return 0;
		}
		PackageShopManager.PopupShowServerData popupShowServerData = _popupShowServerDatas.Find((PackageShopManager.PopupShowServerData e) => {
			return e.popupId == packagePopupId;
		});
		if(popupShowServerData == null) {
			return 0;
		}

		return popupShowServerData.expiryShowTicks;
	}

	/// <summary>
	/// Only daily-limited popups with showDays get an expiry. A known server record returns its
	/// ticks. Otherwise the server is asked via SendSetMyPackageShopPopupInfo and 0 is returned.
	/// </summary>
	private long UpdateExpiryShowTicksAsync(int packagePopupId, PackageEventControl popupEventData) {
		long expiryShowTicks = 0;
		if(popupEventData.showType == (int) PackageShopPopupLimitType.DailyLimit && popupEventData.showDays > 0) {
			// _popupShowServerDatas의 경우 EnterGame 커맨드의 최초 응답 메시지에서 정의된다.
			PackageShopManager.PopupShowServerData popupShowServerData = null;
			if(_popupShowServerDatas != null) {
				popupShowServerData = _popupShowServerDatas.Find((PackageShopManager.PopupShowServerData e) => {
					return e.popupId == packagePopupId;
				});
			}
			if(popupShowServerData != null) {
				expiryShowTicks = popupShowServerData.expiryShowTicks;
			} else {
				NetworkManager.instance.SendSetMyPackageShopPopupInfo(packagePopupId);
			}
		}
		return expiryShowTicks;
	}

	/// <summary>
	/// A null list is ignored, and each entry is merged by popup code.
	/// </summary>
	public void SetPopupShowServerData(List<ShopPopupInfo> rawPopupShowServerDatas) {
		if(rawPopupShowServerDatas == null) {
			return;
		}

		foreach(ShopPopupInfo rawPopupShowServerData in rawPopupShowServerDatas) {
			this.SetPopupShowServerData(rawPopupShowServerData);
		}
	}

	/// <summary>
	/// Upserts by popup_code: a new code adds a record, and a known code overwrites its expiry.
	/// </summary>
	public void SetPopupShowServerData(ShopPopupInfo rawPopupShowServerData) {
		if(rawPopupShowServerData == null) {
			return;
		}
		if(_popupShowServerDatas == null) {
			_popupShowServerDatas = new List<PackageShopManager.PopupShowServerData>();
		}

		PackageShopManager.PopupShowServerData popupShowServerData = _popupShowServerDatas.Find((PackageShopManager.PopupShowServerData e) => {
			return e.popupId == rawPopupShowServerData.popup_code;
		});
		if(popupShowServerData == null) {
			popupShowServerData = new PackageShopManager.PopupShowServerData();
			popupShowServerData.popupId = rawPopupShowServerData.popup_code;
			_popupShowServerDatas.Add(popupShowServerData);
		}

		// dbUpdate.py 에서 하루(1일)를 "@today = timezone.now() + timedelta(hours=9) 로 정의
		DateTime today = rawPopupShowServerData.reg_date.AddMinutes(UtilFunc.GetGameTimeZoneOffset());
		// 11:30 AM - 12:02 PM 이라는 기준점에서, 12:02 PM를 오늘로 볼 것인지 아니면 11:30 AM를 오늘로 볼 것인지에 대해 12:02 PM를 오늘로 보아야 한다고 논의
		DateTime refreshDateTime = new DateTime(today.Year, today.Month, today.Day, 0, 0, 0, DateTimeKind.Local).AddMinutes(EventManager.instance.midnightOffsetMinute);
		// The refresh point is the first midnight plus offset that falls after the registration
		// time. With offset 0, registration at 21:32 on day D, and limit_day 3, the expiry is
		// midnight of D+3.
		if(refreshDateTime.CompareTo(today) <= 0) {
			refreshDateTime = refreshDateTime.AddDays(1);
		}
		// Server Time은 Refresh Time의 Offset이 상당히 차이가 나는 경우가 발생하기도 했으나
		// 서버 시간을 기반으로 채택하는 방식이며,
		// 로컬 클럭을 기반으로 만료시점까지 표시하는 방식은
		// 서버 측 시간이 오차가 심한 가운데에서 정확한 표현이 되기 어려우므로
		// 로컬 클럭 기반의 처리는 배제하기로 한다.
		popupShowServerData.expiryShowTicks = refreshDateTime.AddDays(rawPopupShowServerData.limit_day - 1).Ticks;
	}

	#endregion

	/// <summary>
	/// Moves a save file from the older lord-only path to the server-and-lord path. An old file
	/// next to an existing new one is deleted instead. Both operations retry up to five times until
	/// the filesystem shows the result. LoadPopupDataFromFile reads only the new path, so this
	/// affects a load only when it runs first.
	/// </summary>
	public static void EnsureNewFileFormat() {
		string oldSaveFilePath = Global.defaultDataPath + "/{0}.PackageShop.json";
		string oldPath = string.Format(oldSaveFilePath, LordUserManager.instance.lordData.lordID);
		string newPath = string.Format(PackageShopManager.SAVE_FILE_PATH_FORMAT, NetworkDefine.urlGameServer.GetHashCode(), LordUserManager.instance.lordData.lordID);
		if(System.IO.File.Exists(oldPath)) {
			int retryCount = 5;
			if(System.IO.File.Exists(newPath)) {
				do {
					System.IO.File.Delete(oldPath);
					retryCount--;
				} while(System.IO.File.Exists(oldPath) && retryCount > 0);
			} else {
				do {
					// 1MB 미만의 파일이므로 이동할 때 : System.IO.File.Copy(oldPath, newPath, true); 할 필요는 없다.
					System.IO.File.Move(oldPath, newPath);
					retryCount--;
				} while(!System.IO.File.Exists(newPath) && retryCount > 0);
			}
		}
	}
}
