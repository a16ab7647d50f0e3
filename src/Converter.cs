/*
 * Maps movement tile types to the damage they inflict, and kill damage classes to score classes.
 * Values not listed fall back to Normal damage or a NormalKill score.
 */
using System;

public static class Converter
{
	public static DamageType ToDamageType(MovingType movingType)
	{
		switch(movingType)
		{
		case MovingType.Glacier:
			return DamageType.DamageOnGlacierTile;
		case MovingType.Thornbush:
			return DamageType.DamageOnThornbushTile;
		case MovingType.Lava:
			return DamageType.DamageOnLavaTile;
		case MovingType.Poison:
			return DamageType.DamageOnPoisonTile;
		case MovingType.SuddenDeath:
			return DamageType.DamageOnSuddenDeathTile;
		}
		
		// Reached by every moving type without a hazard case, e.g. Land, Water or Sky.
		return DamageType.Normal;
	}
	
	public static ScoreType ToScoreType(DamageAmountType amountType)
	{
		switch(amountType)
		{
		case DamageAmountType.OverKill:
			return ScoreType.OverKill;
			
		case DamageAmountType.OneKill:
			return ScoreType.OneKill;
		}
		
		return ScoreType.NormalKill;
	}
}
