/*
 * Sums the costume stat bonuses of a lord, an owned creature, or a creature known only by table
 * ID, and lists the nonzero totals in a column of labels. Each setter clears state, records which
 * kind of owner it shows, and adds every relevant costume into a fresh CostumeData through
 * CalcTotalCostumeStat. It then hands that total to SetStatStrings. The plus-lord toggle also adds
 * the lord's costumes in the two non-lord cases. Clicking it flips the toggle and replays the
 * setter matching the recorded owner, using the creature or table ID kept from the last call.
 */
using System.Collections.Generic;
using UnityEngine;

public class CostumeStatPopup : WindowGUI
{
	[SerializeField]
	private UILabel titleLabel;

	[SerializeField]
	private UILabel[] statLabels;

	[SerializeField]
	private SpriteOnOff plusLordParam;

	[SerializeField]
	private UIButton closeButton;

	[SerializeField]
	private UILabel lordCostumeExplainLabel;

	/// <summary>
	/// Records which setter filled the popup so the plus-lord toggle can rebuild the same view;
	/// None means there is nothing to rebuild.
	/// </summary>
	private CostumeStatPopup.CostumeOwner costumeOwner;

	private InventoryCreatureData currentInvenCreature;

	/// <summary>
	/// Set to -1 by Clear; read only when costumeOwner is TableCreature.
	/// </summary>
	private int currentCreatureTableID;

	protected override void Awake()
	{
		this.titleLabel.text = StringTableManager.GetString(UIText.CostumeStatPopupTitle);
		this.lordCostumeExplainLabel.text = StringTableManager.GetString(UIText.CostumeStatLordExplain);
		// The toggle starts off once per instance; neither Clear nor OnDisable resets it, so its
		// state carries over to later openings.
		this.plusLordParam.state = ButtonState.Off;
		this.Clear();
	}

