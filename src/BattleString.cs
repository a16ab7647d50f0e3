/// <summary>
/// Battle string identifiers numbered from zero, with ConfirmEndTurn at 0 and each later name one
/// higher. Inserting a name in the middle shifts every value after it, so any stored or mapped
/// numbers would then point at other strings.
/// </summary>
public enum BattleString
{
    ConfirmEndTurn = 0,
    TakeSkillFromTile,
	AutoPlayStart,
	AutoPlayEnd,
	AlramLastTurn,
    LackMana,
    LackHp,
    CantAutoPlay,
	CantAutoPlayInSubMissionDungeon,
	OnlyAutoPlayInPVP,
	CantMenuButtonsInTutorialMap,
	CantTopMenuButtonOnLordSkill,
	CantLordSkillOnAutoPlay,
	ReserveLordSkillOnAutoPlay,
	CancelLordSkillOnAutoPlay,
	ReserveTagCharacter,
	CancelReserveTagCharacter,
    RevivalCharacter,
    TurnOverMissionFail,
	ChangePreSpawnCharacter,
	ChangeMercenaryAfterEndTurn,
	CannotUsePortalTileBlock,
	CannotUsePortalLinkedBlock,
	CancelMercenaryPreCharacterRespawn,
	TutorialSkipContents,
	TutorialButtonTitle,
	TutorialDetailBox,
	NoTileLordCharacterSpawnTile,
	TurnOverMissionAllAlive,
	TurnOverMissionOneAlive,
	ReserveGuildSkillOnAutoPlay,
	CancelGuildSkillOnAutoPlay,
}
