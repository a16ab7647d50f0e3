/*
 * Fills the hero detail info panel from either an owned inventory creature or a bare creature
 * table entry, then hands the same creature to the stat, move tile, friendly, gene and 3D
 * illustration sub-panels. The two UpdateDisplay overloads set invenCreatureData and creatureData.
 * The button helpers and click handlers read these fields afterwards to decide which buttons show
 * and which overload of the next window to call. Button clicks are wired in OnEnable and
 * OnDisable, and the inventory event in Start and OnDestroy. The costume, soul gear and hero board
 * clicks all close the HeroInfo window and then open another window for the current creature.
 */
using UnityEngine;

public class HeroInfoDetailInfoGUI : WindowGUI
{
	[SerializeField] private UILabel uiLevel;
	[SerializeField] private UISlider uiEXPSlider;
	[SerializeField] private UILabel uiEXP;
	[SerializeField] private GameObject uiMaxEXPDirect;
	[SerializeField] private UILabel uiMaxLevel;
	[SerializeField] private GameObject uiNotExistGroup;
	[SerializeField] private HeroInfoDetailStat uiStatDetail;
	[SerializeField] private HeroInfoDetailTile uiMoveTileDetail;
	[SerializeField] private HeroInfoDetailFriendly uiFriendly;
	[SerializeField] private HeroInfoCreature3D uiCreatureIllust;
	[SerializeField] private UIButton uiDetailInfoMenuButton;
	[SerializeField] private UIButton uiHeroBoardButton;
	[SerializeField] private UILabel uiTileTitle;
	[SerializeField] private UIButton uiCostumeButton;
	[SerializeField] private UIButton uiSoulGearButton;
	[SerializeField] private HeroInfoDetailGene uiDetailGen;

	/// <summary>
	/// Null means the panel shows a creature the player does not own; UpdateCostumeButton,
	/// UpdateSoulGearButton and the click handlers branch on this.
	/// </summary>
	private InventoryCreatureData invenCreatureData = null;
    /// <summary>
    /// For an owned creature this is taken from invenCreatureData.data, so both fields always
    /// describe the same creature.
    /// </summary>
    private CreatureData creatureData = null;

	/// <summary>
	/// Only sets texts that do not depend on which creature is shown.
	/// </summary>
	protected override void Awake()
	{
		uiSoulGearButton.titleText = StringTableManager.GetString(MenuType.SoulGear);
        uiMaxLevel.text = StringTableManager.GetString(UIText.CommonMaxLevel);
	}

	/// <summary>
	/// Handlers are added here and removed in OnDisable, so each enable leaves one subscription per
	/// button instead of stacking them.
	/// </summary>
	protected override void OnEnable()
	{
		UIEventListener.Get(uiCostumeButton.gameObject).onClick += OnClickCostume;
		UIEventListener.Get(uiSoulGearButton.gameObject).onClick += OnClickSoulGear;
		UIEventListener.Get(uiHeroBoardButton.gameObject).onClick += OnClickHeroBoard;
	}

	protected override void OnDisable()
	{
		// The null checks cover teardown, where referenced objects may already be destroyed.
		// Hiding the illustration here means only the owned UpdateDisplay overload turns it back
		// on; the catalogue overload does not.
		if (uiCreatureIllust != null)
			uiCreatureIllust.gameObject.SetActive(false);

		if (uiCostumeButton != null)
			UIEventListener.Get(uiCostumeButton.gameObject).onClick -= OnClickCostume;

		if (uiSoulGearButton != null)
			UIEventListener.Get(uiSoulGearButton.gameObject).onClick -= OnClickSoulGear;

		if (uiHeroBoardButton != null)
			UIEventListener.Get(uiHeroBoardButton.gameObject).onClick -= OnClickHeroBoard;
	}

	protected override void Start()
	{
		// Subscribed once for the object's lifetime and removed in OnDestroy, unlike the button
		// handlers, which follow enable and disable.
		EventGenerator.instance.OnInventoryCreature += OnGameInventory;

		uiDetailInfoMenuButton.titleText = StringTableManager.GetString(UIText.CommonInfo);
		uiTileTitle.text = StringTableManager.GetString(UIText.CommonAdvantageTile);
		uiCostumeButton.titleText = StringTableManager.GetString(UIText.Costume);
	}

