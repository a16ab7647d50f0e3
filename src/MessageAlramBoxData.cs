/*
 * Builds the data behind an alert popup in one of two modes: a content-unlock notice keyed by a
 * dungeon or region ID, or a shop purchase recommendation keyed by a shop ID. Each setup method
 * resets the fields that may hold values from an earlier use and looks up an OpenPopup record
 * through SetupPopupInfo. It then clears earlier result handlers and subscribes at most one
 * navigation callback to OnResultHandler, chosen by the ID or by the popup's place value. Each
 * callback returns unless the result is OK; otherwise it loads the lobby toward a
 * DungeonResultNextType through GoLobby, or drives shop, expedition or lord windows directly. The
 * GUI class later reads popupData, shopData, openMoveString, expandParams and the lock flag.
 */
using System;

/// <summary>
/// 튜토리얼 해금 알림과 상점 구매 추천 팝업에 사용하는 메세지 박스 데이터
/// </summary>
public class MessageAlramBoxData : MessageBoxData
{
	/// <summary>
	/// When non-empty, the GUI shows this text instead of the popup record's move string. It is
	/// only filled in shop mode when the expedition menu is still locked.
	/// </summary>
	public string openMoveString = string.Empty;

	/// <summary>
	/// Null when SetupPopupInfo finds no record, and the GUI then shows "No Data". SetEventInShop
	/// reads popupData.place, so shop mode relies on the lookup succeeding.
	/// </summary>
	public OpenPopup	popupData;
	/// <summary>
	/// Set only by SetMessageBoxAsShop and cleared in tutorial mode; the GUI uses it to pick the
	/// recommendation icon.
	/// </summary>
	public ShopData 	shopData;

	/// <summary>
	/// Holds the unlock target ID in tutorial mode and -1 in shop mode.
	/// </summary>
	int _DungeonID;
	/// <summary>
	/// The dungeon identifier. 튜토리얼에 언락되는 대상의 ID입니다. / RegionID도 포함합니다.
	/// </summary>
	public int DungeonID
	{
		get { return _DungeonID; }
	}
	bool _IsRebirth;
	/// <summary>
	/// Gets a value indicating whether this <see cref="MessageAlramBoxData"/> is rebirth. 일반모드에 대한 재획 가능시 필요 정보
	/// </summary>
	public bool IsRebirth
	{
		get { return _IsRebirth; }	
	}

	/// <summary>
	/// True only for the tutorial IDs that set it in SetEventInTutorial. The GUI copies it at Show
	/// and, on OK, tells TutorialManager to stop button pushes.
	/// </summary>
	bool _isLockButton;
	public bool isLockButton
	{
		get { return _isLockButton; }
	}

	/// <summary>
	/// 튜토리얼에서 사용하기 위한 ID와 Rebirth여부를 설정한다.
	/// </summary>
	/// <param name="dungeonID">Dungeon identifier.</param>
	/// <param name="isRebirth">If set to <c>true</c> is rebirth.</param>
	public void SetMessageBoxData(int dungeonID, bool isRebirth)
	{
		// OK_CANCEL is set first because SetEventInTutorial overrides it to OK for some IDs; doing
		// this afterwards would undo that override.
		messageBoxButtonType = MessageBoxShowType.OK_CANCEL;

		_DungeonID 	= dungeonID;
		_IsRebirth 	= isRebirth;
        //재사용시 초기화
        openMoveString = string.Empty;
        shopData = null;

        //Popup처리
        SetupPopupInfo(dungeonID, 0);
		// Runs before SetEventInTutorial subscribes, so clearing handlers cannot remove the
		// callback added for this use.
		RemoveResultHander();
		SetEventInTutorial(dungeonID);
	}
	
	/// <summary>
	/// 상점을 통한 구매 추천
	/// </summary>
	/// <param name="shopID">Shop identifier.</param>
	public void SetMessageBoxAsShop(int shopID)
	{
		messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		
		// Tutorial-only fields are reset so a reused object carries no earlier dungeon or rebirth
		// state.
		_DungeonID 		= -1;
		_IsRebirth 		= false;
		openMoveString 	= string.Empty;
		shopData 		= ShopDataManager.GetData(shopID);

		SetupPopupInfo(shopID, 1);

		RemoveResultHander();
		SetEventInShop();
    }

