/*
 * Runs the battle action bar for the character whose turn it is: the move, cast, end-turn and
 * portal buttons. StartTurn sets owner and calls InitSkills, which walks skill slots 0–4, skips
 * passive ones and gives each remaining slot the next cast button in order;
 * UpdateActionButtonState, GetCastButtonIndex and the digit at the end of each button name all
 * depend on that same mapping. Clicks arrive through UIEventListener handlers added in OnEnable,
 * must pass IsCanActionButton, and then raise the move, cast or end-turn events while recording
 * the choice in pressedBTNstate and BattleManager's assigned skill index. Holding a cast button
 * starts a timer that Update turns into a long press, which opens the skill info window. An
 * easy-skill cast asks the player AI to simulate a move, walks the character there, and finishes
 * the cast through EndEasySkillAction.
 */
using UnityEngine;

public class ActionButtonGUI : WindowGUI
{
    [SerializeField] private ActionButton uiMoveButton;
    [SerializeField] private ActionButton[] uiCastButtons;
    [SerializeField] private ActionButton uiEndTurnButton;
    [SerializeField] private ActionButton uiPortalButton;
    /// <summary>
    /// Button drawn as selected. It is normally changed through the currentButton property, but
    /// StartTurn clears this field directly so that no on/off transitions run.
    /// </summary>
    private ActionButton _currentButton;

    private SkillInfoGUI _skillInfoGUI;

    [SerializeField] private UnityEngine.Vector2 gapPositionActionButton = UnityEngine.Vector2.zero;
    [SerializeField] private GameObject[] uiAnchorObjects;

    public event OnCastButtonPressedHandler OnCastButtonPressedEvent;
    public event OnMoveButtonPressedHandler OnMoveButtonPressedEvent;
    public event OnEndTurnPressedHandler OnEndTurnPressedEvent;

    /// <summary>
    /// For the end-turn button, this refreshes every cast button and the move button through
    /// UpdateActionButtonState instead of dimming the old selection, then toggles end turn. For any
    /// other value, it dims the old selection (None keeps its None look, On goes Off), highlights
    /// the new one (None gets its selected-None look, Off goes On) and switches end turn off.
    /// Assigning null only dims the old selection.
    /// </summary>
    private ActionButton currentButton
    {
        get { return _currentButton; }
        set
        {
            if (value == uiEndTurnButton)
            {
                UpdateActionButtonState();

                _currentButton = value;
                _currentButton.Toggle();
            }
            else
            {
                if (_currentButton != null)
                {
                    if (_currentButton.state == ButtonState.None)
                        _currentButton.ActionButtonNone();
                    else if (_currentButton.state == ButtonState.On)
                        _currentButton.ActionButtonOff();
                }

                _currentButton = value;

                if (_currentButton != null)
                {
                    if (_currentButton.state == ButtonState.None)
                        _currentButton.ActionButtonNoneWithSelect();
                    else if (_currentButton.state == ButtonState.Off)
                        _currentButton.ActionButtonOn();
                }
                uiEndTurnButton.ActionButtonOff();
            }
        }
    }

    /// <summary>
    /// Fetched lazily and cached once found. While GUIManager returns null, every access asks it
    /// again, and Update skips its tooltip work.
    /// </summary>
    private SkillInfoGUI skillInfoGUI
    {
        get
        {
            if (_skillInfoGUI == null)
                _skillInfoGUI = GUIManager.instance.GetWindow(WindowType.SkillInfoGUI) as SkillInfoGUI;
            
            return _skillInfoGUI;
        }
    }

    /// <summary>
    /// After this call, presses still change button visuals, but no listener hears them until
    /// something subscribes again.
    /// </summary>
    public void ClearAllEvents()
    {
        OnEndTurnPressedEvent = null;
        OnMoveButtonPressedEvent = null;
        OnCastButtonPressedEvent = null;
    }

    protected override void Awake()
    {
    }

    protected override void Start()
    {
        uiMoveButton.SetLabel(StringTableManager.GetString(UIText.CommonMove));
        uiEndTurnButton.SetLabel(StringTableManager.GetString(UIText.CommonTurnEnd));
        uiPortalButton.SetLabel(StringTableManager.GetString(UIText.CommonPortal));
        // The portal button keeps this fixed icon. Cast buttons get their icons in
        // SetActionButton.
        uiPortalButton.SetSkillIcon("B_SkillIcon_63");
    }

    /// <summary>
    /// Sentinel kept in pressedBTNstate while the move button is selected. Otherwise
    /// pressedBTNstate holds the selected skill slot as a one-digit string, or is empty. For
    /// example, after OnCastButtonShow(2) it holds "2", so the next click on the button named
    /// "Button - CastSkill - 2" confirms the cast instead of selecting it again.
    /// </summary>
    private readonly string movebuttonstate = "moveable";
    private string pressedBTNstate = string.Empty;