	protected override void OnDestroy()
	{
		// The event source may already be gone when this object is torn down, so it is checked
		// before unsubscribing.
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnInventoryCreature -= OnGameInventory;
	}

	/// <summary>
	/// invenData must not be null, because its data field is read at once to fill creatureData.
	/// </summary>
	public void UpdateDisplay(InventoryCreatureData invenData)
	{
		invenCreatureData = invenData;
		creatureData = invenCreatureData.data;

		// 레벨 표시
		int currentLevel = invenData.level;
		int maxLevel = GameRule.GetMaxLevelAsRebirth(invenData.rebirthCount);
		// NGUI colour tags show the current level in yellow and the rest in white, e.g. level 35
		// of 40 gives "[FFFF00]35[FFFFFF]/40", which is then inserted into the localized level
		// template.
		string level = System.String.Format("[FFFF00]{0}[FFFFFF]/{1}", currentLevel, maxLevel); 
		uiLevel.text = System.String.Format(StringTableManager.GetString(UIText.LvPlusValue), level);

		// 이전 레벨 경험치 ~ 다음 레벨 경험치에 따른 진행 정도 (만렙일 경우엔 표시안함)
		string notPosibilityReason = string.Empty;
		// A creature that can be reborn is treated as max level: the bar is full, the number text
		// is empty and the max marker shows. The reason string is not used.
		bool isMaxLevel = GameRule.CanRebirthCreature(invenCreatureData.instanceId, false, out notPosibilityReason);
		if (isMaxLevel)
		{
			uiEXP.text = string.Empty;
			uiEXPSlider.value = 1f;
			uiMaxEXPDirect.SetActive(true);
		}
		else
		{
            int maxEXPByPrevLv = 0;
            int maxExpPrevLevel = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, invenCreatureData.level - 1, invenCreatureData.growthType, out maxEXPByPrevLv);

            int maxEXPByCurrLv = 0;
            int maxExpCurrLevel = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, invenCreatureData.level, invenCreatureData.growthType, out maxEXPByCurrLv);

