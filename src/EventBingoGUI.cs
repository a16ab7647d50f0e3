/*
 * Drives the 5x5 bingo event window: it builds the board cells, fills labels and sprites from the
 * current coin event and bingo level, and runs an effect-and-popup chain after a cell is checked.
 * Tapping an unfilled cell opens a coin-cost confirmation box, and on OK the cell index is sent to
 * the server through SendCheckElement. CheckElement takes the rewards and flags for a checked cell
 * and starts the chain. Control then passes through effect completion callbacks (check ring, line
 * clear, board clear) and popup close callbacks. Each step picks the next one from the shared
 * rewards, lineEffect and levelComplete fields. The input breaker object stays active for the
 * whole chain and is hidden by whichever step ends it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// ----------------------------------------------------------------------------
//  스크립트 이름 : EventBingoGUI.cs
//  생성 일자 : 2015.12.01
//  설명 : Bingo 이벤트 GUI 창
// ----------------------------------------------------------------------------
public class EventBingoGUI : WindowGUI
{
	#region UIProperty
	// 타이틀
	[SerializeField] private UILabel uiTitleLabel = null;
	// 이벤트 남은 시글
	[SerializeField] private UILabel uiEventLeftTimePreLabel = null;
	/// <summary>
	/// Receives the localized event end time built by GetCoinEventEndTime in Awake.
	/// </summary>
	[SerializeField] private UILabel uiEventLeftTimePostLabel = null;
	// 코인 설명
	[SerializeField] private UILabel uiCoinExplainLabel = null;
	// 보유중인 코인 수량
	[SerializeField] private UILabel uiLeftCoinLabel = null;
	// LeftBingoLine
	[SerializeField] private UILabel uiLeftBingoLabel = null;
	/// <summary>
	/// The pre and post labels frame uiLeftBingoLabel, the count of lines still needed for the next
	/// line reward.
	/// </summary>
	[SerializeField] private UILabel uiLeftBingoPreLabel = null;
	[SerializeField] private UILabel uiLeftBingoPostLabel = null;
	// Bingo 설명
	[SerializeField] private UILabel uiBingoExplainLabel = null;
	// NextLineItem
	[SerializeField] private UILabel uiNextLineItemDesc = null;
	/// <summary>
	/// Parent transform for the next-line reward icon, which UpdateNextLineReward creates lazily.
	/// </summary>
	[SerializeField] private GameObject uiNextLineIconParents = null;
	// Sprite
	[SerializeField] private UISprite uiEventCoinSprite = null;
	[SerializeField] private UISprite uiNpcSprite = null;
	[SerializeField] private UISprite uiNpcEventCoinSprite = null;
	[SerializeField] private UISprite uiBingoFrameSprite = null;
	// BingoBoard Sprite
	[SerializeField] private UISprite uiBingoBoardSprite = null;
	// 나가기 버튼
	[SerializeField] private UIButton uiCloseBtn = null;
	// 상세 버튼
	[SerializeField] private UIButton uiDetailBtn = null;
	// 보상 리스트 확인 버튼
	[SerializeField] private SpriteOnOff uiRewardListBtn = null;
	// Lv Reward
	[SerializeField] private UIButton uiLvRewardBtn = null;
	[SerializeField] private UISprite uiLvRewardBannerImg = null;
	[SerializeField] private UILabel uiLvRewardTitleLabel = null;
	[SerializeField] private UILabel uiLvRewardSubTitleLabel = null;
	// Board Parents
	[SerializeField] private GameObject uiBoardParents = null;
	// 라인 클리어 연출
	[SerializeField] private GameObject uiLineClearEffect = null;
	// 빙고 클리어 연출
	[SerializeField] private GameObject uiBingoClearEffect = null;
	// input breaker
	[SerializeField] private GameObject uiInputBreaker = null;
	// bingoLv
	[SerializeField] private UILabel uiLvLabel = null;
	// Bingo 칸 간격
	[SerializeField] private Vector2 bingoElementGap = Vector2.zero;
	#endregion

	#region Member
	/// <summary>
	/// Index of the tapped cell waiting for confirmation; -1 means none. OnSelectedIcon sets it,
	/// and OnConfirmCheck reads it and resets it.
	/// </summary>
	private int selectedIndex = -1;			// 조각 오브젝트 선택한 인덱스
	/// <summary>
	/// Board cells in row-major order (index = y * 5 + x), which matches the character positions of
	/// BingoEventManager.instance.data read in UpdateBoard. OnEnable recreates the array after
	/// OnDisable destroys it and sets it to null.
	/// </summary>
	private BingoElement[] bingoElement = null;
	/// <summary>
	/// Created once on first use by UpdateNextLineReward and reused on later refreshes.
	/// </summary>
	private RewardIcon uiNextLineRewardIcon = null;
	/// <summary>
	/// Rewards passed to CheckElement. A non-null value tells OnFinishCheckEffect to show the check
	/// reward popup, and the list is cleared and nulled when the chain ends without a level clear.
	/// </summary>
	private List<BingoReward> rewards = null;		// 획득한 보상
	/// <summary>
	/// Set by CheckElement and cleared after the line clear effect is started, so the effect plays
	/// at most once per check.
	/// </summary>
	private bool lineEffect = false;				// 조각이 채워졌을 때 line 연출 유무
	/// <summary>
	/// Set by CheckElement and cleared once the board clear effect is triggered in
	/// OnCloseLineRewardPopup.
	/// </summary>
	private bool levelComplete = false;				// 빙고가 완성 되었을 때 줄 리워드 획득창 표시
	#endregion

	#region LifeCycle
	/// <summary>
	/// Fills the static localized texts once. If no bingo coin event is active, every label keeps
	/// its prefab text, including the end time.
	/// </summary>
	protected override void Awake() 
	{
		EventCoinEventInfo eventInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseBingo);
		if(eventInfo == null)
		{
			return;
		}
		// 이벤트 남은 시글
		if(uiEventLeftTimePreLabel != null)
		{
			uiEventLeftTimePreLabel.text = StringTableManager.GetString(UIText.BingoLeftTime);
		}
		if(uiEventLeftTimePostLabel != null)
		{
			uiEventLeftTimePostLabel.text = GetCoinEventEndTime();
		}
		if(uiLeftBingoPreLabel != null)
		{
			uiLeftBingoPreLabel.text = StringTableManager.GetString(UIText.BingoLeftLinePreDesc);
		}
		if(uiLeftBingoPostLabel != null)
		{
			uiLeftBingoPostLabel.text = StringTableManager.GetString(UIText.BingoLeftLinePostDesc);
		}
		if(uiBingoExplainLabel != null)
		{
			uiBingoExplainLabel.text = StringTableManager.GetString(UIText.BingoNextLevelDesc);
		}
		if(uiRewardListBtn != null)
		{
			uiRewardListBtn.SetLabel(StringTableManager.GetString(UIText.BingoRewardItem));
		}

	}
	
	/// <summary>
	/// Runs on every enable. It registers the back-key popup action and button handlers, builds or
	/// repositions the board, resets every cell to unchecked, and hides the breaker and both clear
	/// effects. Each subscription here is removed in OnDisable, which keeps them from stacking
	/// across enable cycles.
	/// </summary>
	protected override void OnEnable() 
	{
		if(InputController.instance != null)
		{
			InputController.instance.PushPopup(OnExitButtonPressed);
		}
		if(uiCloseBtn != null)
		{
			UIEventListener.Get(uiCloseBtn.gameObject).onClick += OnExitButtonPressed;
		}
		if(uiDetailBtn != null)
		{
			UIEventListener.Get(uiDetailBtn.gameObject).onClick += OnDetailButtonPressed;
		}
		if(uiRewardListBtn != null)
		{
			UIEventListener.Get(uiRewardListBtn.gameObject).onClick += OnRewardListButtonPressed;
		}
		if(uiLvRewardBtn != null)
		{
			UIEventListener.Get(uiLvRewardBtn.gameObject).onClick += OnLvRewardButtonPressed;
		}
		// Bingo Element 생성
		if(bingoElement == null)
		{
			// The cells are built only when the array is null, which is the state after
			// construction or after OnDisable destroys them.
			bingoElement = new BingoElement[25];
			for(int i = 0; i < 25; ++i)
			{
				WidgetGUIPrefabs prefabWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
				bingoElement[i] = Instantiate(prefabWindow.bingoElement) as BingoElement;
				UtilFunc.SetTransform(bingoElement[i].gameObject, uiBoardParents.transform, prefabWindow.bingoElement.transform);
				bingoElement[i].gameObject.transform.localPosition = Vector3.zero;
				bingoElement[i].gameObject.SetActive(true);
				UIEventListener.Get(bingoElement[i].gameObject).onClick += OnSelectedIcon;
				// Stored so that each cell knows its own board position.
				bingoElement[i].index = i;
			}
		}
		// Bingo 조각 타공이펙트 끝난거 확인하기 + bindex에 따른 위치 이동
		for(int y = 0; y < 5; ++y)
		{
			for(int x = 0; x < 5; ++x)
			{
				// Centres the grid on the parent: column or row 2 sits at 0. For example, with a
				// gap of (100, 100), cell x=0, y=0 lands at (-200, 200) and x=4, y=4 at (200,
				// -200). Y is negated so that row 0 is at the top.
				Vector3 elementPos = new Vector3(bingoElementGap.x * (x - 2), -1 * bingoElementGap.y * (y - 2), 0);
				bingoElement[y * 5 + x].gameObject.transform.localPosition = elementPos;
				// A cell's ring effect completing continues the check chain in
				// OnFinishCheckEffect.
				bingoElement[y * 5 + x].effectRing.OnCompleteEvent += OnFinishCheckEffect;
				// Every cell starts unchecked; UpdateBoard later sets the real state from server
				// data.
				bingoElement[y * 5 + x].SetOnOff(false, false);
			}
		}
		// 라인 완성 이펙트 연출 이벤트 등록
		TweenAlpha lineEffectAlpha = uiLineClearEffect.GetComponent<TweenAlpha>();
		if(lineEffectAlpha != null)
		{
			lineEffectAlpha.OnCompleteEvent += OnFinishLineEffect;
		}
		// 빙고판 클리어 이펙트 연출 이벤트 등록
		TweenAlpha clearEffectAlpha = uiBingoClearEffect.GetComponent<TweenAlpha>();
		if(clearEffectAlpha != null)
		{
			clearEffectAlpha.OnCompleteEvent += OnFinishBingoEffect;
		}
		// 연출 Input Breaker
		if(uiInputBreaker != null)
		{
			uiInputBreaker.SetActive(false);
		}
		// 빙고판 라인 28
		if(uiLineClearEffect != null)
		{
			uiLineClearEffect.SetActive(false);
		}
		// 빙고판 클리어 28
		if(uiBingoClearEffect != null)
		{
			uiBingoClearEffect.SetActive(false);
		}
		// BGM 설정
		SoundManager.PlayBGM( (SoundSceneType.BingoEvent) );
	}
	
	/// <summary>
	/// Reverses OnEnable, closes the reward popups, and destroys all board cells so that the next
	/// OnEnable rebuilds them fresh.
	/// </summary>
	protected override void OnDisable() 
	{
		if(InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnExitButtonPressed);
		}
		if(uiCloseBtn != null)
		{
			UIEventListener.Get(uiCloseBtn.gameObject).onClick -= OnExitButtonPressed;
		}
		if(uiDetailBtn != null)
		{
			UIEventListener.Get(uiDetailBtn.gameObject).onClick -= OnDetailButtonPressed;
		}
		if(uiRewardListBtn != null)
		{
			UIEventListener.Get(uiRewardListBtn.gameObject).onClick -= OnRewardListButtonPressed;
		}
		if(uiLvRewardBtn != null)
		{
			UIEventListener.Get(uiLvRewardBtn.gameObject).onClick -= OnLvRewardButtonPressed;
		}
		// 이펙트 이벤트 제거
		if(uiLineClearEffect != null)
		{
			TweenAlpha lineEffectAlpha = uiLineClearEffect.GetComponent<TweenAlpha>();
			if(lineEffectAlpha != null)
			{
				lineEffectAlpha.OnCompleteEvent -= OnFinishLineEffect;
			}
		}
		if(uiBingoClearEffect != null)
		{
			TweenAlpha clearEffectAlpha = uiBingoClearEffect.GetComponent<TweenAlpha>();
			if(clearEffectAlpha != null)
			{
				clearEffectAlpha.OnCompleteEvent -= OnFinishBingoEffect;
			}
		}
		// 혹시 리워드 팝업이 열려있을 수 있으니 제거 한번 더 처리
		if(GUIManager.instance.IsOpen(WindowType.EventBingoRewardPopupGUI) == true)
		{
			GUIManager.instance.CloseWindow(WindowType.EventBingoRewardPopupGUI);
		}
		// 리워드 
		if(GUIManager.instance.IsOpen(WindowType.EventBingoReward) == true)
		{
			GUIManager.instance.CloseWindow(WindowType.EventBingoReward);
		}
		if(GUIManager.instance.IsOpen(WindowType.EventBingo) == true)
		{
			GUIManager.instance.CloseWindow(WindowType.EventBingo);
		}
		// BingoElement 제거
		if(bingoElement != null)
		{
			for(int i = 0; i < bingoElement.Length; ++i)
			{
				if(bingoElement[i] != null)
				{
					bingoElement[i].effectRing.OnCompleteEvent -= OnFinishCheckEffect;
					UIEventListener.Get(bingoElement[i].gameObject).onClick -= OnSelectedIcon;
					UtilFunc.Destroy(bingoElement[i].gameObject);
				}
			}
			// Nulling the array makes the next OnEnable create a new set of 25 cells.
			bingoElement = null;
		}
	}

    /// <summary>
    /// Both overrides only delegate to WindowGUI.
    /// </summary>
    public override bool OpenWindow()
    {
		bool result = base.OpenWindow();
		return result;
    }
    
    public override bool CloseWindow()
    {
        return base.CloseWindow();
    }
	
	#endregion

	#region Control
	// 빙고 UI 갱신
	public void UpdateDisplay()
	{
		// Does nothing if no bingo coin event or no data for the current event code and level
		// exists. In the second case the title is already set.
		EventCoinEventInfo eventInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseBingo);
		if(eventInfo == null)
		{
			return;
		}
		// 타이틀
		uiTitleLabel.text = eventInfo.eventTitle[(int)GameConfig.instance.language];
		BingoEventData bData = BingoEventDataManager.instance.getEventData(BingoEventManager.instance.eventCode, BingoEventManager.instance.level);
		if(bData == null)
		{
			return;
		}
		// 빙고판 프레임
		uiBingoFrameSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(bData.bgImg);
		uiBingoFrameSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(bData.bgImg);
		// 코인 수량
		uiLeftCoinLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), LordUserManager.instance.lordUser.eventCoin);
		// 이벤트 코인
		uiEventCoinSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(eventInfo.coinSpriteName);
		uiEventCoinSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(eventInfo.coinSpriteName);
		uiNpcEventCoinSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(eventInfo.coinSpriteName);
		uiNpcEventCoinSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(eventInfo.coinSpriteName);
		uiNpcSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(eventInfo.coocooSprite);
		uiNpcSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(eventInfo.coocooSprite);
		// 코인 설명
		uiCoinExplainLabel.text = string.Format(StringTableManager.GetString(UIText.BingoCoinExplain), eventInfo.coinName[(int)GameConfig.instance.language]);
		// 다음 줄 리워드
		UpdateNextLineReward();
		// 배경 색상
		uiBingoBoardSprite.color = BingoEventManager.instance.bgColor[BingoEventManager.instance.level - 1];
		// 빙고판 타이틀
		uiLvLabel.text = BingoEventManager.instance.level.ToString();
		// 리워드 배너
		uiLvRewardBannerImg.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(bData.bannerImg);
		uiLvRewardBannerImg.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(bData.bannerImg);
		uiLvRewardTitleLabel.text = bData.bannerTitle;
		uiLvRewardSubTitleLabel.text = bData.bannerSubTitle;
		// 빙고판 갱신
		UpdateBoard();
	}
	// 코인 이벤트 기간
	private string GetCoinEventEndTime()
	{
		// Returns an empty string when no bingo coin event is active.
		EventCoinEventInfo eventInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseBingo);
		if(eventInfo == null)
		{
			return string.Empty;
		}
		// 서버에서 날아오는 시간에 게임 타임존 오프셋 더해주기
		DateTime eventEndTimeUTC = eventInfo.endDay;
		// The offset is in minutes. For example, an offset of 540 moves the displayed end time 9
		// hours later.
		eventEndTimeUTC = eventEndTimeUTC.AddMinutes(UtilFunc.GetGameTimeZoneOffset());
		return UtilFunc.GetInfinityGMTTimeString(eventEndTimeUTC);
	}
	// 보유 조각 체크 하기
	public void SendCheckElement(int index)
	{
		// Only sends the request; the board is not changed here.
		NetworkManager.instance.SendBingoCheck(index);
	}
	// 조각 체크 보상 표시
	private void ShowCheckRewardPopup()
	{
		// 빙고 보상 팝업
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EventBingoRewardPopupGUI);
		// Called after the popup has been created and its close handler registered in
		// OnFinishCheckEffect; the create call here runs again before the window is fetched.
		EventBingoRewardPopupGUI eventBingoRewardPopupGUI = GUIManager.instance.GetWindow(WindowType.EventBingoRewardPopupGUI) as EventBingoRewardPopupGUI;
		eventBingoRewardPopupGUI.SetExplainRewardLabel(StringTableManager.GetString(UIText.GetBingoCheckReward));
		eventBingoRewardPopupGUI.ShowCheckRewards(rewards);
	}
	// 라인 완성 보상 표시
	private void ShowLineRewardPopup()
	{
		// 빙고 보상 팝업
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EventBingoRewardPopupGUI);
		EventBingoRewardPopupGUI eventBingoRewardPopupGUI = GUIManager.instance.GetWindow(WindowType.EventBingoRewardPopupGUI) as EventBingoRewardPopupGUI;
		eventBingoRewardPopupGUI.SetExplainRewardLabel(StringTableManager.GetString(UIText.GetBingoLineReward));
		// Closing this popup leads to OnCloseLineRewardPopup, which may start the board clear
		// effect.
		eventBingoRewardPopupGUI.OnCloseRewardEvent += OnCloseLineRewardPopup;
		eventBingoRewardPopupGUI.ShowLineRewards(levelComplete);
	}
	// 다음줄 보상 갱신
	private void UpdateNextLineReward()
	{
		// Stays false when no line reward remains for the current event code and level beyond the
		// lines already completed.
		bool showLine = false;

		foreach(var lineReward in BingoLineRewardManager.instance.data)
		{
			// Only the first matching entry in table order is used, because of the break after the
			// switch. The table must therefore list line rewards in ascending lineNo for the
			// nearest one to be shown.
			if(lineReward.eventCode == BingoEventManager.instance.eventCode &&
					lineReward.eventLevel == BingoEventManager.instance.level &&
					lineReward.lineNo > BingoEventManager.instance.line)
			{
				showLine = true;
				// Number of lines still needed. For example, lineNo 3 with 1 line done shows "2".
				uiLeftBingoLabel.text = (lineReward.lineNo - BingoEventManager.instance.line).ToString();
				// iten icon inst
				if(uiNextLineRewardIcon == null)
				{
					WidgetGUIPrefabs prefabWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
					uiNextLineRewardIcon = Instantiate(prefabWindow.rewardIconPrefab) as RewardIcon;
					UtilFunc.SetTransform(uiNextLineRewardIcon.gameObject, uiNextLineIconParents.transform, prefabWindow.rewardIconPrefab.transform);
					uiNextLineRewardIcon.gameObject.transform.localPosition = Vector3.zero;
					uiNextLineRewardIcon.gameObject.SetActive(true);
				}
				// rewardValue01 identifies what is given (an amount or a data id, depending on the
				// type), and rewardValue02 is a secondary value such as a level or count passed to
				// the icon.
				ServerResourceType resource = (ServerResourceType)lineReward.rewardType;
				int value01 = lineReward.rewardValue01;
				int value02 = lineReward.rewardValue02;
				switch(resource)
				{
				case ServerResourceType.FriendShipPoint:
				case ServerResourceType.Cash:
				case ServerResourceType.Manastone:
				case ServerResourceType.Gold:
				case ServerResourceType.Stamina:
				case ServerResourceType.Coin:
        		{
					RewardType type = EnumFunctions.instance.GetRewardType(resource);
					// For currency types value01 is the amount, converted with ConvertDecToHex
					// before it is shown on the icon.
					uiNextLineRewardIcon.ShowIconAsCost(type, DataFunc.ConvertDecToHex(value01));
					switch(resource)
					{
					case ServerResourceType.FriendShipPoint:
						uiNextLineItemDesc.text = StringTableManager.GetString(UIText.CommonMailFriendshipBox);
						break;
					case ServerResourceType.Cash:
						uiNextLineItemDesc.text = StringTableManager.GetString(UIText.CommonCash);
						break;
					case ServerResourceType.Manastone:
						uiNextLineItemDesc.text = StringTableManager.GetString(UIText.CommonManaStone);
						break;
					case ServerResourceType.Gold:
						uiNextLineItemDesc.text = StringTableManager.GetString(UIText.CommonGold);
						break;								
					case ServerResourceType.Stamina:
						uiNextLineItemDesc.text = StringTableManager.GetString(UIText.CommonEnergy);
						break;
					case ServerResourceType.Coin:
						uiNextLineItemDesc.text = StringTableManager.GetString(UIText.CommonCoin);
						break;
					}
					break;
				}					
				case ServerResourceType.Monster:
				{
					CreatureData data = CreatureDataManager.GetData(value01);
					uiNextLineRewardIcon.ShowIconAsMonster(data.creatureId, true, -1, (int)value02);
					uiNextLineItemDesc.text = data.name;
					break;												
				}
				case ServerResourceType.Equipment:
				{
					EquipTable data = EquipTableManager.GetData(value01);
					uiNextLineRewardIcon.ShowIconAsEquipment(data.equipId);
					uiNextLineItemDesc.text = data.equipName;
					break;						
				}
				case ServerResourceType.Costume:
				{
					CostumeData data = CostumeDataManager.GetDataWithValue(CostumeIDIndex.Index_ICD_CostumeID, DataFunc.ConvertDecToHex(value01));
					uiNextLineRewardIcon.ShowIconAsCostume(data);
					uiNextLineItemDesc.text = data.costumeName;
					break;
				}
				case ServerResourceType.Item:
				{
					Item data = ItemManager.GetItem(value01);
					uiNextLineRewardIcon.ShowIconAsItem(data, value02);
					uiNextLineItemDesc.text = data.name;
					break;
				}
				case ServerResourceType.Gene:
				{
					GeneData geneData = GeneDataManager.instance.GetGeneData(value01);
					CreatureData data = CreatureDataManager.GetData(geneData.geneID);
					uiNextLineRewardIcon.ShowIconAsGene(geneData, value02, true);
					uiNextLineItemDesc.text = string.Format(StringTableManager.GetString(UIText.GetCreatureGene), data.name);
					break;
				}
				case ServerResourceType.Gacha:
				case ServerResourceType.GachaSet:
				case ServerResourceType.GuildGacha:
				{
					ShopData data = ShopDataManager.GetData(value01);
					uiNextLineRewardIcon.ShowIconAsGacha(RewardType.Gacha, data.shopId);
					uiNextLineItemDesc.text = data.name;
					break;
				}
				}
				// Leaves the foreach after the first matching reward has been displayed.
				break;
			}
		}
		// Once every line reward of this level is collected, the icon is blanked and the remaining
		// count is shown as 0.
		if(showLine == false)
		{
			if(uiNextLineRewardIcon == null)
			{
				WidgetGUIPrefabs prefabWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
				uiNextLineRewardIcon = Instantiate(prefabWindow.rewardIconPrefab) as RewardIcon;
				UtilFunc.SetTransform(uiNextLineRewardIcon.gameObject, uiNextLineIconParents.transform, prefabWindow.rewardIconPrefab.transform);
				uiNextLineRewardIcon.gameObject.transform.localPosition = Vector3.zero;
				uiNextLineRewardIcon.gameObject.SetActive(true);
			}
			uiNextLineRewardIcon.ShowIconEmpty();
			uiNextLineItemDesc.text = StringTableManager.GetString(UIText.GetAllBingoReward);
			uiLeftBingoLabel.text = "0";
		}
	}
	// 빙고판 갱신
	private void UpdateBoard()
	{
		// Cell i is filled when character i of the data string is '1'. Any other character leaves
		// it unchecked, and the string must hold at least 25 characters.
		for(int i = 0; i < 25; ++i)
		{
			if(BingoEventManager.instance.data[i] == '1')
			{
				bingoElement[i].SetOnOff(true, false);
			}
			else
			{
				bingoElement[i].SetOnOff(false, false);
			}
		}
	}
	/// <summary>
	/// Entry point of the check sequence. It stores the rewards and flags that later callbacks
	/// read, blocks input, then turns on the cell at checkIndex. The second argument true starts
	/// the cell's check effect, and the ring completion handled by OnFinishCheckEffect continues
	/// the chain.
	/// </summary>
	public void CheckElement(List<BingoReward> rewards, int checkIndex, bool lineEffect, bool levelComplete)
	{
		this.rewards = rewards;
		this.lineEffect = lineEffect;
		this.levelComplete = levelComplete;
		// input breaker 연출 처리 후 ~
		if(uiInputBreaker != null)
		{
			uiInputBreaker.SetActive(true);
		}
		bingoElement[checkIndex].SetOnOff(true, true);
	}
	#endregion

	#region Event
	/// <summary>
	/// Used both as the close button handler and as the back-key action pushed in OnEnable. It
	/// closes this window and returns to the main lobby.
	/// </summary>
	private void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
	// 상세 버튼 클릭
	private void OnDetailButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.OpenWindow(WindowType.EventBingoInfo);
	}
	
	// 보상 리스트 버튼 클릭
	private void OnRewardListButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EventBingoReward);
		EventBingoRewardGUI eventBingoRewardGUI = GUIManager.instance.GetWindow(WindowType.EventBingoReward) as EventBingoRewardGUI;
		// -1 is passed as the argument to InitDataTable.
		eventBingoRewardGUI.InitDataTable(-1);
		eventBingoRewardGUI.OpenWindow();
	}
	// 레벨 리워드 보상 버튼 클릭
	private void OnLvRewardButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.OpenWindow(WindowType.EventBingoLvRewardPopup);
	}
	// 체크 효과 끝
	private void OnFinishCheckEffect()
	{
		// 체크 보상
		if(rewards != null)
		{
			// 빙고 보상 팝업
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EventBingoRewardPopupGUI);
			EventBingoRewardPopupGUI eventBingoRewardPopupGUI = GUIManager.instance.GetWindow(WindowType.EventBingoRewardPopupGUI) as EventBingoRewardPopupGUI;
			// The close handler is registered before the popup content is shown, so that closing
			// it continues the sequence.
			eventBingoRewardPopupGUI.OnCloseRewardEvent += OnCloseCheckRewardPopup;
			ShowCheckRewardPopup();
		}
		else
		{
			uiInputBreaker.SetActive(false);
		}
	}
	// 조각 보상 닫기
	private void OnCloseCheckRewardPopup()
	{
		// 빙고 보상 팝업
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EventBingoRewardPopupGUI);
		EventBingoRewardPopupGUI eventBingoRewardPopupGUI = GUIManager.instance.GetWindow(WindowType.EventBingoRewardPopupGUI) as EventBingoRewardPopupGUI;
		// Unsubscribes first, so a later show of the same popup does not call this handler again.
		eventBingoRewardPopupGUI.OnCloseRewardEvent -= OnCloseCheckRewardPopup;
		// line effect
		if(lineEffect == true)
		{
			uiLineClearEffect.gameObject.SetActive(true);
			SoundManager.PlaySFX(UISoundType.BingoLineComplete, this.gameObject);
			lineEffect = false;
		}
		else
		{
			rewards.Clear();
			rewards = null;
			// 입력 차단 종료 및 빙고 보상 확인 스케쥴러 다시 검사
			SystemNotificationManager.instance.Notify();
			uiInputBreaker.SetActive(false);
		}
	}
	// line 효과 끝
	private void OnFinishLineEffect()
	{
		// The line reward popup is shown only when the reward list holds more than one entry. For
		// example, 2 entries open the popup, while 1 entry ends the sequence here.
		if((rewards != null) && (rewards.Count > 1))
		{
			ShowLineRewardPopup();
		}
		else
		{
			rewards.Clear();
			rewards = null;
			// 입력 차단 종료 및 빙고 보상 확인 스케쥴러 다시 검사
			SystemNotificationManager.instance.Notify();
			uiInputBreaker.SetActive(false);
		}
	}
	// line reward popup 닫기
	private void OnCloseLineRewardPopup()
	{
		// 빙고 보상 팝업
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EventBingoRewardPopupGUI);
		EventBingoRewardPopupGUI eventBingoRewardPopupGUI = GUIManager.instance.GetWindow(WindowType.EventBingoRewardPopupGUI) as EventBingoRewardPopupGUI;
		if(eventBingoRewardPopupGUI != null)
		{
			eventBingoRewardPopupGUI.OnCloseRewardEvent -= OnCloseLineRewardPopup;
		}
		// bingo completed effect
		if(levelComplete == true)
		{
			if(uiBingoClearEffect != null)
			{
				uiBingoClearEffect.gameObject.SetActive(true);
			}
			else
			{
				OnFinishBingoEffect();
			}
			SoundManager.PlaySFX(UISoundType.BingoBoardComplete, this.gameObject);
			// Reset so that the board clear runs only once per check sequence.
			levelComplete = false;
		}
		else
		{
			// 입력 차단 종료 및 빙고 보상 확인 스케쥴러 다시 검사
			if(SystemNotificationManager.instance != null)
			{
				SystemNotificationManager.instance.Notify();
			}
			if(uiInputBreaker != null)
			{
				uiInputBreaker.SetActive(false);
			}
		}
	}
	// 빙고 완성 효과 끝
	private void OnFinishBingoEffect()
	{
		// bingo 만들면서 새로운 판으로
		NetworkManager.instance.SendBingoEvent();
		// 입력 차단 종료 및 빙고 보상 확인 스케쥴러 다시 검사
		SystemNotificationManager.instance.Notify();
		uiInputBreaker.SetActive(false);
	}
	/// <summary>
	/// Ignores taps on cells that are already checked. For an unchecked cell it remembers the index
	/// and opens a confirmation box whose OK button shows the coin cost.
	/// </summary>
	public void OnSelectedIcon(GameObject go)
	{
		for(int i = 0; i < bingoElement.Length; ++i)
		{
			if(go == bingoElement[i].gameObject)
			{
				if(bingoElement[i].uiSetOnOff.state == ButtonState.On)
				{
					return;
				}
				// If go matches no cell, selectedIndex keeps its previous value.
				selectedIndex = i;
				break;
			}
		}
		Transform anchorTransform = GUIManager.instance.uiAnchor.transform;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIIcon);
		MessageBoxGUIIcon messageBoxGUIIcon = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;

		MessageBoxIconData messageData = new MessageBoxIconData();
		string title = StringTableManager.GetString(UIText.CheckBingoElementTitle);
		EventCoinEventInfo eventInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseBingo);
		if(eventInfo == null)
		{
			return;
		}
		string message = string.Format(StringTableManager.GetString(UIText.CheckBingoElement), eventInfo.coinName[(int)GameConfig.instance.language]);
		// Default button text used when no bingo data row matches the current event code and
		// level.
		string okBtnText = "price";
		foreach(var eventdata in BingoEventDataManager.instance.data)
		{
			// The loop does not break, so if several rows match, the last row's coin count is
			// used.
			if(eventdata.eventCode == BingoEventManager.instance.eventCode && eventdata.eventLevel == BingoEventManager.instance.level)
			{
				okBtnText = eventdata.coinCount.ToString();
			}
		}
		string cancelBtnText = string.Empty;
		// An empty cancel text is passed with the box data. OnConfirmCheck receives the result.
		messageData.SetMessageBoxData(title, message, okBtnText, cancelBtnText, EventManager.instance.coinEventSprite, OnConfirmCheck);
		messageBoxGUIIcon.Show(messageData);
		messageBoxGUIIcon.transform.parent = anchorTransform;
		messageBoxGUIIcon.transform.transform.gameObject.SetActive(true);
	}
	private void OnConfirmCheck(MessageBoxResult result)
	{
		// The index is copied and reset before the result is checked, so any result, including a
		// cancel, clears the pending selection.
		int selectedIndex = this.selectedIndex;
		this.selectedIndex = -1;
		if(result.resultType != MessageBoxResult.ResultType.OK)
		{
			return;
		}
		SendCheckElement(selectedIndex);
	}
	#endregion
}
