/*
 * Shows a hero's stats, each as a base value with an optional bonus in parentheses, and a toggle
 * between percent and fixed display for rate stats. It can show an owned hero or a plain
 * CreatureData. A plain CreatureData is wrapped in a container at grade 5 and the maximum level
 * for rebirth count 4. Both UpdateDisplay overloads read the saved view preference, render and
 * open the window. The rendered container is kept so the toggle can redraw it, and the chosen mode
 * is written back to GameConfig.
 */
using UnityEngine;

public class HeroStatDetailPopup : WindowGUI
{
	[SerializeField] UILabel uiHp;
	[SerializeField] UILabel uiMp;
	[SerializeField] UILabel uiAp;
	[SerializeField] UILabel uiDr;
	[SerializeField] UILabel uiCooper;
	[SerializeField] UILabel uiGrowth;
	[SerializeField] UILabel uiMovePoint;
	[SerializeField] UILabel uiCr;
	[SerializeField] UILabel uiDgr;
	[SerializeField] UILabel uiMastery;
	[SerializeField] UILabel uiHr;
	[SerializeField] UILabel uiCar;
	[SerializeField] UILabel uiCadr;

	[SerializeField] UIButton uiCloseButton;
	[SerializeField] SpriteOnOff uiStatViewType;
	[SerializeField] UILabel uiPopupTitle;
	[SerializeField] UIButton uiTipButton;
	
	InventoryCreatureData invenCreatureData;
	CreatureDataContainer saveContainer;
	/// <summary>
	/// True shows rate stats as percentages; kept in step with GameConfig.detailStatViewPercent and
	/// the toggle's On state.
	/// </summary>
	bool isPercent = true;

	protected override void Awake()
	{
		uiPopupTitle.text = StringTableManager.GetString(UIText.PowerPointDetailPopup);
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		UIEventListener.Get(uiStatViewType.gameObject).onClick +=OnViewButtonPressed;
		UIEventListener.Get(uiTipButton.gameObject).onClick += OnTipButtonPressed;
	}

	protected override void OnEnable()
	{

	}

	protected override void OnDisable()
	{

	}

	protected override void Start()
	{

	}

	protected override void OnDestroy()
	{
		if(uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
		}

		if(uiStatViewType != null)
		{
			UIEventListener.Get(uiStatViewType.gameObject).onClick -=OnViewButtonPressed;
		}

		if(uiTipButton != null)
		{
			UIEventListener.Get(uiTipButton.gameObject).onClick -= OnTipButtonPressed;
		}
	}

	public override bool OpenWindow()
	{
		InputController.instance.PushPopup(OnCloseButtonPressed, false);
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		if(InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}

		if(gameObject.activeSelf && GUIManager.instance.gameObject.activeSelf)
		{
			transform.parent = GUIManager.instance.uiAnchor.transform;
		}

		return base.CloseWindow();
	}

	public void UpdateDisplay(InventoryCreatureData data)
	{
		// Overwritten at once by ChangeStatViewButton, so the toggle ends up matching the saved
		// preference.
		uiStatViewType.state = ButtonState.On;
		isPercent = GameConfig.instance.detailStatViewPercent;

		ChangeStatViewButton(isPercent);

		invenCreatureData = data;

		ShowStat(invenCreatureData);

		OpenWindow();
	}
	
	public void UpdateDisplay(CreatureData creatureData)
	{
		isPercent = GameConfig.instance.detailStatViewPercent;
		
		ChangeStatViewButton(isPercent);
		
		// Wrapped with a null first argument, then forced to grade 5 and the maximum level for
		// rebirth count 4.
		CreatureDataContainer container = new CreatureDataContainer(null, creatureData);
		container.grade = 5;
		container.level = (byte)GameRule.GetMaxLevelAsRebirth(4);
		
		ShowStat(container);
		
		OpenWindow();	
	}

