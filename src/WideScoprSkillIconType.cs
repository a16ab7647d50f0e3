/// <summary>
/// Byte-backed menu kinds, with LordMenu at zero and GuildMenu at one.
/// </summary>
public enum WideScoprSkillIconType : byte
{
	LordMenu,
	GuildMenu,
}
