/*
 * Shows one stat line. UpdateStat sets the label and the on/off sprite, which defaults to Off. All
 * lifecycle methods are empty.
 */
using UnityEngine;

public class StatWithPotenInDetailGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel _uiStat;
	protected UILabel uiStat { get { return _uiStat; } }
	[SerializeField]
	private SpriteOnOff _uiOnOff;
	protected SpriteOnOff uiOnOff { get { return _uiOnOff; } }

	void Awake()
	{
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void Start()
	{
	}

	void OnDestroy()
	{
	}

	public void UpdateStat(string stat, ButtonState potential = ButtonState.Off)
	{
		uiStat.text = stat;
		uiOnOff.state = potential;
	}
}
