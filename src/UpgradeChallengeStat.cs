/// <summary>
/// Byte-backed stats with NONE at zero, AP at one and CADR at ten.
/// </summary>
public enum UpgradeChallengeStat : byte
{
	NONE,
	
	AP,
	MP_REGEN,
	MOVE_POINT,
	DR,
	DGR,
	MASTERY,
	
	CR,
	HR,
	CAR,
	CADR,
};