    /// <summary>
    /// Long-press detection: a lastPressedTime of 0 means no press is held. If a press began at
    /// 10.0 and the time is now 10.31, then 0.31 &gt; 0.3 and isLongTab becomes true. isLongTab is
    /// recomputed only here, so a click handled after release but before the next Update still sees
    /// it as true and IsCanActionButton refuses it.
    /// </summary>
    protected override void Update()
    {
        if (lastPressedTime != 0 && (Time.realtimeSinceStartup - lastPressedTime) > longTabTime)
            isLongTab = true;
        else
            isLongTab = false;

        if (skillInfoGUI == null)
            return;

        if (isLongTab)
        {
            // Slot 5 has no entry in owner.skills here. It shows the guild battle skill in guild
            // raid stages and the lord skill elsewhere.
            if (tooltipSkillIndex == 5)
            {
                // The window is filled only when it is not already open, so holding the button
                // does not rebuild it every frame.
                if (skillInfoGUI.isOpened == false)
                {
                    if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
                    {
                        GuildSkillInfo data = GuildSkillInfoManager.GetData(GuildSkillManager.instance.selectedBattleSkillID);
                        skillInfoGUI.UpdateGuildSkillInfo(data);
                    }
                    else
                    {
                        ActiveData rdata = ActiveDataManager.GetData(LordActiveSkillManager.instance.selectedBattleSkillID);
                        skillInfoGUI.UpdateLordSkillInfo(rdata);
                    }
                }
            }
            else
            {
                if (owner != null)
                {
                    if (skillInfoGUI.isOpened == false)
                    {
                        // tooltipSkillIndex is the skill slot taken from the button name, not the
                        // button's position in uiCastButtons.
                        Skill skill = owner.skills[tooltipSkillIndex];
                        skillInfoGUI.UpdateSkillInfo(skill, owner);
                    }
                }
            }
        }
        else
        {
            // Once the press is released or was never long, the open window is hidden on every
            // frame.
            if (skillInfoGUI.isOpened == true)
                skillInfoGUI.HideSkillInfo();
        }
    }

    protected override void OnEnable()
    {
        // Move, end-turn and portal buttons get click handlers only. Only cast buttons get the
        // press handler that drives the long-press tooltip.
        UIEventListener.Get(uiMoveButton.gameObject).onClick += OnMoveButtonPressed;

        foreach (ActionButton button in uiCastButtons)
        {
            UIEventListener.Get(button.gameObject).onClick += OnCastButtonPressed;
            UIEventListener.Get(button.gameObject).onPress += OnSkillToolTipPressed;
        }
        UIEventListener.Get(uiEndTurnButton.gameObject).onClick += OnEndTurnButtonPressed;

        UIEventListener.Get(uiPortalButton.gameObject).onClick += OnPortalButtonPressed;
    }

    protected override void OnDisable()
    {
        // These null checks let the handlers come off even when the buttons have already been
        // destroyed during teardown.
        if (uiMoveButton != null)
        {
            UIEventListener.Get(uiMoveButton.gameObject).onClick -= OnMoveButtonPressed;
        }

        foreach (ActionButton button in uiCastButtons)
        {
            if (button == null)
                continue;

            UIEventListener.Get(button.gameObject).onClick -= OnCastButtonPressed;
            UIEventListener.Get(button.gameObject).onPress -= OnSkillToolTipPressed;
        }

        if (uiEndTurnButton != null)
        {
            UIEventListener.Get(uiEndTurnButton.gameObject).onClick -= OnEndTurnButtonPressed;
        }

        if (uiPortalButton != null)
        {
            UIEventListener.Get(uiPortalButton.gameObject).onClick -= OnPortalButtonPressed;
        }
    }

    protected override void OnDestroy()
    {
    }

    /// <summary>
    /// Refuses to open without an owner, so StartTurn must set owner before it calls this. The
    /// portal button is left to UpdatePortalButtonState.
    /// </summary>
    public override bool OpenWindow()
    {
        if (owner == null)
            return false;

        for (int i = 0; i < uiCastButtons.Length; i++)
            uiCastButtons[i].gameObject.SetActive(true);

        uiMoveButton.gameObject.SetActive(true);
        uiEndTurnButton.gameObject.SetActive(true);

        skillInfoGUI.HideSkillInfo();

        if (gameGui == null)
            gameGui = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;

        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        // The portal button is not hidden here. It stays in whatever state UpdatePortalButtonState
        // or HidePortalButton last left it.
        for (int i = 0; i < uiCastButtons.Length; i++)
            uiCastButtons[i].gameObject.SetActive(false);

        uiMoveButton.gameObject.SetActive(false);
        uiEndTurnButton.gameObject.SetActive(false);

        skillInfoGUI.HideSkillInfo();

        return base.CloseWindow();
    }

