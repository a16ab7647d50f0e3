/// <summary>
/// Keeps the result of the last item or hero transformation (level-up, upgrade, rebirth,
/// disassembly, grade-up, smelt, transcend) from the server reply until its result window has
/// shown it. One result object of each kind lives as long as the program and is filled anew each
/// time.
/// </summary>
public class ItemTransfromResultContainer
{
	private static readonly ItemTransfromResultContainer _instance = new ItemTransfromResultContainer();

	private ItemTransfromResultContainer()
	{
		creatureEXPResult = new CreatureEXPResult();
		creatureUpgradeResult = new CreatureUpgradeResult();
		creatureRebirthResult = new CreatureRebirthResult();
		equipmentDisAssemblyResult = new EquipmentDisAssemblyResult();
		equipmentGradeUPResult = new EquipmentGradeUPResult();
		equipmentSmeltResult = new EquipmentSmeltResult();
		equipmentTranscendResult = new EquipmentTranscendResult();
	}

	public static ItemTransfromResultContainer instance
	{
		get { return _instance; }
	}

	public CreatureEXPResult creatureEXPResult { get; set; }

	public CreatureUpgradeResult creatureUpgradeResult { get; set; }

	public CreatureRebirthResult creatureRebirthResult { get; set; }

	public EquipmentDisAssemblyResult equipmentDisAssemblyResult { get; set; }

	public EquipmentGradeUPResult equipmentGradeUPResult { get; set; }

	public EquipmentSmeltResult equipmentSmeltResult { get; set; }

	public EquipmentTranscendResult equipmentTranscendResult { get; set; }
}