	void SetEventInTutorial(int dungeonID)
	{
		// Rebirth takes priority: the ID switch is skipped entirely and _isLockButton is not
		// touched on this path.
		if (IsRebirth)//회수에 대한 것
		{
			OnResultHandler += OpenRebirthMenu;
			return;
		}

        _isLockButton = false;

		// Matches exact IDs. Only the cases that set _isLockButton lock the tutorial buttons on
		// OK, and an ID that matches no case and is not a guild raid dungeon gets no handler, so
		// OK just closes the box.
		switch(dungeonID)
		{
            case 1052688:
                _isLockButton         = true;
                OnResultHandler     += this.OpenEquipMenu;
                break;

            case 1052720:
                _isLockButton        = true;
                OnResultHandler     += this.OpenShopMenu;
                break;

            case 1052976:
                _isLockButton         = true;
                OnResultHandler     += this.OpenComposeMenu;
                break;

            case 1052704:
                _isLockButton         = true;
                OnResultHandler     += this.OpenPotentialMenu;
                break;
			
            case 1056832:
			    OnResultHandler += this.OpenPvpMenu;
			    break;

		    case 1060992:
			    OnResultHandler += this.OpenDimentionMenu;
			    break;

			case 1048577:
                OnResultHandler += this.OpenLostIslandMenu;
			    break;

			case 1053008:
                OnResultHandler += this.OpenNeptisMenu;
			    break;

			case 1052736:
				OnResultHandler += this.OpenLaboratoryMenu;
				break;

			case 1052816:
                _isLockButton         = true;
				OnResultHandler += this.OpenExpeditionMenu;
				break;

			case 1052928:
                _isLockButton         = true;
				OnResultHandler += this.OpenLordMenu;
				break;

			case 1056896:
				OnResultHandler += this.OpenGuildMenu;
				break;

            case 1065296:
                OnResultHandler += this.OpenInfinityDungeonMenu;
                break;

            // Like the next case, this shows a single OK button, overriding the OK_CANCEL set
            // earlier, while still routing OK to the infinity dungeon.
            case 6292816:
                messageBoxButtonType = MessageBoxShowType.OK;
                OnResultHandler += this.OpenInfinityDungeonMenu;
                break;

            case 6295808:
                messageBoxButtonType = MessageBoxShowType.OK;
                OnResultHandler += this.OpenInfinityDungeonMenu;
                break;

			    
            case 1060928:
                OnResultHandler += this.OpenDefenseDungeonMenu;
                break;

            default:
                if (TutorialManager.instance.IsGuildRaidDungeon(dungeonID) == true)
                {
                    OnResultHandler += this.OpenHeroInfoMenu;
                }
                break;
		}
	}

	void SetEventInShop()
	{
        _isLockButton = false;

        // Place values not listed below add no handler, so OK only closes the box.
        switch ((ShopRecommendMoveMenu)popupData.place)
        {
            case ShopRecommendMoveMenu.ExpeditionLevel:
                // If the expedition is not yet unlocked by dungeon clears, no handler is added.
                // The box becomes OK-only and its move text becomes the lock message, so OK just
                // closes it.
                if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Expedition) == true)
                {
                    OnResultHandler += this.OpenExpeditionLevelup;
                }
                else
                {
                    this.messageBoxButtonType = MessageBoxShowType.OK;
                    this.openMoveString = StringTableManager.GetString(MenuLockType.Expedition);
                }
                break;

                //친구 슬롯 확장 상점 
                case ShopRecommendMoveMenu.FriendAddShop:
			
			    OnResultHandler += this.OpenFriendAdd;
			    break;
			
                case ShopRecommendMoveMenu.ShopCostume:
			    OnResultHandler += this.OpenShopCostume;
                break;
			
                case ShopRecommendMoveMenu.LordCostume:
			    OnResultHandler += this.OpenShopLordCostume;
                break;
			
			    //구름요정/
                case ShopRecommendMoveMenu.CooCoo1:
            
                // The grade is stored as the first expand param for OpenShopCooCoo. For example,
                // CooCoo3 stores 3, which later reaches ClickEquipShopAtGrade(3).
                AddExpandParam(1);
			    OnResultHandler += this.OpenShopCooCoo;
			    break;
			
                case ShopRecommendMoveMenu.CooCoo2:
			    
                AddExpandParam(2);
			    OnResultHandler += this.OpenShopCooCoo;
			    break;
			
