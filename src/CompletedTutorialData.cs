/// <summary>
/// One tutorial completion flag, with an enum naming its only field.
/// </summary>
public enum CompletedTutoDataName : byte
{
    isClear = 0
}

public struct CompletedTutorialData
{
    public bool isClear;
}
