/// <summary>
/// Yes/no flag sent as an int (do_flag, sub_do_flag).
/// </summary>
public enum NormalYN
{
	No = 0,
	Yes = 1,
}
