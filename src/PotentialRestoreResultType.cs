/// <summary>
/// Two-valued restore result: RestoreNonExist is 0 and RestoreExist is 1.
/// </summary>
public enum PotentialRestoreResultType
{
	RestoreNonExist,
	RestoreExist
}
