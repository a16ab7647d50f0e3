using UnityEngine;

/// <summary>
/// One skill icon of the character detail skill tab: the skill's icon and level, a selection frame
/// and a lock for skills not yet usable. A click reports the skill and its slot index.
/// </summary>
public class SkillInfoElement : MonoBehaviour
{
	[SerializeField]
	private UIButton uiButton;
	[SerializeField]
	private UISprite uiIcon;
	[SerializeField]
	private UILabel uiLevel;
	[SerializeField]
	private GameObject uiSelect;
	[SerializeField]
	private GameObject uiImpossible;

	public delegate void OnSkillInfoElementClickHandler(SkillData skillData, int index);
	public event OnSkillInfoElementClickHandler OnSkillInfoElementClickEvent;

	private SkillData _curSkillData = null;
	private int _curIndex = -1;
	private bool _isSelected = false;

	public SkillData curSkillData { get { return _curSkillData; } }
	public int curIndex { get { return _curIndex; } }
	public bool isSelected { get { return _isSelected; } }

	void OnEnable()
	{
		UIEventListener.Get(uiButton.gameObject).onClick += OnClick;
	}

	void OnDisable()
	{
		if (uiButton != null)
			UIEventListener.Get(uiButton.gameObject).onClick -= OnClick;
	}

	/// <summary>
	/// skillLevel below 0 means the level is not known (map objects, tutorial units) and is not
	/// shown.
	/// </summary>
	public void UpdateDisplay(SkillData skillData, int index, int skillLevel)
	{
		_curSkillData = skillData;
		_curIndex = index;

		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(skillData.iconName));
		uiIcon.spriteName = skillData.iconName;

		uiLevel.text = skillLevel >= 0 ? string.Format(StringTableManager.GetString(UIText.LvPlusValue), skillLevel + 1) : string.Empty;
	}

	public void UpdateDisplayAtSelect(bool isSelect)
	{
		_isSelected = isSelect;
		uiSelect.SetActive(isSelect);
	}

	public void UpdateDisplayAtImpossible(bool isImpossible)
	{
		uiImpossible.SetActive(isImpossible);
	}

	private void OnClick(GameObject go)
	{
		if (_curSkillData == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (OnSkillInfoElementClickEvent != null)
			OnSkillInfoElementClickEvent(_curSkillData, _curIndex);
	}
}