    /// <summary>
    /// Clears the stored choice, so the next click on a cast button selects it instead of
    /// confirming, and the move button accepts clicks again.
    /// </summary>
    public void ResetSkillButton()
    {
        pressedBTNstate = string.Empty;
    } 

    /// <summary>
    /// Lays the cast buttons out in a row at gapPositionActionButton.x steps, with y and z set to
    /// 0. BasicMode reverses the order: with 3 buttons and a gap of 100, BasicMode puts buttons 0,
    /// 1 and 2 at x = 200, 100 and 0, and other modes put them at 0, 100 and 200. InitSkills then
    /// reapplies names, icons and locks.
    /// </summary>
    public void ChangeUIMode()
    {
        GameRule.ChangeDungeonUIMode(uiAnchorObjects);

        DungeonUIMode mode = (DungeonUIMode)GameConfig.instance.optionDungeonUI;
        Vector3 buttonPos = Vector3.zero;
        int innerIndex = 0;
        int seq = 0;
        for (; innerIndex < uiCastButtons.Length; innerIndex++)
        {
            if (mode == DungeonUIMode.BasicMode)
            {
                seq = uiCastButtons.Length - innerIndex - 1;
            }
            else
            {
                seq = innerIndex;
            }

            buttonPos.x = this.gapPositionActionButton.x * seq;
            uiCastButtons[innerIndex].transform.localPosition = buttonPos;
        }

        InitSkills();
    }

    public void StartTurn(Character member)
    {
        // gameGui is fetched before the null check, so it is cached even when no member is given.
        if (gameGui == null)
            gameGui = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;

        if (member == null)
            return;

        pressedBTNstate = string.Empty;

        // owner must be set before InitSkills, which reads owner.skills.
        owner = member;
        InitSkills();

        // Resets the long-press timer so that a press held over from the previous character cannot
        // open a tooltip.
        isLongTab = false;
        lastPressedTime = 0;

        uiMoveButton.isLock = false;
        uiMoveButton.ActionButtonOff();

        uiEndTurnButton.isLock = false;
        uiEndTurnButton.ActionButtonOff();

        // Hidden until UpdatePortalButtonState, which runs later through InitButtonState,
        // MovingStartAction or MoveComplete, decides whether this tile has a portal.
        uiPortalButton.gameObject.SetActive(false);
        uiPortalButton.ActionButtonOff();

        _currentButton = null;

        OpenWindow();
    }

    /// <summary>
    /// Raises the move event with true, refreshes the button and portal states, then raises the
    /// move event again with false. The move button ends up selected and the assigned skill index
    /// is cleared.
    /// </summary>
    public void InitButtonState()
    {
        OnMoveButton(false, true);
        UpdateActionButtonState();
        UpdatePortalButtonState();
        OnMoveButton(false, false);
    }

    /// <summary>
    /// Mapping example: if the slots hold A, passive B, C, empty, D and there are 3 buttons, then A
    /// goes to button 0 (named "... - 0"), C to button 1 ("... - 2"), and the empty slot locks
    /// button 2. D finds no button and the loop stops. Buttons still unused after the loop are
    /// locked.
    /// </summary>
    private void InitSkills()
    {
        if (owner == null)
            return;

        SetActionbuttonLockDesc(owner.characterType);

        bool hasSkillQuest = false;
        PlayerQuestAI playerQuestAI = owner.ai as PlayerQuestAI;
        // While the player AI has the default-attack skill quest, every mapped skill except the
        // first button's is shown locked with a mana cost of 0.
        if (playerQuestAI != null && playerQuestAI.HasQuest(PLAYERAITYPE.ATTACK_DEFAULT_SKILL) == true)
            hasSkillQuest = true;

        int buttonIndex = -1;
        int index = 0;
        int buttonCount = 0;

        for (; index < 5; index++)
        {
            Skill skill = owner.skills[index];
            if (skill != null)
            {
                if (skill.IsPassive())
                    continue;
            }

            if (buttonCount == uiCastButtons.Length)
                break;

            buttonIndex = buttonCount;
            if (skill == null)
                uiCastButtons[buttonIndex].isLock = true;
            else
            {
                if(buttonCount != 0)
                {
                    if(hasSkillQuest == true)
                        SetActionButton(uiCastButtons[buttonIndex], string.Format("Button - CastSkill - {0}", index), 0, skill.data.iconName, true);
                    else
                        SetActionButton(uiCastButtons[buttonIndex], string.Format("Button - CastSkill - {0}", index), skill.neededMp, skill.data.iconName, false);
                }
                else
                    SetActionButton(uiCastButtons[buttonIndex], string.Format("Button - CastSkill - {0}", index), skill.neededMp, skill.data.iconName, false);
            }

            buttonCount++;
        }

        for (; buttonCount < uiCastButtons.Length; buttonCount++)
            uiCastButtons[buttonCount].isLock = true;

        // No skill stays assigned after the buttons are rebuilt.
        BattleManager.instance.SetAssigendSkillIndex(-1);
    }

