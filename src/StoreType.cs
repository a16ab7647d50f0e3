/// <summary>
/// Store kinds 0 to 2, with data as the default value 0.
/// </summary>
public enum StoreType
{
    data = 0,
    google = 1,
    apple = 2,
}
