/// <summary>
/// Two text window kinds, mini dialogue at 0 and empty dialogue at 1.
/// </summary>
public enum TextWindowType : byte
{
    MiniDialogue = 0,
    EmptyDialogue = 1
}
