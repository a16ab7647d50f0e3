/// <summary>
/// What a text input popup edits; passed on as an int with the guild notice events.
/// </summary>
public enum NickNameInputType
{
	NickName = 0,
	EditGuildNotice,
	EditGuildIntroduce,
}
