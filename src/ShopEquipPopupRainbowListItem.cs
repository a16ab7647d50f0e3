/*
 * Fills one scroll-list row for an equipment set. Given a set group ID, it reads the set's weapon
 * entry to set the name label, the grade sprite and every weapon icon, and reads the set
 * description for the info label. The ID and the parent window are kept so that a later click on
 * the detail button can open the equipment info popup for that same weapon, drawn one panel depth
 * above the parent.
 */
using UnityEngine;

public class ShopEquipPopupRainbowListItem : cUIScrollListBase
{
	[SerializeField]
	protected UILabel setNameLabel;
	[SerializeField]
	protected UILabel setInfoLabel;
	[SerializeField]
	protected UISprite setSecretGradeImage;
	[SerializeField]
	protected UISprite[] weaponImage;
	[SerializeField]
	protected UIButton setShowDetailButton;
	[SerializeField]
	protected UISprite rateUpSprite;	

	/// <summary>
	/// Written by SetEquipmentInfo and read again by OnClickShowDetail, so the detail popup shows
	/// the set that was last bound to this row.
	/// </summary>
	private int SetGroupID;
	private GameObject parent;

	public bool SetEquipmentInfo( int setGroupID, GameObject parentObject )
	{
		// An invalid ID hides the row and returns false before anything else is written, so the
		// labels keep whatever they showed before.
		if( Global.IsInvalidValue(setGroupID) )
		{
			base.gameObject.SetActive(false);
			return false;
		}
		// Kept only for OnClickShowDetail, which reads its UIPanel depth.
		parent = parentObject;

		// 기본 RateUp 텍스트 노출.
		if( rateUpSprite != null )
		{
			// The rate-up sprite is shown by default on every bind; callers hide it afterwards
			// through rateUpDisplay.
			rateUpSprite.gameObject.SetActive( true );
		}

		SetItemTable setItemTable = SetItemTableManager.GetDataWithValue(0, setGroupID);

		// Index 5 selects the weapon entry of the set, and OnClickShowDetail repeats the same
		// value. The entry must exist, since its fields are read below without a check.
		int setGroupIndex = 5;
		EquipTable weaponTable	= EquipTableManager.GetSetItem(setGroupID, EquipCategory.Weapon,	setGroupIndex);

		SetGroupID = setGroupID;

		UIAtlas atlas = AtlasManager.GetAtlasAsEquipIcon(weaponTable.itemImage);
		if( setSecretGradeImage != null )
		{
			setSecretGradeImage.spriteName = SpriteManager.GetSetEquipSecretGrade((EquipmentSetSecreteGrade)weaponTable.secretegrade);
		}


		SetItemDesc setItemDesc = SetItemDescManager.GetDataWithValue(0, setGroupID);
		if( setItemDesc != null )
		{
			// A set with no description row gets an empty info label instead of keeping older
			// text.
			setInfoLabel.text = setItemDesc.setDesc;
		}
		else
		{
			setInfoLabel.text = string.Empty;
		}

		setNameLabel.text = weaponTable.equipName;
		// Each weapon sprite gets the same atlas and sprite name, so all icons in the row show the
		// one weapon image.
		for( int negative = 0; negative < weaponImage.Length; ++negative )
		{
			weaponImage[negative].atlas = atlas;
			weaponImage[negative].spriteName = weaponTable.itemImage;
		}

		// The row is activated only after every field has been filled.
		base.gameObject.SetActive( true );
		return true;
	}


	/// <summary>
	/// Unlike SetEquipmentInfo, this does not check rateUpSprite for null, so the sprite must be
	/// assigned before it is called.
	/// </summary>
	public void rateUpDisplay( bool value )
	{
		// "현재 레이트업!!" 라벨 노출 여부.
		rateUpSprite.gameObject.SetActive(value);
	} // rateUpDisplay.

	#region Unity Callback.
	protected void Awake()
	{
		string s = StringTableManager.GetString(UIText.EquipSetEffect);
	}

	private void OnEnable()
	{
		// The click handler is added on enable and removed in OnDisable, so it stays attached only
		// while the row is active.
		UIEventListener.Get(setShowDetailButton.gameObject).onClick += OnClickShowDetail;
	}

	private void OnDisable()
	{
		if( setShowDetailButton != null )
		{
			UIEventListener.Get(setShowDetailButton.gameObject).onClick -= OnClickShowDetail;
		}
	}
	#endregion // Unity Callback.




	public void OnClickShowDetail( GameObject go )
	{
		EquipTable weaponTable = EquipTableManager.GetSetItem(SetGroupID, EquipCategory.Weapon, 5);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmenInfoPopup);
		EquipmentInfoPopupGUI npc = GUIManager.instance.GetWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;

		// Only the popup's Z is reset to 0; its X and Y are kept.
		npc.transform.localPosition = new Vector3(npc.transform.localPosition.x, npc.transform.localPosition.y, 0f);
		npc.UpdateDisplay(weaponTable, false);
		if( npc.uiWeaponAlertLabel1 != null )
		{
			npc.uiWeaponAlertLabel1.SetActive(true);
		}

		// parent must have been set by SetEquipmentInfo and must carry a UIPanel. For example, a
		// parent depth of 20 gives the popup depth 21.
		npc.GetComponent<UIPanel>().depth = parent.GetComponent<UIPanel>().depth + 1;	// 다른 레어팝업에서도 보여진다고 하여 한단계 더 올려줌.
	}
}
