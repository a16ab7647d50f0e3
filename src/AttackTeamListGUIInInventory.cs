/*
 * Drives the attack-team editing panel of the inventory. It copies every team's member ids from a
 * TeamManager into a flat local buffer and lets the player edit the current team in that buffer.
 * Changes go out through the manager only when OK or the save prompt confirms them. Init must run
 * before UpdateInit, which builds the creature icons, reloads the buffer and redraws. Inventory
 * picks arrive through SelectMemberAtInventory and network results through handlers attached in
 * OnEnable, while the panel's owner learns of closing, clearing and team switches through the
 * three events.
 */
using System.Collections.Generic;

using UnityEngine;

public class AttackTeamListGUIInInventory : MonoBehaviour {
	[SerializeField] InventoryAttackTeamFriendlyInfoUI	friendlyInfo;
	/// <summary>
	/// One parent per team slot; CreatePlayerIcon indexes it by slot, so maxTeamMemberCount must
	/// not exceed its length.
	/// </summary>
	[SerializeField] UnityEngine.GameObject[] uiMemberParents = new UnityEngine.GameObject[5];
	[SerializeField] SpriteOnOff[] uiArrows = new SpriteOnOff[2];
	[SerializeField] UIButton uiOKButton;
	[SerializeField] UIButton uiCancelButton;

	[SerializeField] UILabel uiTeamAPPoint;
	[SerializeField] UIInput uiInputText;
	[SerializeField] SpriteOnOff uiInputButton;

	/// <summary>
	/// Swap effects spawned by UpdateEdittingMembers; OnDisable destroys them and empties the list.
	/// </summary>
	List<UnityEngine.GameObject> changeEffectList = new List<UnityEngine.GameObject>();

	/// <summary>
	/// Team being edited, zero-based; every slot lookup into attackTeamMembers starts at
	/// currentIndex*maxTeamMemberCount.
	/// </summary>
	int 			currentIndex = -1;
	TeamManager		attackTeamManager;
	List<ModelCreatureAsPlayer>	uiAttackTeamMembers = new List<ModelCreatureAsPlayer>();
	/// <summary>
	/// Editable copy of every team's member ids, team t slot s at t*maxTeamMemberCount+s, with -1
	/// for an empty slot; with 5 members per team, team 2 slot 1 is entry 11.
	/// maxTeamCount*maxTeamMemberCount must fit in its 25 entries.
	/// </summary>
	long[] 			attackTeamMembers = new long[25];

	/// <summary>
	/// Passed to OnCloseAttackTeamInventoryEvent when a member save is confirmed; set to true by
	/// UpdateInit and by OK in the save prompt.
	/// </summary>
	bool			isSaveAsQuit = true;
	/// <summary>
	/// Keeps SendTeamName from raising another length alarm until CloseAlarm runs.
	/// </summary>
	bool 			isBlockEvent = false;

	InventoryKind	inventoryKind = InventoryKind.None;

	//-------------------------------------------------------
	// events
	//-------------------------------------------------------
	public delegate void OnChangeIndexAttackTeamHandler(bool fromServer);
	/// <summary>
	/// Raised with true after an arrow switches teams.
	/// </summary>
	public event OnChangeIndexAttackTeamHandler OnUpdateAttackTeamEvent;
	public delegate void OnReturnAttackTeamHandler();
	/// <summary>
	/// Raised after the clear button empties the current team.
	/// </summary>
	public event OnReturnAttackTeamHandler OnReturnAttackTeamEvent;
	public delegate void OnSetAttackTeamHandler(bool isQuit);
	/// <summary>
	/// Raised when the panel should close; the argument is isSaveAsQuit or true.
	/// </summary>
	public event OnSetAttackTeamHandler OnCloseAttackTeamInventoryEvent;

	//-------------------------------------------------------

	void Awake() {

		uiOKButton.titleText = StringTableManager.GetString(UIText.AttackTeamSave);
		uiCancelButton.titleText = StringTableManager.GetString(UIText.AttackTeamClear);

		EventDelegate onChangedInputText = new EventDelegate(SendTeamName);
		// Team names are sent when the input loses focus, not on each keystroke.
		uiInputText.onDeselect.Add(onChangedInputText);
	}

