/// <summary>
/// Character data that is sent out of the battle (to the server or to other screens).
/// </summary>
public interface ICharOutData
{
}
