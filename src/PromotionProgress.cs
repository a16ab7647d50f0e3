/// <summary>
/// None is -1, so Blocked is 0, Ongoing is 1 and Max is 2.
/// </summary>
public enum PromotionProgress
{
	None = -1,
	Blocked,
	Ongoing,
	Max
}
