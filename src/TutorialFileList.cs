/// <summary>
/// Tutorial script names; the name of a member is the name of its tutorial file.
/// </summary>
public enum TutorialFileList
{
	StartGameTutorial,
	Selectlordskill,
	UseLordSkill,
	UseMercenary,
	HiredSoldier,
	SetPartyAlfredo,
	SetPartySraca,
	Heroexpcompose,
	Heropotentionupgrade,
	ShopEquipGacha,
	EquipDivert,
	EquipExtract,
	EquipTranscend,
	Expedition,
	NewExpedition,
	LordMasteryUpgrade,
	GuildOpenMenu,
	RaidAttackTeam,
	RaidGuildSkill,
	Laboratory,
	SoulGearEquipment,
	BernaEnterDungeon,
	NeptisTutorial,
	DefenseStart,
}
