using UnityEngine;

/// <summary>
/// Lord skill icon of the lord info menu: shows one active skill, greyed out while it is not
/// learned, with a frame for the selected one. A press reports the skill id.
/// </summary>
public class LordSkillIcon : MonoBehaviour
{
	[SerializeField]
	private UIButton uiButton;
	[SerializeField]
	private UISprite uiIcon;
	[SerializeField]
	private GameObject uiSelect;
	[SerializeField]
	private GameObject uiOff;

	public delegate void OnButtonPressedHandler(int lordSkillId);
	public event OnButtonPressedHandler OnButtonPressedEvent;

	private int _lordSkillId = -1;
	public int lordSkillId { get { return _lordSkillId; } }

	void OnEnable()
	{
		UIEventListener.Get(uiButton.gameObject).onClick += OnButtonPressed;
	}

	void OnDisable()
	{
		if (uiButton != null)
			UIEventListener.Get(uiButton.gameObject).onClick -= OnButtonPressed;
	}

	public void UpdateSkillIcon(int lordSkillId)
	{
		_lordSkillId = lordSkillId;

		ActiveData data = ActiveDataManager.GetData(lordSkillId);
		uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
		uiIcon.spriteName = (data != null) ? data.iconString : string.Empty;
	}

	/// <summary>
	/// Learned skill: full colour.
	/// </summary>
	public void IconOn()
	{
		uiOff.SetActive(false);
		uiIcon.color = Color.white;
	}

	/// <summary>
	/// Skill not learned yet: greyed out and never selected.
	/// </summary>
	public void IconOff()
	{
		uiOff.SetActive(true);
		uiIcon.color = Color.gray;
		uiSelect.SetActive(false);
	}

	public void IconSelect()
	{
		uiSelect.SetActive(true);
	}

	public void IconNoneSelect()
	{
		uiSelect.SetActive(false);
	}

	private void OnButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (OnButtonPressedEvent != null)
			OnButtonPressedEvent(_lordSkillId);
	}
}
