/*
 * Shows an equipment collection window with Normal, Platinum and Set tabs, and counts how many
 * entries in each are owned. Awake sorts weapon set groups into a grid of buckets by grade and
 * secret grade, and sets up a scroll view sized for the largest bucket. Each tab, category, grade
 * or sort change goes through UpdateDispaly, which switches the tab, then the category, recounts
 * owned items and resizes the scroll cells, in that order. The scroll view calls
 * UpdateItemsAsEquipIcon for each cell and the cell is filled for the current tab. Chosen sort
 * indexes are saved in GameConfig and read back on the next refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class EquipmentDictionaryUI : WindowGUI
{
	[SerializeField]
	SpriteOnOff[] uiTabButtons = null;
	[SerializeField]
	SpriteOnOff uiSortPopupEquipKind = null;
	[SerializeField]
	UIScrollView2 uiListItemSlotParent = null;
	[SerializeField]
	UILabel[] uiHaveSetCount = null;
	[SerializeField]
	SpriteOnOff[] uiHaveCategoryButton = null;

	[SerializeField]
	ComboBox normalSortPopup = null;
	[SerializeField]
	ComboBox setSortPopup = null;
	[SerializeField]
	ComboBox setGrade = null;
	[SerializeField]
	ComboBox setSecretGrade = null;

	[SerializeField]
	UILabel setGradeLabel = null;
	[SerializeField]
	UILabel setSecretGradeLabel = null;

	[SerializeField]
	UILabel uiSetHaveCountTitle = null;
	[SerializeField]
	UILabel uiHaveCountTitle = null;

	/// <summary>
	/// Holds every cell the scroll view has handed to UpdateItemsAsEquipIcon, so NormalSort can
	/// re-sort them all and DestroyItems can remove them.
	/// </summary>
	List<EquipmentDictionaryElement> equipElements = new List<EquipmentDictionaryElement>();
	/// <summary>
	/// Points at one of the lists inside arrSetGroupID and is not a copy of it, so sorting it
	/// reorders that bucket in place.
	/// </summary>
	List<int> setEquipGroupID = new List<int>();
	EquipDictionaryTabType currentTabType;
	EquipCategory currentEquipCategory;

	/// <summary>
	/// Set group ids indexed as [grade - 1][secret grade], five grades by four secret grades,
	/// filled once in Awake.
	/// </summary>
	List<int>[][] arrSetGroupID;
	/// <summary>
	/// Indexes into arrSetGroupID chosen through the grade popups, 0 to 4 and 0 to 3, starting at
	/// 0.
	/// </summary>
	int grade;
	int secretGrade;

	/// <summary>
	/// Per-category totals indexed by category value minus 1, so the None category has no slot.
	/// </summary>
	int[] maxNormalCounts = new int[(int)EquipCategory.Max - 1];
	int[] haveNormalCount = new int[(int)EquipCategory.Max - 1];
	int[] maxPlatinumCounts = new int[(int)EquipCategory.Max - 1];
	int[] havePlatinumCount = new int[(int)EquipCategory.Max - 1];

	/// <summary>
	/// Size of the largest set bucket, used as the scroll view's pool size.
	/// </summary>
	int maxSetGroupCount;
	int maxSetCount;
	int haveSetCount;

	EquipmentNormalDictionarySortType[] normalDictionarySort;
	EquipmentNormalDictionarySortType normalSortType;
	EquipmentSetDictionarySortType[] setDictionarySort;
	EquipmentSetDictionarySortType setSortType;
	EquipmentNormalDictionarySortType platinumSortType;

	EquipmentSetSecreteGrade[] selectSetSecretGradeType;
	int[] selectSetGradeType;

	protected override void Awake()
	{
		// Removed again in OnDestroy.
		EventGenerator.instance.OnUpdateEquipmentDictionary += OnUpdateEquipmentDictionary;

		// 탭 선택
		for (int i = 0; i < uiTabButtons.Length; ++i) {
			// This loop also indexes uiHaveCategoryButton, so there must be at least as many
			// category buttons as tab buttons.
			UIEventListener.Get(uiTabButtons[i].gameObject).onClick += OnTabButtonsPressed;
			UIEventListener.Get(uiHaveCategoryButton[i].gameObject).onClick += OnCategoryButtonsPressed;
		}

		// 탭 텍스트 초기화
		uiTabButtons[0].SetLabel(StringTableManager.GetString(UIText.EquipDictionaryNormal));
		// Tab button i stands for EquipDictionaryTabType value i; OnTabButtonsPressed and
		// ChangeTab rely on that order.
		uiTabButtons[1].SetLabel(StringTableManager.GetString(UIText.EquipDictionaryPlatinum));
		uiTabButtons[2].SetLabel(StringTableManager.GetString(UIText.EquipDictionarySet));

		// 보유 개수 텍스트.
		uiHaveCountTitle.text = StringTableManager.GetString(UIText.EquipDictionaryHaveCountTitle);
		uiSetHaveCountTitle.text = StringTableManager.GetString(UIText.EquipDictionaryHaveCountTitle);
		
		// 노말, 플래티넘 카테고리 정렬 초기화 - 종류, 등급, 강화 순으로 초기화.
		normalDictionarySort = new EquipmentNormalDictionarySortType[] {
			EquipmentNormalDictionarySortType.Kind,
			EquipmentNormalDictionarySortType.Quality,
			EquipmentNormalDictionarySortType.Grade
		};

		// 세트 정렬 초기화.
		setDictionarySort = new EquipmentSetDictionarySortType[] {
			EquipmentSetDictionarySortType.HighGrade,
			EquipmentSetDictionarySortType.LowGrade,
			EquipmentSetDictionarySortType.LowName,
			EquipmentSetDictionarySortType.Time
		};

		// 정렬 텍스트 초기화.
		for (int i = 0; i < normalDictionarySort.Length; ++i) {
			// Popup entry i shows normalDictionarySort[i]. OnSelectNormalSortButton casts the
			// index straight to the enum, so the order here must follow the enum values.
			normalSortPopup.SetPopupButtonName(i, StringTableManager.GetString(normalDictionarySort[i]));
		}
		
		for (int i = 0; i < setDictionarySort.Length; ++i) {
			setSortPopup.SetPopupButtonName(i, StringTableManager.GetString(setDictionarySort[i]));
		}

		// 등급 카테고리 정렬 핸들러 추가
		normalSortPopup.OnSelectPopupButtonEvent += OnSelectNormalSortButton;
		setSortPopup.OnSelectPopupButtonEvent += OnSelectSetSortButton;

		// 세트에서 사용하는 등급 선택 정렬
		selectSetSecretGradeType = new EquipmentSetSecreteGrade[] {
			EquipmentSetSecreteGrade.B,
			EquipmentSetSecreteGrade.A,
			EquipmentSetSecreteGrade.S,
			EquipmentSetSecreteGrade.SS
		};

		// Grade popup index 0 shows "★ 1", so the popup index equals equipGrade minus 1, matching
		// the first index of arrSetGroupID.
		selectSetGradeType = new int[] {
			0,
			1,
			2,
			3,
			4
		};

		// 등급 초기화
		setGrade.SetPopupButtonName(0, "★ 1");
		setGrade.SetPopupButtonName(1, "★ 2");
		setGrade.SetPopupButtonName(2, "★ 3");
		setGrade.SetPopupButtonName(3, "★ 4");
		setGrade.SetPopupButtonName(4, "★ 5");

		setSecretGrade.SetPopupButtonName(0, "B");
		setSecretGrade.SetPopupButtonName(1, "A");
		setSecretGrade.SetPopupButtonName(2, "S");
		setSecretGrade.SetPopupButtonName(3, "SS");

		setGrade.OnSelectPopupButtonEvent += OnSelectSetGradeButton;
		setSecretGrade.OnSelectPopupButtonEvent += OnSelectSetSecretGradeButton;

		// These stay hidden until ChangeTab enables the grade popups for the Set tab.
		setGrade.gameObject.SetActive(false);
		setSecretGrade.gameObject.SetActive(false);
		setSortPopup.gameObject.SetActive(false);

		setGradeLabel.text = StringTableManager.GetString(UIText.EquipDictionarySetGrade);
		setSecretGradeLabel.text = StringTableManager.GetString(UIText.EquipDictionarySetSecretGrade);

		// 등급에 맞는 세트 그룹들 초기화.
		arrSetGroupID = new List<int>[5][];
		
		// Every bucket gets an empty list, so later lookups by [grade][secretGrade] never see
		// null.
		for (int i = 0; i < 5; ++i)
		{
			arrSetGroupID[i] = new List<int>[4];

			for (int j = 0; j < 4; ++j)
			{
				arrSetGroupID[i][j] = new List<int>();
			}
		}

		// 현재 세트 그룹 리스트 초기화.
		setEquipGroupID.Clear();

		// Only weapon rows are used to place a set group, so each group is bucketed once by its
		// weapon's grades.
		for (int i = 0; i < SetItemTableManager.instance.data.Length; ++i)
		{
			SetItemTable setItemTable = SetItemTableManager.instance.data[i];

			if (setItemTable.equipType == (int)EquipCategory.Weapon)
			{
				// 표시가 제한된 장비는 제외시킨다.
				if (GameRule.isHideEquipmentSet(setItemTable.setgroupid) == true)
					continue;
				
				// A group with no matching weapon row is left out of every bucket and never
				// listed.
				EquipTable equipTable = EquipTableManager.GetSetItem(setItemTable.setgroupid,  EquipCategory.Weapon, 2);
				if (equipTable == null)
				{
					continue;
				}

				// For example, a weapon with equipGrade 3 and secretegrade 2 goes into
				// arrSetGroupID[2][2]. The Contains check stops a group from being added twice
				// when several rows share it.
				if (!arrSetGroupID[(int)equipTable.equipGrade - 1][(int)equipTable.secretegrade].Contains(setItemTable.setgroupid))
				{
					arrSetGroupID[(int)equipTable.equipGrade - 1][(int)equipTable.secretegrade].Add(setItemTable.setgroupid);
				}
			}
		}
		// Bucket [0][0] matches the starting grade and secretGrade of 0.
		setEquipGroupID = arrSetGroupID[0][0];
		setEquipGroupID.Sort();

		// 그룹 체크할때는 초기화할때 한번 해준다.
		maxSetGroupCount = 0;
		for (int i = 0; i < arrSetGroupID.Length; ++i)
		{
			for (int j = 0; j < arrSetGroupID[i].Length; ++j)
			{
				// The largest bucket sets the pool size, so any grade choice fits without
				// re-initialising the scroll view.
				maxSetGroupCount = Math.Max(maxSetGroupCount, arrSetGroupID[i][j].Count);
			}
		}

		// 전체 세트 아이템 개수는 어차피 자주 안변하므로 미리 가지고 있자.
		maxSetCount = EquipTableManager.GetTotalCount(EquipType.Set);

		WidgetGUIPrefabs widgetGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		EquipmentDictionaryElement cellPrefab = widgetGUI.equipmentDictionaryElement;
		// The scroll view calls UpdateItemsAsEquipIcon to fill each cell created from the shared
		// prefab.
		uiListItemSlotParent.Init(maxSetGroupCount, UpdateItemsAsEquipIcon, cellPrefab.gameObject);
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
		// The event source may already be gone during teardown, so it is checked before
		// unsubscribing.
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnUpdateEquipmentDictionary -= OnUpdateEquipmentDictionary;
		}

		DestroyItems();

		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i] != null)
			{
				UIEventListener.Get(uiTabButtons[i].gameObject).onClick -= OnTabButtonsPressed;
			}

			if (uiHaveCategoryButton[i] != null)
			{
				UIEventListener.Get(uiHaveCategoryButton[i].gameObject).onClick -= OnCategoryButtonsPressed;
			}
		}

		if (normalSortPopup != null)
		{
			normalSortPopup.OnSelectPopupButtonEvent -= OnSelectNormalSortButton;
		}

		if (setSortPopup != null)
		{
			setSortPopup.OnSelectPopupButtonEvent -= OnSelectSetSortButton;
		}
	}

	/// <summary>
	/// Opens the shared lord info bar as this menu's header and routes its close and home buttons
	/// here. Existing cells are hidden until the next UpdateDispaly redraws them, for example when
	/// OnUpdateEquipmentDictionary fires.
	/// </summary>
	public override bool OpenWindow()
	{
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoGUI.OpenWindow();
		lordInfoGUI.InitAsMenu(MenuType.EquipmentDictionary);
		lordInfoGUI.OnCloseButtonInLordInfoEvent += OnCloseButtonPressed;
		lordInfoGUI.OnHomeButtonInLordInfoEvent += OnHomeButtonPressed;

		uiSortPopupEquipKind.state = ButtonState.None;
		uiSortPopupEquipKind.state = ButtonState.None;
		for (int i = 0; i < equipElements.Count; ++i)
		{
			equipElements[i].gameObject.SetActive(false);
		}

		bool result = base.OpenWindow();

		EquipmentDictionaryManager.instance.SendVerification();

		return result;
	}

	/// <summary>
	/// Removes the handlers added in OpenWindow. Without this they would pile up and fire more than
	/// once after the window is reopened.
	/// </summary>
	public override bool CloseWindow()
	{
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoGUI.CloseWindow();
		lordInfoGUI.OnCloseButtonInLordInfoEvent -= OnCloseButtonPressed;
		lordInfoGUI.OnHomeButtonInLordInfoEvent -= OnHomeButtonPressed;
		return base.CloseWindow();
	}

	/// <summary>
	/// Closes open popups and reloads the saved sort choices before anything is redrawn. ChangeTab
	/// must run before ChangeCategory, which reads the new tab. Both must run before
	/// CountingHaveEquip and ChangeScrollCount, which read the tab, the category and
	/// setEquipGroupID.
	/// </summary>
	void UpdateDispaly(EquipDictionaryTabType tabType, EquipCategory category)
	{
		// 정렬 팝업 닫기.
		normalSortPopup.CloseWindow();
		setSortPopup.CloseWindow();

		// 그룹 닫기.
		setGrade.CloseWindow();
		setSecretGrade.CloseWindow();

		normalSortType = GetNormalSortType(GameConfig.instance.equipNormalDictionarySortIndex);
		setSortType = GetSetSortType(GameConfig.instance.equipSetDictionarySortIndex);

		if (currentTabType == EquipDictionaryTabType.Set)
		{
			// Points the set list at the bucket for the chosen grade pair, taking whatever order
			// that list last had.
			setEquipGroupID = arrSetGroupID[grade][secretGrade];
		}

		ChangeTab(tabType);
		ChangeCategory(category);
		
		CountingHaveEquip();
		ChangeScrollCount();

		bool result = uiListItemSlotParent.ResetPosition();

		// When ResetPosition returns false, the cells are refreshed directly, so they still show
		// the new tab.
		if (result == false)
		{
			uiListItemSlotParent.UpdateItemCallback();
		}
	}
	
	/// <summary>
	/// Sets the tab state, shows the grade popups only on the Set tab and re-sorts existing cells
	/// with the sort type stored for Normal or Platinum.
	/// </summary>
	void ChangeTab(EquipDictionaryTabType tab)
	{
		currentTabType = tab;
		setGrade.gameObject.SetActive(false);
		setSecretGrade.gameObject.SetActive(false);

		if (currentTabType == EquipDictionaryTabType.Normal)
		{
			uiSortPopupEquipKind.state = ButtonState.On;
			NormalSort(normalSortType);
			normalSortPopup.SetSelectIndex((int)normalSortType);
		}
		else if (currentTabType == EquipDictionaryTabType.Platinum)
		{
			uiSortPopupEquipKind.state = ButtonState.On;
			NormalSort(platinumSortType);
			normalSortPopup.SetSelectIndex((int)platinumSortType);
		}
		else
		{
			uiSortPopupEquipKind.state = ButtonState.Off;

			setGrade.SetSelectIndex(grade);
			setSecretGrade.SetSelectIndex(secretGrade);

			setGrade.gameObject.SetActive(true);
			setSecretGrade.gameObject.SetActive(true);

			setGrade.SetTitleLabel(StringTableManager.GetString(UIText.EquipDictionarySelectPopupTitle));
			setSecretGrade.SetTitleLabel(StringTableManager.GetString(UIText.EquipDictionarySelectPopupTitle));
		}

		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (currentTabType == (EquipDictionaryTabType)i)
			{
				uiTabButtons[i].state = ButtonState.On;
			}
			else
			{
				uiTabButtons[i].state = ButtonState.Off;
			}
		}
	}

	/// <summary>
	/// On the Set tab the category becomes None and the category buttons are left unchanged.
	/// Otherwise button i lights when the category value is i + 1.
	/// </summary>
	void ChangeCategory(EquipCategory category)
	{
		if (currentTabType == EquipDictionaryTabType.Set)
		{
			currentEquipCategory = EquipCategory.None;
			return;
		}

		currentEquipCategory = category;
		for (int i = 0; i < uiHaveCategoryButton.Length; ++i)
		{
			if (i == ((int)(currentEquipCategory - 1)))
			{
				uiHaveCategoryButton[i].state = ButtonState.On;
			}
			else
			{
				uiHaveCategoryButton[i].state = ButtonState.Off;
			}
		}
	}

	/// <summary>
	/// Recounts the totals and owned items from the full equipment table each time, skipping hidden
	/// equipment. Set rows count only when their group is in the current bucket, so maxSetCount
	/// here covers only the chosen grade pair. On the Set tab categoryIndex is -1, but that branch
	/// never reads the per-category arrays.
	/// </summary>
	void CountingHaveEquip()
	{
		// 클리어
		for (int i = 0; i < maxNormalCounts.Length; ++i)
		{
			maxNormalCounts[i] = 0;
			haveNormalCount[i] = 0;
			maxPlatinumCounts[i] = 0;
			havePlatinumCount[i] = 0;
		}
		maxSetCount = 0;
		haveSetCount = 0;

		for (int i = 0; i < EquipTableManager.instance.data.Length; ++i)
		{
			EquipTable tableData = EquipTableManager.instance.data[i];
			EquipCategory category = (EquipCategory)tableData.equipCategory;
			EquipType equipType = (EquipType)tableData.equipType;
			int index = (int)category - 1;

			if (equipType == EquipType.Normal)
			{
				// 표시가 제한된 장비는 제외시킨다.
				if (GameRule.isHideEquipment(tableData.equipId) == true)
					continue;

				maxNormalCounts[index]++;

				if (EquipmentDictionaryManager.instance.isContain(tableData.equipId))
				{
					haveNormalCount[index]++;
				}
			}
			else if (equipType == EquipType.Platinum)
			{
				// 표시가 제한된 장비는 제외시킨다.
				if (GameRule.isHideEquipment(tableData.equipId) == true)
					continue;

				maxPlatinumCounts[index]++;

				if (EquipmentDictionaryManager.instance.isContain(tableData.equipId))
				{
					havePlatinumCount[index]++;
				}
			}
			else if (equipType == EquipType.Set)
			{
				// 표시가 제한된 장비는 제외시킨다.
				if (GameRule.isHideEquipmentSet(tableData.setgroupid) == true)
					continue;

				if (setEquipGroupID.Contains(tableData.setgroupid))
				{
					maxSetCount++;

					if (EquipmentDictionaryManager.instance.isContain(tableData.equipId))
					{
						haveSetCount++;
					}
				}
			}
		}

		string curCount = string.Empty;
		string maxCount = string.Empty;

		int categoryIndex = (int)currentEquipCategory - 1;

		// 보유한 장비 개수 표시
		if (currentTabType == EquipDictionaryTabType.Normal)
		{
			curCount = string.Format(StringTableManager.GetString(UIText.StatInteger), haveNormalCount[categoryIndex] );
			maxCount = string.Format(StringTableManager.GetString(UIText.StatInteger), maxNormalCounts[categoryIndex] );
		}
		else if (currentTabType == EquipDictionaryTabType.Platinum)
		{
			curCount = string.Format(StringTableManager.GetString(UIText.StatInteger), havePlatinumCount[categoryIndex] );
			maxCount = string.Format(StringTableManager.GetString(UIText.StatInteger), maxPlatinumCounts[categoryIndex] );
		}
		else
		{
			curCount = string.Format(StringTableManager.GetString(UIText.StatInteger), haveSetCount);
			maxCount = string.Format(StringTableManager.GetString(UIText.StatInteger), maxSetCount);
		}

		// 탭이 바뀌면서 seCount가 바뀌있기 때문에 모두 하나씩 바꿔준다.
		for (int i = 0; i < uiHaveSetCount.Length; i++)
		{
			// Every count label gets the same owned/total text for the current tab.
			uiHaveSetCount[i].text = string.Format("{0}/{1}", curCount, maxCount);
		}
	}

	/// <summary>
	/// Decides how many scroll cells exist and how tall each is. The Set tab has one cell per group
	/// in the bucket. The other tabs use a single cell that holds every icon of the category.
	/// </summary>
	void ChangeScrollCount()
	{
		// 갯수 체크.
		// 세트 탭일 때 특별히 갯수 체크.
		int totalCount = 0;
		if (currentTabType == EquipDictionaryTabType.Set)
		{
			totalCount = setEquipGroupID.Count;
		}
		else
		{
			totalCount = 1;
		}

		EquipType equipType = EquipType.Normal;
		if (currentTabType == EquipDictionaryTabType.Normal)
		{
			equipType = EquipType.Normal;
		}
		else if (currentTabType == EquipDictionaryTabType.Platinum)
		{
			equipType = EquipType.Platinum;
		}
		else if (currentTabType == EquipDictionaryTabType.Set)
		{
			equipType = EquipType.Set;
		}

		// 프리팹 갯수는 선택된 종류에서 가장 갯수가 많은 카테고리를 기준으로 한다.
		int totalCatogoryCount = 0;
		
		if (currentTabType == EquipDictionaryTabType.Set)
		{
			// 강화 종류는 9개이긴 하지만 점수에 폭이 있어 유동적으로 바뀐다.
			// 그 부분을 추가적으로 가져온다.
			int setSecretGradeTypeMaxCount = 15;

			// With 15 and 9 this gives 1 with remainder 6, so it rounds up to 2, and the extra row
			// below makes 3.
			totalCatogoryCount = setSecretGradeTypeMaxCount / 9;

			if (setSecretGradeTypeMaxCount % 9 != 0)
			{
				totalCatogoryCount++;
			}
		}
		else 
		{
			// Rounds the largest category count up to rows of 10. For example, 23 items give 2
			// with remainder 3, so 3 rows, plus the extra row makes 4 rows times gapHeight.
			int bigggerCategoryinType = EquipTableManager.GetBiggerCountAsCategory(equipType);
			totalCatogoryCount = bigggerCategoryinType / 10;
			
			if (bigggerCategoryinType % 10 != 0)
			{
				totalCatogoryCount++;
			}
		}

		// 한줄 위에 스페셜 템 지점.
		totalCatogoryCount++;

		// cellHeight를 바꿔야함.
		WidgetGUIPrefabs widgetGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		EquipmentDictionaryElement cellPrefab = widgetGUI.equipmentDictionaryElement;

		uiListItemSlotParent.cellHeight = cellPrefab.gapHeight * totalCatogoryCount;
		uiListItemSlotParent.UpdateTotalCount(totalCount);
		uiListItemSlotParent.UpdatePosition2();
	}

	/// <summary>
	/// Cells may be handed out again for other indexes, so Contains keeps each element listed only
	/// once.
	/// </summary>
	private void UpdateItemsAsEquipIcon(UIListItem item, int index)
	{
		EquipmentDictionaryElement element = item.Target.GetComponent<EquipmentDictionaryElement>();
		UpdateEquipIconAtIndex(element, index);

		if (!equipElements.Contains(element))
		{
			equipElements.Add(element);
		}
	}
	
	/// <summary>
	/// On the Set tab, indexes past the current bucket's size are hidden, because the pool is sized
	/// for the largest bucket. On the other tabs only index 0 is drawn, and it draws the whole
	/// category with that tab's sort type.
	/// </summary>
	void UpdateEquipIconAtIndex(EquipmentDictionaryElement element, int index)
	{
		element.curIndex = index;

		if (currentTabType == EquipDictionaryTabType.Set)
		{
			if (maxSetGroupCount > index)
			{
				// 게임 env의 갯수보다 크면 그려주지 마라.
				if (index >= setEquipGroupID.Count)
				{
					element.gameObject.SetActive(false);
					return;
				}

				int setGroupId = setEquipGroupID[index];

				element.SetGroupEquipIconBySetEquip(setGroupId);
				element.gameObject.SetActive(true);
			}
			else
			{
				element.gameObject.SetActive(false);
			}

			return;
		}
		else
		{
			if (index >= 1)
			{
				element.gameObject.SetActive(false);
				return;
			}

			// Categories at or beyond Max have no icons to show.
			if (currentEquipCategory >= EquipCategory.Max)
			{
				element.gameObject.SetActive(false);
				return;
			}
		}

		if (currentTabType == EquipDictionaryTabType.Set)
		{
		}
		else if (currentTabType == EquipDictionaryTabType.Normal)
		{
			element.SetEquipIcon(EquipType.Normal, currentEquipCategory, normalSortType);
		}
		else if (currentTabType == EquipDictionaryTabType.Platinum)
		{
			element.SetEquipIcon(EquipType.Platinum, currentEquipCategory, platinumSortType);
		}
		else
		{
			element.gameObject.SetActive(false);
			return;
		}

		element.gameObject.SetActive(true);
	}

	/// <summary>
	/// Entries are checked for null because their objects may already be destroyed. The list is
	/// cleared so no references to removed cells remain.
	/// </summary>
	void DestroyItems()
	{
		for (int i = 0; i < equipElements.Count; ++i)
		{
			if (equipElements[i] != null)
			{
				UtilFunc.Destroy(equipElements[i].gameObject);
			}
		}
		
		equipElements.Clear();
	}

	/// <summary>
	/// Clamps a saved index into range. For example, -1 gives Kind and 7 gives Grade, the last
	/// entry.
	/// </summary>
	EquipmentNormalDictionarySortType GetNormalSortType(int index)
	{
		if (index < 0)
		{
			return normalDictionarySort[0];
		}

		if (index >= normalDictionarySort.Length)
		{
			return normalDictionarySort[normalDictionarySort.Length - 1];
		}

		return normalDictionarySort[index];
	}
	
	/// <summary>
	/// Clamps the same way against the four set sort types.
	/// </summary>
	EquipmentSetDictionarySortType GetSetSortType(int index)
	{
		if (index < 0)
		{
			return setDictionarySort[0];
		}

		if (index >= setDictionarySort.Length)
		{
			return setDictionarySort[setDictionarySort.Length - 1];
		}

		return setDictionarySort[index];
	}
	
	/// <summary>
	/// Sorts the current bucket list in place, so the order stays in arrSetGroupID when this grade
	/// pair is chosen again. Visible cells are then redrawn.
	/// </summary>
	void SortSetEquipDictionary(EquipmentSetDictionarySortType setSortType)
	{
		switch (setSortType)
		{
		case EquipmentSetDictionarySortType.HighGrade:
			setEquipGroupID.Sort(new EquipmentDictionaryElementSortType.GradeIncreaseTypes());
			break;
		case EquipmentSetDictionarySortType.LowGrade:
			setEquipGroupID.Sort(new EquipmentDictionaryElementSortType.GradeDecreaseTypes());
			break;
		case EquipmentSetDictionarySortType.LowName:
			setEquipGroupID.Sort(new EquipmentDictionaryElementSortType.NameIncreaseTypes());
			break;
		case EquipmentSetDictionarySortType.Time:
			setEquipGroupID.Sort(new EquipmentDictionaryElementSortType.TimeTypes());
			break;
		}

		uiListItemSlotParent.UpdateItemCallback();
	}
	
	void OnCloseButtonPressed()
	{
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	void OnHomeButtonPressed()
	{
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// A null sender skips the click sound. A sender that matches no tab button falls back to
	/// Normal. Every tab change resets the category to Weapon.
	/// </summary>
	void OnTabButtonsPressed(GameObject go)
	{
		if (go != null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		}

		EquipDictionaryTabType type = EquipDictionaryTabType.Normal;

		for (int i = 0 ; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i].gameObject == go)
			{
				type = (EquipDictionaryTabType)i;
			}
		}

		UpdateDispaly(type, EquipCategory.Weapon);
	}

	/// <summary>
	/// Ignored on the Set tab, which has no categories. A sender that matches no button leaves the
	/// category as None, which hides the icons in UpdateEquipIconAtIndex.
	/// </summary>
	void OnCategoryButtonsPressed(GameObject go)
	{
		if (currentTabType == EquipDictionaryTabType.Set)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		EquipCategory category = EquipCategory.None;
		for (int i = 0; i < uiHaveCategoryButton.Length; ++i)
		{
			if (uiHaveCategoryButton[i].gameObject == go)
			{
				category = (EquipCategory)(i + 1);
			}
		}

		UpdateDispaly(currentTabType ,category);
	}

	void OnSelectNormalSortButton(int index)
	{
		if (currentTabType == EquipDictionaryTabType.Set)
			return;

		EquipmentNormalDictionarySortType type = (EquipmentNormalDictionarySortType)index;
		NormalSort(type);
		normalSortPopup.SetSelectIndex(index);
	}

	/// <summary>
	/// UpdateDispaly is called while the tab is still Set, so it picks
	/// arrSetGroupID[grade][secretGrade] for the new grade.
	/// </summary>
	void OnSelectSetGradeButton(int index)
	{
		if (currentTabType != EquipDictionaryTabType.Set)
			return;

		grade = index;
		setGrade.SetSelectIndex(grade);
		UpdateDispaly(currentTabType, EquipCategory.Weapon);

	}
	void OnSelectSetSecretGradeButton(int index)
	{
		if (currentTabType != EquipDictionaryTabType.Set)
			return;

		secretGrade = index;
		setSecretGrade.SetSelectIndex(secretGrade);
		UpdateDispaly(currentTabType, EquipCategory.Weapon);
	}
	
	/// <summary>
	/// Saves the index for the current tab only; on the Set tab nothing is saved. The new sort is
	/// applied to every known cell, including cells hidden at the moment.
	/// </summary>
	void NormalSort(EquipmentNormalDictionarySortType sortType)
	{
		int indexType = (int)sortType;

		if (currentTabType == EquipDictionaryTabType.Normal)
		{
			GameConfig.instance.equipNormalDictionarySortIndex = indexType;
			normalSortType = sortType;
		}
		else if (currentTabType == EquipDictionaryTabType.Platinum)
		{
			GameConfig.instance.equipPlatinumDictionarySortIndex = indexType;
			platinumSortType = sortType;
		}
		normalSortPopup.SetSelectIndex(indexType);

		for (int i = 0; i < equipElements.Count; ++i)
		{
			equipElements[i].SetSortNoneSet(sortType);
			equipElements[i].ShowIcons();
		}
	}

	/// <summary>
	/// Saves the raw index, but the sort type is clamped, so an out-of-range index still sorts by
	/// the nearest valid type.
	/// </summary>
	void OnSelectSetSortButton(int index)
	{
		GameConfig.instance.equipSetDictionarySortIndex = index;
		setSortType = GetSetSortType(index);
		setSortPopup.SetSelectIndex(index);
		
		SortSetEquipDictionary(setSortType);
	}

	void OnSelectIcon(PortraitIconBase icon)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		PortraitIconAsEquip iconAsItem = (PortraitIconAsEquip)icon;
		int dataID = iconAsItem.dataID;

		EquipTable equipTable = EquipTableManager.GetData(dataID);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmenInfoPopup);
		EquipmentInfoPopupGUI equipRepairGUI = GUIManager.instance.GetWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;
		equipRepairGUI.UpdateDisplay(equipTable, false);
	}

	/// <summary>
	/// Any dictionary update resets the view to the Normal tab and the Weapon category.
	/// </summary>
	void OnUpdateEquipmentDictionary()
	{
		UpdateDispaly(EquipDictionaryTabType.Normal, EquipCategory.Weapon);
	}
}
