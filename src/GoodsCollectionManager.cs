/*
 * Holds the goods collection state of each type on one shared instance: level, experience,
 * collected amount, capacity, time left until full, paid collections left, and the level's
 * cooltime table row. InitDataFromServer clamps the level, picks that row and derives the current
 * amount from the time left. ResultOfCollection reuses it after each collection before refreshing
 * the laboratory window. Update counts the time left down and recomputes the amounts. Collecting
 * runs DoCollect, then either a direct request or a cash popup whose callback sends it, and the
 * gold held before sending is kept so the reply can show the gain.
 */
using System;
using UnityEngine;

public class GoodsCollectionManager
{
	private static readonly GoodsCollectionManager _instance = new GoodsCollectionManager();

	private readonly int[] levels = new int[(int)GoodsCollectionType.MaxNum];
	private readonly int[] exps = new int[(int)GoodsCollectionType.MaxNum];
	private readonly int[] currentAmounts = new int[(int)GoodsCollectionType.MaxNum];
	private readonly int[] maxAmounts = new int[(int)GoodsCollectionType.MaxNum];
	private readonly int[] remainTimesForFull = new int[(int)GoodsCollectionType.MaxNum];
	private readonly int[] immediateCollectoinCounts = new int[(int)GoodsCollectionType.MaxNum];
	/// <summary>
	/// Cooltime table row for each type's current level; it supplies the cooltime, the reward
	/// (which becomes the capacity) and the paid allowance.
	/// </summary>
	private readonly LaboratoryCooltime[] colloctionData = new LaboratoryCooltime[(int)GoodsCollectionType.MaxNum];

	private const float updateCollectTime = 1.0f;

	/// <summary>
	/// Type chosen for a paid collection, kept here because the popup callback receives only the
	/// popup result.
	/// </summary>
	private GoodsCollectionType doCollectType = GoodsCollectionType.MaxNum;

	private float secondTimer;
	private double postCalcGoodsTime;
	/// <summary>
	/// Gold held just before a collection request, subtracted in ResultOfCollection to get the
	/// amount gained.
	/// </summary>
	private int amountBeforeCollection;

	private GoodsCollectionManager()
	{
		postCalcGoodsTime = GameRule.totalSecond;
	}

	public bool hasNewChance
	{
		get
		{
			for (int i = 0; i < currentAmounts.Length; ++i)
			{
				// Returns true when any type's amount has reached its capacity.
				if (currentAmounts[i] >= GetMaxAmount((GoodsCollectionType)i))
				{
					return true;
				}
			}

			return false;
		}
	}

	public static GoodsCollectionManager instance
	{
		get { return _instance; }
	}

	public void InitDataFromServer(GoodsCollectionType type, int level, int exp, int remainTimeForFull,
		int immediateCollectoinUsingCount)
	{
		// The level is clamped into the range from 1 to the cooltime table's row count, and row
		// level - 1 is used, so level 1 reads row 0.
		level = UtilFunc.MinMax(1, level, GetMaxLevel(type));

		int index = (int)type;
		levels[index] = level;
		exps[index] = exp;
		remainTimesForFull[index] = remainTimeForFull;
		colloctionData[index] = LaboratoryCooltimeManager.GetDataAtIndex(level - 1);
		// The server does not send the amount; it is derived from the time left until full.
		currentAmounts[index] = CalculateAmountUsingRemainTimeForFull(colloctionData[index], remainTimesForFull[index]);
		maxAmounts[index] = colloctionData[index].reward;
		// Paid collections left are the row's allowance minus the count the server reports as
		// used: 3 allowed and 1 used leaves 2.
		immediateCollectoinCounts[index] = colloctionData[index].cashCount - immediateCollectoinUsingCount;
	}

	public int GetLevel(GoodsCollectionType type)
	{
		return levels[(int)type];
	}

	public int GetMaxLevel(GoodsCollectionType type)
	{
		return LaboratoryCooltimeManager.instance.data.Length;
	}

	public int GetCurrentExp(GoodsCollectionType type)
	{
		// At the top level the bar is reported as full; otherwise experience is measured from the
		// previous level's threshold. If GetExpForLevelUp(1) were 100 and GetExpForLevelUp(2) were
		// 250, a level 2 type with 130 exp would show 30 of 150.
		return GetLevel(type) >= GetMaxLevel(type)
			? GetMaxExp(type)
			: exps[(int)type] - LaboratoryCooltimeManager.GetExpForLevelUp(GetLevel(type) - 1);
	}

	public int GetMaxExp(GoodsCollectionType type)
	{
		// The experience span of the current level is the difference between the thresholds for
		// this level and for the level before.
		int level = GetLevel(type);
		return LaboratoryCooltimeManager.GetExpForLevelUp(level) -
			   LaboratoryCooltimeManager.GetExpForLevelUp(level - 1);
	}

	public void SetCollectionAmount(GoodsCollectionType type, int currentAmount, int maxAmount, int remainTimeForFull)
	{
		int index = (int)type;
		currentAmounts[index] = currentAmount;
		maxAmounts[index] = maxAmount;
		remainTimesForFull[index] = remainTimeForFull;
	}

	public void SetCurrentAmount(GoodsCollectionType type, int currentAmount)
	{
		currentAmounts[(int)type] = currentAmount;
	}

	public int GetCurrentAmount(GoodsCollectionType type)
	{
		return currentAmounts[(int)type];
	}

	public void SetMaxAmount(GoodsCollectionType type, int maxAmount)
	{
		maxAmounts[(int)type] = maxAmount;
	}

	public int GetMaxAmount(GoodsCollectionType type)
	{
		return maxAmounts[(int)type];
	}

	public void SetRemainTimeForFull(GoodsCollectionType type, int remainTimeForFull)
	{
		remainTimesForFull[(int)type] = remainTimeForFull;
	}

