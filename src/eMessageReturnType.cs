/// <summary>
/// Other name of the message box results, for callers that compare MessageBoxResult.resultType.
/// </summary>
public static class eMessageReturnType
{
	public const MessageBoxResultType OK = MessageBoxResultType.OK;
	public const MessageBoxResultType Cancel = MessageBoxResultType.Cancel;
	public const MessageBoxResultType Close = MessageBoxResultType.Close;
}