    /// <summary>
    /// The name matters. OnCastButtonPressed and OnSkillToolTipPressed read its last character as
    /// the skill slot, so names must end in a single digit, or int.Parse throws. Every button set
    /// up here ends in the Off state.
    /// </summary>
    private void SetActionButton(ActionButton actionbutton, string buttonName, int needMp, string iconName, bool IsLock)
    {
        actionbutton.name = buttonName;
        actionbutton.SetMana(needMp);
        actionbutton.SetSkillIcon(iconName);
        actionbutton.isLock = IsLock;
        actionbutton.ActionButtonOff();
    }

    /// <summary>
    /// Closes only the tooltip. Button states are left until the next StartTurn.
    /// </summary>
    public void EndTurn(Character member)
    {
        skillInfoGUI.HideSkillInfo();
    }

    /// <summary>
    /// Move selects the move button, TargetOn always selects the first cast button whatever skill
    /// is in use, and None clears the selection. Any other phase leaves the selection as it is.
    /// </summary>
    public void ChangeActionButton(ActionPhase phase)
    {
        int buttonIndex = 0;

        if (phase == ActionPhase.Move)
        {
            currentButton = uiMoveButton;
        }
        if (phase == ActionPhase.TargetOn)
        {
            currentButton = uiCastButtons[buttonIndex];
        }
        else if (phase == ActionPhase.None)
        {
            currentButton = null;
        }
    }

    /// <summary>
    /// owner must be set, because it is used without a null check. For each mapped skill: if it is
    /// not castable, the button gets the None look, auto-move is off and the mana flag follows
    /// IsNotEnoughMp. If it is castable but no target is in reach, the button gets the None look
    /// with auto-move on. If it is castable with a target in reach, the button goes Off.
    /// OnCastButtonAtIndex later reads the None state to decide where the move simulation starts.
    /// </summary>
    public void UpdateActionButtonState()
    {
        int buttonIndex = 0;
        int buttonCount = 0;
        // This walks the slots the same way InitSkills does, so buttonIndex points to the same
        // button. Empty slots use a button here as they do in InitSkills, so the two stay in step.
        for (int i = 0; i < 5; i++)
        {
            Skill skill = owner.skills[i];

            if (skill != null)
            {
                if (skill.IsPassive())
                    continue;
            }
            else
            {
                // An empty slot still uses up a button position, as in InitSkills, but its locked
                // button is left untouched here.
                buttonCount++;
                continue;
            }

            if (buttonCount >= uiCastButtons.Length)
                break;

            buttonIndex = buttonCount;
            if (skill.IsCastable(true, true) == false)
            {
                uiCastButtons[buttonIndex].ActionButtonNone();

                uiCastButtons[buttonIndex].SetAutoMoveState(false);
                uiCastButtons[buttonIndex].SetManaEnoughState(!skill.IsNotEnoughMp);
            }
            else
            {
                if (owner.IsThereCastingTargetAtSkill(skill.data.skillId) == false)
                {
                    uiCastButtons[buttonIndex].ActionButtonNone();
                    uiCastButtons[buttonIndex].SetAutoMoveState(true);
                }
                else
                    uiCastButtons[buttonIndex].ActionButtonOff();

                uiCastButtons[buttonIndex].SetManaEnoughState(true);
            }

            buttonCount++;
        }

        if (owner.CanMove() == false)
            uiMoveButton.ActionButtonNone();
        else
            uiMoveButton.ActionButtonOff();
    }

    /// <summary>
    /// Maps the portal condition onto the button state that OnPortalButtonPressed reads: On means
    /// the portal can be retracted, None means it cannot be used now, and Off means it can be used.
    /// The state field is set directly, without the ActionButton transition methods.
    /// </summary>
    private void UpdatePortalButtonState()
    {
        if (owner.IsPortalTile() == false)
            uiPortalButton.gameObject.SetActive(false);
        else
        {
            if (owner.IsRetractPortal())
            {
                uiPortalButton.gameObject.SetActive(true);
                uiPortalButton.state = ButtonState.On;
            }
            else if (owner.IsEnablePortal() == false)
            {
                uiPortalButton.gameObject.SetActive(true);
                uiPortalButton.state = ButtonState.None;
            }
            else
            {
                uiPortalButton.gameObject.SetActive(true);
                uiPortalButton.state = ButtonState.Off;
            }
        }
    }

