/*
 * Shows the result of a creature rebirth. UpdateDisplay reads the shared
 * ItemTransfromResultContainer.instance.creatureRebirthResult and fills in the before and after
 * stats, the combat value, the old and new max level, the equip grade and the reward unlocked at
 * the new max level. It then opens the window and plays the stat rise animation. Skill icons and
 * the StatRiseDirect widget are built from WidgetGUIPrefabs the first time they are needed, reused
 * on later calls, and destroyed in OnDestroy. Closing the window removes the back-button action,
 * closes any child detail popups and raises OnComoseResultCloseEevet.
 */
using UnityEngine;
using System.Collections;

public class ComposeResultPopupRebirth : WindowGUI {
	public delegate void OnComoseResultCloseHandler();
	/// <summary>
	/// Raised only from OnClosePressed, after the window has closed. A direct CloseWindow call does
	/// not raise it.
	/// </summary>
	public event OnComoseResultCloseHandler OnComoseResultCloseEevet;

	[SerializeField]
	private UILabel levelLabel;
	[SerializeField]
	private UILabel[] uiStatBefore;
	[SerializeField]
	private TweenCount[] uiStatValues;
	[SerializeField]
	private UILabel[] uiStatValueTitles;
	[SerializeField]
	private UILabel uiCombatBefore;
	[SerializeField]
	private TweenCount uiCombatAfter;
	[SerializeField]
	private UIButton uiDetailStatButton;
	[SerializeField]
	private GameObject uiStatPopupParent;
	[SerializeField]
	private UIButton uiCloseButton;
	[SerializeField]
	private UILabel uiBeforeLevel;
	[SerializeField]
	private UILabel uiAfterLevel;
	[SerializeField]
	private GradesGroupGUI uiEquipGrades;
	[SerializeField]
	private SpriteOnOff uiSkillorFriend;
	[SerializeField]
	private GameObject uiSkillIconParent;
	[SerializeField]
	private UISprite uiFriendSprite;
	[SerializeField]
	private UILabel uiFriendNameTooltip;
	[SerializeField]
	private GameObject uiStatRiseParent;
	[SerializeField]
	private UILabel uiLevelTitle;
	[SerializeField]
	private UILabel uiPotentialTitle;
	[SerializeField]
	private UILabel uiEquipSlotTitle;
	[SerializeField]
	private UILabel uiGetSkillTitle;
	[SerializeField]
	private UILabel uFriendlyTitle;

	/// <summary>
	/// Created on the first ShowStatFlow call, reused on later calls, and destroyed in OnDestroy.
	/// </summary>
	private StatRiseDirect         statRiseDirect;
	/// <summary>
	/// Set by UpdateDisplay. The reward, skill and detail handlers read it, so UpdateDisplay must
	/// run before any of them.
	/// </summary>
	private InventoryCreatureData  invenCreatureData;
	/// <summary>
	/// Horizontal offset for the two-skill layout: the first skill goes to -x and the second to +x.
	/// With the default of 80, they sit at -80 and 80.
	/// </summary>
	public  Vector2                gapPositionSkillIcon   = new Vector2(80, 0f);
	/// <summary>
	/// Holds two slots that stay null until UpdateSkillIcon finds valid skill data for the first
	/// time.
	/// </summary>
	private CreatureSkillIcon[]    uiSkillIcons            = new CreatureSkillIcon[2];

	protected override void Awake() {}

