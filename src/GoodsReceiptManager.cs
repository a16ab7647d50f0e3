/*
 * Holds the receipt state of each type on one shared instance: level, experience, the index of the
 * time zone last received in, paid receipts left, and the level's time table row. Whether a free
 * receipt is available is not stored; it is worked out on each call by comparing the current UTC
 * hour and the LaboratoryTimeZone table with that stored index. InitDataFromServer also schedules
 * a local notification for the next receivable zone through ReserveLocalPush. Receiving runs
 * DoReceive, then either a direct request or a cash popup whose callback sends it, and Update
 * refreshes the open laboratory window once a minute.
 */
using System;
using UnityEngine;

public class GoodsReceiptManager
{
	private static readonly GoodsReceiptManager _instance = new GoodsReceiptManager();

	private readonly int[] levels = new int[(int)GoodsReceiptType.MaxNum];
	private readonly int[] exps = new int[(int)GoodsReceiptType.MaxNum];
	/// <summary>
	/// Index of the time zone of each type's last receipt; a zone with a higher index can still be
	/// received in.
	/// </summary>
	private readonly int[] timeIndices = new int[(int)GoodsReceiptType.MaxNum];
	private readonly int[] currentPayCounts = new int[(int)GoodsReceiptType.MaxNum];
	private readonly LaboratoryTime[] receiptData = new LaboratoryTime[(int)GoodsReceiptType.MaxNum];

	private GoodsReceiptType doReceiptType = GoodsReceiptType.MaxNum;
	/// <summary>
	/// minuteTimer accumulates unscaled frame time for the once-a-minute refresh, and
	/// amountBeforeReceipt holds the stamina present before a request.
	/// </summary>
	private float minuteTimer;
	private int amountBeforeReceipt;

	private GoodsReceiptManager()
	{
	}

	public bool hasNewChance
	{
		get
		{
			for (int i = 0; i < (int)GoodsReceiptType.MaxNum; ++i)
			{
				// Returns true when any type can receive now, since GetCurrentAmount returns 0
				// whenever receiving is not possible.
				if (GetCurrentAmount((GoodsReceiptType)i) > 0)
				{
					return true;
				}
			}

			return false;
		}
	}

	public static GoodsReceiptManager instance
	{
		get { return _instance; }
	}

	public void InitDataFromServer(GoodsReceiptType type, int level, int exp, int currentTimeIndex, int usedPayCount)
	{
		// The server's time index is shifted down by one before it is stored, so a value of 1 is
		// kept as zone 0.
		currentTimeIndex -= 1;
		level = UtilFunc.MinMax(1, level, GetMaxLevel(type));

		int index = (int)type;
		levels[index] = level;
		exps[index] = exp;
		receiptData[index] = LaboratoryTimeManager.GetDataAtIndex(level - 1);
		timeIndices[index] = currentTimeIndex;
		// Type 0 has no paid receipts; other types get the row's paid allowance minus the used
		// count.
		currentPayCounts[index] = (int)type == 0
			? 0
			: receiptData[index].cashcount - usedPayCount;
		// Every server update reschedules the local notification.
		ReserveLocalPush();
	}

	public int GetLevel(GoodsReceiptType type)
	{
		return levels[(int)type];
	}

	public int GetMaxLevel(GoodsReceiptType type)
	{
		return LaboratoryTimeManager.instance.data.Length;
	}

	public int GetCurrentExp(GoodsReceiptType type)
	{
		return GetLevel(type) >= GetMaxLevel(type)
			? GetMaxExp(type)
			: exps[(int)type] - LaboratoryTimeManager.GetExpForLevelUp(GetLevel(type) - 1);
	}

	public int GetMaxExp(GoodsReceiptType type)
	{
		int level = GetLevel(type);
		return LaboratoryTimeManager.GetExpForLevelUp(level) -
			   LaboratoryTimeManager.GetExpForLevelUp(level - 1);
	}

	public int GetCurrentAmount(GoodsReceiptType type)
	{
		// Either the full reward is available or nothing is; there is no partial amount.
		return IsEnableReceive(type) ? receiptData[(int)type].reward : 0;
	}

	public int GetMaxAmount(GoodsReceiptType type)
	{
		return receiptData[(int)type].reward;
	}

	public int GetCurrentPayCount(GoodsReceiptType type)
	{
		return currentPayCounts[(int)type];
	}