    /// <summary>
    /// For player types, shows the level needed on the first three cast buttons, so uiCastButtons
    /// must hold at least three. Button 0 shows a label only for grade 1 with a fixed level below
    /// 0, and then with the value 0. Buttons 1 and 2 show the level from the learn table for skill
    /// index 1 or 2 when the current table marks that skill as not learned. Other character types
    /// hide all three labels.
    /// </summary>
    private void SetActionbuttonLockDesc(CharacterType type)
    {
        if(type == CharacterType.Player || type == CharacterType.TutorialPlayer)
        {
            int fixLevel = StatContainer.CheckLevelErrorAndGetFixedValue(owner.data);
            LearnSkillTable learSkillTable = LearnSkillTableManager.instance.GetLearnSkillTable(owner.data.grade, fixLevel);

            int thirdBTIndex = 0;
            int skillBTIndex = 2;

            int level = StatContainer.CheckLevelErrorAndGetFixedValue(owner.data);
            if (owner.data.grade == 1 && level < 0)
            {
                uiCastButtons[thirdBTIndex].SetOffLabel(string.Format(StringTableManager.GetString(UIText.LvPlusValue), 0));
                uiCastButtons[thirdBTIndex].OffLabelActive(true);
            }
            else
                uiCastButtons[thirdBTIndex].OffLabelActive(false);

            if (learSkillTable.skill1 == false)
            {
                LearnSkillTable lskillTable1 = LearnSkillTableManager.instance.GetLearnSkillbySkillIndex(1);
                uiCastButtons[1].SetOffLabel(string.Format(StringTableManager.GetString(UIText.LvPlusValue), lskillTable1.level));
                uiCastButtons[1].OffLabelActive(true);
            }
            else
                uiCastButtons[1].OffLabelActive(false);

            if (learSkillTable.skill2 == false)
            {
                LearnSkillTable lskillTable2 = LearnSkillTableManager.instance.GetLearnSkillbySkillIndex(2);
                uiCastButtons[skillBTIndex].SetOffLabel(string.Format(StringTableManager.GetString(UIText.LvPlusValue), lskillTable2.level));
                uiCastButtons[skillBTIndex].OffLabelActive(true);
            }
            else
                uiCastButtons[skillBTIndex].OffLabelActive(false);
        }
        else
        {
            uiCastButtons[0].OffLabelActive(false);
            uiCastButtons[1].OffLabelActive(false);
            uiCastButtons[2].OffLabelActive(false);
        }
    }

    /// <summary>
    /// Refreshes all buttons, then selects the move button through OnMoveButton, passing
    /// IsRetryMark as the mark flag of the move event.
    /// </summary>
    public void MovingStartAction(bool IsRetryMark = false)
    {
        UpdateActionButtonState();
        UpdatePortalButtonState();
        OnMoveButton(false, IsRetryMark);
    }

    /// <summary>
    /// With no assigned skill, this behaves as a plain move, and the sentinel makes later move
    /// clicks do nothing. With an assigned skill, the move came from BeginEasySkillAction, so the
    /// cast is finished here.
    /// </summary>
    public void MoveComplete(bool IsRetryMark)
    {
        if (Global.IsInvalidValue(BattleManager.instance.assignedSkillIndex))
        {
            MovingStartAction(IsRetryMark);
            pressedBTNstate = movebuttonstate;
        }
        else
        {
            UpdateActionButtonState();
            UpdatePortalButtonState();
            gameGui.ShowUIAsMovingEnd();

            EndEasySkillAction(BattleManager.instance.assignedSkillIndex);
        }
    }

    private void OnMoveButtonPressed(GameObject go)
    {
        // A move selection that is already active ignores further move clicks until
        // pressedBTNstate changes.
        if (pressedBTNstate.Equals(movebuttonstate))
            return;

        if (IsCanActionButton() == false)
            return;

        ActionButton butt = go.GetComponent<ActionButton>();

        // The sound only reflects the button's look. A move button shown as None still selects
        // move.
        if (butt.state == ButtonState.Off)
            SoundManager.PlaySFX(UISoundType.ButtonSkill, this.gameObject);
        else
            SoundManager.PlaySFX(UISoundType.ButtonUnuseSkill, this.gameObject);

        gameGui.ShowUIAsMoveAction();

        if (OnMoveButtonPressedEvent != null)
            OnMoveButtonPressedEvent(true);

        currentButton = butt;
        pressedBTNstate = movebuttonstate;
        BattleManager.instance.SetAssigendSkillIndex(-1);
    }

    /// <summary>
    /// Does the same as a move-button click without the sound, so other code can select move as if
    /// the player had pressed it.
    /// </summary>
    public void ResetMoveButtonPreseed()
    {
        if (pressedBTNstate.Equals(movebuttonstate))
            return;

        if (IsCanActionButton() == false)
            return;

        gameGui.ShowUIAsMoveAction();

        if (OnMoveButtonPressedEvent != null)
            OnMoveButtonPressedEvent(true);

        var butt = uiMoveButton.gameObject.GetComponent<ActionButton>();

        currentButton = butt;
        pressedBTNstate = movebuttonstate;
        BattleManager.instance.SetAssigendSkillIndex(-1);
    }

