/*
 * Drives the main-lobby team panel. It places 3D models of the lord and of up to five team members
 * under parent transforms and routes touch-box input to them. UpdateAttackTeam picks the team
 * source from the visit mode, rebuilds the lord and member models and switches to 3D mode; it must
 * run before any member touch, because the member handlers read the TeamManager it stores. A short
 * tap plays an animation and a voice, and a drag spins the model's parent. A press held over 0.5
 * seconds, detected by Update while held or on release, fills the info panel and turns 3D mode
 * off; lastPressedTime, isDragTab, isLongTabFired and isLongTabLord are shared across these paths
 * to keep the gestures apart. Tapping the info panel's portrait shows a speech bubble for five
 * seconds, and the info button leaves the lobby for the lord or hero menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackTeamInMainLobbyGUI : MonoBehaviour {
	/// <summary>
	/// Parent transform the lord model is attached to; OnDragLord rotates this parent, not the
	/// model itself.
	/// </summary>
	[SerializeField]
	GameObject uiLordMemeberParent;
	[SerializeField]
	public GameObject uiLordTouchBox;
    /// <summary>
    /// Info panel filled by ShowMemeberInfo and ShowLordInfo; its curItem is read back as the
    /// selected creature, and its portrait-select event drives the speech bubble.
    /// </summary>
    [SerializeField]
    AttackMemberInfoInLobby uiCurrentMemeber;
	[SerializeField]
    GameObject uiSpeechGroup;
	[SerializeField]
	UILabel uiSpeech;
	[SerializeField]
	SpriteOnOff uiModelMode;
	[SerializeField]
	UIButton uiBackButton;
	[SerializeField]
	public UIButton uiMemberInfoButton;

	/// <summary>
	/// Per-slot parents, indexed the same as uiAttackTeamMemberTouchBoxs and memberModels; a slot
	/// is shown or hidden together with its touch box.
	/// </summary>
	[SerializeField]
	GameObject[] uiAttackTeamMemberParents = new GameObject[5];
	[SerializeField]
	public GameObject[] uiAttackTeamMemberTouchBoxs = new GameObject[5];

	/// <summary>
	/// Set by UpdateAttackTeamAtIndex and read by UpdateMemberModel and the member touch handlers.
	/// </summary>
	TeamManager currentTeamManager;
	/// <summary>
	/// Last model created for each slot, by slot index; an entry is left as it was when its slot is
	/// hidden.
	/// </summary>
	GameObject[] memberModels = new GameObject[5];
	GameObject lordModel = null;
	/// <summary>
	/// Member ID captured when a member press starts; ShowMemeberInfo looks the creature up by it.
	/// </summary>
	long longTabMemberID = -1;

	/// <summary>
	/// True while the info panel shows the lord; it selects lord comments in the speech bubble and
	/// the lord branch of the info button.
	/// </summary>
	bool isLordInfo = false;
	/// <summary>
	/// Time.realtimeSinceStartup when the current press began, or 0 when no press is pending; a
	/// press counts as long once more than 0.5 seconds have passed.
	/// </summary>
	float lastPressedTime = 0;
	/// <summary>
	/// Tells Update whether the pending press belongs to the lord or to a member.
	/// </summary>
	bool isLongTabLord = false;
	/// <summary>
	/// Set by a drag during a press so that press opens no info panel; cleared when the press is
	/// released.
	/// </summary>
	bool isDragTab = false;
	/// <summary>
	/// Set when an info panel opens from a long press and cleared at the next press, so the tap
	/// that follows that release is ignored.
	/// </summary>
	bool isLongTabFired = false;

	public delegate void OnAttackTeamSetHandler();
	public event OnAttackTeamSetHandler OnAttackTeamSetEvent;

	/// <summary>
	/// Raised by ChangeModelMode with true when 3D mode is on.
	/// </summary>
	public delegate void OnChangeModelModeHandler(bool is3DModelMode);
	public event OnChangeModelModeHandler OnChangeModelModeEvent;

	//---------------------------------------------------
	// Initialize
	//---------------------------------------------------
	void Awake() {
        // Each touch box gets click, press and drag handlers so the three gestures can be told
        // apart; OnDestroy removes the same set.
        this.uiCurrentMemeber.OnSelectPortraitEvent += OnTouchedLeader;

        for (int i = 0; i < this.uiAttackTeamMemberTouchBoxs.Length; ++i)
        {
			UIEventListener.Get(this.uiAttackTeamMemberTouchBoxs[i].gameObject).onClick += OnTouchMemeber;
            UIEventListener.Get(this.uiAttackTeamMemberTouchBoxs[i].gameObject).onPress += OnLongTabMemeber;
            UIEventListener.Get(this.uiAttackTeamMemberTouchBoxs[i].gameObject).onDrag += OnDragMemeber;
        }

        UIEventListener.Get(this.uiLordTouchBox.gameObject).onClick += OnTouchLord;
        UIEventListener.Get(this.uiLordTouchBox.gameObject).onPress += OnLongTabLord;
        UIEventListener.Get(this.uiLordTouchBox.gameObject).onDrag += OnDragLord;

        UIEventListener.Get(this.uiBackButton.gameObject).onClick += OnBackButtonPressed;
		UIEventListener.Get(this.uiMemberInfoButton.gameObject).onClick += OnMemeberInfoButtonPressed;

        // A gacha refresh can rebuild the lord model while the lobby exists; OnUpdateGacha filters
        // which events do.
        EventGenerator.instance.OnUpdateGacha += OnUpdateGacha;
    }

	void OnEnable() { }

	/// <summary>
	/// When the lobby is hidden, the lord model is handed back via LordModelBackParent and the
	/// panel illustration is cleared; each step is skipped when its object is null.
	/// </summary>
	void OnDisable() {
        if (LordUserManager.instance != null)
        {
            LordUserManager.instance.LordModelBackParent();
        }

        if (this.uiCurrentMemeber != null)
        {
            this.uiCurrentMemeber.ClearIllust();
        }
	}

	void Start() { }

	/// <summary>
	/// The null checks let unsubscription skip references that are no longer there.
	/// </summary>
	void OnDestroy() {
        if (this.uiCurrentMemeber != null)
        {
            this.uiCurrentMemeber.OnSelectPortraitEvent -= OnTouchedLeader;
		}

        for (int i = 0; i < this.uiAttackTeamMemberTouchBoxs.Length; ++i)
        {
            if (this.uiAttackTeamMemberTouchBoxs[i] == null)
            {
                continue;
			}

			UIEventListener.Get (this.uiAttackTeamMemberTouchBoxs[i].gameObject).onClick -= OnTouchMemeber;
            UIEventListener.Get(this.uiAttackTeamMemberTouchBoxs[i].gameObject).onPress -= OnLongTabMemeber;
            UIEventListener.Get(this.uiAttackTeamMemberTouchBoxs[i].gameObject).onDrag -= OnDragMemeber;
		}

        if (this.uiLordTouchBox != null)
        {
            UIEventListener.Get(this.uiLordTouchBox.gameObject).onClick -= OnTouchLord;
            UIEventListener.Get(this.uiLordTouchBox.gameObject).onPress -= OnLongTabLord;
            UIEventListener.Get(this.uiLordTouchBox.gameObject).onDrag -= OnDragLord;
        }

        if (this.uiBackButton != null)
        {
            UIEventListener.Get(this.uiBackButton.gameObject).onClick -= OnBackButtonPressed;
		}

        if (this.uiMemberInfoButton != null)
        {
            UIEventListener.Get(this.uiMemberInfoButton.gameObject).onClick -= OnMemeberInfoButtonPressed;
		}

        EventGenerator.instance.OnUpdateGacha -= OnUpdateGacha;
    }

	/// <summary>
	/// Fires the long press while the finger is still down. Once a pending press is older than 0.5
	/// seconds and no drag happened, the lord or member info opens and lastPressedTime is zeroed,
	/// so the release branch of OnLongTabMemeber or OnLongTabLord does nothing. Example: press at
	/// 10.0 s, frame at 10.6 s, 0.6 &gt; 0.5, so the info opens.
	/// </summary>
	void Update() {
		if (this.lastPressedTime != 0 && (Time.realtimeSinceStartup - this.lastPressedTime) > 0.5f)
        {
			// During a drag lastPressedTime is left set, so the release handler still runs and
			// clears isDragTab.
			if(this.isDragTab)
				return;

			if (this.isLongTabLord)
            {
				ShowLordInfo ();
			}
            else
            {
				ShowMemeberInfo ();
			}
			this.lastPressedTime = 0;
		}
	}

	//---------------------------------------------------
	// Update
	//---------------------------------------------------
	public void UpdateAttackTeam() {
		// Any open speech bubble is hidden before the panel is rebuilt.
		this.uiSpeechGroup.SetActive(false);

		TeamManager attackTeamManager = null;
		// PVP and PVP result visits show the visited player's PVP team; every other mode shows the
		// local attack team.
		if(GUIManager.instance.visitMode == VisitMode.PVP || GUIManager.instance.visitMode == VisitMode.PVPResult)
		{
			attackTeamManager = PVPManager.instance.visiteePVPTeam;
		}
		else
		{
			attackTeamManager = AttackTeamManager.instance;
		}

		// ChangeModelMode(On) also registers OnBackButtonPressed with InputController.
		UpdateLordModel();
		ChangeModelMode (ButtonState.On);
		UpdateAttackTeamAtIndex(attackTeamManager);

		UpdateAttackTeamInfo(attackTeamManager);
	}

	/// <summary>
	/// In any visit mode the lord model is created first; it is then fetched, scaled under
	/// uiLordMemeberParent, turned and shown.
	/// </summary>
	private void UpdateLordModel() {

		if (GUIManager.instance.visitMode != VisitMode.None) 
		{
			LordUserManager.instance.CreateLordModel(true);
		}

        this.lordModel = LordUserManager.instance.GetLordModel();

        // LordModel 은 터치되는 TouchBox가 별도로 있기 때문에 끔
        BoxCollider lordModelCollider = this.lordModel.GetComponent<BoxCollider>();
        if (lordModelCollider != null)
        {
            lordModelCollider.enabled = false;
        }

		// The parent rotation is set outright, first to identity and later to the spin rotation,
		// so repeated calls and earlier drags don't add up.
		this.uiLordMemeberParent.transform.localRotation = Quaternion.identity;
        GUIManager.instance.SetModelScale(this.lordModel, this.uiLordMemeberParent.transform, GameDefs.modelScaleMultiInLobby);

        this.lordModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // GetRotation is called without a null check, so the lord model needs a SpinWithMouse
        // component.
        SpinWithMouse lordModelSpin = this.lordModel.GetComponent<SpinWithMouse>();
        Quaternion lordModelRotation = lordModelSpin.GetRotation();
        // Assigning Transform.parent keeps the world pose, so detaching the model while the parent
        // turns leaves the model where it is; the parent ends up holding the spin rotation, which
        // OnDragLord then turns further.
        this.lordModel.transform.parent = null;
        this.uiLordMemeberParent.transform.localRotation = lordModelRotation;
        this.lordModel.transform.parent = this.uiLordMemeberParent.transform;

        this.lordModel.gameObject.SetActive(true);
    }

	/// <summary>
	/// Rebuilds slots 0 to maxTeamMemberCount - 1 from the played team, using the slot index as
	/// both member and position index, then hides the rest. A member ID with no inventory entry
	/// gives null data, which hides that slot.
	/// </summary>
	private void UpdateAttackTeamAtIndex(TeamManager attackTeamManager) {
		this.currentTeamManager = attackTeamManager;
		for (int i = 0; i < attackTeamManager.maxTeamMemberCount; ++i)
        {
			long memberID = attackTeamManager.GetMember(attackTeamManager.playedTeamIndex, i);
			InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItem(memberID);
			UpdateMemberModel(i, i,  invenData);
		}
		PostUpdateMemberModel();
	}

	/// <summary>
	/// A slot is hidden when the team marks it unused (checked only for positions below 5) or when
	/// its creature data is null; otherwise a new model is created, scaled and turned like the lord
	/// model, stored in memberModels and shown with its touch box.
	/// </summary>
	void UpdateMemberModel(int memberIndex, int memberPositionIndex, InventoryCreatureData invenCreatureData) {
		// 유닛이 비어있는 slot이면 끔.
		if (memberPositionIndex < 5 && !this.currentTeamManager.isUseSlotMemeber(memberIndex))
        {
			this.uiAttackTeamMemberParents[memberIndex].gameObject.SetActive(false);
			this.uiAttackTeamMemberTouchBoxs[memberIndex].SetActive(false);
			return;
		}

		if (invenCreatureData != null) 
		{
			// Soul gear is drawn only in visit modes; each non-null entry of the active soul gear
			// tables turns on the flag at the same index.
			bool[] displaySoulGear = new bool[2] {false,false};
			if(GUIManager.instance.visitMode != VisitMode.None && invenCreatureData != null)
			{
				SoulGearTable[] soulGear = invenCreatureData.GetActiveSoulGearTables();
				for(int i=0;i<soulGear.Length;++i)
				{
					if(soulGear[i] != null)
						displaySoulGear[i] = true;
				}
			}

            // 모델  경계 상자는 끔
            GameObject member = GUIManager.instance.CreateCreatureModel(invenCreatureData, displaySoulGear);
            BoxCollider memberModelCollider = null;
            memberModelCollider = member.GetComponent<BoxCollider>();
            if (memberModelCollider != null)
            {
                memberModelCollider.enabled = false;
            }

            // Same parent rotation handling as UpdateLordModel; the parent keeps the model's
            // SpinWithMouse rotation for OnDragMemeber to turn further.
            this.uiAttackTeamMemberParents[memberIndex].transform.localRotation = Quaternion.identity;
			GUIManager.instance.SetModelScale(member, this.uiAttackTeamMemberParents[memberIndex].transform, GameDefs.modelScaleMultiInLobby);

            member.transform.localRotation = Quaternion.Euler(Vector3.zero);
            SpinWithMouse memberModelSpin = member.GetComponent<SpinWithMouse>();
            Quaternion memberModelRotation = memberModelSpin.GetRotation();
            member.transform.parent = null;
            this.uiAttackTeamMemberParents[memberIndex].transform.localRotation = memberModelRotation;
            member.transform.parent = this.uiAttackTeamMemberParents[memberIndex].transform;

			this.memberModels[memberIndex] = member;
            this.memberModels[memberIndex].gameObject.SetActive(true);
			this.uiAttackTeamMemberParents[memberIndex].gameObject.SetActive(true);
			this.uiAttackTeamMemberTouchBoxs[memberIndex].SetActive(true);
		}
		// invenCreatureData가 null이면 유닛이 비어 있으므로 끔
		else
        {
			this.uiAttackTeamMemberParents[memberIndex].gameObject.SetActive(false);
			this.uiAttackTeamMemberTouchBoxs[memberIndex].SetActive(false);
		}
	}

	/// <summary>
	/// Hides the slots past the team's size; for example, a maxTeamMemberCount of 3 hides slots 3
	/// and 4 of the five.
	/// </summary>
	void PostUpdateMemberModel() {
		for(int i = this.currentTeamManager.maxTeamMemberCount; i < this.uiAttackTeamMemberParents.Length; ++i)
        {
			this.uiAttackTeamMemberParents[i].SetActive(false);
			this.uiAttackTeamMemberTouchBoxs[i].SetActive(false);
		}
	}

	/// <summary>
	/// Fills the speech bubble with a random comment for the lord or the shown creature, sets the
	/// portrait face and plays the comment's voice.
	/// </summary>
	void UpdateDisplayAtSpeech() {

		int numbering = -1;
		// The lord uses id 999, the same value OnTouchLord passes to PlayVoiceInLobby.
		if(this.isLordInfo) {
			numbering = 999;
		}
		else {
			InventoryCreatureData invenCreatureData = (InventoryCreatureData)this.uiCurrentMemeber.curItem;
			// 파티에 멤버가 없이 레어 홀드만 2개 이상일때 머리 엔젤에 대한 널이 걸리므로 수정
			if(invenCreatureData == null)
			{
				this.uiSpeech.text = StringTableManager.GetString(UIText.BookNoneContent);
				return;
			}
			GameRule.CreatureNumberingInfo numberInfo = GameRule.GetCreatureNumbering(invenCreatureData.dataId);
			// The creature numbering is written as hexadecimal text and parsed back through
			// DataFunc.ConvertHexU32 to get the comment id.
			numbering = DataFunc.ConvertHexU32(numberInfo.numbering.ToString("X"));
		}

		// 코멘트 시스템 사용.
		List<Comment> commentList = CommentManager.GetDataListAdId( numbering, 1 );
		int randomIndex = UtilFunc.RandomRange(0, commentList.Count - 1);

		// If reading the face throws, the face stays 0 and the method goes on.
		int creatureFace = 0;
		try
        {
			creatureFace = commentList[randomIndex].creatureFace;
		}
        catch (System.Exception)
        {
        }

		this.uiCurrentMemeber.ShowFace(creatureFace);

		if (string.IsNullOrEmpty(commentList[randomIndex].creatureComment))
        {
			this.uiSpeech.text = StringTableManager.GetString(UIText.BookNoneContent);
		}
        else
        {
			this.uiSpeech.text = commentList[randomIndex].creatureComment;
		}

		SoundManager.instance.PlayVoice(commentList[randomIndex].commentVoice);
	}

	void UpdateAttackTeamInfo(TeamManager attackTeamManager) {
		float combatPowerSum = 0f;
		for(int i = 0; i < attackTeamManager.maxTeamMemberCount; ++i) 
		{
			long invenDataID = attackTeamManager.GetMember(attackTeamManager.playedTeamIndex, i);
			InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItem(invenDataID);
			if(invenCreatureData == null)
				continue;

			combatPowerSum += GameRule.GetCombatPower(invenCreatureData);
		}
    }

	//---------------------------------------------------
	// 3D 팀 보기 전환
	//---------------------------------------------------
	public void ChangeModelMode(ButtonState is3dMode) {
		// On registers OnBackButtonPressed on InputController's popup stack and Off removes it;
		// listeners then get true for On and false otherwise.
		this.uiModelMode.state = is3dMode;

        if (is3dMode == ButtonState.On)
        {
            InputController.instance.PushPopup(this.OnBackButtonPressed);
        }
        else
        {
            InputController.instance.RemoveAtPopupAction(this.OnBackButtonPressed);
        }

        // Copying the event to a local lets the null check and the call see the same delegate.
        OnChangeModelModeHandler eventHandler = this.OnChangeModelModeEvent;
		if (eventHandler != null)
        {
			eventHandler(this.uiModelMode.state == ButtonState.On);
		}
	}

	//---------------------------------------------------
	// 용병 터치
	//---------------------------------------------------
	void OnTouchMemeber(GameObject go) {
		// A tap right after a long press is ignored because isLongTabFired is still set from
		// ShowMemeberInfo; a pending press older than 0.5 seconds also blocks it.
		if(this.isLongTabFired || (this.lastPressedTime > 0 && (Time.realtimeSinceStartup - this.lastPressedTime) > 0.5f))
        {
			return;
		}

		// index stays -1 when go matches no touch box and is then passed to Global.IsInvalidValue.
		int index = -1;
		for(int i = 0; i < this.uiAttackTeamMemberTouchBoxs.Length; ++i)
        {
			if(this.uiAttackTeamMemberTouchBoxs[i] != null && this.uiAttackTeamMemberTouchBoxs[i].gameObject == go)
            {
				index = i;
				break;
			}
		}

		if (Global.IsInvalidValue(index))
        {
			return;
		}

		if(this.memberModels[index] != null)
		{
			PrefabAnimationPlay memberAnimation = this.memberModels[index].GetComponent<PrefabAnimationPlay>();
			if(memberAnimation != null)
			{
				// isAnimating is read before PlayAnimation; if the model was already animating,
				// the tap plays no voice.
				bool isStateChange = memberAnimation.isAnimating;
				memberAnimation.PlayAnimation();

				if(isStateChange)
					return;
				// 모델 비엔 패스 값에 병사 번호를 넣어서 음성을 플레이.
				bool isPlaySound = memberAnimation.PlayVoiceInLobby(-1);
				
				// When the call with -1 plays nothing, the voice is tried again with the
				// creature's numbering from the played team.
				if(isPlaySound)
					return;

				long memberID = this.currentTeamManager.GetMember(this.currentTeamManager.playedTeamIndex, index);
				InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItem(memberID);
				if(invenCreatureData != null)
				{
					GameRule.CreatureNumberingInfo numbering = GameRule.GetCreatureNumbering(invenCreatureData.dataId);
					memberAnimation.PlayVoiceInLobby(numbering.numbering);
				}
			}
		}
	}

	/// <summary>
	/// On press this records which member was touched and when. On release of a still-pending press
	/// it opens the member info if more than 0.5 seconds passed without a drag, then clears the
	/// press and drag state. If Update already fired the long press, lastPressedTime is 0 and the
	/// release does nothing.
	/// </summary>
	void OnLongTabMemeber(GameObject go, bool pressed) {
		if (pressed)
        {
			int index = -1;
			for(int i = 0; i < this.uiAttackTeamMemberTouchBoxs.Length; ++i)
            {
				if(this.uiAttackTeamMemberTouchBoxs[i].gameObject == go)
                {
					index = i;
					break;
				}
			}

			if (Global.IsInvalidValue(index))
				return;
			this.isLongTabLord = false;
			// The ID is captured now because ShowMemeberInfo may run later, from Update or from
			// the release.
			this.longTabMemberID = this.currentTeamManager.GetMember(this.currentTeamManager.playedTeamIndex, index);
			this.lastPressedTime = Time.realtimeSinceStartup;
			this.isLongTabFired = false;
		}
        else if (this.lastPressedTime != 0)
        {
			if(!this.isDragTab && ((Time.realtimeSinceStartup - this.lastPressedTime) > 0.5f))
            {
				ShowMemeberInfo();
			}
			this.lastPressedTime = 0;
			this.isDragTab = false;
		}
	}

	/// <summary>
	/// Turns the slot's parent about its local z axis by -0.5 degrees per pixel of horizontal drag,
	/// so a delta.x of 10 gives -5 degrees, and marks the press as a drag so no long press fires.
	/// </summary>
	void OnDragMemeber(GameObject go, Vector2 delta) {
		int index = -1;
		for(int i = 0; i < this.uiAttackTeamMemberTouchBoxs.Length; ++i)
        {
			if(this.uiAttackTeamMemberTouchBoxs[i].gameObject == go)
            {
				index = i;
				break;
			}
		}

		if (Global.IsInvalidValue(index))
        {
			return;
		}

		// Slots that never had a model are not rotated.
		if(this.memberModels[index] == null)
        {
			return;
		}
        float y = -0.5f * delta.x; // Invert Rotate Axis
		this.uiAttackTeamMemberParents[index].transform.Rotate(new Vector3(0, 0, 1), y);

		this.isDragTab = true;
	}

	/// <summary>
	/// Fills the info panel from longTabMemberID, shows the info button titled with the hero menu
	/// text and leaves 3D mode; isLongTabFired then blocks the tap that follows.
	/// </summary>
	void ShowMemeberInfo() {
		this.isLongTabFired = true;
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItem(this.longTabMemberID);
		this.uiCurrentMemeber.UpdateDisplay(invenCreatureData);

		this.uiMemberInfoButton.gameObject.SetActive(true);
		this.uiMemberInfoButton.titleText = StringTableManager.GetString(MenuType.HeroMenu);
		this.isLordInfo = false;

		ChangeModelMode(ButtonState.Off);
	}

	//---------------------------------------------------
	// 로드 터치 처리
	//---------------------------------------------------
	void OnTouchLord(GameObject go) {
		// Same guard as OnTouchMemeber, so a long press on the lord does not also trigger its tap
		// reaction.
		if(this.isLongTabFired || (this.lastPressedTime > 0 && (Time.realtimeSinceStartup - this.lastPressedTime) > 0.5f))
        {
			return;
		}

		// Uses the model from the last UpdateLordModel call; a tap plays its animation and, unless
		// it was already animating, the voice with id 999.
		PrefabAnimationPlay lordAnimation = this.lordModel.GetComponent<PrefabAnimationPlay>();
		if(lordAnimation != null)
		{
			bool isStateChange = lordAnimation.isAnimating;
			lordAnimation.PlayAnimation();

			if(isStateChange)
				return;

			lordAnimation.PlayVoiceInLobby(999);
		}
	}

	/// <summary>
	/// Same press timing as OnLongTabMemeber, but the press is marked as the lord's and no member
	/// ID is recorded.
	/// </summary>
	void OnLongTabLord(GameObject go, bool pressed) {
		if (pressed)
        {
			this.lastPressedTime = Time.realtimeSinceStartup;
			this.isLongTabLord = true;
			this.isLongTabFired = false;
		}
        else if (this.lastPressedTime != 0)
        {
			if(!this.isDragTab && ((Time.realtimeSinceStartup - this.lastPressedTime) > 0.5f))
            {
				ShowLordInfo();
			}
			this.lastPressedTime = 0;
			this.isDragTab = false;
		}
	}

	/// <summary>
	/// Rotates uiLordMemeberParent by the same -0.5 degrees per pixel rule as OnDragMemeber.
	/// </summary>
	void OnDragLord(GameObject go, Vector2 delta) {
        float y = -0.5f * delta.x; // Invert Rotate Axis
		this.uiLordMemeberParent.transform.Rotate(new Vector3(0, 0, 1), y);

		this.isDragTab = true;
	}

	/// <summary>
	/// Shows the lord in the info panel and hides the info button; isLordInfo switches the speech
	/// bubble to lord comments.
	/// </summary>
	void ShowLordInfo() {
		this.isLongTabFired = true;
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		this.uiCurrentMemeber.UpdateDisplayLord();

		this.uiMemberInfoButton.gameObject.SetActive(false);
		this.isLordInfo = true;

		ChangeModelMode(ButtonState.Off);
	}

	//---------------------------------------------------
	// 초상화 말풍선 처리
	//---------------------------------------------------
	void OnTouchedLeader(PortraitIconBase leader) {
        // Portrait taps on a portrait that isn't added are ignored unless the lord is shown; while
        // the bubble is visible, further taps don't start another timer.
        if (leader.isAdded == false && this.isLordInfo == false)
        {
            return;
        }	 	
		if(this.uiSpeechGroup.gameObject.activeSelf == false)
		{
			StartCoroutine(OnCompleteSpeech());
		}
	}

	/// <summary>
	/// Shows the bubble for five seconds, then hides it and resets the face with ShowFace(-1).
	/// </summary>
	IEnumerator OnCompleteSpeech() {
		UpdateDisplayAtSpeech();
		this.uiSpeechGroup.SetActive(true);

		yield return new WaitForSeconds(5.0f);

		this.uiSpeechGroup.SetActive(false);
		this.uiCurrentMemeber.ShowFace(-1);
	}

	//---------------------------------------------------
	// 상단 메뉴 동작
	//---------------------------------------------------
	void OnBackButtonPressed(GameObject go) {
		// Hides the bubble, resets the face and returns to 3D mode, which registers this handler
		// with InputController again.
		this.uiSpeechGroup.SetActive(false);
		this.uiCurrentMemeber.ShowFace(-1);
		StopCoroutine(OnCompleteSpeech());

		ChangeModelMode(ButtonState.On);
	}

	/// <summary>
	/// Removes the back handler first, then leaves the lobby for the lord menu or for the hero info
	/// of the shown creature.
	/// </summary>
	void OnMemeberInfoButtonPressed(GameObject go) {
		InputController.instance.RemoveAtPopupAction(OnBackButtonPressed);

		if(this.isLordInfo) {
			// While the lord menu is still locked by dungeon progress, a cancel sound and the lock
			// message play and the lobby stays open.
			if(!GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordMenu))
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.LordMenu), null);
				return;
			}

			SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
			// The lobby closes before the Create event is raised and the next window opens.
			GUIManager.instance.CloseWindow(WindowType.MainLobby);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordMenu);
			GUIManager.instance.OpenWindow(WindowType.LordMenu);
		}
		else
        {
			// Nothing happens when the panel holds no creature.
			if((InventoryCreatureData)this.uiCurrentMemeber.curItem == null)
				return;

			SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
			GUIManager.instance.CloseWindow(WindowType.MainLobby);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);
			// The window is used without a null check, so it must exist once the Create event has
			// been raised.
			HeroInfoMenuGUI infoGUI = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
			infoGUI.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToLobby);
			infoGUI.OpenWindow();
			infoGUI.OnSelectItemAtInvenData((InventoryCreatureData)this.uiCurrentMemeber.curItem, HeroMenuType.DetailStat);
		}
	}

	/// <summary>
	/// Rebuilds the lord model only for RefreshGachaInfo events raised from the Mail or NewbieEvent
	/// windows; every other event or caller is ignored.
	/// </summary>
	void OnUpdateGacha(GachaEvent gachaEvent, WindowType callerWindowType) {
		if (gachaEvent == GachaEvent.RefreshGachaInfo)
        {
			if (callerWindowType != WindowType.Mail && callerWindowType != WindowType.NewbieEvent)
            {
				return;
            }

            this.UpdateLordModel();
		}
	}
}
