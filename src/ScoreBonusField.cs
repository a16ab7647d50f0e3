/// <summary>
/// Field numbers of the score bonus table (GetValueAtIndex order).
/// </summary>
public enum ScoreBonusField
{
	Grade,
	Bonus,
}
