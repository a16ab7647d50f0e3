/// <summary>
/// Adds a settable aistatemode and an Execute method to the IBasicDataContainer hooks.
/// </summary>
public interface ICharacterAI : IBasicDataContainer, IDataContainer
{
    AIStateMode aistatemode { get; set; }
    void Execute();
}
