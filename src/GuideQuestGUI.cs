/*
 * Shows the current guide sub-quest from GuideQuestManager.CurruntQuestSub: its title,
 * description, reward icon and reward text, and which of the move, reward or OK buttons appears.
 * The reward, clear and hide-UI event handlers are attached in Awake and detached in OnDestroy.
 * Button clicks and the InputController popup action are attached in OnEnable and removed in
 * OnDisable. Each enable first runs the manager's clear check and then redraws with UpdateDisplay.
 * The move button closes the window and sends MainLobbyGUI to a dungeon, hero screen or lobby
 * menu, chosen by the sub-quest's clear type; the reward button sends a request through
 * NetworkManager.
 */
using UnityEngine;

public class GuideQuestGUI : WindowGUI
{

#region Unity Variables

    /// <summary>
    /// Each button is optional for OnEnable and OnDisable, which skip null ones. UpdateDisplay sets
    /// titles and activity on moveButton, rewardButton and okButton without checking, so those
    /// three must be assigned whenever the current sub-quest has a reward table.
    /// </summary>
    [SerializeField]
    protected UIButton showDetailButton  = null;
    [SerializeField]
    protected UIButton closeButton = null;
    [SerializeField]
    protected UIButton moveButton = null;
    [SerializeField]
    protected UIButton rewardButton = null;
    [SerializeField]
    protected UIButton okButton = null;
    [SerializeField]
    protected UILabel uiSubQuestTitleLabel = null;
    [SerializeField]
    protected UILabel uiSubQuestDescLabel = null;
    [SerializeField]
    protected UISprite uiRewardImage = null;
    [SerializeField]
    protected UILabel uiRewardDescLabel = null;
    /// <summary>
    /// uiIllust is shown in the _NULL state and uiClearIllust in CLEAR_AND_NEED_REWARD. Any other
    /// state leaves both as they were.
    /// </summary>
    [SerializeField]
    protected GameObject uiIllust = null;
    [SerializeField]
    protected GameObject uiClearIllust = null;
    /// <summary>
    /// Opened by OnEventShowGuideQuestSubReward. While it is active, OnClickReward ignores clicks.
    /// </summary>
    [SerializeField]
    private GuideQuestRewardPopup  uiRewardPopup = null;
#endregion

    /// <summary>
    /// These subscriptions last from Awake until OnDestroy, not just while the window is enabled.
    /// Because C# delegates fire regardless of enabled state, a clear event also redraws a disabled
    /// window.
    /// </summary>
    protected override void Awake()
    {
        EventGenerator.instance.OnGuideQuestSubRewardEvent  += this.OnEventShowGuideQuestSubReward;
        EventGenerator.instance.OnGuideQuestSubClearEvent   += this.OnEventShowGuideQuestSubClear;
        EventGenerator.instance.OnHideGuideQuestUIEvent     += this.OnEventHideGuideQuestUI;
    }
	
    /// <summary>
    /// OnClickClose is pushed as the InputController popup action here, and the same delegate is
    /// removed in OnDisable, so both places must name the same method.
    /// </summary>
    protected override void OnEnable()
    {
        if(showDetailButton != null)
        {
            UIEventListener.Get(showDetailButton.gameObject).onClick += this.OnClickDetailButton;
        }
        else
        {
        }

        if(closeButton != null)
        {
            UIEventListener.Get(closeButton.gameObject).onClick += this.OnClickClose;
        }
        else
        {
        }

        if(moveButton != null)
        {
            UIEventListener.Get(moveButton.gameObject).onClick += this.OnClickMove;
        }
        else
        {
        }

        if(rewardButton != null)
        {
            UIEventListener.Get(rewardButton.gameObject).onClick += this.OnClickReward;
        }
        else
        {
        }

        if(okButton != null)
        {
            UIEventListener.Get(okButton.gameObject).onClick += this.OnClickOk;
        }
        else
        {
        }

        InputController.instance.PushPopup(this.OnClickClose, false);

        // Only the call matters; its boolean result is ignored. It runs before UpdateDisplay, so
        // the display reads the manager's state after the check.
        if(GuideQuestManager.instance.ChecekQuestClearAndSend())
        {
        }

        UpdateDisplay();
        // Turns off the manager's automatic showing of cleared quests whenever this window is
        // enabled.
        GuideQuestManager.instance.SetShowClearedQuestAutomatically(false);
    }
	
