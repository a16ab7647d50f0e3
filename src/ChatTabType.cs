/// <summary>
/// Chat tabs: None is -1, so Common is 0 and Max is 3.
/// </summary>
public enum ChatTabType : int
{
    None = -1,
    Common,
    Guild,
    Newbie,
    Max,
}
