/*
 * Holds the draw state of each type on one shared instance: level, experience, free and paid draws
 * left, and the level's count table row. InitDataFromServer derives the remaining counts from that
 * row and the server's used counts. ResultOfDrawCuts reuses it after each draw before updating the
 * laboratory window. A draw runs DoDrawCuts, then either a direct request or a cash popup whose
 * callback sends it, and the mana stones held before sending are kept so the reply can show the
 * gain.
 */
using System;
using UnityEngine;

public class GoodsDrawCutsManager
{
	private static readonly GoodsDrawCutsManager _instance = new GoodsDrawCutsManager();

	private readonly int[] levels = new int[(int)GoodsDrawCutsType.MaxNum];
	private readonly int[] exps = new int[(int)GoodsDrawCutsType.MaxNum];
	private readonly int[] currentFreeCounts = new int[(int)GoodsDrawCutsType.MaxNum];
	private readonly int[] currentPayCounts = new int[(int)GoodsDrawCutsType.MaxNum];
	/// <summary>
	/// Count table row for each type's current level, giving the free allowance, the paid allowance
	/// and the default reward.
	/// </summary>
	private readonly LaboratoryCount[] drawcutsData = new LaboratoryCount[(int)GoodsDrawCutsType.MaxNum];

	private GoodsDrawCutsType doDrawCutsType = GoodsDrawCutsType.MaxNum;
	private int amountBeforeDrawCuts;

	private GoodsDrawCutsManager()
	{
	}

	public bool hasNewChance
	{
		get
		{
			for (int i = 0; i < currentFreeCounts.Length; ++i)
			{
				// Returns true while any type still has a free draw.
				if (currentFreeCounts[i] > 0)
				{
					return true;
				}
			}

			return false;
		}
	}

	public static GoodsDrawCutsManager instance
	{
		get { return _instance; }
	}

	public void InitDataFromServer(GoodsDrawCutsType type, int level, int exp, int usedFreeCount, int usedPayCount)
	{
		// The level is clamped into the range from 1 to the row count, and row level - 1 is used.
		level = UtilFunc.MinMax(1, level, GetMaxLevel(type));

		int index = (int)type;
		levels[index] = level;
		exps[index] = exp;
		drawcutsData[index] = LaboratoryCountManager.GetDataAtIndex(level - 1);
		// Remaining draws are the allowance minus the used count: a row allowing 5 free draws with
		// 2 used leaves 3.
		currentFreeCounts[(int)type] = drawcutsData[index].useCount - usedFreeCount;
		currentPayCounts[(int)type] = drawcutsData[index].cashCount - usedPayCount;
	}

	public int GetLevel(GoodsDrawCutsType type)
	{
		return levels[(int)type];
	}

	public int GetMaxLevel(GoodsDrawCutsType type)
	{
		return LaboratoryCountManager.instance.data.Length;
	}

	public int GetCurrentExp(GoodsDrawCutsType type)
	{
		return GetLevel(type) >= GetMaxLevel(type)
			? GetMaxExp(type)
			: exps[(int)type] - LaboratoryCountManager.GetExpForLevelUp(GetLevel(type) - 1);
	}

	public int GetMaxExp(GoodsDrawCutsType type)
	{
		int level = GetLevel(type);
		return LaboratoryCountManager.GetExpForLevelUp(level) -
			   LaboratoryCountManager.GetExpForLevelUp(level - 1);
	}

	public void SetCurrentFreeCount(GoodsDrawCutsType type, int freeCount)
	{
		currentFreeCounts[(int)type] = freeCount;
	}

	public int GetCurrentFreeCount(GoodsDrawCutsType type)
	{
		return currentFreeCounts[(int)type];
	}

	public void SetCurrentPayCount(GoodsDrawCutsType type, int payCount)
	{
		currentPayCounts[(int)type] = payCount;
	}

	public int GetCurrentPayCount(GoodsDrawCutsType type)
	{
		return currentPayCounts[(int)type];
	}

	public int GetMaxFreeCount(GoodsDrawCutsType type)
	{
		return drawcutsData[(int)type].useCount;
	}

	public int GetMaxPayCount(GoodsDrawCutsType type)
	{
		return drawcutsData[(int)type].cashCount;
	}

	public int GetDefaultAmount(GoodsDrawCutsType type)
	{
		return drawcutsData[(int)type].reward;
	}

	public void DoDrawCuts(GoodsDrawCutsType type, bool useCash)
	{
		// Because && binds tighter than ||, this refuses a free draw when no free draws are left
		// and a paid draw when no paid draws are left.
		if (currentFreeCounts[(int)type] <= 0 && !useCash ||
					currentPayCounts[(int)type] <= 0 && useCash)
		{
			return;
		}

		if (useCash)
		{
			// The type is kept for the popup callback, which receives only the popup result.
			doDrawCutsType = type;

			int currentCount = GetCurrentPayCount(doDrawCutsType);
			int maxCount = GetMaxPayCount(doDrawCutsType);
			string msg = string.Empty;
			switch (type)
			{
				case GoodsDrawCutsType.ManaStone:
					msg = string.Format(StringTableManager.GetString(ShopPopupMessage.LaboratoryPaidDrawManastone),
						currentCount, maxCount);
					break;
			}

			int amountOfMoney =
				ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.DrawCuts);
			ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI,
				OnConfirmPaidDrawMessageResult, msg, amountOfMoney.ToString(), String.Empty,
				SpriteManager.GetShopMoneyIconName(RewardType.RedRuby));
		}
		else
		{
			// Mana stones are recorded just before the request so the result can show the gain.
			amountBeforeDrawCuts = LordUserManager.instance.lordUser.manaStone;
			NetworkManager.instance.SendGoodsDrawCuts(type, false);
		}
	}

	private void OnConfirmPaidDrawMessageResult(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResult.ResultType.OK)
		{
			return;
		}

		int amountOfMoney =
				ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.DrawCuts);
		if (!ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, amountOfMoney, ShopPopupMessage.None))
		{
			return;
		}

		// Recorded only after the cost check passes, right before the paid request goes out.
		amountBeforeDrawCuts = LordUserManager.instance.lordUser.manaStone;
		NetworkManager.instance.SendGoodsDrawCuts(doDrawCutsType, true);
	}

	public void ResultOfDrawCuts(GoodsDrawCutsType type, int level, int exp, int usedFreeCount,
		int usedPayCount, float jackpotRatio)
	{
		// Level-up is judged before InitDataFromServer replaces the stored level.
		bool isLevelUp = level > GetLevel(type);

		InitDataFromServer(type, level, exp, usedFreeCount, usedPayCount);
		int index = (int)type;
		LaboratoryGUI laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
		// Holds the current mana stones minus the count recorded before the request; it is passed
		// with the jackpot ratio to the draw display.
		int mortarLevel = LordUserManager.instance.lordUser.manaStone - amountBeforeDrawCuts;
		laboratoryGUI.DirectDrawCuts(type, mortarLevel, jackpotRatio, isLevelUp);
		laboratoryGUI.SetDrawCutsCount(type, currentFreeCounts[index], GetMaxFreeCount(type),
			currentPayCounts[index], GetMaxPayCount(type));
		laboratoryGUI.SetDrawCutsLevel(type, levels[index], GetCurrentExp(type), GetMaxExp(type));
		laboratoryGUI.SetDrawCutsAmount(type, GetDefaultAmount(type));
	}
}
