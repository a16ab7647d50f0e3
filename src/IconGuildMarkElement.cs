using UnityEngine;

/// <summary>
/// One mark choice of the guild mark editor (widget prefab): the mark or edge sprite, and a mark
/// on the chosen one. A tap hands the sprite name to the editor.
/// </summary>
public class IconGuildMarkElement : MonoBehaviour
{
	[SerializeField]
	private UISprite		uiMarkSprite = null;
	[SerializeField]
	private GameObject		uiSelectedMark = null;

	private string					_value = string.Empty;
	private System.Action<string>	_onSelect = null;

	void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnClick;
	}

	public void SetData(string spriteName, bool isSelected, System.Action<string> onSelect)
	{
		_value = spriteName;
		_onSelect = onSelect;

		if (uiMarkSprite != null)
			uiMarkSprite.spriteName = spriteName;
		if (uiSelectedMark != null)
			uiSelectedMark.SetActive(isSelected);
	}

	void OnClick(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (_onSelect != null)
			_onSelect(_value);
	}
}