	protected override void OnEnable()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		// The close handler is pushed onto InputController's popup list here and removed in
		// OnDisable. Removing with a new delegate works because C# delegates compare equal by
		// target and method.
		InputController.instance.PushPopup(new UIEventListener.VoidDelegate(this.OnClickCloseButton), false);
		UIEventListener.Get(this.closeButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickCloseButton);
		UIEventListener.Get(this.plusLordParam.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickPlusLordParamButton);
	}

	protected override void OnDisable()
	{
		this.Clear();
		// Each removal sits behind a null check, so disabling still completes when the controller
		// or a button reference is already gone.
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(new UIEventListener.VoidDelegate(this.OnClickCloseButton));
		}
		if (this.closeButton != null)
		{
			UIEventListener.Get(this.closeButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickCloseButton);
		}
		if (this.plusLordParam != null)
		{
			UIEventListener.Get(this.plusLordParam.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickPlusLordParamButton);
		}
	}

	/// <summary>
	/// Resets only the owner record, not the labels or the toggle; every setter calls this first
	/// and then sets its own owner.
	/// </summary>
	private void Clear()
	{
		this.costumeOwner = CostumeStatPopup.CostumeOwner.None;
		this.currentInvenCreature = null;
		this.currentCreatureTableID = -1;
	}

	/// <summary>
	/// Lord totals come from the lord's own retentionCostumes only, and the toggle is not
	/// consulted. The explain label is hidden because nothing extra can be added.
	/// </summary>
	public void SetCreature(LordData lordData)
	{
		this.Clear();
		this.costumeOwner = CostumeStatPopup.CostumeOwner.Lord;
		CostumeData costumeData = new CostumeData();
		int i = 0;
		int count = lordData.retentionCostumes.Count;
		while (i < count)
		{
			this.CalcTotalCostumeStat(costumeData, lordData.retentionCostumes[i]);
			i++;
		}
		this.SetStatStrings(costumeData);
		this.lordCostumeExplainLabel.gameObject.SetActive(false);
	}

	public void SetCreature(InventoryCreatureData invenCreature)
	{
		this.Clear();
		this.costumeOwner = CostumeStatPopup.CostumeOwner.InventoryCreature;
		this.currentInvenCreature = invenCreature;
		CostumeData costumeData = new CostumeData();
		int i = 0;
		int count = this.currentInvenCreature.retentionCostumes.Count;
		while (i < count)
		{
			// Inventory costumes wrap their CostumeData in .data, while the lord's list holds
			// CostumeData directly.
			this.CalcTotalCostumeStat(costumeData, this.currentInvenCreature.retentionCostumes[i].data);
			i++;
		}
		// With the toggle on, the signed-in lord's costumes are added onto the same total, so the
		// labels show creature plus lord.
		if (this.plusLordParam.state == ButtonState.On)
		{
			LordData lordData = LordUserManager.instance.lordData;
			int j = 0;
			int count2 = lordData.retentionCostumes.Count;
			while (j < count2)
			{
				this.CalcTotalCostumeStat(costumeData, lordData.retentionCostumes[j]);
				j++;
			}
		}
		this.SetStatStrings(costumeData);
		this.lordCostumeExplainLabel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Used for a creature the player doesn't own. It totals every costume in the player's costume
	/// inventory that IsSameCreature matches against creatureTableID, so the match goes through
	/// creature numbering rather than exact table ID.
	/// </summary>
	public void SetCostumeForNoneOwnHero(int creatureTableID)
	{
		this.Clear();
		this.costumeOwner = CostumeStatPopup.CostumeOwner.TableCreature;
		this.currentCreatureTableID = creatureTableID;
		CostumeData costumeData = new CostumeData();
		List<InventoryCostumeData> items = InventoryCostumeManager.instance.items;
		GameRule.CreatureNumberingInfo creatureNumbering = GameRule.GetCreatureNumbering(this.currentCreatureTableID);
		int i = 0;
		int count = items.Count;
		while (i < count)
		{
			InventoryCostumeData inventoryCostumeData = items[i];
			GameRule.CreatureNumberingInfo creatureNumbering2 = GameRule.GetCreatureNumbering(inventoryCostumeData.data.creatureId);
			if (creatureNumbering.IsSameCreature(creatureNumbering2))
			{
				this.CalcTotalCostumeStat(costumeData, inventoryCostumeData.data);
			}
			i++;
		}
		if (this.plusLordParam.state == ButtonState.On)
		{
			LordData lordData = LordUserManager.instance.lordData;
			int j = 0;
			int count2 = lordData.retentionCostumes.Count;
			while (j < count2)
			{
				this.CalcTotalCostumeStat(costumeData, lordData.retentionCostumes[j]);
				j++;
			}
		}
		this.SetStatStrings(costumeData);
		this.lordCostumeExplainLabel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Adds each of costumeData's twelve stat fields into the running total and skips any field
	/// that fails IsValidValue. The total is changed in place; each setter starts it from a new
	/// CostumeData.
	/// </summary>
	private void CalcTotalCostumeStat(CostumeData totalCostumeStat, CostumeData costumeData)
	{
		if (costumeData.costumeHp.IsValidValue())
		{
			totalCostumeStat.costumeHp += costumeData.costumeHp;
		}
		if (costumeData.costumeMp.IsValidValue())
		{
			totalCostumeStat.costumeMp += costumeData.costumeMp;
		}
		if (costumeData.costumeMpRegen.IsValidValue())
		{
			totalCostumeStat.costumeMpRegen += costumeData.costumeMpRegen;
		}
		if (costumeData.costumeAttack.IsValidValue())
		{
			totalCostumeStat.costumeAttack += costumeData.costumeAttack;
		}
		if (costumeData.costumeMovePoint.IsValidValue())
		{
			totalCostumeStat.costumeMovePoint += costumeData.costumeMovePoint;
		}
		if (costumeData.costumeDr.IsValidValue())
		{
			totalCostumeStat.costumeDr += costumeData.costumeDr;
		}
		if (costumeData.costumeCr.IsValidValue())
		{
			totalCostumeStat.costumeCr += costumeData.costumeCr;
		}
		if (costumeData.costumeDgr.IsValidValue())
		{
			totalCostumeStat.costumeDgr += costumeData.costumeDgr;
		}
		if (costumeData.costumeHr.IsValidValue())
		{
			totalCostumeStat.costumeHr += costumeData.costumeHr;
		}
		if (costumeData.costumeCar.IsValidValue())
		{
			totalCostumeStat.costumeCar += costumeData.costumeCar;
		}
		if (costumeData.costumeCadr.IsValidValue())
		{
			totalCostumeStat.costumeCadr += costumeData.costumeCadr;
		}
		if (costumeData.costumeMastery.IsValidValue())
		{
			totalCostumeStat.costumeMastery += costumeData.costumeMastery;
		}
	}

	/// <summary>
	/// Fills labels from index 0 upward in a fixed order: HP, MP, attack, Dr, Cr, Dgr, Hr, Cadr,
	/// Mastery, Car, move range, mana regen. Only stats whose total is above zero are written. For
	/// example, HP 100 and Cr 0.05 put HP 100 on label 0 and Cr 500 on label 1, and every label
	/// from 2 on is hidden.
	/// </summary>
	private void SetStatStrings(CostumeData totalCostumeStat)
	{
		int num = 0;
		if (totalCostumeStat.costumeHp > 0)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonHp, (float)totalCostumeStat.costumeHp, 1f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		if (totalCostumeStat.costumeMp > 0)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonMp, (float)totalCostumeStat.costumeMp, 1f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		if (totalCostumeStat.costumeAttack > 0)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonAp, (float)totalCostumeStat.costumeAttack, 1f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		// The fractional stats are scaled by 10000 for display, e.g. costumeDr 0.0015 prints as 15
		// and 0.00123 as 12.3.
		if (totalCostumeStat.costumeDr > 0f)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonDr, totalCostumeStat.costumeDr, 10000f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		if (totalCostumeStat.costumeCr > 0f)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonCr, totalCostumeStat.costumeCr, 10000f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		if (totalCostumeStat.costumeDgr > 0f)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonDgr, totalCostumeStat.costumeDgr, 10000f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		if (totalCostumeStat.costumeHr > 0f)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonHr, totalCostumeStat.costumeHr, 10000f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		if (totalCostumeStat.costumeCadr > 0f)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonCadr, totalCostumeStat.costumeCadr, 10000f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		if (totalCostumeStat.costumeMastery > 0f)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonMastery, totalCostumeStat.costumeMastery, 10000f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		if (totalCostumeStat.costumeCar > 0f)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonCar, totalCostumeStat.costumeCar, 10000f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		if (totalCostumeStat.costumeMovePoint > 0)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonMoveRange, (float)totalCostumeStat.costumeMovePoint, 1f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		if (totalCostumeStat.costumeMpRegen > 0f)
		{
			this.statLabels[num].text = this.GetStatString(num, UIText.CommonManaRegen, totalCostumeStat.costumeMpRegen, 1f);
			this.statLabels[num].gameObject.SetActive(true);
			num++;
		}
		// Hides labels left over from an earlier fill that showed more stats.
		for (int i = num; i < this.statLabels.Length; i++)
		{
			this.statLabels[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Builds one line: the localized stat name, then the value, each after a bracketed NGUI colour
	/// code, with two spaces between. The value is multiplied first and printed with up to two
	/// decimals, so 2.5 shows as 2.5 and 3 as 3.
	/// </summary>
	private string GetStatString(int statCount, UIText statName, float statValue, float statDisplayMultipleValue)
	{
		if (statCount >= this.statLabels.Length)
		{
			return string.Empty;
		}
		statValue *= statDisplayMultipleValue;
		return string.Format("{0}{1}  {2}{3:0.##}", new object[]
		{
			"[b89f68]",
			StringTableManager.GetString(statName),
			"[d5c2b0]",
			statValue
		});
	}

	private void OnClickCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		GUIManager.instance.CloseWindow(WindowType.CostumeStat);
	}

	/// <summary>
	/// Flips the toggle, then recomputes by calling the setter that matches costumeOwner; that
	/// setter reads the new toggle state. With owner None nothing is redrawn.
	/// </summary>
	private void OnClickPlusLordParamButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		if (this.plusLordParam.state == ButtonState.On)
		{
			this.plusLordParam.state = ButtonState.Off;
		}
		else
		{
			this.plusLordParam.state = ButtonState.On;
		}
		switch (this.costumeOwner)
		{
		case CostumeStatPopup.CostumeOwner.Lord:
			this.SetCreature(LordUserManager.instance.lordData);
			break;
		case CostumeStatPopup.CostumeOwner.InventoryCreature:
			this.SetCreature(this.currentInvenCreature);
			break;
		case CostumeStatPopup.CostumeOwner.TableCreature:
			this.SetCostumeForNoneOwnHero(this.currentCreatureTableID);
			break;
		}
	}

	/// <summary>
	/// Lord is first, so it is the enum default; Clear sets None explicitly.
	/// </summary>
	private enum CostumeOwner
	{
		Lord,
		InventoryCreature,
		TableCreature,
		None
	}
}