	public int GetMaxPayCount(GoodsReceiptType type)
	{
		return receiptData[(int)type].cashcount;
	}

	public int GetTimeIndexOfNow()
	{
		// Uses the first type's stored index. It returns the current zone's index if that zone has
		// not been received in yet, otherwise the first zone starting after the current hour, and
		// 0 when neither exists. The result depends on the order of the table rows.
		int hour = UtilFunc.GetUtcNow().Hour;
		for (int i = 0; i < LaboratoryTimeZoneManager.instance.data.Length; ++i)
		{
			LaboratoryTimeZone timeZone = LaboratoryTimeZoneManager.GetDataAtIndex(i);
			if (hour >= timeZone.startHour && hour < timeZone.endHour && timeIndices[0] < i)
			{
				return i;
			}

			if (timeZone.startHour > hour)
			{
				return i;
			}
		}

		return 0;
	}

	public bool IsEnableReceive(GoodsReceiptType type)
	{
		int index = (int)type;
		// Receivable only when the current UTC hour falls inside some zone whose index is above
		// the stored one. With zones [6,8) at index 0 and [12,14) at index 1, hour 13 with a
		// stored 0 gives true, a stored 1 gives false, and hour 10 gives false.
		int hour = UtilFunc.GetUtcNow().Hour;
		for (int i = 0; i < LaboratoryTimeZoneManager.instance.data.Length; ++i)
		{
			LaboratoryTimeZone timeZone = LaboratoryTimeZoneManager.GetDataAtIndex(i);
			if (hour >= timeZone.startHour && hour < timeZone.endHour)
			{
				return timeIndices[index] < i;
			}
		}

		return false;
	}

	public int GetEnableReceiptStartHour(GoodsReceiptType type)
	{
		int index = GetTimeIndexOfNow();
		LaboratoryTimeZone timeZone = LaboratoryTimeZoneManager.GetDataAtIndex(index);
		return timeZone.startHour;
	}

	public int GetStartHourOfTimeZone(int timeZoneIndex)
	{
		// The index wraps around the zone table, so with 3 zones, index 4 reads zone 1.
		int index = timeZoneIndex % LaboratoryTimeZoneManager.instance.data.Length;
		LaboratoryTimeZone timeZone = LaboratoryTimeZoneManager.GetDataAtIndex(index);
		return timeZone.startHour;
	}

	public int GetEndHourOfTimeZone(int timeZoneIndex)
	{
		int index = timeZoneIndex % LaboratoryTimeZoneManager.instance.data.Length;
		LaboratoryTimeZone timeZone = LaboratoryTimeZoneManager.GetDataAtIndex(index);
		return timeZone.endHour;
	}

	public void ReserveLocalPush()
	{
		DateTime now = UtilFunc.GetUtcNow();
		// index is the zone the notification targets; isPassedToday marks a target that starts
		// tomorrow.
		int index = -1;
		bool isPassedToday = false;
		for (int i = 0; i < LaboratoryTimeZoneManager.instance.data.Length; ++i)
		{
			LaboratoryTimeZone timeZone = LaboratoryTimeZoneManager.GetDataAtIndex(i);
			// Inside an unreceived zone, the target is the following zone, wrapping to zone 0
			// tomorrow when this is the last zone; otherwise the target is the first zone starting
			// later today.
			if (now.Hour >= timeZone.startHour && now.Hour < timeZone.endHour && timeIndices[0] < i)
			{
				index = (i + 1) % LaboratoryTimeZoneManager.instance.data.Length;
				isPassedToday = i == (LaboratoryTimeZoneManager.instance.data.Length - 1);
				break;
			}

			if (timeZone.startHour > now.Hour)
			{
				index = i;
				break;
			}
		}

		// No zone starts later today, so the target is zone 0 tomorrow.
		if (index == -1)
		{
			index = 0;
			isPassedToday = true;
		}

		LaboratoryTimeZone data = LaboratoryTimeZoneManager.GetDataAtIndex(index);
		int minute = 0;
		if (isPassedToday)
		{
			// Minutes to midnight plus the start hour in minutes: at 22:30 with a start hour of 6,
			// this gives 90 + 360 = 450.
			minute = (1440 - (now.Hour * 60 + now.Minute)) + (data.startHour * 60);
		}
		else
		{
			// Within the same day this reduces to the start hour in minutes minus the current
			// minutes: at 10:15 with a start hour of 12, it gives 825 - 720 = 105.
			minute = (1440 - (now.Hour * 60 + now.Minute)) - ((1440 - (data.startHour * 60)));
		}

		NetworkManager.instance.ReserveLocalPushForReceiptStamina(minute);
	}