	protected override void OnEnable() {}
	/// <summary>
	/// Hides the friend-name tooltip so it does not stay visible when the popup is disabled before
	/// OnTimeToDisable finishes its wait.
	/// </summary>
	protected override void OnDisable() {
		if (uiFriendNameTooltip != null) {
			uiFriendNameTooltip.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Stat title order here matches the HP, MP, AP, DR indexing used in UpdateDisplay. The three
	/// click listeners added here are removed in OnDestroy.
	/// </summary>
	protected override void Start() {
		uiStatValueTitles[0].text = StringTableManager.GetString(UIText.CommonHp);
		uiStatValueTitles[1].text = StringTableManager.GetString(UIText.CommonMp);
		uiStatValueTitles[2].text = StringTableManager.GetString(UIText.CommonAp);
		uiStatValueTitles[3].text = StringTableManager.GetString(UIText.CommonDr);

		uiLevelTitle.text		= StringTableManager.GetString(UIText.RebirthMaxLevelTitle);
		uiPotentialTitle.text	= StringTableManager.GetString(UIText.CommonPotential);
		uiEquipSlotTitle.text	= StringTableManager.GetString(UIText.RebirthEquipSlotTitle);
		uiGetSkillTitle.text	= StringTableManager.GetString(UIText.RebirthGetSkillTitle);
		uFriendlyTitle.text		= StringTableManager.GetString(UIText.CommonFriendly);

		UIEventListener.Get(uiCloseButton.gameObject).onClick            += new UIEventListener.VoidDelegate(OnClosePressed);
		UIEventListener.Get(uiFriendSprite.gameObject).onClick           += new UIEventListener.VoidDelegate(OnFriendSpritePressed);
		UIEventListener.Get(uiDetailStatButton.gameObject).onClick        += new UIEventListener.VoidDelegate(OnDetailInfoPressed);
		
		uiFriendNameTooltip.gameObject.SetActive(false);
	}

	protected override void OnDestroy() {
		if (uiCloseButton != null) {
			// Removing a newly created delegate works because C# delegate equality compares the
			// target and method, not the instance.
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClosePressed);
		}

		for (int i = 0; i < uiSkillIcons.Length; i++) {
			if (uiSkillIcons[i] != null) {
				UtilFunc.Destroy(uiSkillIcons[i]);
			}
		}

		if (uiFriendSprite != null) {
			UIEventListener.Get(uiFriendSprite.gameObject).onClick      -= new UIEventListener.VoidDelegate(OnFriendSpritePressed);
		}

		if (uiDetailStatButton != null) {
			UIEventListener.Get(uiDetailStatButton.gameObject).onClick -= new UIEventListener.VoidDelegate(OnDetailInfoPressed);
		}

		if (statRiseDirect != null) {
			UtilFunc.Destroy(statRiseDirect.gameObject);
		}
	}

	public override bool OpenWindow() {
		// Registers OnClosePressed as this popup's back action. CloseWindow removes the same
		// action again.
		InputController.instance.PushPopup(new UIEventListener.VoidDelegate(OnClosePressed), false);
		return base.OpenWindow();
	}

	public override bool CloseWindow() {
		if (InputController.instance != null) {
			InputController.instance.RemoveAtPopupAction(new UIEventListener.VoidDelegate(OnClosePressed));
		}

		// Closes the skill detail and stat detail popups, which the press handlers below parent
		// under this window.
		GUIManager.instance.CloseWindow(WindowType.CharacterSkillDetailPopup);
		GUIManager.instance.CloseWindow(WindowType.HeroStatDetailPopup);
		return base.CloseWindow();
	}

	public void UpdateDisplay() {
		// Precondition: the rebirth result must already be stored in the container before this is
		// called.
		CreatureRebirthResult creatureRebirthResult = ItemTransfromResultContainer.instance.creatureRebirthResult;
		invenCreatureData = creatureRebirthResult.baseCreature;
		levelLabel.text = invenCreatureData.level.ToString();

		//증가량 먼저 초기화
		int iHp = (int)creatureRebirthResult.afterHP;
		int iMp = (int)creatureRebirthResult.afterMP;
		// AP and DR are read as float, then truncated for the tween counters, so an AP of 12.7
		// animates to 12.
		float iAp = (float)creatureRebirthResult.afterAP;
		float iDr = (float)creatureRebirthResult.afterDR;

		uiStatValues[0].value = iHp; 
		uiStatValues[1].value = iMp; 
		uiStatValues[2].value = (int)iAp;
		uiStatValues[3].value = (int)iDr;

		uiCombatAfter.value = creatureRebirthResult.afterCombat;

		//업그레이드 전 스탯 초기화
		iHp = (int)creatureRebirthResult.beforeHP;
		iMp = (int)creatureRebirthResult.beforeMP;
		iAp = (float)creatureRebirthResult.beforeAP;
		iDr = (float)creatureRebirthResult.beforeDR;

		// Before values are shown as static text through the StatInteger format. AP and DR are
		// passed as float, not converted to int.
		uiStatBefore[0].text = string.Format(StringTableManager.GetString(UIText.StatInteger), iHp) ;
		uiStatBefore[1].text = string.Format(StringTableManager.GetString(UIText.StatInteger), iMp) ;
		uiStatBefore[2].text = string.Format(StringTableManager.GetString(UIText.StatInteger), iAp);
		uiStatBefore[3].text = string.Format(StringTableManager.GetString(UIText.StatInteger), iDr);

		uiCombatBefore.text = string.Format(StringTableManager.GetString(UIText.StatInteger), creatureRebirthResult.beforeCombat);

		// The labels and reward are filled first, then the window opens, and only after that does
		// the stat rise animation start.
		ShowNextGrade();
	
		OpenWindow();

		ShowStatFlow();
	}

	/// <summary>
	/// Shows the max level before and after this rebirth and the reward tied to the new max level.
	/// </summary>
	private void ShowNextGrade() {
		uiBeforeLevel.transform.parent.gameObject.SetActive(true);

		// 이전단계 레벨
		int nextLevel = GameRule.GetMaxLevelAsRebirth(invenCreatureData.rebirthCount - 1);
		uiBeforeLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), nextLevel);