                case ShopRecommendMoveMenu.CooCoo3:
			    
                AddExpandParam(3);
			    OnResultHandler += this.OpenShopCooCoo;
			    break;
			
                case ShopRecommendMoveMenu.CooCoo4:

                AddExpandParam(4);
			    OnResultHandler += this.OpenShopCooCoo;
			    break;
			
                case ShopRecommendMoveMenu.CooCoo5:
                
                AddExpandParam(5);
			    OnResultHandler += this.OpenShopCooCoo;
			    break;

                case ShopRecommendMoveMenu.Equipment:
				OnResultHandler += this.OpenShopEquip;
				break;

                case ShopRecommendMoveMenu.LordMenuBattleMastery:
                // The mastery type is stored as the first expand param and is cast back in
                // OpenLordMastery to pick the purchase button.
                AddExpandParam(LordMasteryType.BattleMastery);
                OnResultHandler += this.OpenLordMastery;
                break;

                case ShopRecommendMoveMenu.LordMenuSupportMastgery:
                AddExpandParam(LordMasteryType.SupportMastery);
                OnResultHandler += this.OpenLordMastery;
                break;
        }
    }

	/// <summary>
	/// Turns openID into the lookup key with DataFunc.ConvertDecToHex. If that call throws, the
	/// exception is swallowed and -1 is used as the key.
	/// </summary>
	void SetupPopupInfo (int openID, int type)
	{
		int dungeonID = -1;
		try
		{	
			dungeonID = DataFunc.ConvertDecToHex(openID);
		}catch{
			
		}
		
		OpenPopup popupdata = OpenPopupManager.instance.GetDataDungeonIndex(dungeonID, type);
		if (popupdata == null)
		{
			// Cleared explicitly so a reused object does not keep the record from an earlier
			// setup.
			this.popupData = null;
			return;
		}
		
		this.popupData = popupdata;
	}

	/// <summary>
	/// Sets GUIManager's isContentAlram flag, instantiates the loading GUI prefab held by the
	/// WidgetGUIPrefabs window and parents it under uiAnchor. It then starts loading the lobby
	/// toward the given destination; every lobby-bound callback below goes through here.
	/// </summary>
	void GoLobby(DungeonResultNextType type)
	{
		GUIManager.instance.isContentAlram = true;

		//현재 씬에서 튜토리얼 완료에 대한 버튼을 누르면 자동 연결
		WidgetGUIPrefabs resource = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		
		//로딩 메인을 준비하고 각각 적용할 수 있도록 한다.
		LoadingGUI loading = UnityEngine.Object.Instantiate(resource.loadingGUI) as LoadingGUI;
		UtilFunc.SetTransform(loading.gameObject, GUIManager.instance.uiAnchor.transform, resource.loadingGUI.transform);
		loading.PlayLoadingToLobby(type);
	}

	#region 각각의 컨탠츠 이동에 대한 지정 함수
	void OpenShopMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;

		GoLobby(DungeonResultNextType.ShopMenu);
	}

	void OpenEquipMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;

		// An equipment unlock sends the player to the Home destination rather than to a dedicated
		// menu.
		GoLobby(DungeonResultNextType.Home);
	}

	void OpenComposeMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;

		GoLobby(DungeonResultNextType.TutorialNormalToLevelUPMenu);
	}

	void OpenPotentialMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.TutorialNormalToPotentialMenu);
	}

	void OpenRebirthMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.TutorialNormalToRebirthMenu);
	}

	void OpenPvpMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.ToPVPmenu);
	}

	void OpenDimentionMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.ToDimentionMenu);
	}

	void OpenLostIslandMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		// Unlike the other callbacks, this does not load the lobby; it hands the destination to
		// dungeonGUIManager.NextDungeonResult.
		GUIManager.instance.dungeonGUIManager.NextDungeonResult(DungeonResultNextType.NormalToLostIsland);
	}

	void OpenNeptisMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.NormalToNeptisMenu);
	}

	void OpenLaboratoryMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.NormalToLaboratory);
	}

	void OpenGuildMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.GuildMenu);
	}

	void OpenInfinityDungeonMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.InfinityDungeon);

	}

	void OpenDefenseDungeonMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.DefenseMenu);
	}

	void OpenExpeditionMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.NormalToExpedition);
	}

	void OpenLordMenu(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;
		
		GoLobby(DungeonResultNextType.NormalToLordMenu);
	}

    void OpenHeroInfoMenu(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
            return;

        GoLobby(DungeonResultNextType.TutorialNormalToHeroInfoMenu);
    }
	#endregion

	#region 월드 상점에서 각 이동구간에 대한 처리
	//원정대 레벨업
	void OpenExpeditionLevelup(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;

		// Closes the shop, creates and opens the expedition window, then selects the level tab. It
		// then takes element 3 of uiExpeditionGUI as the level panel and triggers its upgrade
		// click.
		GUIManager.instance.CloseWindow(WindowType.Shop);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Expedetion);
		ExpeditionGUI expeditionGUI = GUIManager.instance.GetWindow(WindowType.Expedetion) as ExpeditionGUI;
		expeditionGUI.OpenWindow();
		expeditionGUI.OnClickTab(ExpeditionTabType.ExpeditionLevel);
		ExpeditionLevelGUI levelUpGUI = expeditionGUI.uiExpeditionGUI[3] as ExpeditionLevelGUI;
		levelUpGUI.OnClickUpgrade(null);
	}

	//친구추가
	void OpenFriendAdd(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;

		// Looks up the friend-slot extension shop entry and formats its count. It builds a
		// confirmation text from that count and the lord's current cash, then hands both the shop
		// ID and text to PurchaseShopData.
		int friendSlotShopID = FriendManager.instance.GetFriendSlotExtendShopID();
		ShopData data = ShopDataManager.GetData(friendSlotShopID);

		string buyCount		= string.Format (StringTableManager.GetString(UIText.StatInteger), data.count);
		
		string buyCost 		= string.Format(StringTableManager.GetString(ClientMessage.AskExpandFriendSlot), 
		                                    buyCount, LordUserManager.instance.lordUser.cash);
		
		ShopManager.instance.PurchaseShopData(friendSlotShopID, buyCost);
	}

	//코스튬
	void OpenShopCostume(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;

		ShopGUI shopGUI = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;
		shopGUI.SelectTab(ShopUITabMenu.Costume);
	}
	
	//로드 코스튬
	void OpenShopLordCostume(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;

		ShopGUI shopGUI = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;
		shopGUI.SelectTab(ShopUITabMenu.Costume);
		// After the Costume tab is selected, element 2 of shopListGUI is taken as the costume
		// panel, which then switches to lord costumes.
		ShopCostumeGUI costumeGUI  = shopGUI.shopListGUI[2] as ShopCostumeGUI;
		costumeGUI.SelectLordCostume();
	}
	
	//장비
	void OpenShopEquip(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;

		ShopGUI shopGUI = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;
		shopGUI.SelectTab(ShopUITabMenu.Equip);
	}

	//구름요정
	void OpenShopCooCoo(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;

		// Reads the grade that SetEventInShop stored with AddExpandParam.
		int cooCooType = (int)expandParams[0];

		ShopGUI shopGUI = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;
		shopGUI.SelectTab(ShopUITabMenu.Equip);
		ShopEquipGUI equipGUI = shopGUI.shopListGUI[0] as ShopEquipGUI;
		equipGUI.ClickEquipShopAtGrade(cooCooType);
	}

	//로드 마스터리
	void OpenLordMastery(MessageBoxResult result)
	{
		if(	result.resultType != MessageBoxResultType.OK)
			return;

		//상점을 닫고 로드 메뉴로 이동
		GUIManager.instance.CloseWindow(WindowType.Shop);

		// Cast back from the expand param that SetEventInShop stored.
		LordMasteryType type = (LordMasteryType)((int)expandParams[0]);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordMenu);
		GUIManager.instance.OpenWindow(WindowType.LordMenu);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordMasteryPurchase);
		LordMasteryPurchaseGUI purchaseGUI	= GUIManager.instance.GetWindow(WindowType.LordMasteryPurchase) as LordMasteryPurchaseGUI;
		purchaseGUI.OpenWindow();

		// Any type other than BattleMastery opens the util mastery purchase.
		if (type == LordMasteryType.BattleMastery)
		{
			purchaseGUI.OnClickPurchaseBattleMasteryButton(null);
		}
		else
		{
			purchaseGUI.OnClickPurchaseUtilMasteryButton(null);
		}
	}
	#endregion
}
