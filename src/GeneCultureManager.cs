/*
 * Tracks the state of each gene culture type on one shared instance: time left until charge, use
 * count and paid count, in arrays indexed by GeneCultureType. Server data arrives through
 * InitDataFromServer and the two ResultOf handlers. Update counts the charge timers down from
 * GameRule.totalSecond and pushes them to the laboratory window while it is open. LoadGeneList
 * builds a numbered list of every gene item with the player's held count, and HasGeneEnough tests
 * inventory genes against the culture table. A paid culture runs DoCulture, then a shop
 * confirmation popup, then a network charge request whose reply lands in
 * ResultOfGeneCultureCharge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneCultureManager
{
	private static readonly GeneCultureManager _instance = new GeneCultureManager();

	/// <summary>
	/// Seconds left until each culture type can be charged again, counted down by Update;
	/// hasNewChance treats zero as available.
	/// </summary>
	private readonly int[] remainTimesToCharge = new int[(int)GeneCultureType.MaxNum];
	private readonly int[] useCount = new int[(int)GeneCultureType.MaxNum];
	private readonly int[] cashCount = new int[(int)GeneCultureType.MaxNum];
	public Dictionary<int, LaboratoryGeneInfo> geneList;
	private const float updateCollectTime = 1.0f;
	/// <summary>
	/// secondTimer carries the fraction of a second left over between Update calls, and
	/// lastUpdateTime is the GameRule.totalSecond reading from the previous call.
	/// </summary>
	private float secondTimer;
	private double lastUpdateTime;

	private GeneCultureManager()
	{
		lastUpdateTime = GameRule.totalSecond;
		isGeneCulturing = false;
	}

	public bool hasNewChance
	{
		get
		{
			// Returns true as soon as any type has no charge time left and holds a gene that
			// passes the stricter new-info test in HasGeneEnough.
			for (int i = 0; i < (int)GeneCultureType.MaxNum; ++i)
			{
				if (remainTimesToCharge[i] == 0 && (HasGeneEnough((GeneCultureType)i, true)))
				{
					return true;
				}
			}

			return false;
		}
	}

	public bool isGeneCulturing
	{
		get; set;
	}

	public static GeneCultureManager instance
	{
		get { return _instance; }
	}

	public int GetRemainTimeToCharge(GeneCultureType type)
	{
		int index = (int)type;
		return remainTimesToCharge[index];
	}

	public void SetRemainTimeToCharge(GeneCultureType type, int remainTimeToCharge)
	{
		int index = (int)type;
		remainTimesToCharge[index] = remainTimeToCharge;
	}

	public void InitDataFromServer(GeneCultureType type, int leftTime, int useCount, int cashCount)
	{
		int index = (int)type;
		remainTimesToCharge[index] = leftTime;
		this.useCount[index] = useCount;
		this.cashCount[index] = cashCount;
	}

	public void LoadGeneList(GeneCultureType type)
	{
		// The dictionary is created once and cleared on each call, so anyone holding the public
		// field sees it refilled rather than replaced.
		if (geneList == null)
		{
			geneList = new Dictionary<int, LaboratoryGeneInfo>();
		}
		geneList.Clear();

		// j gives consecutive keys from 0, one per gene item, in the order of ItemManager data,
		// whatever the inventory holds.
		int j = 0;
		foreach (var item in ItemManager.instance.data)
		{
			ItemType itemType = ItemTypeManager.GetDataWithValue((int)ItemType.TypeChecker.Code, item.itemid);
			if (itemType != null && itemType.type == (int)ItemType.Type.Gene)
			{
				bool isContained = false;
				// Only the first inventory entry with a matching item id supplies the count; a
				// gene the player lacks is still listed, with count 0.
				foreach (var inventoryItem in InventoryItemManager.instance.items)
				{
					if (inventoryItem != null && inventoryItem.data != null && inventoryItem.data.itemid == item.itemid)
					{
						geneList.Add(j++, new LaboratoryGeneInfo(item.itemid, inventoryItem.count));
						isContained = true;
						break;
					}
				}

				if (!isContained)
				{
					geneList.Add(j++, new LaboratoryGeneInfo(item.itemid, 0));
				}
			}
		}
	}
	
	public int GetNeededGene(int itemId)
	{
		// Looks up the culture row by gene item number and returns -1 when there is no row.
		LaboratoryCulture cultureData = LaboratoryCultureManager.GetDataWithValue((byte)LaboratoryCulture.Property.GeneItemNo, itemId);

		return cultureData != null ? cultureData.needNo : -1;
	}

	public bool HasGeneEnough(GeneCultureType type, bool isForNewInfo = false)
	{
		// Any exception thrown while scanning the inventory or the tables is swallowed, and the
		// method then returns false.
		try
		{
			foreach (var item in InventoryItemManager.instance.items)
			{
				if (item != null && item.data != null)
				{
					ItemType itemType = ItemTypeManager.GetDataWithValue((int)ItemType.TypeChecker.Code, item.data.itemid);
					// A gene item qualifies when its held count reaches the culture row's needed
					// number; without isForNewInfo, the first such item returns true.
					if (itemType != null && itemType.type == (int)ItemType.Type.Gene &&
						item.count >= GetNeededGene(item.data.itemid))
					{
						if (isForNewInfo)
						{
							// For new-info checks the gene also needs a culture row and a reward
							// entry for its apparatus whose creature is either not owned or not
							// yet at maximum in every skill; a gene that fails these tests is
							// skipped and the scan goes on.
							LaboratoryCulture laboratoryCulture = LaboratoryCultureManager.GetDataWithValue((byte)LaboratoryCulture.Property.GeneItemNo, item.data.itemid);
							if (laboratoryCulture == null)
							{
								continue;
							}
							for (int j = 0; j < LaboratoryCultureRewardManager.instance.data.Length; ++j)
							{
								if (LaboratoryCultureRewardManager.instance.data[j].valueNo == laboratoryCulture.cultureApparatusNo)
								{
									InventoryCreatureData inventoryCreatureData =
										InventoryCreatureManager.instance.GetItemAsSameCreature(
											LaboratoryCultureRewardManager.instance.data[j].creatureId);
									if (inventoryCreatureData == null)
									{
										return true;
									}

									if (!inventoryCreatureData.IsAllSkillLevelMax())
									{
										return true;
									}
								}
							}
						}
						else
						{
							return true;
						}
					}
				}
			}
		}
		catch (Exception)
		{
		}

		return false;
	}

	public void DoCulture(GeneCultureType type, bool useCash)
	{
		// Only the paid path acts here: it shows a confirmation popup with the culture price, and
		// the request is sent from the popup callback.
		if (useCash)
		{

			string msg = string.Empty;
			int cost = ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.GeneCulture);

			// Only the Gene type gets a formatted message; any other type leaves msg empty.
			switch (type)
			{
				case GeneCultureType.Gene:
					msg = string.Format(StringTableManager.GetString(ShopPopupMessage.LaboratoryPaidGeneCultureCharge),
						cost);
					break;
			}

			ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI,
				OnConfirmPaidChargeCultureMessageResult, msg, cost.ToString(), string.Empty,
				SpriteManager.GetShopMoneyIconName(RewardType.RedRuby));
		}
	}

	private void OnConfirmPaidChargeCultureMessageResult(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResult.ResultType.OK)
		{
			return;
		}

		// The price is fetched again and checked against the player's cash only after OK is
		// pressed; if the check fails, nothing is sent.
		int amountOfMoney =
				ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.GeneCulture);
		if (!ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, amountOfMoney, ShopPopupMessage.None))
		{
			return;
		}

		// The charge request always names GeneCultureType.Gene, whatever type DoCulture was given.
		NetworkManager.instance.SendGeneCultureCharge(GeneCultureType.Gene, true);
	}

	public void ResultOfGeneCulture(GeneCultureType type, Laboratory_tool_info laboratoryToolInfo, CreatureInfo creatureInfo,
        GeneInfo geneInfo, int acquiredGeneCount)
	{
		// Counters change only when tool info arrives; the reward display then also needs the
		// laboratory window to exist.
		if (laboratoryToolInfo != null)
		{
			int index = (int)type;
			this.remainTimesToCharge[index] = laboratoryToolInfo.left_time;
			this.cashCount[index] = laboratoryToolInfo.cash_count;
			this.useCount[index] = laboratoryToolInfo.use_count;

			LaboratoryGUI laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
			
			if (laboratoryGUI == null)
			{
				return;
			}

			if (geneInfo != null)
			{
				// The gene code is converted with DataFunc.ConvertHexU32 to find the gene data
				// shown with the acquired count.
				GeneData gene = GeneDataManager.instance.GetGeneData(DataFunc.ConvertHexU32(geneInfo.gene_code));
				laboratoryGUI.ProcessGeneReward(creatureInfo, gene, acquiredGeneCount);
			}
			else
			{
				// With no gene info, the creature reward is shown with no gene and a count of 0.
				laboratoryGUI.ProcessGeneReward(creatureInfo, null, 0);
			}
		}
	}

	public void ResultOfGeneCultureCharge(GeneCultureType type, LordInfo lord_info, Laboratory_tool_info laboratoryToolInfo, ItemInfo item, GeneInfo geneInfo, CreatureInfo creatureInfo)
	{
		int index = (int)type;
		// Takes the new charge time and paid count from the server; the use count keeps its
		// previous value.
		remainTimesToCharge[index] = laboratoryToolInfo.left_time;
		cashCount[index] = laboratoryToolInfo.cash_count;

		// The window is refreshed only while it is open and can be found.
		if (LaboratoryGUI.isOpen)
		{
			LaboratoryGUI laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
			if (laboratoryGUI == null)
			{
				return;
			}
			laboratoryGUI.SetGeneCultureData(type, remainTimesToCharge[index]);
		}
	}

	public void Update()
	{
		// Elapsed time is read from GameRule.totalSecond and added to secondTimer, so time between
		// calls builds up until a whole second has passed.
		double currentTime = GameRule.totalSecond;
		float passedTime = Convert.ToSingle(currentTime - lastUpdateTime);

		secondTimer += passedTime;
		lastUpdateTime = currentTime;

		if (secondTimer < updateCollectTime)
		{
			return;
		}

		// Whole seconds are applied at once and the fraction is kept: with secondTimer at 2.7, two
		// seconds are taken and 0.7 carries over.
		int secondToUpdate = (int)(secondTimer / updateCollectTime);
		secondTimer -= secondToUpdate * updateCollectTime;
		for (int i = 0; i < remainTimesToCharge.Length; ++i)
		{
			// Only running timers change. A timer at 1 that is given 2 seconds drops to -1 and is
			// clamped to 0. Timers already at 0 send no window refresh.
			if (remainTimesToCharge[i] > 0)
			{
				remainTimesToCharge[i] -= secondToUpdate;
				if (remainTimesToCharge[i] < 0)
				{
					remainTimesToCharge[i] = 0;
				}

				if (LaboratoryGUI.isOpen)
				{
					var laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
					if (laboratoryGUI == null)
					{
						continue;
					}
					laboratoryGUI.SetGeneCultureData((GeneCultureType)i, remainTimesToCharge[i]);
				}
			}
		}
	}

	/// <summary>
	/// Entry in geneList: an item code, the player's held count, and a selection flag that starts
	/// false.
	/// </summary>
	public class LaboratoryGeneInfo
	{
		public LaboratoryGeneInfo(int itemCode, int count)
		{
			ItemCode = itemCode;
			Count = count;
			IsSelected = false;
		}

		public int ItemCode
		{
			get; set;
		}

		public int Count
		{
			get; set;
		}

		public bool IsSelected
		{
			get; set;
		}
	}
}
