/// <summary>
/// Values of the region table's byte fields.
/// </summary>
public static class RegionTable
{
	/// <summary>
	/// Region type values; EVENT follows the last value of RegionType.
	/// </summary>
	public static class Type
	{
		public const byte NORMAL = (byte)RegionType.Normal;
		public const byte TUTORIAL = (byte)RegionType.Tutorial;
		public const byte EVENT = (byte)RegionType.Count;
	}
}