			// Both values are cumulative totals, so the text is progress within the current level.
			// With a previous-level total of 100, a current-level total of 250 and exp 180, it
			// reads "80/150".
			uiEXP.text = string.Format("{0}/{1}", invenData.exp - maxExpPrevLevel, maxExpCurrLevel - maxExpPrevLevel);
			// The slider fill comes from GameRule.GetEXPPercent, not from the two numbers shown in
			// the text.
			float expPercent = GameRule.GetEXPPercent(maxExpCurrLevel, invenData.exp, maxEXPByCurrLv);
			uiEXPSlider.value = expPercent;
			uiMaxEXPDirect.SetActive(false);
		}

		// Runs after both fields are set, because the helpers decide visibility from them.
		UpdateCostumeButton();
		UpdateSoulGearButton();

		// 영웅 미보유 정보
		uiNotExistGroup.gameObject.SetActive(false);

		// The gene panel is shown only in the catalogue view.
		uiDetailGen.gameObject.SetActive(false);

		// 상세 스탯
		uiStatDetail.UpdateDisplay(invenData, false);


		
		// 이동타일
		uiMoveTileDetail.UpdateDisplay(creatureData);
		// 좋아하는 친구
		uiFriendly.UpdateDisplay(invenData, creatureData);
		// 크리쳐 일러스트
		uiCreatureIllust.gameObject.SetActive(true);
		uiCreatureIllust.UpdateDisplay(invenCreatureData);
	}

	/// <summary>
	/// Shows a creature without inventory data. invenCreatureData is cleared so that every later
	/// branch takes the not-owned path.
	/// </summary>
	public void UpdateDisplay(CreatureData data, CostumeData costumeData, SoulGearTable[] soulGears)
	{
		invenCreatureData = null;
		creatureData = data;

		// 레벨 표시
		int currentLevel = GameRule.GetMaxLevelAsRebirth(4);
		int maxLevel = GameRule.GetMaxLevelAsRebirth(4);
		string level = System.String.Format("[FFFF00]{0}[FFFFFF]/{1}", currentLevel, maxLevel);
		uiLevel.text = System.String.Format(StringTableManager.GetString(UIText.LvPlusValue), level);
		uiEXPSlider.value = 0f;
		uiEXP.text = string.Empty;

		uiDetailGen.gameObject.SetActive(true);
		uiDetailGen.UpdateDisplay(creatureData);

		UpdateCostumeButton();
		UpdateSoulGearButton();

		uiMaxEXPDirect.SetActive(false);

		// 영웅 미보유 정보
		uiNotExistGroup.gameObject.SetActive(true);

		// 상세 스탯
		uiStatDetail.UpdateDisplay(creatureData, false);
		
		// 이동타일
		uiMoveTileDetail.UpdateDisplay(creatureData);
		// 좋아하는 친구
		uiFriendly.UpdateDisplay(invenCreatureData, creatureData);
		// 크리쳐 일러스트
		uiCreatureIllust.UpdateDisplay(creatureData, costumeData, soulGears);
	}

	/// <summary>
	/// In any visit mode the button is hidden. For a not-owned creature it shows whenever table
	/// data exists. For an owned one it shows only if a costume row exists for the creature's Main
	/// group id.
	/// </summary>
	void UpdateCostumeButton()
	{
		if (GUIManager.instance.visitMode != VisitMode.None)
		{
			uiCostumeButton.gameObject.SetActive(false);
			return;
		}

		if (invenCreatureData == null)
		{
			if (creatureData != null)
				uiCostumeButton.gameObject.SetActive(true);
			else
				uiCostumeButton.gameObject.SetActive(false);
		}
		else
		{
			int tempMOBId = GameRule.GetCreatureID(creatureData.creatureId, CreatureGroupType.Main);
			CostumeData data = CostumeDataManager.GetDataWithValue(CostumeDataFieldType.CreatureDataID, tempMOBId);
			if (data == null)
				uiCostumeButton.gameObject.SetActive(false);
			else
				uiCostumeButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Soul gear is offered only for owned creatures and never in visit mode.
	/// </summary>
	void UpdateSoulGearButton()
	{
		if (GUIManager.instance.visitMode != VisitMode.None)
		{
			uiSoulGearButton.gameObject.SetActive(false);
			return;
		}

		if (invenCreatureData == null)
			uiSoulGearButton.gameObject.SetActive(false);
		else
			uiSoulGearButton.gameObject.SetActive(true);
		
	}


	#region internal implementation

	void OnClickCostume(GameObject go)
	{
		// The costume window is gated on the shop unlock: a locked shop plays the cancel sound,
		// shows the lock message and opens nothing.
		if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Shop));
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// HeroInfo is closed before the costume window opens. This object's fields are still read
		// below, after the close.
		GUIManager.instance.CloseWindow(WindowType.HeroInfo);

		GUIManager.instance.OpenWindow(WindowType.CostumeGUI);
		CostumeGUI window = GUIManager.instance.GetWindow(WindowType.CostumeGUI) as CostumeGUI;
		// An owned creature passes its inventory data; otherwise the table data is passed with a
		// null second argument.
		if (invenCreatureData != null)
			window.SetCreatureCostume(invenCreatureData);
		else
			window.SetCreatureCostume(creatureData, null);
	}

	void OnClickSoulGear(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			GUIManager.instance.CloseWindow(WindowType.HeroInfo);
		// OpenAndReturnWindow opens and fetches the window in one call, unlike the costume path.
		SoulGearGUI window = GUIManager.instance.OpenAndReturnWindow(WindowType.SoulGearGUI) as SoulGearGUI;
		if (invenCreatureData != null)
			window.SetCreatureSoulGear(invenCreatureData);
		else
			window.SetCreatureSoulGear(creatureData);
	}

	void OnClickHeroBoard(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		GUIManager.instance.CloseWindow(WindowType.HeroInfo);

		// The window is created through the event generator, then fetched and given creatureData
		// before OpenWindow, so it opens with its data already set.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroBoard);
		HeroBoardGUI window = GUIManager.instance.GetWindow(WindowType.HeroBoard) as HeroBoardGUI;
		window.SetHeroBoardData(creatureData);
		window.OpenWindow();
	}

	void OnGameInventory(CreatureInventoryEventType invenEvent, long instanceID, bool isSuccess)
	{
		InventoryCreatureData data = InventoryCreatureManager.instance.GetItem(instanceID);
		if (data == null)
			return;
	}
	#endregion


	#region properties

	/// <summary>
	/// Exposes the soul gear button's GameObject to other code.
	/// </summary>
	public GameObject soulGearTutorialGo
	{
		get { return uiSoulGearButton.gameObject; }
	}

	#endregion
}
