/// <summary>
/// Character data that is kept on the device.
/// </summary>
public interface ICharOutDataLocal
{
}