    /// <summary>
    /// Programmatic move selection. It skips IsCanActionButton and leaves pressedBTNstate alone.
    /// isAI true suppresses the move event, and isMark is passed on as its flag.
    /// </summary>
    public void OnMoveButton(bool isAI = false, bool isMark = true)
    {
        if (gameGui == null)
            gameGui = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;

        gameGui.ShowUIAsMovingEnd();

        if (isAI == false)
        {
            if (OnMoveButtonPressedEvent != null)
                OnMoveButtonPressedEvent(isMark);
        }

        currentButton = uiMoveButton;
        BattleManager.instance.SetAssigendSkillIndex(-1);
    }

    private void OnCastButtonPressed(GameObject go)
    {
        if (IsCanActionButton() == false)
            return;

        // The last character of the name is the skill slot digit that SetActionButton wrote.
        string buttonChar = go.name[go.name.Length - 1].ToString();

        // A second click on the selected cast button confirms. In HandleInputState it acts on the
        // assigned target's tile and clears the target, or raises the end-turn event if no target
        // is assigned. Either way the click ends here.
        if (pressedBTNstate.Equals(buttonChar))
        {
            if (owner.states.IsEqualState<HandleInputState>())
            {
                SoundManager.PlaySFX(UISoundType.ButtonSkill, this.gameObject);

                if (BattleManager.instance.assignedTarget != null)
                {
                    HandleInputState state = owner.states.state as HandleInputState;
                    if (state != null)
                    {
                        state.Action(BattleManager.instance.assignedTarget.assets.tile);
                    }

                    BattleManager.instance.SetAssigendTarget(null);
                }
                else
                {
                    if (OnEndTurnPressedEvent != null)
                        OnEndTurnPressedEvent();
                }
            }
            return;
        }

        ActionButton butt = go.GetComponent<ActionButton>();

        if (butt.isLock == false)
        {
            SoundManager.PlaySFX(UISoundType.ButtonSkill, this.gameObject);

            int skillIndex = int.Parse(buttonChar);
            OnCastButtonAtIndex(skillIndex, true);
        }
        else
            SoundManager.PlaySFX(UISoundType.ButtonUnuseSkill, this.gameObject);
    }

    /// <summary>
    /// A skill that is not castable shows a HUD message: lack of mana is checked first, then lack
    /// of HP, otherwise the message is empty. A sub-mission limit stops silently. For easy skills,
    /// the movement marks are reset for the Move phase, and the AI simulates from any reachable
    /// tile when the skill's button has no target from here (None) or has no button. Otherwise it
    /// simulates from the current tile. If BeginEasySkillAction takes over, manual selection is
    /// skipped.
    /// </summary>
    public void OnCastButtonAtIndex(int skillIndex, bool useEasySkill = false)
    {
        if (owner.skills[skillIndex].IsCastable(true, true) == false)
        {
            string msg = string.Empty;
            if (owner.skills[skillIndex].IsNotEnoughMp)
                msg = StringTableManager.GetString(BattleString.LackMana);
            else if (owner.skills[skillIndex].IsNotEnoughHp)
                msg = StringTableManager.GetString(BattleString.LackHp);

            gameGui.ShowSystemMessageOnHUD(msg);
            return;
        }

        if (owner.IsLimitActionBySubMission(MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT, skillIndex) == true)
            return;

        if (useEasySkill == true)
        {
            if (owner.states.IsEqualState<HandleInputState>())
            {
                PlayerAI playerAI = owner.ai as PlayerAI;
                if (playerAI != null)
                {
                    owner.currentAction = ActionPhase.Move;
                    owner.UnsetGameObjectMarks();
                    owner.SetGameObjectMarks(owner.currentAction, owner.orgPositionTile, owner.assets.tile, false, true);

                    InfoDataAI infoDataAI = null;
                    int castButtonIndex = GetCastButtonIndex(skillIndex);
                    if (castButtonIndex < 0 || uiCastButtons[castButtonIndex].state == ButtonState.None)
                        infoDataAI = playerAI.ExecuteSimulateMove(skillIndex);
                    else
                        infoDataAI = playerAI.ExecuteSimulateMove(skillIndex, owner.assets.tile);

                    if(BeginEasySkillAction(infoDataAI))
                        return;
                }
            }
        }

        OnCastButtonShow(skillIndex);

        if (OnCastButtonPressedEvent != null)
            OnCastButtonPressedEvent(skillIndex);
    }