		// 다음단계 레벨
		nextLevel = GameRule.GetMaxLevelAsRebirth(invenCreatureData.rebirthCount);

		// 최대레벨
		uiAfterLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), nextLevel);

		// 등급에 따른 카드
		uiEquipGrades.UpdateDisplay(invenCreatureData.grade);

		// 보상
		int grade = invenCreatureData.grade;
		// The reward is looked up from the creature's grade and its new max level.
		CreatureInventoryEventType rewardType = GameRule.instance.GetRewardAsGradeAndLevel(grade, nextLevel);

		uiSkillorFriend.gameObject.SetActive(true);
		// OpenSecondSkill shows the first and second skills side by side. A third or passive skill
		// shows one centered icon. OpenLoveC2 and OpenLoveC3 show a friend portrait. Any other
		// type switches the reward display to None.
		if (rewardType == CreatureInventoryEventType.OpenSecondSkill) {
			UpdateSkillIcon(CreatureInventoryEventType.OpenFirstSkill);
			UpdateSkillIcon(CreatureInventoryEventType.OpenSecondSkill);
		}else if (rewardType == CreatureInventoryEventType.OpenThirdSkill
		    || rewardType == CreatureInventoryEventType.OpenPassiveSkill) {
			UpdateSkillIcon(rewardType);
		}else if (rewardType == CreatureInventoryEventType.OpenLoveC2
		    || rewardType == CreatureInventoryEventType.OpenLoveC3) {
			UpdateFriendSprite(rewardType);
		}else {
			uiSkillorFriend.state = ButtonState.None;
		}
	}

	/// <summary>
	/// Maps the reward type to a skill index and does nothing if the index is invalid. If the
	/// creature has no skill at that index, it hides every icon and returns without setting the
	/// state.
	/// </summary>
	private void UpdateSkillIcon(CreatureInventoryEventType type) {
		int skillIndex = GameRule.instance.GetSkillIndexAsCretureInventoryEventType(type);
		if (Global.IsInvalidValue(skillIndex)) {
			return;
		}

		SkillData skillData = SkillDataManager.GetDataAtIndexInCreatureData(invenCreatureData.data, skillIndex);
		if (skillData == null) {
			for (int i = 0; i < uiSkillIcons.Length; i++) {
				if (uiSkillIcons[i] != null) {
					uiSkillIcons[i].gameObject.SetActive(false);
				}
			}

			return;
		}

		// Both icon slots are made in one pass, hidden, and hooked to OnSkillIconPressed. Later
		// calls reuse them.
		if (uiSkillIcons[0] == null) {
			// 사용법은 PartsMenu 참고하여 작성함.
			WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			CreatureSkillIcon skillIconPrefab = widgetGUIPrefabs.creatureSkillIconPrefab;

			// 스킬 넣어주기.
			for (int i = 0; i < 2; i++) {
				CreatureSkillIcon skillIcon = Instantiate(skillIconPrefab) as CreatureSkillIcon;
				UtilFunc.SetTransform(skillIcon.gameObject, uiSkillIconParent.transform, skillIconPrefab.transform);
				skillIcon.transform.localPosition = Vector3.zero;
				skillIcon.gameObject.SetActive(false);

				skillIcon.OnSkillIConClickEvent += new CreatureSkillIcon.OnSkillIConClickHandler(OnSkillIconPressed);
				uiSkillIcons[i] = skillIcon;
			}
		}

		Vector3 position = Vector3.zero;
		if(type == CreatureInventoryEventType.OpenFirstSkill || type == CreatureInventoryEventType.OpenSecondSkill) {
			skillData = SkillDataManager.GetDataAtIndexInCreatureData(invenCreatureData.data, skillIndex);
			// For first and second skills, the slot is chosen by skillIndex itself, so an
			// OpenSecondSkill reward fills slot 0 at -x and slot 1 at +x through two calls.
			uiSkillIcons[skillIndex].gameObject.SetActive(true);
			uiSkillIcons[skillIndex].UpdateDisplay(skillData, skillIndex);
			uiSkillIcons[skillIndex].UpdateLevel(-1, -1);

			if(skillIndex == 0) {
				position.x = -gapPositionSkillIcon.x;
			}
			else {
				position.x = gapPositionSkillIcon.x;
			}
			uiSkillIcons[skillIndex].transform.localPosition = position;
		}else {
			// A single skill uses slot 0 at the center, and slot 1 is hidden so an icon from an
			// earlier display does not remain.
			uiSkillIcons[0].gameObject.SetActive(true);
			uiSkillIcons[0].UpdateDisplay(skillData, skillIndex);
			uiSkillIcons[0].UpdateLevel(-1, -1);
			uiSkillIcons[0].transform.localPosition = position;

			uiSkillIcons[1].gameObject.SetActive(false);
		}

		uiSkillorFriend.state = ButtonState.On;
	}

	/// <summary>
	/// Looks up the creature linked to the reward's intimacy index. If that creature's data is
	/// missing, the portrait and tooltip are hidden and the reward state is left unchanged.
	/// </summary>
	private void UpdateFriendSprite(CreatureInventoryEventType type) {
		int friendlyIndex = GameRule.instance.GetFriendlyIndexAsCretureInventoryEventType(type);
		if (Global.IsInvalidValue(friendlyIndex)) {
			return;
		}

		int creatureID = IntimacyDataManager.GetCreatureIDAtIndex(invenCreatureData.dataId, friendlyIndex);

		CreatureData creatureData = CreatureDataManager.GetData(creatureID);
		if (creatureData == null) {
			uiFriendSprite.gameObject.SetActive(false);
			uiFriendNameTooltip.gameObject.SetActive(false);
			return;
		}

		uiFriendSprite.gameObject.SetActive(true);
		uiFriendNameTooltip.gameObject.SetActive(false);

		// The tooltip text is set now but only shown for a moment when the portrait is tapped.
		uiFriendNameTooltip.text = creatureData.name;

		// 친밀도는 일단 Off 보여줌.
		uiSkillorFriend.state = ButtonState.Off;

		// If the player owns this creature and it wears a costume, the costume icon is used.
		// Otherwise the creature's own icon is shown.
		InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureData.creatureId);
		if (invenData != null && invenData.costume != null)
		{
			var costumeData = invenData.costume.data;
			uiFriendSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, costumeData.costumeIcon);
			uiFriendSprite.spriteName = costumeData.costumeIcon;
		} else {
			uiFriendSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, creatureData.creatureIcon);
			uiFriendSprite.spriteName = creatureData.creatureIcon;
		}
	}

	/// <summary>
	/// Both the before and after sides are reset and refilled on every call, so reusing the widget
	/// does not keep stats from an earlier result.
	/// </summary>
	private void ShowStatFlow() {
		CreatureRebirthResult creatureRebirthResult = ItemTransfromResultContainer.instance.creatureRebirthResult;

		if ( statRiseDirect == null ) {
			WidgetGUIPrefabs 	widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			StatRiseDirect 		statRiseDirectOrg	= widgetGUIPrefabs.statRiseDirect;

			statRiseDirect = Instantiate (statRiseDirectOrg) as StatRiseDirect;
			UtilFunc.SetTransform(statRiseDirect.gameObject, uiStatRiseParent.transform, statRiseDirectOrg.transform);
			statRiseDirect.transform.localPosition = Vector3.zero;
		}

		statRiseDirect.InitBefore();
		statRiseDirect.InitAfter();

		// List position i is taken as the HeroStatType value. The loop follows beforeStat's count,
		// so afterStat must be at least as long.
		for(int i = 0; i < creatureRebirthResult.beforeStat.Count; i++) {
			HeroStatType statType = (HeroStatType)i;
			statRiseDirect.AddBeforeStat(statType, creatureRebirthResult.beforeStat[i]);
			statRiseDirect.AddAfterStat(statType, creatureRebirthResult.afterStat[i]);
		}

		statRiseDirect.Play(StatRiseType.ComposeMenu);
	}

	/// <summary>
	/// Closes the stat detail popup first, then this window, then notifies subscribers.
	/// </summary>
	private void OnClosePressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		GUIManager.instance.CloseWindow(WindowType.HeroStatDetailPopup);
		CloseWindow();

		if(OnComoseResultCloseEevet != null) {
			OnComoseResultCloseEevet();
		}
	}

	private void OnFriendSpritePressed(GameObject go) {
		StartCoroutine(OnTimeToDisable());
	}

	/// <summary>
	/// Shows the friend name for one second of scaled game time, then hides it again.
	/// </summary>
	IEnumerator OnTimeToDisable() {
		uiFriendNameTooltip.gameObject.SetActive(true);
		yield return new WaitForSeconds(1f);
		uiFriendNameTooltip.gameObject.SetActive(false);
	}

	private void OnSkillIconPressed(CreatureSkillIcon go) {
		// Reads the creature's current level for the tapped skill so the detail popup can show it.
		byte curSkillLevel = GameRule.instance.GetSkillLevel(go.curSkillData, invenCreatureData);

		// 사용법은 ContentsManager.OnSkillInfoPressed 참고하여 작성함.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.CharacterSkillDetailPopup);
		CharacterSkillDetailPopup popup = GUIManager.instance.GetWindow(WindowType.CharacterSkillDetailPopup) as CharacterSkillDetailPopup;
		popup.transform.parent        = this.transform;
		popup.transform.localPosition = Vector3.zero;
		popup.transform.localScale    = Vector3.one;
		popup.transform.localRotation = Quaternion.identity;
		popup.OnCloseEvent += new WindowGUI.OnCloseHandler(OnSkillDetailPopupClose);

		popup.UpdateSkillDetail(invenCreatureData.data, go.curSkillData, go.curIndex, curSkillLevel, true, invenCreatureData);
	}

	private void OnSkillDetailPopupClose() {
		CharacterSkillDetailPopup popup = GUIManager.instance.GetWindow(WindowType.CharacterSkillDetailPopup) as CharacterSkillDetailPopup;
		// Unsubscribes on close so that reopening the popup does not stack handlers on it.
		popup.OnCloseEvent -= new WindowGUI.OnCloseHandler(OnSkillDetailPopupClose);
	}

	private void OnDetailInfoPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroStatDetailPopup);
		HeroStatDetailPopup popup = GUIManager.instance.GetWindow(WindowType.HeroStatDetailPopup) as HeroStatDetailPopup;
		// The stat detail popup is parented under uiStatPopupParent, not under this window's root,
		// and filled from the rebirthed creature.
		popup.transform.parent        = uiStatPopupParent.transform;
		popup.transform.localPosition = Vector3.zero;
		popup.transform.localScale    = Vector3.one;
		popup.transform.localRotation = Quaternion.identity;
		popup.UpdateDisplay(invenCreatureData);
	}
}
