/*
 * Both UpdateSkillDetail overloads lead to one private UpdateSkill, which stores the skill, index
 * and level, fills the labels and opens the window. The creature overload also keeps the inventory
 * creature data it is given, and the map object overload clears it. Neither overload reads the
 * creature or map object data itself. The close button's handler is wired once in Awake; it plays
 * the touch sound and closes the window.
 */
using UnityEngine;

/// <summary>
/// Popup with the details of one skill of a creature or map object: icon, name, level and
/// description. useClose shows the close button; without it the owner closes the popup.
/// </summary>
public class CharacterSkillDetailPopup : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	private UISprite		uiSkillIcon;
	[SerializeField]
	private UILabel			uiSkillName;
	[SerializeField]
	private UILabel			uiSkillLevel;
	[SerializeField]
	private UILabel			uiSkillDesc;
	[SerializeField]
	private GameObject		uiCloseButton;

	/// <summary>
	/// Null, with index -1, until the first UpdateSkillDetail call.
	/// </summary>
	private SkillData		_skillData			= null;
	private int				_skillIndex			= -1;
	private int				_skillLevel			= 0;
	private InventoryCreatureData _invenCreatureData = null;
	#endregion // Variable_Member

	#region Property

	public SkillData skillData { get { return _skillData; } }
	public int skillIndex { get { return _skillIndex; } }
	public int skillLevel { get { return _skillLevel; } }
	public InventoryCreatureData invenCreatureData { get { return _invenCreatureData; } }
	#endregion // Property

	protected override void Awake()
	{
		base.Awake();

		// A missing button gets no handler, so only the owner can close the popup.
		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton).onClick += OnCloseButtonPressed;
	}

	public void UpdateSkillDetail(CreatureData creatureData, SkillData skillData, int index, int skillLevel, bool useClose, InventoryCreatureData invenCreatureData = null)
	{
		_invenCreatureData = invenCreatureData;
		UpdateSkill(skillData, index, skillLevel, useClose);
	}

	public void UpdateSkillDetail(MapObjectData mapObjectData, SkillData skillData, int index, int skillLevel, bool useClose)
	{
		// Cleared so that invenCreatureData does not keep a creature from an earlier call.
		_invenCreatureData = null;
		UpdateSkill(skillData, index, skillLevel, useClose);
	}

	private void UpdateSkill(SkillData skillData, int index, int skillLevel, bool useClose)
	{
		_skillData = skillData;
		_skillIndex = index;
		_skillLevel = skillLevel;

		if (uiCloseButton != null)
			uiCloseButton.SetActive(useClose);

		// With null skill data, the icon, name and description keep what the last skill set; only
		// the level label and close button change.
		if (skillData != null)
		{
			if (uiSkillIcon != null)
				uiSkillIcon.spriteName = skillData.iconName;

			if (uiSkillName != null)
				uiSkillName.text = skillData.skillName;

			if (uiSkillDesc != null)
				uiSkillDesc.text = skillData.tooltip;
		}

		// The level is shown even without skill data, for example 3 gives "Lv.3".
		if (uiSkillLevel != null)
			uiSkillLevel.text = string.Format("Lv.{0}", skillLevel);

		OpenWindow();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
