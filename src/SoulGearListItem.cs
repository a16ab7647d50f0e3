using UnityEngine;

/// <summary>
/// One soul gear entry of the soul gear list (widget prefab): its name, whether the hero wears it,
/// and a touch that selects it.
/// </summary>
public class SoulGearListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel			uiName;
	[SerializeField]
	private SpriteOnOff		uiWeared;

	private SoulGearTable	_data = null;

	private void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnClickSelect;
	}

	public void UpdateDisplay(SoulGearTable soulGear, bool isWeared)
	{
		_data = soulGear;
		if (uiName != null)
			uiName.text = soulGear.name;
		if (uiWeared != null)
			uiWeared.state = isWeared ? ButtonState.On : ButtonState.Off;
	}

	private void OnClickSelect(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.SoulGearEvent(SoulGearEvent.SelectSoulGear, _data.soulgearId, -1L);
	}
}
