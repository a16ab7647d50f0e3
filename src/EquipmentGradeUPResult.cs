/// <summary>
/// Result of an equipment grade-up (enchant), kept for the result window: the equipment's enchant
/// count before (SetPostBaseEquipment, taken before the server's values are applied) and after
/// (SetCurrentBaseEquipment), the gold spent and how the grade-up went.
/// </summary>
public class EquipmentGradeUPResult
{
	private InventoryEquipmentData _baseEquipment = null;

	public ResultType resultType { get; set; }
	public int costGold { get; set; }

	public int pastEnchantCount { get; private set; }
	public int currentEnchantCount { get; private set; }

	public InventoryEquipmentData baseEquipment { get { return _baseEquipment; } }

	public bool isEnchanted { get { return currentEnchantCount > pastEnchantCount; } }

	public void Clear()
	{
		_baseEquipment = null;
		resultType = default(ResultType);
		costGold = 0;
		pastEnchantCount = currentEnchantCount = 0;
	}

	/// <summary>
	/// Records the equipment as it was before the grade-up.
	/// </summary>
	public void SetPostBaseEquipment(InventoryEquipmentData equipment)
	{
		_baseEquipment = equipment;
		pastEnchantCount = (equipment != null) ? (int)equipment.enchantCount : 0;
	}

	/// <summary>
	/// Records the equipment as it is after the grade-up.
	/// </summary>
	public void SetCurrentBaseEquipment(InventoryEquipmentData equipment)
	{
		_baseEquipment = equipment;
		currentEnchantCount = (equipment != null) ? (int)equipment.enchantCount : 0;
	}
}
