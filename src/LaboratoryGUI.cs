using UnityEngine;

/// <summary>
/// The laboratory: three goods facilities (collection of gold, draw cuts of mana stone, receipt of
/// stamina) with their levels, amounts and counts, and the gene culture with its popups. The
/// goods managers push their state here; the Direct* calls play what a collection, draw or
/// receipt just gave.
/// </summary>
public class LaboratoryGUI : WindowGUI
{
	#region Data

	public class FacilityState
	{
		public int level;
		public int currentExp;
		public int maxExp;
		public int currentAmount;
		public int maxAmount;
		public int remainTime;
		public int freeCount;
		public int maxFreeCount;
		public int payCount;
		public int maxPayCount;
		public int lastDirectAmount;
		public bool isLastDirectLevelUp;
	}

	#endregion // Data

	#region Variable_Member

	private static bool _isOpen = false;

	[SerializeField]
	private LaboratoryGeneCulturePopupGUI _uiGeneCulturePopup = null;
	[SerializeField]
	private LaboratoryGeneCultureDetailPopupGUI _uiGeneCultureDetailPopup = null;
	[SerializeField]
	private LaboratoryGeneCultureSelectionPopupGUI _uiGeneCultureSelectionPopup = null;

	private FacilityState[] _collections = CreateStates((int)GoodsCollectionType.MaxNum);
	private FacilityState[] _drawCuts = CreateStates((int)GoodsDrawCutsType.MaxNum);
	private FacilityState[] _receipts = CreateStates((int)GoodsReceiptType.MaxNum);
	private int[] _geneCultureRemainTimes = new int[(int)GeneCultureType.MaxNum];
	private int[] _receiptStartHours = new int[(int)GoodsReceiptType.MaxNum];
	private float _lastJackpotRatio = 0f;
	private int _selectedGeneItemId = Global.INVALID_VALUE;
	private bool _isGeneCultureRunning = false;

	#endregion // Variable_Member

	#region Property

	/// <summary>
	/// True while the laboratory window is open.
	/// </summary>
	public static bool isOpen
	{
		get { return _isOpen; }
	}

	public float lastJackpotRatio
	{
		get { return _lastJackpotRatio; }
	}

	public int selectedGeneItemId
	{
		get { return _selectedGeneItemId; }
	}

	public bool isGeneCultureRunning
	{
		get { return _isGeneCultureRunning; }
	}

	#endregion // Property

	private static FacilityState[] CreateStates(int count)
	{
		FacilityState[] states = new FacilityState[count];
		for (int i = 0; i < count; ++i)
		{
			states[i] = new FacilityState();
		}
		return states;
	}

	private static FacilityState Get(FacilityState[] states, int index)
	{
		return (index >= 0 && index < states.Length) ? states[index] : new FacilityState();
	}

	#region Window

	// The gene culture popups are plain parts of this window: they wake, start and go with it.
	protected override void Awake()
	{
		base.Awake();
		_uiGeneCulturePopup.Awake();
		_uiGeneCultureDetailPopup.Awake();
		_uiGeneCultureSelectionPopup.Awake();
	}

	protected override void Start()
	{
		base.Start();
		_uiGeneCulturePopup.Start();
		_uiGeneCultureDetailPopup.Start();
		_uiGeneCultureSelectionPopup.Start();
		_uiGeneCulturePopup.OnPressedCloseButtonEvent += OnCloseGeneCulturePopup;
	}

	protected override void OnDestroy()
	{
		_uiGeneCulturePopup.OnPressedCloseButtonEvent -= OnCloseGeneCulturePopup;
		_uiGeneCulturePopup.OnDestroy();
		_uiGeneCultureDetailPopup.OnDestroy();
		_uiGeneCultureSelectionPopup.OnDestroy();
		base.OnDestroy();
	}

	public override bool OpenWindow()
	{
		_isOpen = true;
		bool isSucc = base.OpenWindow();

		// The laboratory shows its top bar with the lord info, as the shop does.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaborartoryTopMenu);
		LaboratoryTopInfoGUI topInfoGUI = GUIManager.instance.GetWindow(WindowType.LaborartoryTopMenu) as LaboratoryTopInfoGUI;
		if (topInfoGUI != null)
		{
			topInfoGUI.OpenWindowInLaboratory(MenuType.Laboratory);
		}

		EventGenerator.instance.UpdateLaboratoryOpenComplete();
		return isSucc;
	}