    protected override void OnDisable()
    {
        if(showDetailButton != null)
        {
            UIEventListener.Get(showDetailButton.gameObject).onClick -= this.OnClickDetailButton;
        }
        else
        {
        }

        if(closeButton != null)
        {
            UIEventListener.Get(closeButton.gameObject).onClick -= this.OnClickClose;
        }
        else
        {
        }

        if(moveButton != null)
        {
            UIEventListener.Get(moveButton.gameObject).onClick -= this.OnClickMove;
        }
        else
        {
        }

        if(rewardButton != null)
        {
            UIEventListener.Get(rewardButton.gameObject).onClick -= this.OnClickReward;
        }
        else
        {
        }

        if(okButton != null)
        {
            UIEventListener.Get(okButton.gameObject).onClick -= this.OnClickOk;
        }
        else
        {
        }

        // InputController may already be null when disabling happens during teardown, so the
        // removal is guarded.
        if(InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(this.OnClickClose);
        }
    }

    protected override void OnDestroy()
    {
        // EventGenerator may already be gone at destroy time, so the unsubscription is guarded.
        if(EventGenerator.instance != null)
        {
            EventGenerator.instance.OnGuideQuestSubRewardEvent  -= this.OnEventShowGuideQuestSubReward;
            EventGenerator.instance.OnGuideQuestSubClearEvent   -= this.OnEventShowGuideQuestSubClear;
            EventGenerator.instance.OnHideGuideQuestUIEvent     -= this.OnEventHideGuideQuestUI;
        }
    }
    /// <summary>
    /// Rebuilds the window from CurruntQuestSub. With no current sub-quest, the three text labels
    /// are cleared and nothing else changes. With no reward table, only the reward text is cleared,
    /// and the title, description, icon and buttons keep their previous values. The menu-notify
    /// reset and the defferedResult reset at the end are skipped on both early returns.
    /// </summary>
    public void UpdateDisplay()
    {
        GuideQuestSubDataNoTable curruntQuestSub = GuideQuestManager.instance.CurruntQuestSub;

        if(curruntQuestSub == null)
        {
            this.uiSubQuestTitleLabel.text  = string.Empty;
            this.uiSubQuestDescLabel.text   = string.Empty;
            this.uiRewardDescLabel.text     = string.Empty;
            return;
        }

        LobbyQuestReward lobbyQuestRewardTable  = curruntQuestSub.currentQuestRewardTable;
        LobbyQuestSub    rewardQuestSubTable    = curruntQuestSub.currentQuestSubTable;

        if(lobbyQuestRewardTable == null)
        {
            this.uiRewardDescLabel.text = string.Empty;
            return;
        }

		// 제목.
        if(rewardQuestSubTable.questFlow == 0)
        {
            // A questFlow of 0 shows the title alone. Otherwise the flow is zero-padded to two
            // digits, so questFlow 3 with title text T gives "03 T".
            this.uiSubQuestTitleLabel.text      = string.Format("{0}", StringTableManager.GetStringAtValue(rewardQuestSubTable.questTitle));
        }
        else
        {
            this.uiSubQuestTitleLabel.text      = string.Format("{0:00} {1}", rewardQuestSubTable.questFlow, StringTableManager.GetStringAtValue(rewardQuestSubTable.questTitle));
        }


		// 부제목.
        string questDesc    = string.Empty;

        // questDesc2 replaces questDesc when it holds a valid value. The exception is the
        // BEFORE_CLEAR_CATEGORY state, which shows questDesc.
        if(Global.IsValidValue(rewardQuestSubTable.questDesc2) &&
            curruntQuestSub.state != GuideQuestSubState.BEFORE_CLEAR_CATEGORY)
        {
            questDesc   = StringTableManager.GetStringAtValue(rewardQuestSubTable.questDesc2);
        }
        else
        {   
            questDesc   = StringTableManager.GetStringAtValue(rewardQuestSubTable.questDesc);
        }
        
        this.uiSubQuestDescLabel.text = questDesc;
        
        
		// 보상 아틀라스.
        uiRewardImage.atlas              = AtlasManager.GetAtlasAsAtalsTableSprite(rewardQuestSubTable.rewardIcon);
        // Both the atlas and the sprite name are looked up from the same rewardIcon value.
        uiRewardImage.spriteName          = SpriteManager.GetSpriteAsAtlasTableDisplay(rewardQuestSubTable.rewardIcon);
        

		// 보상 설명.
        string rewardDesc     = string.Empty;
        // rewardDesc stays empty when rewardString is invalid.
        if(Global.IsValidValue(rewardQuestSubTable.rewardString))
        {
            rewardDesc          = StringTableManager.GetStringAtValue(rewardQuestSubTable.rewardString);
        }

        // The number shown is rewardValue2. If that is invalid, rewardValue is used after
        // DataFunc.ConvertDecToHex. If the value is still invalid, the number text is emptied.
        int monsterValue    = lobbyQuestRewardTable.rewardValue2;
        
        if(Global.IsInvalidValue(monsterValue))
        {
            monsterValue    = DataFunc.ConvertDecToHex(lobbyQuestRewardTable.rewardValue);
        }

        string numberValue     = monsterValue.ToString();

        if(Global.IsInvalidValue(monsterValue))
        {
            numberValue         = string.Empty;
        }

        RewardType guideQuestRewardType = GuideQuestManager.GetRewardType(lobbyQuestRewardTable.rewardType);

        // Monster and GachaSet rewards show only the text. Other types append the number after a
        // space, so text R with value 500 gives "R 500". An invalid number gives "R " with a
        // trailing space.
        if( guideQuestRewardType == RewardType.Monster ||
            guideQuestRewardType == RewardType.GachaSet)
        {
            this.uiRewardDescLabel.text  = string.Format("{0}", rewardDesc);
        }
        else
        {
            this.uiRewardDescLabel.text  = string.Format("{0} {1}", rewardDesc, numberValue);
        }


        // Button titles are refreshed on every redraw from the string table.
        this.moveButton.titleText = StringTableManager.GetString(UIText.GuideQuestMove);
        this.rewardButton.titleText = StringTableManager.GetString(UIText.GuideQuestGetReward);
        this.okButton.titleText = StringTableManager.GetString(UIText.OK);

        // In the _NULL state, the move button is offered only while the MainLobby window is open,
        // which OnClickMove needs for navigating. Otherwise only OK is shown.
        if(curruntQuestSub.state == GuideQuestSubState._NULL)
        {
            this.moveButton.gameObject.SetActive(true);
            this.rewardButton.gameObject.SetActive(false);
            this.okButton.gameObject.SetActive(false);

            if(GUIManager.instance.IsOpen(WindowType.MainLobby) == false)
            {
                this.moveButton.gameObject.SetActive(false);
                this.rewardButton.gameObject.SetActive(false);
                this.okButton.gameObject.SetActive(true);
            }

            this.uiIllust.gameObject.SetActive(true);
            this.uiClearIllust.gameObject.SetActive(false);
        }
        else if(curruntQuestSub.state == GuideQuestSubState.CLEAR_AND_NEED_REWARD)
        {
            // CLEAR_AND_NEED_REWARD shows only the reward button and swaps in the clear
            // illustration. A state other than the two handled here leaves the buttons as they
            // were.
            this.moveButton.gameObject.SetActive(false);
            this.rewardButton.gameObject.SetActive(true);
            this.okButton.gameObject.SetActive(false);
            
            this.uiIllust.gameObject.SetActive(false);
            this.uiClearIllust.gameObject.SetActive(true);
        }
        
        // Reached only when a reward table exists. It clears the ShowNewGuideQuest menu
        // notification and resets the manager's defferedResult flag.
        EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewGuideQuest, false);
        GuideQuestManager.instance.defferedResult   = false;
    }

    protected void UpdateInfo()
    {

    }

    /// <summary>
    /// Serves both as the close-button handler and as the InputController popup action, so it takes
    /// a GameObject it does not read.
    /// </summary>
    protected void OnClickClose(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        this.CloseWindow();
    }

    /// <summary>
    /// Closes this window before opening GuideQuestInfoGUI. That window's OK handler reopens this
    /// one, so the two windows alternate rather than stack.
    /// </summary>
    protected void OnClickDetailButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        this.CloseWindow();
        GuideQuestInfoGUI detailPopupGUI    = GUIManager.instance.OpenAndReturnWindow(WindowType.GuideQuestInfoPopupGUI) as GuideQuestInfoGUI;
    }

    /// <summary>
    /// Returns early while the reward popup is visible, so clicks made while it is open send
    /// nothing.
    /// </summary>
    protected void OnClickReward(GameObject go)
    {
        if(this.uiRewardPopup != null && this.uiRewardPopup.gameObject.activeSelf == true)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Nothing on screen is updated here. The window changes only through the event handlers
        // below.
        GuideQuestSubDataNoTable curruntQuestSub = GuideQuestManager.instance.CurruntQuestSub;

        if(curruntQuestSub == null)
        {
            return;
        }

        // 2 는 보상수령.
        NetworkManager.instance.SendGuideQuestSubClear(curruntQuestSub.questId, curruntQuestSub.questSubId, 2);
    }

    protected void OnClickOk(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        this.CloseWindow();
    }

    /// <summary>
    /// Checks for a current sub-quest, then closes this window before navigating. If no
    /// MainLobbyGUI window is found, the click only closes the window.
    /// </summary>
    protected void OnClickMove(GameObject go)
    {
        if(GuideQuestManager.instance.CurruntQuestSub == null)
        {
            return;
        }

        LobbyQuestSub curruntSubQuestTable = GuideQuestManager.instance.CurruntQuestSub.currentQuestSubTable;

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        this.CloseWindow();

        MainLobbyGUI mainLobbyGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;

        if(mainLobbyGUI == null)
        {
            return;
        }

        // clearType is cast straight to the enum. Values without a case fall to default and only
        // close the window, as ClearCoCoDungeon does.
        GuideQuestSubClearType questSubClearType = (GuideQuestSubClearType)curruntSubQuestTable.clearType;

        switch(questSubClearType)
        {
        case GuideQuestSubClearType.ScenarioClear:
            {
                // For ScenarioClear, clearValue02 is used directly as the dungeon id.
                mainLobbyGUI.GoToQuestDungeon(curruntSubQuestTable.clearValue02);
            }break;

        // For OwnCharacter, the handler goes to the dungeon that yields the creature in
        // clearValue02 when one is valid. Otherwise two fixed creature and clearValue01 pairs open
        // the hero's LevelUP or Rebirth menu, and any other pair does nothing.
        case GuideQuestSubClearType.OwnCharacter:
            {
				// 포획, 찾기, 획득 처리.
                int dungeonID   = GuideQuestManager.instance.GetDungeonIdToGetHero(curruntSubQuestTable.clearValue02);

                if(Global.IsValidValue(dungeonID) == true)
                {
                    mainLobbyGUI.GoToQuestDungeon(dungeonID);
                }
                else
                {
                    // The creature value is compared after DataFunc.ConvertDecToHex, while
                    // GetItemAsSameCreature receives the raw clearValue02.
                    if(DataFunc.ConvertDecToHex(curruntSubQuestTable.clearValue02) == 130011 && curruntSubQuestTable.clearValue01 == 30)
                    {
                        mainLobbyGUI.GoToHeroInfo(InventoryCreatureManager.instance.GetItemAsSameCreature(curruntSubQuestTable.clearValue02), HeroMenuType.LevelUP);
                    }
                    else if(DataFunc.ConvertDecToHex(curruntSubQuestTable.clearValue02) == 130012 && curruntSubQuestTable.clearValue01 == 1)
                    {
                        mainLobbyGUI.GoToHeroInfo(InventoryCreatureManager.instance.GetItemAsSameCreature(curruntSubQuestTable.clearValue02), HeroMenuType.Rebirth);
                    }
                    else
                    {
                    }
                }
			}break;

        // For SkillLevelup, the handler takes the first gene, in geneContainer order, that matches
        // a LaboratoryCultureReward with valueNo 1 and has a positive haveCount, then opens that
        // creature's SkillInfo.
        case GuideQuestSubClearType.SkillLevelup:
            {
				// 포획된 캐릭터들 중 1단계 스킬 제작이 가능한 부분.
                InventoryCreatureData target    = null;

                foreach(GeneData curGene in GeneDataManager.instance.geneContainer)
                {
                    bool find   = false;

                    // The inner loop only decides whether any valueNo 1 entry matches this gene's
                    // creature, and find records the answer.
                    foreach(LaboratoryCultureReward lab in LaboratoryCultureRewardManager.instance.data)
                    {
                        if(lab.valueNo != 1)
                        {
                            continue;
                        }
                        else if(GameRule.IsSameCreature(curGene.geneID, lab.creatureId) == false)
                        {
                            continue;
                        }
                        find    = true;
                        break;
                    }

                    if(find == false)
                    {
                        continue;
                    }

                    // 유전자 양은 0이면 스킬 그래프도 초기화이기 때문에...
                    if(curGene.haveCount <= 0)
                    {
                        continue;
                    }
                    
                    // The search stops at the first qualifying gene even if this lookup yields
                    // null. In that case target stays null and nothing opens.
                    target  = InventoryCreatureManager.instance.GetItemAsSameCreature(curGene.geneID);
                    
                    break;
                }

                if(target != null)
                {
                    mainLobbyGUI.GoToHeroInfo(target, HeroMenuType.SkillInfo);
                }
                else
                {
                }
            }break;

        // For CheckSkillLevel, when clearValue01 is above 2 the handler only tries the creature's
        // dungeon and returns either way, without looking at skills.
        case GuideQuestSubClearType.CheckSkillLevel:
            {
                // 해당 캐릭터가 없다면 찾으러 간다.
                if(curruntSubQuestTable.clearValue01 > 2)
                {
                    int dungeonID   = GuideQuestManager.instance.GetDungeonIdToGetHero(curruntSubQuestTable.clearValue02);

                    if(Global.IsValidValue(dungeonID) == true)
                    {
                        mainLobbyGUI.GoToQuestDungeon(dungeonID);
                        return;
                    }
                    else
                    {
                        return;
                    }
                }

                InventoryCreatureData curInventoryCreatureData  = InventoryCreatureManager.instance.GetItemAsSameCreature(curruntSubQuestTable.clearValue02);
                if(curInventoryCreatureData == null)
                {
                    return;
                }
                    
                // Starts at -1 so the first non-null skill sets it. After the loop it holds the
                // smallest gene count needed across up to four skill slots; needs of 30, 10, none
                // and 20 give 10. If every slot is empty, it stays -1.
                int shortageSkillGeneCount  = -1;

                for(int skillIndex = 0; skillIndex < 4; ++skillIndex)
                {
                    SkillData curSkillData  = SkillDataManager.GetDataAtIndexInCreatureData(curInventoryCreatureData.data, skillIndex);
                        
                    if(curSkillData == null)
                    {
                        continue;
                    }
                        
                    SkillLevelTable curSkillLevelTable  = SkillLevelTableManager.GetData(curSkillData.skillId);

                    byte curSkillLevel          = GameRule.instance.GetSkillLevel(curSkillData, curInventoryCreatureData);
                        
                    int curSkillGeneCount       = SkillLevelTableManager.instance.GetNeedGeneCount(curSkillLevelTable, curSkillLevel);

                    if(shortageSkillGeneCount < 0 || curSkillGeneCount < shortageSkillGeneCount)
                    {
                        shortageSkillGeneCount  = curSkillGeneCount;
                    }
                }

                
                // The gene record is found from the creature's numbering with a second argument of
                // 1. Example: haveCount 5 against a need of 10 goes to the dungeon, while
                // haveCount 10 opens SkillInfo. A need of -1 fails the comparison for any
                // haveCount of -1 or more.
                GeneData curGeneData    = GeneDataManager.instance.GetGeneData(GameRule.GetCreatureID(GameRule.GetCreatureNumbering(curInventoryCreatureData.id),1));

                if(curGeneData == null)
                {
                    return;
                }

                if(curGeneData.haveCount < shortageSkillGeneCount)
                {
                    int dungeonID   = GuideQuestManager.instance.GetDungeonIdToGetHero(curruntSubQuestTable.clearValue02);

                    // The dungeon id is turned into a mission id for mission number 1. An invalid
                    // result only returns, with the window already closed.
                    int missionID   = GameRule.GetDungeonIDAsMissionNo(dungeonID, 1);
                    
                    if(Global.IsValidValue(missionID) == true)
                    {
                        mainLobbyGUI.GoToQuestDungeon(missionID);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    mainLobbyGUI.GoToHeroInfo(curInventoryCreatureData, HeroMenuType.SkillInfo);
                }
            }break;

        case GuideQuestSubClearType.Enchant:
            {
                mainLobbyGUI.GoToEquipment();
            }break;

        case GuideQuestSubClearType.Smelt:
            {
                mainLobbyGUI.GoToSmelt();
            }break;

        case GuideQuestSubClearType.ChangePotential:
            {
                // ChangePotential uses the first inventory creature, so items must hold at least
                // one entry.
                InventoryCreatureData curInventoryCreatureData  = InventoryCreatureManager.instance.items[0];
                if(curInventoryCreatureData == null)
                {
                    return;
                }

                mainLobbyGUI.GoToHeroInfo(curInventoryCreatureData, HeroMenuType.Potential);
            }break;

        case GuideQuestSubClearType.ClearCoCoDungeon:
            {
            }break;

        case GuideQuestSubClearType.ClearSmeltDungeon:
            {
                // Both dungeon-list cases pass a fixed id set to GoToQuestNefDungeon. Literal
                // entries go through DataFunc.ConverHexToDec, and the smelt list mixes GameDefs
                // constants with one converted literal.
                int[] dungeonsIDInTownCategory  = new int[]
                                                {
                                                    GameDefs.RegionSmeltWeapon,
                                                    GameDefs.RegionSmeltShield,
                                                    GameDefs.RegionSmeltAccessary,
                                                    DataFunc.ConverHexToDec(711)
                                                };

                mainLobbyGUI.GoToQuestNefDungeon(dungeonsIDInTownCategory);
            }break;

        case GuideQuestSubClearType.ClearRebirthDungeon:
            {
                int[] dungeonsIDInTownCategory  = new int[]
                                                {
                                                    DataFunc.ConverHexToDec(703),
                                                    DataFunc.ConverHexToDec(704),
                                                    DataFunc.ConverHexToDec(705)
                                                };

                mainLobbyGUI.GoToQuestNefDungeon(dungeonsIDInTownCategory);
            }break;

        case GuideQuestSubClearType.DoGeneCulture:
            {
                mainLobbyGUI.GoToLaboratoryForGeneCulture();
            }break;

        default:
            break;
        }
    }

    /// <summary>
    /// Acts only when the event's id equals the current questSubId. CurruntQuestSub is read
    /// unchecked, so it must be set whenever these events fire. A clearType of 99 opens the
    /// final-reward popup and any other the normal one.
    /// </summary>
    private void OnEventShowGuideQuestSubReward(int guideQuestSubId)
    {
		// 서브 퀘스트 보상 UI 띄워준다.
        if(guideQuestSubId != GuideQuestManager.instance.CurruntQuestSub.questSubId)
        {
            return;
        }

        if(GuideQuestManager.instance.CurruntQuestSub.currentQuestSubTable.clearType == 99)
            this.uiRewardPopup.OpenPopupForFinalReward(GuideQuestManager.instance.CurruntQuestSub);
        else
            this.uiRewardPopup.OpenPopup(GuideQuestManager.instance.CurruntQuestSub);
    }

    /// <summary>
    /// Repeats OnEnable's clear check, ignoring its result, and then redraws. It ignores events for
    /// other sub-quests.
    /// </summary>
    private void OnEventShowGuideQuestSubClear(int guideQuestSubId)
    {
        if(guideQuestSubId != GuideQuestManager.instance.CurruntQuestSub.questSubId)
        {
            return;
        }

        if(GuideQuestManager.instance.ChecekQuestClearAndSend() == true)
        {
        }

        this.UpdateDisplay();
    }

    /// <summary>
    /// Only closes the window. The event subscriptions stay until OnDestroy.
    /// </summary>
    private void OnEventHideGuideQuestUI()
    {
        this.CloseWindow();
    }
}
