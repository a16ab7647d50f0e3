/// <summary>
/// Events raised on the creature inventory, and the reward kinds a rebirth grade and level unlock.
/// </summary>
public enum CreatureInventoryEventType
{
	None,
	Rebirth,
	ComposeEXP,
	ExpeditionReward,
	OptainHeroFromGene,
	OpenFirstSkill,
	OpenSecondSkill,
	OpenThirdSkill,
	OpenPassiveSkill,
	OpenLoveC2,
	OpenLoveC3,
	PotentialUpgrade,
	PotentialFailUpgrade,
	PotentialUpgradeSelect,
	PotentialUpgradeRollback,
	UpgradePotentialSlot,
	UpdateSoulGearEquip,
	UnlockPotentialSlot,
}
