/// <summary>
/// Days of the week, numbered from Monday as 0 to Sunday as 6.
/// </summary>
public enum DailyNameType
{
	Monday,
	TuseDay,
	Wednesday,
	Thursday,
	Friday,
	Saturday,
	Sunday,
}
