/// <summary>
/// Holds one chat error code, LoginFail, with value -22.
/// </summary>
public enum ChattingErrorCode : int
{
    LoginFail = -22
}