	public override bool CloseWindow()
	{
		_isOpen = false;

		// The top bar opened with the laboratory closes with it.
		if (GUIManager.instance != null)
		{
			GUIManager.instance.CloseWindow(WindowType.LaborartoryTopMenu);
		}
		return base.CloseWindow();
	}

	/// <summary>
	/// Shows the state of every facility again.
	/// </summary>
	public void RefreshWindow()
	{
		if (gameObject.activeSelf == false)
		{
			return;
		}
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	#endregion // Window

	#region Collection

	public void SetCollectionLevel(GoodsCollectionType type, int level, int currentExp, int maxExp)
	{
		FacilityState state = Get(_collections, (int)type);
		state.level = level;
		state.currentExp = currentExp;
		state.maxExp = maxExp;
	}

	public void SetCollectionAmount(GoodsCollectionType type, int currentAmount, int maxAmount, int remainTimeForFull, int immediateCount = 0, int maxImmediateCount = 0, bool isRefresh = false)
	{
		FacilityState state = Get(_collections, (int)type);
		state.currentAmount = currentAmount;
		state.maxAmount = maxAmount;
		state.remainTime = remainTimeForFull;
		state.payCount = immediateCount;
		state.maxPayCount = maxImmediateCount;
	}

	public void DirectCollection(GoodsCollectionType type, int amount, bool isLevelUp)
	{
		FacilityState state = Get(_collections, (int)type);
		state.lastDirectAmount = amount;
		state.isLastDirectLevelUp = isLevelUp;
		SoundManager.PlaySFX(UISoundType.Reward, gameObject);
	}

	#endregion // Collection

	#region DrawCuts

	public void SetDrawCutsLevel(GoodsDrawCutsType type, int level, int currentExp, int maxExp)
	{
		FacilityState state = Get(_drawCuts, (int)type);
		state.level = level;
		state.currentExp = currentExp;
		state.maxExp = maxExp;
	}

	public void SetDrawCutsAmount(GoodsDrawCutsType type, int amount)
	{
		Get(_drawCuts, (int)type).currentAmount = amount;
	}

	public void SetDrawCutsCount(GoodsDrawCutsType type, int freeCount, int maxFreeCount, int payCount, int maxPayCount)
	{
		FacilityState state = Get(_drawCuts, (int)type);
		state.freeCount = freeCount;
		state.maxFreeCount = maxFreeCount;
		state.payCount = payCount;
		state.maxPayCount = maxPayCount;
	}

	/// <summary>
	/// A draw gave mana stones; a jackpot ratio above 1 plays the jackpot sound.
	/// </summary>
	public void DirectDrawCuts(GoodsDrawCutsType type, int amount, float jackpotRatio, bool isLevelUp)
	{
		FacilityState state = Get(_drawCuts, (int)type);
		state.lastDirectAmount = amount;
		state.isLastDirectLevelUp = isLevelUp;
		_lastJackpotRatio = jackpotRatio;
		SoundManager.PlaySFX(jackpotRatio > 1f ? UISoundType.LaboratoryGetManaStoneJackpot : UISoundType.Reward, gameObject);
	}

	#endregion // DrawCuts

	#region Receipt

	public void SetReceiptLevel(GoodsReceiptType type, int level, int currentExp, int maxExp)
	{
		FacilityState state = Get(_receipts, (int)type);
		state.level = level;
		state.currentExp = currentExp;
		state.maxExp = maxExp;
	}

	public void SetReceiptAmount(GoodsReceiptType type, int currentAmount, int payCount, bool isRefresh)
	{
		FacilityState state = Get(_receipts, (int)type);
		state.currentAmount = currentAmount;
		state.payCount = payCount;
	}

	public void SetEnableReceiptHour(GoodsReceiptType type, int startHour)
	{
		int index = (int)type;
		if (index >= 0 && index < _receiptStartHours.Length)
		{
			_receiptStartHours[index] = startHour;
		}
	}

	public void DirectReceipt(GoodsReceiptType type, int amount, bool isLevelUp)
	{
		FacilityState state = Get(_receipts, (int)type);
		state.lastDirectAmount = amount;
		state.isLastDirectLevelUp = isLevelUp;
		SoundManager.PlaySFX(UISoundType.Reward, gameObject);
	}

	#endregion // Receipt

	#region GeneCulture

	/// <summary>
	/// Seconds until the culture of the type can be charged again.
	/// </summary>
	public void SetGeneCultureData(GeneCultureType type, int remainTimeToCharge)
	{
		int index = (int)type;
		if (index >= 0 && index < _geneCultureRemainTimes.Length)
		{
			_geneCultureRemainTimes[index] = remainTimeToCharge;
		}
		if (_uiGeneCulturePopup != null)
		{
			_uiGeneCulturePopup.SetGeneCultureData(remainTimeToCharge);
		}
	}

	public void OpenGeneCulturePopup(GeneCultureType type)
	{
		if (_uiGeneCulturePopup != null)
		{
			_uiGeneCulturePopup.OpenWindow(type);
		}
	}

	/// <summary>
	/// The culture popup closed, which it cannot while a culture runs: a gene it showed ready in
	/// the device is out again.
	/// </summary>
	private void OnCloseGeneCulturePopup(GeneCultureType type)
	{
		DirectGeneCulture(type, false);
	}

	public void OpenGeneCultureDetailPopup(GeneCultureType type, int itemId)
	{
		_selectedGeneItemId = itemId;
		if (_uiGeneCultureDetailPopup != null)
		{
			_uiGeneCultureDetailPopup.OpenWindow(type, itemId);
		}
	}

	public void OpenGeneCultureSelectionPopup(GeneCultureType type, int itemId)
	{
		_selectedGeneItemId = itemId;
		if (_uiGeneCultureSelectionPopup != null)
		{
			_uiGeneCultureSelectionPopup.OpenWindow(type, itemId);
		}
	}

	/// <summary>
	/// The culture was started (isStart) or charged; the popup plays it.
	/// </summary>
	public void DirectGeneCulture(GeneCultureType type, bool isStart)
	{
		_isGeneCultureRunning = isStart;
	}

	/// <summary>
	/// Asks the server to culture the gene (hex item code) with a hero (-1: without).
	/// </summary>
	public void SendGeneCulture(string itemCodeHex, int creatureId)
	{
		_isGeneCultureRunning = true;
		NetworkManager.instance.SendGeneCulture(itemCodeHex, creatureId);
	}

	public void ProcessGeneCultureWithCreature(int creatureId)
	{
		if (_uiGeneCulturePopup != null)
		{
			_uiGeneCulturePopup.ProcessGeneCulture(creatureId);
		}
		if (_uiGeneCultureSelectionPopup != null)
		{
			_uiGeneCultureSelectionPopup.CloseWindow();
		}
	}

	/// <summary>
	/// The culture's result: the hero it came with and the gene (null when none was gained). A hero
	/// not owned yet joins the inventory as a hero from genes; the culture is then over.
	/// </summary>
	public void ProcessGeneReward(CreatureInfo creatureInfo, GeneData gene, int acquiredGeneCount)
	{
		if (gene != null && acquiredGeneCount > 0)
		{
			SoundManager.PlaySFX(UISoundType.Reward, gameObject);
		}

		if (creatureInfo != null && InventoryCreatureManager.instance.GetItem(creatureInfo.crs_idx) == null)
		{
			InventoryCreatureData invenCreature = new InventoryCreatureData(creatureInfo, LordType.Normal);
			InventoryCreatureManager.instance.AddItem(invenCreature);
			RewardPopupManager.instance.AddRewardHero(invenCreature, RecruitType.DNA);
			RewardPopupManager.instance.PlayReward();
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.OptainHeroFromGene, invenCreature.instanceId);
		}
		else if (creatureInfo != null)
		{
			InventoryCreatureManager.instance.UpdateItem(creatureInfo.crs_idx, creatureInfo);
		}

		FinishGeneCulture();
	}

	/// <summary>
	/// The culture is over (its reply came, or failed): the popup may close again and takes input.
	/// </summary>
	public void FinishGeneCulture()
	{
		_isGeneCultureRunning = false;
		GeneCultureManager.instance.isGeneCulturing = false;
		if (_uiGeneCulturePopup != null)
		{
			_uiGeneCulturePopup.NotifyFinishGeneCulture();
		}
	}

	#endregion // GeneCulture
}
