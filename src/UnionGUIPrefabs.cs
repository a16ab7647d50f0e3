/*
 * Builds window objects for lobby and dungeon scenes, tears them down, and records each one in the
 * inherited registeredWindows table keyed by WindowType. CreateGUI builds a fixed set of three
 * windows under this object. The rest are built on demand when EventGenerator raises a GUI event.
 * Awake attaches the handler and OnDestroy detaches it, so events reach this object only while it
 * is alive. A Create event picks a concrete window class by WindowType, and a Destory event passes
 * the type to the inherited DestroyGUI.
 */
using UnityEngine;

public class UnionGUIPrefabs : GUIPrefabs
{
    /// <summary>
    /// Subscription starts in Awake, so any GUI event raised before this component wakes is not
    /// seen by it.
    /// </summary>
    private void Awake()
    {
		EventGenerator.instance.OnGUIEvent += OnGUIEvent;
    }

    private void OnDestroy()
    {
        // Unity does not fix the order in which objects are destroyed, so the event singleton may
        // already be gone here. Unsubscribing only when it still exists avoids a null dereference
        // during teardown.
        if (EventGenerator.instance != null) { EventGenerator.instance.OnGUIEvent -= OnGUIEvent; }
    }

	/// <summary>
	/// Nothing checks whether these windows already exist. Calling this twice calls CreateGUI again
	/// for each one and reassigns all three entries. These windows are parented to this object's
	/// own transform, unlike the event-built windows, which go under the parent.
	/// </summary>
	public void CreateGUI ()
	{
		Transform t = transform;
		// Each CreateGUI<T> result is cast to WindowGUI before it is stored, so every registered
		// entry is read back as the base window type whatever its concrete class.
		registeredWindows[WindowType.Chatting] = (WindowGUI)GUIManager.instance.CreateGUI<ChattingPopupGUI>(WindowType.Chatting, t);
		registeredWindows[WindowType.SystemNotification] = (WindowGUI)GUIManager.instance.CreateGUI<SystemNotificationGUI>(WindowType.SystemNotification, t);
		registeredWindows[WindowType.NewMonthlyDeliveryToastGUI] = (WindowGUI)GUIManager.instance.CreateGUI<NewMonthlyDeliveryToastGUI>(WindowType.NewMonthlyDeliveryToastGUI, t);
	}

