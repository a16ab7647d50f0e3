// Stands in for EasyTouch: here the time a touch must be held to count as a long tap.
public static class EasyTouch
{
	public static float longTapTime = 1f;

	public static float GetlongTapTime()
	{
		return longTapTime;
	}
}
