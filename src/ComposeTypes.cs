/// <summary>
/// Compose kinds numbered from zero, covering creature, equipment, expedition, PVP, skill, dungeon,
/// box and soul gear steps, with None last at 22.
/// </summary>
public enum ComposeTypes
{
	CreaturePotentialUpgrade = 0,
	CreatureEXP,
	CreatureRebirth,
	EquipmentGradeUP,
	EquipmentSmelt,
	EquipmentOptionChange,
	ExpeditionLevelUp,
	OptainCreature,
	PVPLeftFirstAttack,
	PVPLeftFirstAttack2,
	PVPRightFirstAttack,
	PVPRightFirstAttack2,
	SkillLevelUp,
	HiddenDungeon,
	EquipmentDisAssembly,
	CoocooBoxOpen,
    EquipAssembleStone,
	EquipDivertLeft,
	EquipDivertRight,
	EquipDivertResult,
	EquipTranscend,
	SoulGearSummon,
	None,
}
