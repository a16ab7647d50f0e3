/// <summary>
/// Message box result values grouped as MessageBoxResultData.Type, the same values as
/// MessageBoxResultType.
/// </summary>
public static class MessageBoxResultData
{
	public static class Type
	{
		public const MessageBoxResultType OK = MessageBoxResultType.OK;
		public const MessageBoxResultType Cancel = MessageBoxResultType.Cancel;
		public const MessageBoxResultType Close = MessageBoxResultType.Close;
	}
}