	void OnEnable() {
		// Attached here and detached in OnDisable, so network results are handled only while the
		// panel is enabled and re-enabling adds no duplicate handlers.
		EventGenerator.instance.OnUpdateAttackTeamSave += OnEventAttackTeam;
		EventGenerator.instance.OnPVPNetworkEvent 			+= OnEventRegisterPVP;
		EventGenerator.instance.OnDimensionBreakNetworkEvent 	+= OnEventChangeDimensionTeam;
	}

	void OnDisable() {
		foreach (UnityEngine.GameObject change in changeEffectList) {
			if (change == null)
				continue;
			UtilFunc.Destroy(change);
		}
		changeEffectList.Clear();


		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnUpdateAttackTeamSave -= OnEventAttackTeam;
			EventGenerator.instance.OnPVPNetworkEvent 			-= OnEventRegisterPVP;
			EventGenerator.instance.OnDimensionBreakNetworkEvent 	-= OnEventChangeDimensionTeam;
		}
	}

	void Start() {
		UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;
		UIEventListener.Get(uiCancelButton.gameObject).onClick += OnClearMemberButtonPressed;

		UIEventListener.Get(uiArrows[0].gameObject).onClick += OnLeftArrowButtonPressed;
		UIEventListener.Get(uiArrows[1].gameObject).onClick += OnRightArrowButtonPressed;
	}

	void OnDestroy() {
		if (uiOKButton != null) {
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
		}

		if (uiCancelButton != null) {
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnClearMemberButtonPressed;
		}

		if (uiArrows[0] != null) {
			UIEventListener.Get(uiArrows[0].gameObject).onClick -= OnLeftArrowButtonPressed;
		}
		if (uiArrows[1] != null) {
			UIEventListener.Get(uiArrows[1].gameObject).onClick -= OnRightArrowButtonPressed;
		}

		// Icons are created by CreatePlayerIcon and owned by this panel, so they are destroyed
		// with it.
		for (int i=0; i<uiAttackTeamMembers.Count; ++i) {
			if (uiAttackTeamMembers[i] != null) {
				DestroyObject(uiAttackTeamMembers[i].gameObject);
			}
		}
	}

	public void Init(TeamManager attackTeamManager, InventoryKind kind) {
		this.attackTeamManager = attackTeamManager;
		this.inventoryKind = kind;
		// Editing starts at the team currently in play.
		currentIndex = attackTeamManager.playedTeamIndex;

		// PVP and Dimension teams can't be switched or renamed: the arrows are hidden and the name
		// field loses its collider.
		if ((kind == InventoryKind.PVPTeam) || (kind == InventoryKind.Dimension))
		{
			for (int i=0; i<uiArrows.Length; ++i)
				uiArrows[i].gameObject.SetActive(false);

			uiInputText.gameObject.GetComponent<BoxCollider>().enabled = false;
			uiInputButton.gameObject.SetActive(false);
		}
		else
		{
			for (int i=0; i<uiArrows.Length; ++i)
				uiArrows[i].gameObject.SetActive(true);

			uiInputText.gameObject.GetComponent<BoxCollider>().enabled = true;
			uiInputButton.gameObject.SetActive(true);
		}
	}

	public void UpdateInit() {
		// Order matters: icons must exist before UpdateEdittingMembers indexes them, and
		// SaveAttackTeam reloads the buffer from the manager, dropping unsaved edits in every
		// team.
		CreatePlayerIcon();
		SaveAttackTeam();
		UpdateEdittingMembers();

		isSaveAsQuit = true;
		ShowAttackTeamIndex();
	}

	void ShowAttackTeamIndex() {
		// Shown one-based, so currentIndex 2 is labelled 3. Only the AttackTeam kind uses a stored
		// name, falling back to the numbered label when none is set.
		int displayIndex = currentIndex+1;
		string teamName = string.Empty;
		if (inventoryKind == InventoryKind.AttackTeam)
		{
			teamName = AttackTeamManager.instance.GetTeamName(currentIndex);

			if (teamName.IsInvalidValue())
				teamName = string.Format("{0} {1}", StringTableManager.GetString(UIText.CommonAttackTeam), displayIndex);
		}
		else if (inventoryKind == InventoryKind.PVPTeam)
		{
			teamName = string.Format("{0} {1}", StringTableManager.GetString(UIText.PVPAttackTeam), displayIndex);
		}
		else if (inventoryKind == InventoryKind.Dimension)
		{
			teamName = StringTableManager.GetString(UIText.DimensionAttackTeam);
		}
		uiInputText.value = uiInputText.defaultText = teamName;
		uiInputText.UpdateLabel();

	}

	void CreatePlayerIcon() {
		WidgetGUIPrefabs resource = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		ModelCreatureAsPlayer modelCreaturePlayer = null;
		// The icon pool only grows: the loop starts at the current count, so later calls reuse
		// earlier icons.
		for (int i=uiAttackTeamMembers.Count; i<attackTeamManager.maxTeamMemberCount; ++i) {
			modelCreaturePlayer = Instantiate(resource.modelCreaturePrefab) as ModelCreatureAsPlayer;

			UtilFunc.SetTransform(modelCreaturePlayer.gameObject, uiMemberParents[i].transform, resource.modelCreaturePrefab.transform);

			uiAttackTeamMembers.Add(modelCreaturePlayer);
		}

		for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i) {
			modelCreaturePlayer = uiAttackTeamMembers[i];

			Vector3 pos = Vector3.zero;
			modelCreaturePlayer.transform.localPosition = pos;

			modelCreaturePlayer.gameObject.SetActive(true);

			modelCreaturePlayer.SetIndex(i);
		}

		// Icons beyond the team size are hidden rather than destroyed; with 5 pooled and a size of
		// 3, icons 3 and 4 are hidden.
		for (int i=attackTeamManager.maxTeamMemberCount; i<uiAttackTeamMembers.Count; ++i) {
			modelCreaturePlayer = uiAttackTeamMembers[i];

			modelCreaturePlayer.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Redraws the current team's slots from the buffer and sums the combat power of filled slots.
	/// selectedMemberIndex is a flat buffer index, not a slot.
	/// </summary>
	public void UpdateEdittingMembers(int selectedMemberIndex = -1) {
		int attackTeamPoint = 0;
		for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i) {
			int itemIndex = attackTeamManager.maxTeamMemberCount*currentIndex + i;
			long instanceID = attackTeamMembers[itemIndex];

			// A slot the manager marks unusable shows a lock whatever id the buffer holds.
			if (attackTeamManager.isUseSlotMemeber(i) == false)
			{
				uiAttackTeamMembers[i].UpdateDisplayAsLock();
			}
			else if (instanceID != -1) {
				InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(instanceID);
				// An id with no matching inventory creature is drawn as empty and adds no combat
				// power.
				if (creatureData == null) {
					uiAttackTeamMembers[i].UpdateDisplay();
					continue;
				}

				uiAttackTeamMembers[i].UpdateDisplay(creatureData, false);

				if (inventoryKind == InventoryKind.Dimension) {
					uiAttackTeamMembers[i].UpdateDimensionStat(true);
				}
				attackTeamPoint += GameRule.GetCombatPower(creatureData);

			} else {
				uiAttackTeamMembers[i].UpdateDisplay();
			}


		}

		if (selectedMemberIndex.IsValidValue()) {
			// Converts the flat index to a slot: with 5 members per team, index 12 is slot 2 of
			// team 2.
			int index = selectedMemberIndex % attackTeamManager.maxTeamMemberCount;
			UnityEngine.GameObject vfx = EffectManager.CreateEffect(EffectId.AttackTeamMemberChange, uiAttackTeamMembers[index].modelParent);
			vfx.transform.localScale = Vector3.one;
			changeEffectList.Add(vfx);
		}

		string attackTeamPointStr = GameRule.instance.GetCombatString(HeroStatType.CombatPower, attackTeamPoint);
		uiTeamAPPoint.text = attackTeamPointStr;

		// update friendly
		friendlyInfo.UpdateTeamMembersFriendly(attackTeamMembers, attackTeamManager.maxTeamMemberCount * currentIndex,  attackTeamManager.maxTeamMemberCount);
	}

	void SaveAttackTeam() {
		// Copies every team, not just the current one, from the manager into the buffer.
		for (int i=0; i<attackTeamManager.maxTeamCount; ++i) {
			for (int j=0; j<attackTeamManager.maxTeamMemberCount; ++j) {
				int itemIndex = i*attackTeamManager.maxTeamMemberCount + j;
				attackTeamMembers[itemIndex] = attackTeamManager.GetMember(i, j);
			}
		}
	}

	/// <summary>
	/// Toggles an inventory creature in the current team. A creature already in it is removed;
	/// otherwise it goes to the first empty slot, unless maxSelectMemeberCount slots are already
	/// filled.
	/// </summary>
	public void SelectMemberAtInventory(InventoryCreatureData invenCreatureData) {
		int index = GetMemberIndex(invenCreatureData.instanceId);
		if (index.IsInvalidValue()) {
			int membersCount = GetCountSetMember();
			if (membersCount >= attackTeamManager.maxSelectMemeberCount) {
				return;
			}

			index = GetMemberIndexAsEmpty();
		}

		if (index.IsInvalidValue()) {
			return;
		}

		// check exist
		int teamOffset = currentIndex*attackTeamManager.maxTeamMemberCount;
		int itemIndex = teamOffset + index;
		// Value to write into the chosen slot; becomes -1 when the pick removes the creature.
		long beforeInstanceID = invenCreatureData.instanceId;
		if (attackTeamMembers[itemIndex].IsValidValue()) {
			if (attackTeamMembers[itemIndex] == invenCreatureData.instanceId) {
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
				beforeInstanceID = -1;
			} else {
				// The slot holds another creature, so whichever slot of this team held the picked
				// creature takes that other creature and the two swap.
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i) {
					if (attackTeamMembers[teamOffset + i] == invenCreatureData.instanceId) {
						attackTeamMembers[teamOffset + i] = attackTeamMembers[itemIndex];
						break;
					}
				}
			}
		} else {
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			// Clears any other slot in this team holding the same creature, so one creature never
			// fills two slots.
			for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i) {
				if (attackTeamMembers[teamOffset + i] == beforeInstanceID) {
					attackTeamMembers[teamOffset + i] = -1;
					break;
				}
			}
		}

		int playEffectIndex = -1;
		// The swap effect plays only when the slot was empty before this write, that is, when a
		// creature is added; playEffectIndex is the flat index.
		if (((float)attackTeamMembers[itemIndex]).IsInvalidValue()) {
			playEffectIndex = itemIndex;
		}

		attackTeamMembers[itemIndex] = beforeInstanceID;

		UpdateEdittingMembers(playEffectIndex);
	}

	/// <summary>
	/// Returns the zero-based slot within the current team that holds instanceID, or -1.
	/// </summary>
	public int GetMemberIndex(long instanceID) {
		int teamOffset = currentIndex;
		for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i) {
			int itemIndex = teamOffset*attackTeamManager.maxTeamMemberCount + i;
			if (attackTeamMembers[itemIndex] == instanceID) {
				return i;
			}
		}

		return -1;
	}

	public long GetMemberID(int index)
	{
		int offset = currentIndex * attackTeamManager.maxTeamMemberCount;
		return attackTeamMembers[offset + index];
	}
	/// <summary>
	/// Returns the first slot of the current team that IsInvalidValue treats as empty, or -1 when
	/// all slots are filled.
	/// </summary>
	public int GetMemberIndexAsEmpty() {
		int teamOffset = currentIndex;
		for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i) {
			int itemIndex = teamOffset*attackTeamManager.maxTeamMemberCount + i;
			if (((float)attackTeamMembers[itemIndex]).IsInvalidValue()) {
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// True only when the edited team is the one in play and every slot in the buffer matches the
	/// manager's stored member.
	/// </summary>
	public bool IsSameAttackTeam() {
		int teamOffset = currentIndex;
		if (attackTeamManager.playedTeamIndex != teamOffset)
			return false;

		for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i) {
			long instanceID = attackTeamManager.GetMember(teamOffset, i);
			int index = teamOffset*attackTeamManager.maxTeamMemberCount + i;
			if (instanceID != attackTeamMembers[index]) {
				return false;
			}
		}

		return true;
	}

	public int GetCountSetMember() {
		int counts = 0;
		int offset = currentIndex*attackTeamManager.maxTeamMemberCount;
		for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i) {
			long instanceID = attackTeamMembers[offset+i];
			if (instanceID.IsValidValue()) {
				counts += 1;
			}
		}

		return counts;
	}

	/// <summary>
	/// Asks whether to save the edits; OnCloseMessageBox handles the answer.
	/// </summary>
	public void RequestSaveOrNot() {
		MessageBoxData messageBoxData = new MessageBoxData();
		messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.AttackTeam);
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		messageBoxData.OKButtonText = StringTableManager.GetString(UIText.OK);
		messageBoxData.OnResultHandler += OnCloseMessageBox;
		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}

	void OnCloseMessageBox(MessageBoxResult result) {
		if (result.resultType ==  MessageBoxResultType.OK) {
			ApplyModifiedAttackTeam();
			isSaveAsQuit = true;
			return;
		}

		// Cancel discards edits by reloading the buffer, returns to the played team and closes.
		if (result.resultType ==  MessageBoxResultType.Cancel) {
			SaveAttackTeam();
			currentIndex = attackTeamManager.playedTeamIndex;
			if (OnCloseAttackTeamInventoryEvent != null) {
				OnCloseAttackTeamInventoryEvent(true);
			}
		}

	}

	/// <summary>
	/// Returns true when the current team has no member. The local flag is set when a member is
	/// found, and the return inverts it; the manager's stored members are also checked when the
	/// buffer matches them.
	/// </summary>
	bool IsEmptyAttackTeam() {
		bool isEmpty = false;
		int teamOffset = currentIndex*attackTeamManager.maxTeamMemberCount;
		for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i) {
			int itemIndex = teamOffset + i;

			if (attackTeamMembers[itemIndex].IsValidValue()) {
				isEmpty = true;
				break;
			}
		}

		if (isEmpty == false && IsSameAttackTeam())
		{
			for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i)
			{
				if (attackTeamManager.GetMember(currentIndex, i).IsValidValue())
				{
					isEmpty = true;
					break;
				}
			}
		}
		return !isEmpty;
	}

	void ApplyModifiedAttackTeam() {
		// 사냥터는 예외
		if (inventoryKind != InventoryKind.Dimension)
		{
			if (IsEmptyAttackTeam()) {
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AttackTeamNeedOne);
				return;
			}
		}

		// Sends the whole buffer with the edited team index. The close event is raised later from
		// OnEventAttackTeam on a MemeberSave result, not here.
		attackTeamManager.SetMemebersAsync(attackTeamMembers, currentIndex);
	}

	/// <summary>
	/// PVP and Dimension teams must pass GameRule.canSaveAttackTeam over the whole buffer unless
	/// leaving through the back menu; other kinds always pass.
	/// </summary>
	public bool CheckValidityOfModifiedAttackTeam(bool isBackMenu = false) {
		if (inventoryKind == InventoryKind.PVPTeam)
		{
			if (isBackMenu == true)
				return true;
			else
				return GameRule.canSaveAttackTeam(inventoryKind, attackTeamMembers);
		}else if(inventoryKind == InventoryKind.Dimension){
			if (isBackMenu == true)
				return true;
			else
				return GameRule.canSaveAttackTeam(inventoryKind, attackTeamMembers);
		}

		return true;
	}

	/// <summary>
	/// Routes save results. A member save or an index change resets editing to the played team, but
	/// only a member save closes the panel. A name change redraws the label, and any other kind
	/// does nothing.
	/// </summary>
	void OnEventAttackTeam(AttackTeamSaveKind kind) {
		if (kind == AttackTeamSaveKind.MemeberSave) {
			currentIndex = attackTeamManager.playedTeamIndex;

			if (OnCloseAttackTeamInventoryEvent != null) {
				if (isSaveAsQuit) {
					OnCloseAttackTeamInventoryEvent(true);
				} else {
					OnCloseAttackTeamInventoryEvent(false);
				}
			}
		} else if(kind == AttackTeamSaveKind.AttackTeamIndexChange) {
			currentIndex = attackTeamManager.playedTeamIndex;
		} else if(kind == AttackTeamSaveKind.ChangeTeamName) {
			ShowAttackTeamIndex();
		}

	}

	void OnOKButtonPressed(UnityEngine.GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (CheckValidityOfModifiedAttackTeam() == false)
			return;

		// An unchanged team closes without a network request, after the same at-least-one-member
		// check that ApplyModifiedAttackTeam makes outside Dimension.
		if (IsSameAttackTeam()) {

			if (inventoryKind != InventoryKind.Dimension)
			{
				if (IsEmptyAttackTeam()) {
					AlarmManager.instance.AlarmClientMessage(ClientMessage.AttackTeamNeedOne);
					return;
				}
			}

			if (OnCloseAttackTeamInventoryEvent != null) {
				OnCloseAttackTeamInventoryEvent(true);
			}
		} else {
			ApplyModifiedAttackTeam();
		}
	}

	void OnClearMemberButtonPressed(UnityEngine.GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Empties only the current team in the buffer; nothing is saved until OK.
		for (int i=0; i<attackTeamManager.maxTeamMemberCount; ++i) {
			int itemIndex = attackTeamManager.maxTeamMemberCount*currentIndex + i;
			attackTeamMembers[itemIndex] = -1;
		}

		UpdateEdittingMembers();

		if (OnReturnAttackTeamEvent != null) {
			OnReturnAttackTeamEvent();
		}
	}

	void OnLeftArrowButtonPressed(UnityEngine.GameObject go)
	{
		// Team switching stays locked until the required dungeon is cleared.
		if(GameRule.CanOpenMenuByDungeonClear(MenuLockType.AttackTeamSet) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.AttackTeamSet));
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		int index = currentIndex - 1;
		// Wraps around: with 5 teams, left from team 0 goes to team 4.
		currentIndex = index < 0 ? attackTeamManager.maxTeamCount - 1 : index;
		// UpdateInit reloads the buffer, so a switch drops unsaved edits.
		UpdateInit();

		if (OnUpdateAttackTeamEvent != null) {
			OnUpdateAttackTeamEvent(true);
		}
	}

	void OnRightArrowButtonPressed(UnityEngine.GameObject go)
	{
		if(GameRule.CanOpenMenuByDungeonClear(MenuLockType.AttackTeamSet) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.AttackTeamSet));
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		int index = currentIndex + 1;
		// Wraps around: with 5 teams, right from team 4 goes to team 0.
		currentIndex = index >= attackTeamManager.maxTeamCount ? 0 : index;
		UpdateInit();

		if (OnUpdateAttackTeamEvent != null) {
			OnUpdateAttackTeamEvent(true);
		}
	}

    void OnEventRegisterPVP(PVPNetworkEventType eventType, ErrorCodes errorCode)
    {
        // Success closes the panel as a member save. On failure, None matches no branch of
        // OnEventAttackTeam, so the panel stays open.
        if((eventType == PVPNetworkEventType.RegisterPVPTeamSucceeded) ||
           (eventType == PVPNetworkEventType.RegisterPVPTeamFailed))
        {
            if(eventType == PVPNetworkEventType.RegisterPVPTeamSucceeded)
            {
				OnEventAttackTeam(AttackTeamSaveKind.MemeberSave);
            }
            else
            {
				GameRule.canSaveAttackTeam(InventoryKind.PVPTeam, attackTeamMembers);
				OnEventAttackTeam(AttackTeamSaveKind.None);
            }
        }
    }

	void OnEventChangeDimensionTeam(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode)
	{
		if((eventType == DimensionBreakNetworkEventType.ChangeDimensionTeamSucceeded) ||
			(eventType == DimensionBreakNetworkEventType.ChangeDimensionTeamFailed))
		{
			if(eventType == DimensionBreakNetworkEventType.ChangeDimensionTeamSucceeded)
			{
                // Dimension play data is written to file before the panel closes.
                DimensionBreakManager.instance.SavePlayDataToFile();
				OnEventAttackTeam(AttackTeamSaveKind.MemeberSave);
			}
			else
			{
				GameRule.canSaveAttackTeam(InventoryKind.PVPTeam, attackTeamMembers);
				OnEventAttackTeam(AttackTeamSaveKind.None);
			}
		}
	}

	void SendTeamName()
	{
		// Names over 32 characters are cut to 32 and an alarm is shown. Nothing is sent this time;
		// the cut name goes out on a later deselect.
		if (uiInputText.value.Length > 32)
		{
			if (isBlockEvent == true)
				return;

			isBlockEvent = true;

			uiInputText.value = uiInputText.value.Remove(32);

			string msg = string.Format(StringTableManager.GetString(ClientMessage.MaxNickNameLength), 32);
			AlarmManager.instance.AlarmClientMessage(msg, CloseAlarm);
			return;
		}

		// The filtered text is sent for the team being edited.
		string teamName = GameRule.FilterChatMessage(uiInputText.value);
		NetworkManager.instance.SendSetAttackTeamName(currentIndex, teamName);
	}


	void CloseAlarm(MessageBoxResult result)
	{
		isBlockEvent = false;
	}


	/// <summary>
	/// Gives the tutorial the OK button for the confirm step; any other phase or a missing button
	/// yields null.
	/// </summary>
	public UnityEngine.GameObject GetTutorialRegisterObject(TutorialUIBtnPhase uiType)
	{
		switch (uiType)
		{
			case TutorialUIBtnPhase.ConfirmAttackTeamSet:{	return uiOKButton != null ? uiOKButton.gameObject : null; }
		}

		return null;
	}
}
