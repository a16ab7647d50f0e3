/// <summary>
/// Result values of a message box under the names some windows use.
/// </summary>
public static class MessageBoxReturnValue
{
	public const MessageBoxResultType OK = MessageBoxResultType.OK;
}