	void ShowStat(CreatureDataContainer dataContainer)
	{
		// Kept so OnViewButtonPressed can redraw the same hero after the view mode changes.
		saveContainer = dataContainer;

		string maxHP = StatStringManager.MaxHPString(dataContainer);
		string plusHP = StatStringManager.PlusHPString(dataContainer);

		string maxMP = StatStringManager.MaxMPString(dataContainer);
		string plusMP = StatStringManager.PlusMPString(dataContainer);

		string maxAP = StatStringManager.MaxAPString(dataContainer);
		string plusAP = StatStringManager.PlusAPString(dataContainer);

		string maxDR = StatStringManager.MaxDRString(dataContainer, isPercent);
		string plusDR = StatStringManager.PlusDRString(dataContainer, isPercent);

		string maxDGR = StatStringManager.MaxDGRString(dataContainer, isPercent);
		string plusDGR = StatStringManager.PlusDGRString(dataContainer, isPercent);

		string maxCR = StatStringManager.MaxCRString(dataContainer, isPercent);
		string plusCR = StatStringManager.PlusCRString(dataContainer, isPercent);

		string maxMastery = StatStringManager.MaxMasteryString(dataContainer, isPercent);
		string plusMastery = StatStringManager.PlusMasteryString(dataContainer, isPercent);
		
		string maxMovingRange = StatStringManager.MaxMovingRangeString(dataContainer);
		string plusMovingRange = StatStringManager.PlusMovingRangeString(dataContainer);

		string maxHr = StatStringManager.MaxHrString(dataContainer, isPercent);
		string plusHr = StatStringManager.PlusHrString(dataContainer, isPercent);
		
		string maxCar = StatStringManager.MaxCarString(dataContainer, isPercent);
		string plusCar = StatStringManager.PlusCarString(dataContainer, isPercent);
		
		string maxCadr = StatStringManager.MaxCadrString(dataContainer, isPercent);
		string plusCadr = StatStringManager.PlusCadrString(dataContainer, isPercent);


		// HP, MP, AP and move range always pass false for the percent flag, whatever the current
		// view mode.
		ShowStat(uiHp, StringTableManager.GetString(UIText.CommonHp), maxHP, plusHP, false);
		ShowStat(uiMp, StringTableManager.GetString(UIText.CommonMp), maxMP, plusMP, false);
		ShowStat(uiAp, StringTableManager.GetString(UIText.CommonAp), maxAP, plusAP, false);
		ShowStat(uiDr, StringTableManager.GetString(UIText.CommonDr), maxDR, plusDR, isPercent);
		ShowStat(uiDgr, StringTableManager.GetString(UIText.CommonDgr), maxDGR, plusDGR, isPercent);
		ShowStat(uiCr, StringTableManager.GetString(UIText.CommonCr), maxCR, plusCR, isPercent);
		ShowStat(uiMastery, StringTableManager.GetString(UIText.CommonMastery), maxMastery, plusMastery, isPercent);
		ShowStat(uiHr, StringTableManager.GetString(UIText.CommonHr), maxHr, plusHr, isPercent);
		ShowStat(uiCar, StringTableManager.GetString(UIText.CommonCar), maxCar, plusCar, isPercent);
		ShowStat(uiCadr, StringTableManager.GetString(UIText.CommonCadr), maxCadr, plusCadr, isPercent);
		ShowStat(uiMovePoint, StringTableManager.GetString(UIText.CommonMoveRange), maxMovingRange, plusMovingRange, false);

		// Square-bracket hex codes are label colour tags: the title takes one colour, the value
		// another, and a red tag closes the text.
		string coopPower = string.Format("{0}{1} {2}", "[b89f68]", StringTableManager.GetString(UIText.CommonCoopPower), "[d5c2b0]");
		uiCooper.text = string.Format("{0} {1}[FF0000]", coopPower, StatStringManager.MaxCoopPowerString(dataContainer.data));

		string coopPowerGrowth = string.Format("{0}{1} {2}", "[b89f68]", StringTableManager.GetString(UIText.CommonGrowth), "[d5c2b0]"); 
		uiGrowth.text = string.Format("{0} {1}[FF0000]", coopPowerGrowth, StatStringManager.MaxGrowthString(dataContainer.data));

	}

	/// <summary>
	/// The isPercent parameter shadows the field. The bonus is added as " (+plus)" unless it equals
	/// "0" when the flag is true, or "%" when it is false. For max "1200" and plus "150" the label
	/// reads the title, then 1200 (+150). The numeric pattern has no effect on string arguments, so
	/// the values appear exactly as StatStringManager built them.
	/// </summary>
	void ShowStat(UILabel label, string title, string max, string plus, bool isPercent)
	{
		string originalValue = string.Empty;
		string totalValue = string.Empty;

		if(isPercent == true)
		{
			originalValue = string.Format("{0}{1}  {2}{3:#,###0}{4}", 
										  "[b89f68]", title, 
										  "[d5c2b0]", max, 
										  "[ee4343]");

			totalValue = plus.Equals("0") == true ? originalValue : string.Format("{0} (+{1:#,###0})", originalValue, plus);
		}
		else
		{
			originalValue = string.Format("{0}{1}  {2}{3:#,###0}{4}", 
										  "[b89f68]", title, 
										  "[d5c2b0]", max, 
										  "[ee4343]");
			
			totalValue = plus.Equals("%") == true ? originalValue : string.Format("{0} (+{1:#,###0})", originalValue, plus);
		}

		label.text = totalValue;
	}

	void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	/// <summary>
	/// 수치에 관련된 보기를 퍼센트 기준/ 고정 기준으로 변경하기 위해
	/// 보기 버튼을 누렀을경우 함수 호출
	/// </summary>
	void OnViewButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The toggle flips from its current state: On (percent) becomes fixed, and anything else
		// becomes percent.
		if(uiStatViewType.state == ButtonState.On)
		{
			isPercent = false;
		}
		else
		{
			isPercent = true;
		}

		ChangeStatViewButton(isPercent);
		// Saved so the next UpdateDisplay opens in the same mode.
		GameConfig.instance.detailStatViewPercent = isPercent;
		
		ShowStat(saveContainer);
	}


	void ChangeStatViewButton(bool isPercent)
	{
		if(isPercent == true)
		{
			uiStatViewType.state = ButtonState.On;
		}
		else
		{
			uiStatViewType.state = ButtonState.Off;
		}
	}

	void OnTipButtonPressed(GameObject go)
	{
		string messageText = StringTableManager.GetString(TipMessage.CombatPower);
		
		AlarmManager.instance.AlarmTipMessage(messageText);
	}
		
}
