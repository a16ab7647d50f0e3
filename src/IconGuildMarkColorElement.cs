using System.Globalization;
using UnityEngine;

/// <summary>
/// One colour choice of the guild mark editor (widget prefab): a swatch of the colour code, and a
/// mark on the chosen one. A tap hands the colour code to the editor.
/// </summary>
public class IconGuildMarkColorElement : MonoBehaviour
{
	[SerializeField]
	private UISprite		uiColorSprite = null;
	[SerializeField]
	private GameObject		uiSelectedMark = null;

	private string					_value = string.Empty;
	private System.Action<string>	_onSelect = null;

	void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnClick;
	}

	public void SetData(string colorCode, bool isSelected, System.Action<string> onSelect)
	{
		_value = colorCode;
		_onSelect = onSelect;

		uint rgb;
		if (uiColorSprite != null && uint.TryParse(colorCode, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
			uiColorSprite.color = new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f);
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