    /// <summary>
    /// Selects the skill's button, or clears the selection if the slot has no button, and records
    /// the slot both as the pressedBTNstate digit and as BattleManager's assigned skill.
    /// </summary>
    public void OnCastButtonShow(int skillIndex)
    {
        int index = skillIndex;

        int buttonIndex = GetCastButtonIndex(skillIndex);
        currentButton = buttonIndex < 0 ? null : uiCastButtons[buttonIndex];
        pressedBTNstate = index.ToString();
        BattleManager.instance.SetAssigendSkillIndex(skillIndex);
    }

    /// <summary>
    /// Inverse of the InitSkills mapping. With slots A, passive B, C, empty, D and 3 buttons, slot
    /// 2 gives 1, while slot 1 (passive) and slot 4 (past the last button) give -1.
    /// </summary>
    private int GetCastButtonIndex(int skillIndex)
    {
        int buttonCount = 0;
        for (int i = 0; i < 5 && buttonCount < uiCastButtons.Length; i++)
        {
            Skill skill = owner.skills[i];
            if (skill != null && skill.IsPassive())
                continue;

            if (i == skillIndex)
                return buttonCount;

            buttonCount++;
        }
        return -1;
    }

    private void OnEndTurnButtonPressed(GameObject go)
    {
        if (IsCanActionButton() == false)
            return;

        // End turn works only while the character is waiting for input.
        if (owner.states.IsEqualState<HandleInputState>() == false)
            return;

        SoundManager.PlaySFX(UISoundType.ButtonSkill, this.gameObject);

        // Through the setter's end-turn branch, this refreshes all button states and toggles the
        // end-turn button before the event is raised.
        currentButton = go.GetComponent<ActionButton>();

        if (OnEndTurnPressedEvent != null)
            OnEndTurnPressedEvent();
    }

    private void OnPortalButtonPressed(GameObject go)
    {
        if (IsCanActionButton() == false)
            return;

        // Off uses the portal, On retracts it, and None only explains in a HUD message why the
        // portal is blocked.
        if (uiPortalButton.state == ButtonState.Off)
        {
            owner.UsePortal();
        }
        else if (uiPortalButton.state == ButtonState.On)
        {
            owner.RetractPortal();
        }
        else
        {
            GameMapTile myTile = owner.assets.tile;
            if (myTile.portal.IsClosedLink)
            {
                gameGui.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CannotUsePortalTileBlock));
                return;
            }

