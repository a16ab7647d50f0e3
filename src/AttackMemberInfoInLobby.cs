/*
 * Fills a portrait card that shows either the lord or one creature, and uses a SpriteOnOff switch
 * to record which was drawn last: UpdateDisplayLord sets it Off and UpdateDisplay with an item
 * sets it On. For the lord, the name and level come from a different manager for each visit mode
 * of GUIManager, while the illustration always comes from the local lord data. For a creature, the
 * cached inventory and table data drive the illustration, combat power, level and grade stars.
 * ShowFace reads the switch state and the illustration sprite that those calls leave behind, so it
 * picks the right face only after one of them has run.
 */
using UnityEngine;

public class AttackMemberInfoInLobby : PortraitIconBase
{
	[SerializeField]
	private UISprite uiSilhouette;

	[SerializeField]
	private UISprite uiFace;

	[SerializeField]
	private UILabel uiLevel;

	[SerializeField]
	private UISprite uiJobyType;
	[SerializeField]
	private UISprite uiCombatType;

	[SerializeField]
	private UILabel uiCreatureTitle;

	[SerializeField]
	private UILabel uiCreatureName;

	[SerializeField]
	private UILabel uiAttackPoint;

	[SerializeField]
	private SpriteOnOff uiCreatureOrLordOnOff;

	[SerializeField]
	private UILabel uiLordLevel;

	[SerializeField]
	private UISlider uiLordEXPGauge;

	[SerializeField]
	private UISprite[] uiGrades = new UISprite[5];

	/// <summary>
	/// Inventory entry of the displayed creature. UpdateDisplay(item) sets it, and the stat,
	/// illustration and job type steps read it.
	/// </summary>
	private InventoryCreatureData invenCreatureData;
	/// <summary>
	/// Table data of that creature, taken from invenCreatureData.data. It supplies the combat type,
	/// title and name, and the icon name when no inventory entry is cached.
	/// </summary>
	private CreatureData creatureData;

	private void Awake()
	{

	}

	private void OnEnable()
	{
		// Adding the handler here and removing it in OnDisable keeps one OnSelectIcon subscription
		// while the object is active, so toggling the card does not stack click handlers.
		UIEventListener.Get(gameObject).onClick += OnSelectIcon;
	}

	private void OnDisable()
	{
		UIEventListener.Get(gameObject).onClick -= OnSelectIcon;
	}

	private void Start()
	{

	}

	private void OnDestroy()
	{

	}