	public void DoReceive(GoodsReceiptType type, bool useCash)
	{
		// A free receipt needs an open zone; a paid one needs paid receipts left.
		if ((!useCash && !IsEnableReceive(type)) || (useCash && currentPayCounts[(int)type] <= 0))
		{
			return;
		}

		if (useCash)
		{
			doReceiptType = type;

			int currentCount = GetCurrentPayCount(doReceiptType);
			int maxCount = GetMaxPayCount(doReceiptType);
			string msg = string.Empty;
			switch (type)
			{
				case GoodsReceiptType.RedMoon:
					msg = string.Format(StringTableManager.GetString(ShopPopupMessage.LaboratoryPaidReceiptEnergy),
						currentCount, maxCount);
					break;
			}

			int amountOfMoney =
				ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.Receipt);
			ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI,
				OnConfirmPaidReceiptMessageResult, msg, amountOfMoney.ToString(), String.Empty,
				SpriteManager.GetShopMoneyIconName(RewardType.RedRuby));
		}
		else
		{
			// A free receipt is stopped with a notice when stamina is already 999 or more; the
			// paid path makes no such check here.
			if (LordUserManager.instance.lordUser.stamina >= 999)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.LordNoticeMaxStaminaInGet, null);
				return;
			}

			// Stamina is recorded so ResultOfReceipt can show the gain.
			amountBeforeReceipt = LordUserManager.instance.lordUser.stamina;

			NetworkManager.instance.SendGoodsReceipt(type, false);
		}
	}

	private void OnConfirmPaidReceiptMessageResult(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResult.ResultType.OK)
		{
			return;
		}

		int amountOfMoney =
				ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.Receipt);
		if (!ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, amountOfMoney, ShopPopupMessage.None))
		{
			return;
		}

		amountBeforeReceipt = LordUserManager.instance.lordUser.stamina;
		NetworkManager.instance.SendGoodsReceipt(doReceiptType, true);
	}

	public void ResultOfReceipt(GoodsReceiptType type, int level, int exp, int lastReceiptTimeIndex,
		int immediateCollectoinUsingCount)
	{
		// Level-up is judged before InitDataFromServer replaces the level; the receipt's time
		// index goes through the same minus-one shift there.
		bool isLevelUp = level > GetLevel(type);

		InitDataFromServer(type, level, exp, lastReceiptTimeIndex, immediateCollectoinUsingCount);
		LaboratoryGUI laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
		// Stamina gained is the current stamina minus the amount recorded before the request.
		int energyAmount = LordUserManager.instance.lordUser.stamina - amountBeforeReceipt;
		laboratoryGUI.DirectReceipt(type, energyAmount, isLevelUp);
		int index = (int)type;
		laboratoryGUI.SetReceiptAmount(type, GetCurrentAmount(type), currentPayCounts[index], true);
		laboratoryGUI.SetReceiptLevel(type, levels[index], GetCurrentExp(type), GetMaxExp(type));
		laboratoryGUI.SetEnableReceiptHour(type, GetEnableReceiptStartHour(type));
	}

	public void Update()
	{
		// Unscaled frame time keeps counting whatever Time.timeScale is. Only 60 seconds are
		// removed per call, so a long gap is worked off over later frames.
		minuteTimer += Time.unscaledDeltaTime;
		if (minuteTimer >= 60.0f)
		{
			minuteTimer -= 60.0f;

			for (int i = 0; i < (int)GoodsReceiptType.MaxNum; ++i)
			{
				GoodsReceiptType type = (GoodsReceiptType)i;
				// Nothing is recomputed here; the refresh only re-reads the clock-based amount and
				// start hour for the open window.
				if (LaboratoryGUI.isOpen)
				{
					var laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
					if (laboratoryGUI == null)
					{
						continue;
					}
					laboratoryGUI.SetReceiptAmount(type, GetCurrentAmount(type), currentPayCounts[i],
						false);
					laboratoryGUI.SetEnableReceiptHour(type, GetEnableReceiptStartHour(type));
				}
			}
		}
	}
}