            if (myTile.linkedTile.HasCharacterIgnoreItem)
            {
                gameGui.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CannotUsePortalLinkedBlock));
                return;
            }
        }
    }

    public void HidePortalButton()
    {
        uiPortalButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Slot digit of the cast button that was pressed last. 5 stands for the guild or lord skill.
    /// The value is kept after release, and Update reads it only while the press is long.
    /// </summary>
    private int tooltipSkillIndex = -1;
    /// <summary>
    /// The timer starts only for a usable skill: for slot 5, when the guild or lord skill function
    /// is castable; otherwise, when the button is unlocked. Locked buttons therefore never open the
    /// tooltip. Release sets the time back to 0.
    /// </summary>
    public void OnSkillToolTipPressed(GameObject go, bool pressed)
    {
        if (pressed == true)
        {
            tooltipSkillIndex = int.Parse(go.name[go.name.Length - 1].ToString());
            if (tooltipSkillIndex == 5)
            {
                bool isGuildRaid = false;
                if (GameStage.instance != null && GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
                    isGuildRaid = true;

                if (isGuildRaid)
                {
                    if (GuildSkillManager.instance.IsCastableGuildSkillFunction() == true)
                        lastPressedTime = Time.realtimeSinceStartup;
                }
                else
                {
                    if (LordActiveSkillManager.instance.IsCastableLordSkillFunction() == true)
                        lastPressedTime = Time.realtimeSinceStartup;
                }
            }
            else
            {
                ActionButton butt = go.GetComponent<ActionButton>();
                if (butt.isLock == false)
                {
                    lastPressedTime = Time.realtimeSinceStartup;
                }
            }
        }
        else
            lastPressedTime = 0.0f;
    }

    private float lastPressedTime = 0.0f;
    /// <summary>
    /// Threshold in seconds, compared with Time.realtimeSinceStartup, which is not affected by
    /// Time.timeScale.
    /// </summary>
    private float longTabTime = 0.3f;
    private bool isLongTab = false;

    /// <summary>
    /// Closes the window instead of hiding it, and drops any press in progress.
    /// </summary>
    public void ClearSkillInfo()
    {
        lastPressedTime = 0.0f;
        skillInfoGUI.CloseWindow();
    }

    private Character owner;
    private GameGUI gameGui;

    /// <summary>
    /// Only a monster's turn and auto play explain themselves on the HUD. An active character
    /// action, camera-move or start-action states, and a long press refuse silently.
    /// </summary>
    private bool IsCanActionButton()
    {
        if (owner == null)
            return false;

        if (BattleManager.instance.IsCharacaterAction())
            return false;

        if (owner is Monster)
        {
            gameGui.ShowSystemMessageOnHUD(StringTableManager.GetString(ClientMessage.ActionButtonNotUseMonsterTurn));
            return false;
        }

        if (owner.isRunningAI == true)
        {
            gameGui.ShowSystemMessageOnHUD(StringTableManager.GetString(ClientMessage.ActionButtonNotUseAsAuto));
            return false;
        }

        if (owner.states.HasState<CameraMoveState>() || owner.states.HasState<StartActionState>())
            return false;

        if (isLongTab)
            return false;

        return true;
    }

    /// <summary>
    /// Returns false only when the AI found no tile, and the caller then falls back to manual
    /// selection. Otherwise it assigns the skill and target, and either moves there and queues
    /// HandleInputState for after the move, or, when the tile cannot be moved to, finishes the cast
    /// at once if the skill index is valid. It returns true even when neither branch runs.
    /// </summary>
    public bool BeginEasySkillAction(InfoDataAI infoDataAI)
    {
        if (infoDataAI == null || infoDataAI.findMapTile == null)
            return false;

        BattleManager.instance.SetAssigendSkillIndex(infoDataAI.findSkillIndex);
        BattleManager.instance.SetAssigendTarget(infoDataAI.findTarget);

        if (owner.IsMovableTo(infoDataAI.findMapTile))
        {
            owner.states.ExecuteState<MoveState>(null, infoDataAI.findMapTile);
            owner.states.PushAsNext<HandleInputState>();
        }
        else if (Global.IsValidValue(infoDataAI.findSkillIndex))
        {
            EndEasySkillAction(infoDataAI.findSkillIndex);
        }
        return true;
    }
    
    /// <summary>
    /// With a target, it clears recognised targets, selects the skill, hides HUD icons, casts at
    /// the target's tile and marks that tile with a lock-on effect. Without a target, it raises the
    /// cast event so that the target can be picked by hand.
    /// </summary>
    private void EndEasySkillAction(int skillIndex)
    {
        OnCastButtonShow(skillIndex);

        if (BattleManager.instance.assignedTarget != null)
        {
            var tile = BattleManager.instance.assignedTarget.assets.tile;
            BattleManager.instance.ClearReconizeTarget();
            owner.SelectSkill(skillIndex);
            GameStage.instance.HideHudIconOnAllCharacters();
            owner.ProcessCastAction(tile, false);
            tile.SetLockonEffect();
        }
        else
        {
            if (OnCastButtonPressedEvent != null)
                OnCastButtonPressedEvent(skillIndex);
        }
    }

    public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialActionBtnPhase actPhase)
    {
        GameObject targetButton = null;

        switch(actPhase)
        {
            case TutorialActionBtnPhase.Move:
                targetButton = uiMoveButton.gameObject;
                break;
            case TutorialActionBtnPhase.End:
                targetButton = uiEndTurnButton.gameObject;
                break;
            case TutorialActionBtnPhase.SkillFirst:
                targetButton = uiCastButtons[0].gameObject;
                break;
            case TutorialActionBtnPhase.SkillSec:
                targetButton = uiCastButtons[1].gameObject;
                break;
            case TutorialActionBtnPhase.SkillThird:
                targetButton = uiCastButtons[2].gameObject;
                break;
        }

        // Phases with no button, and buttons that are currently inactive, register nothing.
        if (targetButton != null && targetButton.activeSelf)
            evnetbtn.SetEventGameObject(targetButton, this.transform);
    }

    public Vector3 GetButtonPos(TutorialActionBtnPhase actionPhase)
    {
        // Phases not listed return Vector3.one. Listed phases return the button's local position,
        // which ChangeUIMode may have changed.
        Vector3 Pos = Vector3.one;

        switch (actionPhase)
        {
            case TutorialActionBtnPhase.End:
                Pos = uiEndTurnButton.transform.localPosition;
                break;
            case TutorialActionBtnPhase.Move:
                Pos = uiMoveButton.transform.localPosition;
                break;
            case TutorialActionBtnPhase.SkillFirst:
                Pos = uiCastButtons[0].transform.localPosition;
                break;
            case TutorialActionBtnPhase.SkillSec:
                Pos = uiCastButtons[1].transform.localPosition;
                break;
            case TutorialActionBtnPhase.SkillThird:
                Pos = uiCastButtons[2].transform.localPosition;
                break;
        }

        return Pos;
    }

    /// <summary>
    /// Despite the parameter name, every caller in this class passes the skill slot index, not the
    /// button position.
    /// </summary>
    public delegate void OnCastButtonPressedHandler(int buttonIndex);
    public delegate void OnEndTurnPressedHandler();
    /// <summary>
    /// Clicks always pass true. OnMoveButton passes its isMark argument.
    /// </summary>
    public delegate void OnMoveButtonPressedHandler(bool isSetMark);
}
