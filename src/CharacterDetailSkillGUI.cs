/*
 * Fills a character detail panel with up to four skill entries, three friendly-creature icons,
 * three advantage-tile move types and monster immunity text, and opens the skill detail and
 * immunity popups when the player clicks. Each refresh starts in one of the two UpdatePopup
 * overloads. The overload clears the cached data, loads the data for the character's type, builds
 * the four skill elements once through CreateSkillIcons, and then fills them through
 * UpdateDisplayAtCreatureData and UpdateSkillElements. The fields owner, creatureData, mData,
 * mapObjectData and invenCreatureData are shared state that the click handlers read later, so
 * those handlers act on the last refresh. A null owner marks a refresh made from a data ID, which
 * changes how skill levels are computed and whether reselecting a skill closes its popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterDetailSkillGUI : MonoBehaviour
{
	/// <summary>
	/// OnEmmunePopupPressed raises this with true when the immunity popup opens and false when it
	/// closes.
	/// </summary>
	public delegate void OnDetailPopupOpenHandler(bool isOpen);
	public event OnDetailPopupOpenHandler OnDetailPopupOpenEvent;

	[SerializeField]
	private GameObject			uiSkillIconParent = null;
	[SerializeField]
	private SpriteOnOff			uiPlayerOrMonsterInfo = null;
	[SerializeField]
	private UILabel[]			uiEmmuneInfos = null;
	[SerializeField]
	private CharacterSkillDetailPopup uiSkillDetailPopup = null;
	[SerializeField]
	private SpriteOnOff			uiEmmuneButton = null;
	[SerializeField]
	private CharacterDetailEmmuneDetailPopup uiEmmunePopup = null;
	[SerializeField]
	private UILabel			uiSkillTitle = null;
	[SerializeField]
	private UILabel			uiTileTitle = null;
	[SerializeField]
	private UILabel			uiFriendTitle = null;
	[SerializeField]
	private UILabel			uiEmmuneTitle = null;

	/// <summary>
	/// UpdateTileInfo, UpdateFriend and ShowLockImage index these three arrays at 0 to 2, so each
	/// must hold at least three entries.
	/// </summary>
	[SerializeField]
	private UISprite[] uiMoveTypes = new UISprite[3];
	[SerializeField]
	private UISprite[] uiFriends = new UISprite[3];
	[SerializeField]
	private GameObject[] uiFriendLockTooltips = new GameObject[3];

	/// <summary>
	/// Only y is used: element i sits at local y = -gapPosition.y * i, so with 114 the four
	/// elements sit at 0, -114, -228 and -342.
	/// </summary>
	[SerializeField]
	private Vector2	gapPosition = new Vector2(0, 114);

	/// <summary>
	/// CreateSkillIcons fills this once with four elements, and every later refresh reuses them.
	/// Other methods index 0 to 3 directly, so the list must be built before they run.
	/// </summary>
	List<SkillInfoElement> uiSkillElements = new List<SkillInfoElement>();
	Character owner = null;
	CreatureData creatureData = null;
	MonsterData mData = null;
	MapObjectData mapObjectData = null;
	/// <summary>
	/// Only live player-side characters set this. When it is set, skills come from the overlapped
	/// skill table and the job-level castability check runs.
	/// </summary>
	InventoryCreatureData invenCreatureData;

	void Awake()
	{
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// Localizes the section titles and hooks the detail popup's close event and the immunity
	/// button's click; OnDestroy removes these same handlers.
	/// </summary>
	void Start()
	{
		uiSkillTitle.text = StringTableManager.GetString(UIText.CommonSkill);
		uiTileTitle.text = StringTableManager.GetString(UIText.CommonAdvantageTile);
		uiFriendTitle.text = StringTableManager.GetString(UIText.CommonFriendly);
		uiEmmuneTitle.text = StringTableManager.GetString(UIText.EmmuneInfo);
		uiEmmuneButton.SetLabel(StringTableManager.GetString(UIText.CommonDetailInfo));
		
		uiSkillDetailPopup.OnCloseEvent += OnCloseSkillDetailPopup;
		UIEventListener.Get(uiEmmuneButton.gameObject).onClick += OnEmmunePopupPressed;
	}

	/// <summary>
	/// Each reference is null-checked before unhooking, because the popup or button may already be
	/// destroyed. The skill elements from CreateSkillIcons are then destroyed.
	/// </summary>
	void OnDestroy()
	{
		if (uiSkillDetailPopup != null)
		{
			uiSkillDetailPopup.OnCloseEvent -= OnCloseSkillDetailPopup;
		}
		if (uiEmmuneButton != null)
		{
			UIEventListener.Get(uiEmmuneButton.gameObject).onClick -= OnEmmunePopupPressed;
		}

		if (uiSkillElements == null)
		{
			return;
		}

		for (int i = 0; i < uiSkillElements.Count; ++i)
		{
			if (uiSkillElements[i] != null)
			{
				Destroy(uiSkillElements[i].gameObject);
			}
		}
		uiSkillElements.Clear();
	}

	/// <summary>
	/// Refresh from a live character. The immunity popup is closed and every cached field cleared
	/// first, so nothing from the previous character carries into the branches below.
	/// </summary>
	public void UpdatePopup(Character target)
	{
		uiEmmuneButton.state = ButtonState.Off;
		uiEmmunePopup.CloseWindow();
		owner = target;

		invenCreatureData = null;
		creatureData = null;
		mapObjectData = null;
		mData = null;

		// With no GameStage instance, curType is Max, which matches none of the stage checks
		// below.
		GameStageType curType = GameStage.instance != null ? GameStage.instance.stageType : GameStageType.Max;

		if ((target.characterType == CharacterType.Player))
		{
			// The inventory record is the mercenary data when the tag manager marks this character
			// as the mercenary. In a guild raid it is also the mercenary data when that data's
			// instance ID equals this character's. Otherwise it is the local inventory entry.
			if (owner is Player)
			{
				if (BattleManager.instance.tagManager.isUsingMercenaryCharacter && BattleManager.instance.tagManager.IsMercenaryCharacter(owner)) 
				{
					invenCreatureData = BattleManager.instance.tagManager.mercenaryCreatureData;
				}
				else 
				{
					if (curType == GameStageType.GuildRaidDungeon && (BattleManager.instance.tagManager.mercenaryCreatureData != null && BattleManager.instance.tagManager.mercenaryCreatureData.instanceId == owner.instanceID)) 
					{
						invenCreatureData = BattleManager.instance.tagManager.mercenaryCreatureData;
					}
					else
					{
						invenCreatureData = InventoryCreatureManager.instance.GetItem(owner.instanceID);
					}
				}
			}
			else if (owner is PVPMonster)
			{
				// A PVPMonster's record comes from the opposing team in PVP or DimensionBreak. In
				// any other stage the method returns before skills, tiles or popups are touched,
				// so the panel keeps its previous content.
				if (curType == GameStageType.PVP)
				{
					invenCreatureData = PVPManager.instance.oppPVPTeam.GetCreatureDataByCreatureId(owner.instanceID);
				}
				else if (curType == GameStageType.DimensionBreak)
				{
					invenCreatureData = DimensionBreakManager.instance.currentDimensionStageInfo.oppDimensionTeam.GetCreatureDataByCreatureId(owner.instanceID);
				}
				else
				{
					return;
				}
			}
			else
			{
				// A Player-type character that is neither a Player nor a PVPMonster returns early
				// in the same way.
				return;
			}

			creatureData = CreatureDataManager.GetData(owner.data.id);
			UpdateFriend(invenCreatureData, creatureData);

			uiPlayerOrMonsterInfo.state = ButtonState.On;

			for (int i = 0; i < uiEmmuneInfos.Length; ++i)
			{
				uiEmmuneInfos[i].text = string.Empty;
			}
		}
		else if (owner.characterType == CharacterType.TutorialPlayer)
		{
			// The creature ID is derived with GameRule.GetCreatureID and 1. UpdateFriend gets null
			// creature data, so all three friend slots show their lock.
			creatureData = CreatureDataManager.GetData(GameRule.GetCreatureID(target.data.id, 1));
			UpdateFriend(invenCreatureData, null);

			uiPlayerOrMonsterInfo.state = ButtonState.On;

			for (int i = 0; i < uiEmmuneInfos.Length; ++i)
			{
				uiEmmuneInfos[i].text = string.Empty;
			}
		}
		else if (owner.characterType == CharacterType.Monster)
		{
			// The monster's table row gives its creatureid, which supplies the creature data. The
			// immunity labels are filled by UpdateMonsterEmmune instead of being cleared.
			mData = MonsterDataManager.GetData(owner.data.id);
			creatureData = CreatureDataManager.GetData(mData.creatureid);
			uiPlayerOrMonsterInfo.state = ButtonState.Off;

			UpdateMonsterEmmune(mData);
		}
		else if (owner.characterType == CharacterType.MapObject)
		{
			// creatureData stays null here. As a result, UpdateDisplayAtCreatureData shows only
			// the map object's lifeSkill and UpdateTileInfo hides all move types.
			mapObjectData = MapObjectDataManager.GetData(owner.data.id);
			UpdateFriend(invenCreatureData, null);
			uiPlayerOrMonsterInfo.state = ButtonState.None;

			for (int i = 0; i < uiEmmuneInfos.Length; ++i)
			{
				uiEmmuneInfos[i].text = string.Empty;
			}
		}


		// This must run before the two display calls, because they index uiSkillElements.
		CreateSkillIcons();

		UpdateDisplayAtCreatureData();
		UpdateTileInfo(creatureData);

		// The first element is deselected first, so OnSkillIconClick treats the call as a fresh
		// selection. It then opens that skill's detail with useClose false. Outside guild raids
		// the detail popup is closed instead.
		if (curType == GameStageType.GuildRaidDungeon)
		{
			var skillInfoData = uiSkillElements[0];
			skillInfoData.UpdateDisplayAtSelect(false);
			OnSkillIconClick(skillInfoData.curSkillData, skillInfoData.curIndex);
		}
		else
		{
			uiSkillDetailPopup.CloseWindow();
		}
	}

	/// <summary>
	/// Refresh from a table ID with no live character. Because owner is null, later skill clicks
	/// take the path that adds the infinity-dungeon bonus. Once filled, the first element is
	/// selected and its detail is shown directly.
	/// </summary>
	public void UpdatePopup(int dataID, CharacterType type)
	{
		uiEmmuneButton.state = ButtonState.Off;
		uiEmmunePopup.CloseWindow();
		owner = null;

		invenCreatureData = null;
		creatureData = null;
		mapObjectData = null;
		mData = null;

		if (type == CharacterType.Player || type == CharacterType.TutorialPlayer)
		{
			// Player and TutorialPlayer both treat dataID as a creature ID. invenCreatureData is
			// null here, so friend slots are unlocked as for grade 1, level 1.
			creatureData = CreatureDataManager.GetData(dataID);
			UpdateFriend(invenCreatureData, creatureData);

			uiPlayerOrMonsterInfo.state = ButtonState.On;

			for (int i = 0; i < uiEmmuneInfos.Length; ++i)
			{
				uiEmmuneInfos[i].text = string.Empty;
			}
		}
		else if (type == CharacterType.Monster)
		{
			mData = MonsterDataManager.GetData(dataID);
			creatureData = CreatureDataManager.GetData(mData.creatureid);
			uiPlayerOrMonsterInfo.state = ButtonState.Off;

			UpdateMonsterEmmune(mData);
		}
		else if (type == CharacterType.MapObject)
		{
			mapObjectData = MapObjectDataManager.GetData(dataID);
			UpdateFriend(invenCreatureData, null);
			uiPlayerOrMonsterInfo.state = ButtonState.None;

			for (int i = 0; i < uiEmmuneInfos.Length; ++i)
			{
				uiEmmuneInfos[i].text = string.Empty;
			}
		}

		CreateSkillIcons();

		UpdateDisplayAtCreatureData();
		UpdateTileInfo(creatureData);

		SkillInfoElement uiElement = uiSkillElements[0];
		uiElement.UpdateDisplayAtSelect(true);

		// Stays 1 for a type not listed below. For player types, invenCreatureData is null at this
		// point.
		byte skillLevel = 1;

		if (type == CharacterType.Player || type == CharacterType.TutorialPlayer)
		{
			skillLevel = GameRule.instance.GetSkillLevel(uiElement.curSkillData, invenCreatureData);
		}
		else if (type == CharacterType.Monster)
		{
			skillLevel = GameRule.instance.GetMonsterSkillLevel(creatureData, mData, uiElement.curSkillData.skillId);
		}
		else if (type == CharacterType.MapObject)
		{
			skillLevel = GameRule.instance.GetSkillLevel(uiElement.curSkillData, (InventoryCreatureData)null);
		}

		// Infinity dungeons add their extra level: for example, a base level 3 with
		// extraSkillLevel 2 gives 5.
		DungeonData curDungeon = DungeonManager.instance.curDungeon;
		if (curDungeon != null && GameRule.instance.IsInfinityDungeon(curDungeon.regionId))
		{
			skillLevel += curDungeon.extraSkillLevel;
		}

		if (invenCreatureData != null)
			uiSkillDetailPopup.UpdateSkillDetail(creatureData, uiElement.curSkillData, uiElement.curIndex, skillLevel, false, invenCreatureData);
		else
			uiSkillDetailPopup.UpdateSkillDetail(creatureData, uiElement.curSkillData, uiElement.curIndex, skillLevel, false, null);
	}

	/// <summary>
	/// Scans indexes 0 to 12 in order, writing each valid immunity text into the next of the first
	/// three labels. On finding a fourth valid entry it stops and turns the detail button On. For
	/// example, valid entries at indexes 1, 4, 7 and 9 fill labels 0 to 2 with the first three,
	/// then switch the button On.
	/// </summary>
	private void UpdateMonsterEmmune(MonsterData mData)
	{
		int infoIndex =0;
		bool isOverEmmuneInfoCount = false;

		for (int i = 0; i < 13; ++i)
		{
			string emmune = PowerMonManager.GetEmmuneInfo(mData, i);
			if (Global.IsValidValue(emmune))
			{
				if (infoIndex > 2)
				{
					isOverEmmuneInfoCount = true;
					break;
				}

				// Guards against having fewer than three labels assigned.
				if (uiEmmuneInfos.Length > infoIndex)
					uiEmmuneInfos[infoIndex].text = emmune;
				infoIndex ++;
			}
		}

		// Clears the labels that were not written, so a previous monster's text does not remain.
		for (int i = infoIndex; i <uiEmmuneInfos.Length; ++i)
		{
			uiEmmuneInfos[i].text = string.Empty;
		}

		if (isOverEmmuneInfoCount)
		{
			uiEmmuneButton.state = ButtonState.On;
		}
		else
		{
			uiEmmuneButton.state = ButtonState.Off;
		}
	}

	/// <summary>
	/// Each of the three slots shows the sprite for that index's move type or hides when the type
	/// is None. Null creature data hides all three.
	/// </summary>
	public void UpdateTileInfo(CreatureData creatureData)
	{
		if (creatureData == null)
		{
			for (int i = 0; i < 3; ++i)
			{
				uiMoveTypes[i].gameObject.SetActive(false);
			}
		}
		else
		{
			for (int i = 0; i < 3; ++i)
			{
				MovingType moveType = CreatureDataManager.GetMovingTypeAtIndex(creatureData, i);
				if (moveType == MovingType.None)
				{
					uiMoveTypes[i].gameObject.SetActive(false);
				}
				else
				{
					uiMoveTypes[i].spriteName = SpriteManager.GetMoveTypeSpriteName(moveType);
					uiMoveTypes[i].gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// A slot shows a friend icon only when two checks pass. First, the slot must be unlocked for
	/// the creature's grade and level, or grade 1 and level 1 without inventory data. Second,
	/// IntimacyDataManager must name a paired creature that exists in the table. A slot that fails
	/// either check shows its lock instead.
	/// </summary>
	void UpdateFriend(InventoryCreatureData invenCreature, CreatureData creatureData)
	{
		if (creatureData == null)
		{
			for (int i = 0; i < 3; ++i)
			{
				ShowLockImage(i);
			}

			return;
		}

		for (int i = 0; i < 3; ++i)
		{
			if (invenCreature == null)
			{
				if ( ! LearnSkillTableManager.instance.IsEnableFriendlyHero(i, 1, 1) )
				{
					ShowLockImage(i);

					continue;
				}
			}
			else
			{
				if ( ! LearnSkillTableManager.instance.IsEnableFriendlyHero(i, invenCreature.grade, invenCreature.level) )
				{
					ShowLockImage(i);

					continue;
				}
			}

			int targetCreatureId = IntimacyDataManager.GetCreatureIDAtIndex(creatureData.creatureId, i);
			CreatureData targetCreatureData = CreatureDataManager.GetData(targetCreatureId);

			if (targetCreatureData == null)
			{
				ShowLockImage(i);

				continue;
			}

			if (uiFriendLockTooltips[i] != null)
			{
				uiFriendLockTooltips[i].gameObject.SetActive(false);
			}

			string friendIconName = null;

			GameRule.CreatureNumberingInfo numInfo = GameRule.GetCreatureNumbering(targetCreatureData.creatureId);
			// If the player owns a copy of the paired creature, that copy's iconName is used;
			// otherwise the table icon is used.
			InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(targetCreatureData.creatureId);
			if (invenCreatureData == null)
			{
				friendIconName = targetCreatureData.creatureIcon;
			}
			else
			{
				friendIconName = invenCreatureData.iconName;
			}

			uiFriends[i].atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, friendIconName);
			uiFriends[i].spriteName = friendIconName;
			uiFriends[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Hides the friend icon and shows the lock tooltip, if one is assigned.
	/// </summary>
	void ShowLockImage(int index)
	{
		uiFriends[index].gameObject.SetActive(false);

		if (uiFriendLockTooltips[index] != null)
		{
			uiFriendLockTooltips[index].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Elements 1 to 3 are hidden up front, and only the skills found are shown again. Element 0 is
	/// always refilled by either branch.
	/// </summary>
	public void UpdateDisplayAtCreatureData()
	{
		// 不要SkillElementを非表示にする
		for (int i = 1; i < 4; ++i)
		{
			uiSkillElements[i].gameObject.SetActive(false);
		}

		if (creatureData != null)
		{
			SkillData skillData = null;
			// Empty skill slots are skipped so the shown skills have no gaps. For example, with
			// slot 1 empty, skills 0, 2 and 3 appear at positions 0, 1 and 2.
			int skillDispIndex = 0;	// UI上で表示するSkill位置

			for (int i = 0; i < 4; ++i)
			{
				if (invenCreatureData != null)
				{
					skillData = SkillDataOverlappedManager.GetDataAtIndexInCreatureData(invenCreatureData, i);
				}
				else
				{
					skillData = SkillDataManager.GetDataAtIndexInCreatureData(creatureData, i);
				}

				if (skillData == null)
				{
					continue;
				}

				UpdateSkillElements(skillData, skillDispIndex);

				skillDispIndex += 1;
			}
		}
		else
		{
			// This branch is reached only when creatureData is null, as for map objects, and it
			// needs mapObjectData to be set.
			SkillData skillData = SkillDataManager.GetData(mapObjectData.lifeSkill);
			UpdateSkillElements(skillData, 0);
		}
	}

	/// <summary>
	/// The level index comes from the inventory data when present, otherwise from the monster
	/// table. It stays -1 when neither is set, as for map objects or a player refreshed by ID.
	/// </summary>
	void UpdateSkillElements(SkillData skillData, int skillIndex)
	{
		if (skillData != null)
		{
			int switchSkillLevelIndex = -1;

			if (invenCreatureData != null)
			{
				switchSkillLevelIndex = GameRule.instance.GetSkillLevel(skillData, invenCreatureData);
			}
			else if (mData != null)
			{
				switchSkillLevelIndex = GameRule.instance.GetMonsterSkillLevel(creatureData, mData, skillData.skillId);
			}

			uiSkillElements[skillIndex].UpdateDisplay(skillData, skillIndex, switchSkillLevelIndex);
			
			uiSkillElements[skillIndex].gameObject.SetActive(true);

			// Only inventory-backed creatures can show a skill as not castable at their job level;
			// all others show it as available.
			if (invenCreatureData != null)
			{
				// Uses the element's curIndex, as set by UpdateDisplay, rather than its display
				// position.
				int index = uiSkillElements[skillIndex].curIndex;
				if(GameRule.IsCastableSkillAtJobLevel(invenCreatureData, index))
				{
					uiSkillElements[skillIndex].UpdateDisplayAtImpossible(false);
				}
				else
				{
					uiSkillElements[skillIndex].UpdateDisplayAtImpossible(true);
				}
			}
			else
			{
				uiSkillElements[skillIndex].UpdateDisplayAtImpossible(false);
			}
		}
		else
		{
			uiSkillElements[skillIndex].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Builds the four elements only on the first call; later calls return at once. It needs the
	/// WidgetGUIPrefabs window to be available from GUIManager.
	/// </summary>
	void CreateSkillIcons()
	{
		if (uiSkillElements.Count > 0)
		{
			return ;
		}

		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		SkillInfoElement skillElementPrefab = widgetGUIPrefabs.creatureSkillElementPrefab;

		Vector3 originPos = Vector3.zero;

		for(int i = 0; i < 4; ++i)
		{
			SkillInfoElement skillInfoElement = Instantiate(skillElementPrefab) as SkillInfoElement;
			UtilFunc.SetTransform(skillInfoElement.gameObject, uiSkillIconParent.transform, widgetGUIPrefabs.creatureSkillElementPrefab.transform);

			originPos.y = -gapPosition.y * i;

			skillInfoElement.transform.localPosition = originPos;
			// Because the elements are built once, this subscription is added only once per
			// element.
			skillInfoElement.OnSkillInfoElementClickEvent += new SkillInfoElement.OnSkillInfoElementClickHandler(OnSkillIconClick);

			uiSkillElements.Add(skillInfoElement);
		}
	}

	/// <summary>
	/// Works as a toggle matched by curIndex, not display position. Clicking an unselected skill
	/// selects it, deselects the others and opens its detail. Clicking the selected skill sets up a
	/// close instead.
	/// </summary>
	private void OnSkillIconClick(SkillData skillData, int index)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		bool isCloseSkillPopup = false;

		GameStageType stageType = GameStage.instance != null ? GameStage.instance.stageType : GameStageType.Max;

		for (int i = 0; i < 4; ++i)
		{
			if (uiSkillElements[i].curIndex == index)
			{
				if (uiSkillElements[i].isSelected)
				{
					// Without an owner the element stays selected and the popup is not closed. A
					// panel refreshed by ID therefore keeps one skill shown.
					if (owner != null)
					{
						uiSkillElements[i].UpdateDisplayAtSelect(false);
					}
					isCloseSkillPopup = true;
				}
				else
				{
					uiSkillElements[i].UpdateDisplayAtSelect(true);
				}
			}
			else
			{
				uiSkillElements[i].UpdateDisplayAtSelect(false);
			}
		}

		if (isCloseSkillPopup)
		{
			// In a guild raid the detail popup stays open even when the player reselects the
			// selected skill.
			if (stageType != GameStageType.GuildRaidDungeon && owner != null) {
				uiSkillDetailPopup.CloseWindow();
			}
		}
		else
		{
			byte skillLevel = 1;

			// The level comes from the live owner when there is one, otherwise from the monster
			// table, and is 1 when neither exists.
			if (owner != null)
			{
				skillLevel = GameRule.instance.GetSkillLevel(skillData, owner);
			}
			else if (mData != null)
			{
				skillLevel = GameRule.instance.GetMonsterSkillLevel(creatureData, mData, skillData.skillId);
			}

			if (owner != null)
			{
				// Marks the game GUI as showing a popup. OnCloseSkillDetailPopup clears this flag,
				// again only when owner is set.
				GUIManager.instance.uiGameGUI.isShowPopup = true;

				bool useClose = true;
				if (stageType == GameStageType.GuildRaidDungeon) {
					useClose = false;
				}

				if (owner.characterType == CharacterType.MapObject)
				{
					uiSkillDetailPopup.UpdateSkillDetail(mapObjectData, skillData, index, skillLevel, useClose);
				}
				else
				{
					if (invenCreatureData != null)
						uiSkillDetailPopup.UpdateSkillDetail(creatureData, skillData, index, skillLevel, useClose, invenCreatureData);
					else
						uiSkillDetailPopup.UpdateSkillDetail(creatureData, skillData, index, skillLevel, useClose, null);
				}
			}
			else
			{
				// Only the no-owner path adds the infinity-dungeon bonus, matching the ID-based
				// UpdatePopup.
				DungeonData curDungeon = DungeonManager.instance.curDungeon;
				byte multiplierOfSkill = 0;
				if (curDungeon != null && GameRule.instance.IsInfinityDungeon(curDungeon.regionId))
				{
					multiplierOfSkill = curDungeon.extraSkillLevel;
				}

				skillLevel += multiplierOfSkill;

				if (invenCreatureData != null)
					uiSkillDetailPopup.UpdateSkillDetail(creatureData, skillData, index, skillLevel, false, invenCreatureData);
				else
					uiSkillDetailPopup.UpdateSkillDetail(creatureData, skillData, index, skillLevel, false, null);
			}
		}
	}

	/// <summary>
	/// When the detail popup closes, all four skill elements are deselected.
	/// </summary>
	private void OnCloseSkillDetailPopup()
	{
		for (int i = 0; i < 4; ++i)
		{
			uiSkillElements[i].UpdateDisplayAtSelect(false);
		}

		if (owner != null)
		{
			GUIManager.instance.uiGameGUI.isShowPopup = false;
		}
	}

	private void OnEmmunePopupPressed(GameObject go)
	{
		// Off means three or fewer immunity entries were found, all already visible. The click
		// then only plays the cancel sound.
		if(uiEmmuneButton.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		OnDetailPopupOpenHandler handler = OnDetailPopupOpenEvent;

		// Toggles the immunity popup and reports its new open state to OnDetailPopupOpenEvent
		// subscribers.
		if (uiEmmunePopup.isOpened)
		{
			uiEmmunePopup.CloseWindow();
			handler(false);
		}
		else
		{
			uiEmmunePopup.UpdateDisplay(mData);
			uiEmmunePopup.OpenWindow();
			handler(true);
		}
	}

	/// <summary>
	/// Either value of isOpen closes the immunity popup.
	/// </summary>
	public void OpenOtherDetailPopup(bool isOpen)
	{
		if (isOpen)
			uiEmmunePopup.CloseWindow();
		else
			uiEmmunePopup.CloseWindow();
	}
}