	#region Update Display
	public void UpdateDisplayLord()
	{
		// Off marks the card as showing the lord, and ShowFace branches on this state.
		uiCreatureOrLordOnOff.state = ButtonState.Off;
        uiCreatureTitle.text = StringTableManager.GetString(UIText.CommonLord);
		
        // Each visit mode reads the visited player's name and level from its own source. The final
        // else covers VisitMode.None and any mode not listed.
        VisitMode visitMode = GUIManager.instance.visitMode;

        if (visitMode == VisitMode.Friend)
		{
            long currentTargetLordId = GUIManager.instance.visitingLordID;

            GameUserInfo friendInfo = FriendManager.instance.GetFriend(FriendType.Game, currentTargetLordId);

			uiCreatureName.text = friendInfo.nickName;
            
            uiLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), friendInfo.lordLevel);
		}
        else if (visitMode == VisitMode.ChattingFriend)
        {
            FriendRequestPopupGUI window = GUIManager.instance.GetWindow(WindowType.FriendRequestPopup) as FriendRequestPopupGUI;

            // The popup may not be open, so both labels are blanked instead of keeping text from
            // an earlier display.
            if (window != null)
            {
                uiCreatureName.text = window.friendNick;
                uiLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), window.friendLevel);
            }
            else
            {
                uiCreatureName.text = string.Empty;
                uiLordLevel.text = string.Empty;
            }
        }
        else if (visitMode == VisitMode.InfinityRanking)
        {
            DungeonInfinityRankInfo rankInfo = DungeonInfinityRankingManager.instance.GetUserRankInfo(DungeonInfinityManager.instance.currentInfinityLevelType, DungeonInfinityRankingManager.instance.currentVisitLordID);

            if (rankInfo != null)
            {
                uiCreatureName.text = rankInfo.nickName;
                uiLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), rankInfo.lordLevel);
            }
            else
            {
                uiCreatureName.text = string.Empty;
                uiLordLevel.text = string.Empty;
            }
        }
        else if (visitMode == VisitMode.PVP)
        {
            long currentTargetLordId = GUIManager.instance.visitingLordID;

            GameUserInfo userInfo = PVPUserRankManager.instance.GetUserRankInfo(currentTargetLordId);

            uiCreatureName.text = userInfo.nickName;
            uiLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), userInfo.lordLevel);
        }
        else if (visitMode == VisitMode.PVPResult)
        {
			// 보상 받기 전이기 때문에 GetUserRankInfo 접근 불가 -_-;
            uiCreatureName.text = PVPManager.instance.oppPVPTeam.nickName;
            uiLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), PVPManager.instance.oppPVPTeam.lordLevel);
        }
        else if (visitMode == VisitMode.VisitGuildMember)
        {
            long currentTargetLordId = GUIManager.instance.visitingLordID;

            GuildCustomMember customMemberInfo = GuildSystemManager.instance.GetFindMemberInMenu(currentTargetLordId);

            if (customMemberInfo != null)
            {
                uiCreatureName.text = customMemberInfo.guild_member_nick;
                uiLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), customMemberInfo.lord_level);
            }
            else
            {
                uiCreatureName.text = string.Empty;
                uiLordLevel.text = string.Empty;
            }
        }
        else
        {
            uiCreatureName.text = LordUserManager.instance.lordUser.nickName;
            
            uiLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), LordUserManager.instance.lordData.lordLevel);
        }
            
		// The illustration and silhouette use the local lord's illustration in every visit mode.
		// GameRule.GetCreatureIllustSpriteName turns it into a sprite name, with the argument 1.
		string illustName = LordUserManager.instance.lordData.illustName;
        illustName = GameRule.GetCreatureIllustSpriteName(illustName, 1);

		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
		uiCreatureIlust.spriteName = illustName;

		uiSilhouette.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
		uiSilhouette.spriteName = illustName;

		// Any face overlay from an earlier display is hidden until ShowFace turns it back on.
		uiFace.gameObject.SetActive(false);

        // The EXP gauge is shown only in VisitMode.None, because it is computed from the local
        // lord's experience.
        if (GUIManager.instance.visitMode == VisitMode.None)
        {
            //로드 레벨 게이지
            uiLordEXPGauge.gameObject.SetActive(true);

            LordData data = LordUserManager.instance.lordData;
            // Level table row for the lord's current level. When no row is found, the gauge is
            // drawn full.
            LordLevelTable lordLevel = LordLevelTableManager.GetDataWithValue(0, data.lordLevel);

            if (lordLevel == null)
            {
                uiLordEXPGauge.value = 1.0f;
            }
            else
            {
                // The level's start is taken as totalExp minus needExp, so the rate is progress
                // within the current level. For example, totalExp 1500, needExp 500 and exp 1200
                // give a start of 1000, 200 into the level and a value of 0.4.
                float preTotalExp = lordLevel.totalExp - lordLevel.needExp;
                float curExp = data.exp - preTotalExp;
                float rate = (float)curExp / lordLevel.needExp;

                uiLordEXPGauge.value = rate;
            }
        }
        else
            uiLordEXPGauge.gameObject.SetActive(false);

		base.gameObject.SetActive(true);
	}

	public override void UpdateDisplay(InventoryDataBase item)
	{
		// A null item goes to the parameterless UpdateDisplay overload, and the cached creature
		// fields are left as they were.
		if (item == null)
		{
			UpdateDisplay();
			return;
		}

		base.UpdateDisplay(item);

        // The as cast yields null for any other InventoryDataBase subtype, so this overload
        // expects InventoryCreatureData items.
        invenCreatureData = item as InventoryCreatureData;
		creatureData = invenCreatureData.data;

		// On marks the card as showing a creature, and ShowFace reads it.
		uiCreatureOrLordOnOff.state = ButtonState.On;

		// The two fields are assigned just above, and all three calls read them, so they are set
		// first.
		UpdateDisplayAtCreatureData();
		UpdateDisplayAtLevel(invenCreatureData.level);
		UpdateDisplayAtGrade(invenCreatureData.grade);

		base.gameObject.SetActive(true);
	}

	private void UpdateDisplayAtCreatureData()
	{
		UpdateDisplayAtStat();

        string illustName = string.Empty;

        // An inventory entry supplies a ready sprite name. Without one, the name is derived from
        // the table icon with GameRule.GetCreatureIllustSpriteName and the argument 1.
        if (invenCreatureData != null)
        {
            illustName = invenCreatureData.illustName;
        }
        else
        {
            illustName = GameRule.GetCreatureIllustSpriteName(creatureData.creatureIcon, 1);
        }
        uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
        uiCreatureIlust.spriteName = illustName;

        uiFace.gameObject.SetActive(false);

        // The silhouette and the widgets below are null-checked, so the method still runs when any
        // of them is left unassigned in the inspector.
        if (uiSilhouette != null)
		{
			uiSilhouette.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
			uiSilhouette.spriteName = illustName;
		}

		if (uiJobyType != null)
		{
			uiJobyType.spriteName = SpriteManager.GetJobType(invenCreatureData.jobType);
		}

		if (uiCombatType != null)
		{
			uiCombatType.spriteName = SpriteManager.GetCombatType((CombatType)creatureData.combatType);
		}

		if (uiCreatureTitle != null)
		{
			uiCreatureTitle.text = creatureData.title;
		}

		if (uiCreatureName != null)
		{
			uiCreatureName.text = creatureData.name;
		}
	}

	public override void UpdateDisplayAtLevel(int level)
	{
		// Without a level label there is nothing to draw. A level that Global.IsInvalidValue
		// rejects blanks the label instead of formatting it.
		if (uiLevel == null)
		{
			return;
		}

        if (Global.IsInvalidValue(level))
        {
            uiLevel.text = string.Empty;
            return;
        }

		uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), level);
	}

	private void UpdateDisplayAtGrade(int grade)
	{
		// Stars are switched by position: the first grade sprites are turned on and the rest, up
		// to the fifth, are turned off. Grade 3 turns on indexes 0 to 2 and turns off 3 and 4.
		// Grade 0 turns all five off.
		if (uiGrades == null || uiGrades.Length == 0)
		{
			return;
		}

		for (int i=0; i<grade; i++)
		{
			uiGrades[i].gameObject.SetActive(true);
		}

		for (int i=grade; i<5; i++)
		{
			uiGrades[i].gameObject.SetActive(false);
		}
	}

	private void UpdateDisplayAtStat()
	{
        // With no inventory entry the attack label is blanked. Otherwise it shows the value of
        // GameRule.GetCombatPower, formatted by GetCombatString with sign type None.
        if (invenCreatureData == null)
        {
            uiAttackPoint.text = string.Empty;
            return;
        }
        else
        {
            uiAttackPoint.text = GameRule.instance.GetCombatString(HeroStatType.CombatPower, GameRule.GetCombatPower(invenCreatureData), false, false, CombatPowerSignType.None, false, CombatPowerSignType.None);
        }		
	}

	/// <summary>
	/// The silhouette mirrors the illustration, so its atlas is released along with whatever the
	/// base class clears.
	/// </summary>
	public override void ClearIllust()
	{
		base.ClearIllust();

		if (uiSilhouette != null)
		{
			uiSilhouette.atlas = null;
		}
	}

	public void ShowFace(int index)
	{
		// Index 0 and an invalid index both mean no face, so the overlay is hidden.
		if (Global.IsInvalidValue(index) || index == 0)
		{
			uiFace.gameObject.SetActive(false);
		}
		else
		{
			string faceName = string.Empty;
			Vector3 facePosition = Vector3.zero;

			// On means a creature is shown, and the face table is looked up by the illustration's
			// sprite name.
			if (uiCreatureOrLordOnOff.state == ButtonState.On)
			{
				string creatureIcon = uiCreatureIlust.spriteName;

				// A creature sprite whose name contains "Lord" is looked up with the lord's raw
				// illustName instead of the sprite name.
				if (creatureIcon.Contains("Lord"))
				{
					LordData data = LordUserManager.instance.lordData;
					creatureIcon = data.illustName;
				}

				FaceData data1 = FaceDataManager.instance.GetFaceData(creatureIcon);

				// A sprite without face data hides the overlay and stops here.
				if (data1 == null)
				{
					uiFace.gameObject.SetActive(false);
					return;
				}

				faceName = FaceDataManager.instance.GetFaceName(data1, index);
				facePosition = FaceDataManager.instance.GetFacePosition(data1, index);
			}
			else
			{
				// Off means the lord is shown, and its sprite name is used directly as the key.
				FaceData data2 = FaceDataManager.instance.GetFaceData(uiCreatureIlust.spriteName);
				faceName = FaceDataManager.instance.GetFaceName(data2, index);
				facePosition = FaceDataManager.instance.GetFacePosition(data2, index);
			}

			// The face is taken from the illustration's atlas. MakePixelPerfect sizes the widget
			// to the chosen sprite before it is moved to that index's face position.
			uiFace.atlas = uiCreatureIlust.atlas;
			uiFace.spriteName = faceName;
			uiFace.MakePixelPerfect();

			uiFace.transform.localPosition = facePosition;
			uiFace.gameObject.SetActive(true);
		}
	}
	#endregion
}
