namespace ENUM
{
	/// <summary>
	/// Kind of item a mail carries, sent as its int value.
	/// </summary>
	public enum MAIL_ITEM_TYPE
	{
		NONE = 0,
		FRIEND_POINT,
	}
}
