using UnityEngine;

/// <summary>
/// Stat panel of the character detail popup: hp and mp of a character on the map, or of a
/// creature given by data id. Its detail popup and the skill panel's popup exclude each other.
/// </summary>
public class CharacterDetailStatGUI : MonoBehaviour
{
	public delegate void OnDetailPopupOpenHandler(bool isOpen);
	public event OnDetailPopupOpenHandler OnDetailPopupOpenEvent;
	
	[SerializeField]
	private UILabel uiName = null;
	[SerializeField]
	private UILabel uiHp = null;
	[SerializeField]
	private UILabel uiMp = null;
	[SerializeField]
	private GameObject uiStatDetailPopup = null;
	
	#region Property
	public Character owner { get; private set; }
	public int dataID { get; private set; }
	public CharacterType characterType { get; private set; }
	public bool isDetailPopupOpen { get; private set; }
	#endregion
	
	public void UpdateDisplay(Character target)
	{
		owner = target;
		dataID = -1;
		characterType = (target != null) ? target.characterType : CharacterType.None;
		
		if (target == null) return;
		
		SetText(uiName, target.creatureName);
		if (target.stats != null)
		{
			SetText(uiHp, string.Format("{0}/{1}", target.stats.hp, target.stats.maxHp));
			SetText(uiMp, string.Format("{0}/{1}", target.stats.mp, target.stats.maxMp));
		}
	}
	
	/// <summary>
	/// A creature outside the battle: only what the data gives is shown.
	/// </summary>
	public void UpdateDisplay(int dataID, CharacterType type)
	{
		owner = null;
		this.dataID = dataID;
		this.characterType = type;
		
		SetText(uiHp, string.Empty);
		SetText(uiMp, string.Empty);
	}
	
	/// <summary>
	/// Another panel opened or closed its popup: this panel's popup closes either way.
	/// </summary>
	public void OpenOtherDetailPopup(bool isOpen)
	{
		isDetailPopupOpen = false;
		if (uiStatDetailPopup != null) uiStatDetailPopup.SetActive(false);
	}
	
	private static void SetText(UILabel label, string text)
	{
		if (label != null) label.text = text;
	}
}