	public int GetRemainTimeForFull(GoodsCollectionType type)
	{
		return remainTimesForFull[(int)type];
	}

	public int GetMaxTimeForFull(GoodsCollectionType type)
	{
		return colloctionData[(int)type].cooltime;
	}

	public int GetCurrentImmediateCollectionCount(GoodsCollectionType type)
	{
		return immediateCollectoinCounts[(int)type];
	}

	public int GetMaxImmediateCollectionCount(GoodsCollectionType type)
	{
		return colloctionData[(int)type].cashCount;
	}

	public int CalculateAmountUsingRemainTimeForFull(LaboratoryCooltime data, int remainTimeForFull)
	{
		// The amount grows linearly with the share of the cooltime already spent, then is
		// truncated. With cooltime 3600, reward 100 and 900 seconds left, 2700/3600 = 0.75 gives
		// 75; zero seconds left gives the full reward.
		int leftTime = data.cooltime - remainTimeForFull;
		float ratio = (float)leftTime / (float)data.cooltime;
		return (int)Math.Truncate(ratio * data.reward);
	}

	private bool IsGoodsFull(GoodsCollectionType type)
	{
		return GetCurrentAmount(type) >= GetMaxAmount(type);
	}

	public void DoCollect(GoodsCollectionType type, bool useCash)
	{
		// A free collection needs something collected; a paid collection is refused when the type
		// is already full.
		if (currentAmounts[(int)type] <= 0 && !useCash)
		{
			return;
		}

		if (useCash && IsGoodsFull(type))
		{
			return;
		}

		if (useCash)
		{
			// The type is stored for OnConfirmPaidCollectionMessageResult, which sends the request
			// after confirmation.
			doCollectType = type;

			int currentCount = GetCurrentImmediateCollectionCount(doCollectType);
			int maxCount = GetMaxImmediateCollectionCount(doCollectType);
			string msg = string.Empty;
			switch (type)
			{
				case GoodsCollectionType.Gold:
					msg = string.Format(StringTableManager.GetString(ShopPopupMessage.LaboratoryPaidCollectionGold),
						currentCount, maxCount);
					break;
			}

			int amountOfMoney =
				ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.Collection);
			ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI,
				OnConfirmPaidCollectionMessageResult, msg, amountOfMoney.ToString(), String.Empty,
				SpriteManager.GetShopMoneyIconName(RewardType.RedRuby));
		}
		else
		{
			// The free path records the gold and sends the request at once.
			amountBeforeCollection = LordUserManager.instance.lordUser.gold;
			NetworkManager.instance.SendGoodsCollection(type, false);
		}
	}

	private void OnConfirmPaidCollectionMessageResult(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResult.ResultType.OK)
		{
			return;
		}

		int amountOfMoney =
				ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.Collection);
		if (!ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, amountOfMoney, ShopPopupMessage.None))
		{
			return;
		}

		// Gold is recorded only after the cost check passes, right before the paid request goes
		// out.
		amountBeforeCollection = LordUserManager.instance.lordUser.gold;
		NetworkManager.instance.SendGoodsCollection(doCollectType, true);
	}

	public void ResultOfCollection(GoodsCollectionType type, int level, int exp, int remainTimeForFull,
		int immediateCollectoinUsingCount)
	{
		// Level-up is judged against the stored level before InitDataFromServer overwrites it.
		bool isLevelUp = level > GetLevel(type);

		InitDataFromServer(type, level, exp, remainTimeForFull, immediateCollectoinUsingCount);
		LaboratoryGUI laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
		// Gold gained is the current gold minus the amount recorded when the request was sent.
		int depositAmount = LordUserManager.instance.lordUser.gold - amountBeforeCollection;
		laboratoryGUI.DirectCollection(type, depositAmount, isLevelUp);
		int index = (int)type;
		laboratoryGUI.SetCollectionAmount(type, currentAmounts[index], maxAmounts[index], remainTimesForFull[index],
			immediateCollectoinCounts[index], colloctionData[index].cashCount, true);
		laboratoryGUI.SetCollectionLevel(type, levels[index], GetCurrentExp(type), GetMaxExp(type));
	}

    public void Update() {
        double currentTime = GameRule.totalSecond;
        // Uses the same whole-second accumulation as the other timers; fractions of a second carry
        // over in secondTimer.
        float passedTime = Convert.ToSingle(currentTime - postCalcGoodsTime);

        secondTimer += passedTime;
        postCalcGoodsTime = currentTime;
        if (secondTimer < updateCollectTime) {
            return;
        }

        int secondToUpdate = (int)(secondTimer / updateCollectTime);

        secondTimer -= secondToUpdate * updateCollectTime;
        for (int i = 0; i < remainTimesForFull.Length; ++i) {
            // Only types still filling are touched. The time left is clamped at 0 and the amount
            // is recomputed from it, so reaching 0 yields the full reward.
            if (remainTimesForFull[i] > 0) {
                remainTimesForFull[i] -= secondToUpdate;
                if (remainTimesForFull[i] < 0) {
                    remainTimesForFull[i] = 0;
                }
                currentAmounts[i] = CalculateAmountUsingRemainTimeForFull(colloctionData[i], remainTimesForFull[i]);
                // The open window gets the new values with the last flag false, unlike the true
                // passed after a collection.
                if (LaboratoryGUI.isOpen) {
                    var laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
                    if (laboratoryGUI == null) {
                        continue;
                    }
                    laboratoryGUI.SetCollectionAmount((GoodsCollectionType)i, currentAmounts[i], maxAmounts[i],
                        remainTimesForFull[i], immediateCollectoinCounts[i], colloctionData[i].cashCount, false);
                }
            }
        }
    }
}