    /// <summary>
    /// EventGenerator calls this with an event kind and a window type. The scene check runs first,
    /// then the kind chooses between destroying and creating.
    /// </summary>
    private void OnGUIEvent(GUIEventType guiEvent, WindowType windowType)
    {
        // In any scene other than Lobby or Dungeon, both create and destroy requests are dropped.
        // A window built in an allowed scene is therefore not destroyed through this handler once
        // the scene type has changed.
        if (GameApp.instance.gameSceneType != GameSceneType.Lobby && GameApp.instance.gameSceneType != GameSceneType.Dungeon) return;

        // GUIEventType values other than Destory and Create match neither branch and do nothing.
        if (guiEvent == GUIEventType.Destory)
        {
            // Destruction goes to the inherited DestroyGUI for any window type, including the
            // three built by CreateGUI, even though no create case below handles those.
            DestroyGUI(windowType);
        }
        else if (guiEvent == GUIEventType.Create)
        {
            // Event-built windows are parented to this object's parent, which makes them siblings
            // of this object rather than children. This needs a parent: with none, parent is null
            // and the access throws before any window is built.
            Transform t = gameObject.transform.parent.transform;
			switch (windowType)
			{
				// Dialog, DungeonResult, GameOver and PauseInGameGUI first ask GUIManager for an
				// existing window of the type and create one only when null comes back. A second
				// GameOver Create event while the first window is up therefore does nothing, and
				// the registered entry stays as it was.
				case WindowType.Dialog:
					WindowGUI dialogGUI = GUIManager.instance.GetWindow(windowType);
					if (dialogGUI == null)
                    {
						registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<DialogGUI>(windowType, t);
					}
					break;

				case WindowType.DungeonResult:
					WindowGUI dungeonResultGUI = GUIManager.instance.GetWindow(windowType);
					if (dungeonResultGUI == null)
					{
						registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<DungeonResultGUI>(windowType, t);
					}
					break;

				case WindowType.GameOver:
					WindowGUI gameOverGUI = GUIManager.instance.GetWindow(windowType);
					if (gameOverGUI == null)
					{
						registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<GameOverGUI>(windowType, t);
					}
					break;

				case WindowType.PauseInGameGUI:
					WindowGUI pauseInGameGUI = GUIManager.instance.GetWindow(windowType);
					if (pauseInGameGUI == null)
					{
						registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<PauseInGameGUI>(windowType, t);
					}
					break;
                // From here down, every case creates unconditionally. A repeated Create event for
                // RewardPopup calls CreateGUI again and assigns the new result to the same key, so
                // registeredWindows keeps only the latest one.
                case WindowType.RewardPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<RewardPopupGUI>(windowType, t);
                    break;
                case WindowType.RewardIconPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<RewardIconPopupGUI>(windowType, t);
                    break;
                case WindowType.RewardRecruitPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<RewardRecruitPopupGUI>(windowType, t);
                    break;
                case WindowType.MonsterDetailPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MonsterDetailPopup>(windowType, t);
                    break;
                case WindowType.ItemDetailPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<ItemDetailPopup>(windowType, t);
                    break;
                case WindowType.RewardDetailPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<RewardDetailPopup>(windowType, t);
                    break;
                case WindowType.HeroStatDetailPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<HeroStatDetailPopup>(windowType, t);
                    break;
                // The key name and the class name differ here, as they do for
                // GuildRaidMapBonusPopupGUI and GuideQuestPopupGUI. The pairing comes only from
                // this case, so adding or renaming a window means editing the pair explicitly.
                case WindowType.EquipmenInfoPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<EquipmentInfoPopupGUI>(windowType, t);
                    break;

                case WindowType.FriendRequestPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<FriendRequestPopupGUI>(windowType, t);
                    break;

                case WindowType.MessageBoxGUIIcon:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MessageBoxGUIIcon>(windowType, t);
                    break;

                case WindowType.MessageBoxGUIShopBuy:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MessageBoxGUIShopBuy>(windowType, t);
                    break;

                case WindowType.MessageBoxGUICount:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MessageBoxGUICount>(windowType, t);
                    break;

                case WindowType.MessageBoxGUISkipTutorial:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MessageBoxGUISkipTutorial>(windowType, t);
                    break;

                // Each MessageBoxGUI variant has its own key, so several kinds of message box can
                // be registered at once, but two boxes of the same kind share one entry.
                case WindowType.MessageBoxGUIComplete:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MessageBoxGUIComplete>(windowType, t);
                    break;
                case WindowType.MessageBoxGUIPauseApp:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MessageBoxGUIPauseApp>(windowType, t);
                    break;
                case WindowType.MessageBoxGUIResultAlram:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MessageBoxGUIResultAlram>(windowType, t);
                    break;
                case WindowType.MessageBoxGUITip:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MessageBoxGUITip>(windowType, t);
                    break;

                case WindowType.CharacterDetailPopupGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<CharacterDetailPopupGUI>(windowType, t);
                    break;
                case WindowType.GuildRaidMapBonusPopupGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<GuildRaidMapBonusPopupUI>(windowType, t);
                    break;
                case WindowType.PurchaseRestoration:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<PurchaseRestorationPopGUI>(windowType, t);
                    break;
                case WindowType.CharacterSkillDetailPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<CharacterSkillDetailPopup>(windowType, t);
                    break;

                case WindowType.UserReviewPopupGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<UserReviewPopupGUI>(windowType, t);
                    break;

                // MonthlyDeliveryPopupGUI and MonthlyDeliveryBuyGUI are created here on demand.
                // NewMonthlyDeliveryToastGUI is built only by CreateGUI.
                case WindowType.MonthlyDeliveryPopupGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MonthlyDeliveryPopupGUI>(windowType, t);
                    break;

                case WindowType.MonthlyDeliveryBuyGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<MonthlyDeliveryBuyGUI>(windowType, t);
                    break;
                case WindowType.DimensionBreakDirectionPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<DimensionBreakDirectionPopup>(windowType, t);
                    break;
                case WindowType.OwnProperty:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<OwnPropertyGUI>(windowType, t);
                    break;
                case WindowType.CheckAgeLimit:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<CheckAgeLimit>(windowType, t);
                    break;

                case WindowType.ShopCheckGoods:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<ShopCheckGoods>(windowType, t);
                    break;

                case WindowType.ShopCheckPackages:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<ShopCheckPackages>(windowType, t);
                    break;
                case WindowType.VoicePatchGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<VoicePatchGUI>(windowType, t);
                    break;
                // RepeatPlayGUI and RepeatPlayRewardGUI use separate keys, so building one does
                // not replace the registered entry of the other.
                case WindowType.RepeatPlayGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<RepeatPlayGUI>(windowType, t);
                    break;
                case WindowType.RepeatPlayRewardGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<RepeatPlayRewardGUI>(windowType, t);
                    break;
                case WindowType.GuideQuestPopupGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<GuideQuestGUI>(windowType, t);
                    break;
                case WindowType.GuideQuestInfoPopupGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<GuideQuestInfoGUI>(windowType, t);
                    break;
                // DefenseRewardGUI, PVPOffenseRewardPopup and EventBingoRewardPopupGUI follow the
                // same unconditional pattern, so they need the same care against duplicate Create
                // events as the cases above.
                case WindowType.DefenseRewardGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<DefenseRewardGUI>(windowType, t);
                    break;
                case WindowType.PVPOffenseRewardPopup:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<PVPOffenseRewardPopup>(windowType, t);
                    break;
                case WindowType.EventBingoRewardPopupGUI:
                    registeredWindows[windowType] = (WindowGUI)GUIManager.instance.CreateGUI<EventBingoRewardPopupGUI>(windowType, t);
                    break;

                // WindowType values without a case are ignored. This includes Chatting,
                // SystemNotification and NewMonthlyDeliveryToastGUI, so a Create event cannot
                // rebuild those three after a Destory event removes them.
                default: break;
            }
        }
    }
}
