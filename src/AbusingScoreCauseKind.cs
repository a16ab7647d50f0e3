/// <summary>
/// Why an abusing score was added to the stat change log.
/// </summary>
public enum AbusingScoreCauseKind : byte
{
	Unknown = 0,
}
