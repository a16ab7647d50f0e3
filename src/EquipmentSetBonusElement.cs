/*
 * Draws one row of the set-bonus list. It shows an equipped-item count, reads the AP bonus for
 * that count from the set-bonus table into the localized effect text, and sets the row's On/Off
 * marker.
 */
using UnityEngine;

public class EquipmentSetBonusElement : cUIScrollListBase
{
	[SerializeField] UILabel uiCountLabel;
	[SerializeField] UILabel uiSetBonusDesc;
	[SerializeField] SpriteOnOff uiSetOnOff;
	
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

	public void UpdateDisplay(int count, ButtonState isSetApply)
	{
		uiCountLabel.text = count.ToString();

		string apValue = string.Empty;
		EquipSetBonusTable table = EquipSetBonusTableManager.GetDataWithValue(EquipSetBonusTable.KeyName.equipCount, count);
		
		// When no table row matches the count, the placeholder is filled with an empty string
		// rather than a number.
		if(null != table)
			apValue = table.apBonus.ToString();

		uiSetBonusDesc.text = string.Format(StringTableManager.GetString(UIText.EquipSetBounusEffect), apValue);

		uiSetOnOff.state = isSetApply;
									
	}
		
}
