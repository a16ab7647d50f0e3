/// <summary>
/// One board post as the client keeps it: the fields of the server's BoardContents, plus whether it
/// is shown in the best-post list. Update takes a newer copy of the same post.
/// </summary>
public class BoardBaseContent
{
	private long _idx;
	private int _like;
	private long _lordIdx;
	private string _nickName = string.Empty;
	private string _content = string.Empty;
	private BoardState _state = BoardState.Normal;
	private bool _isBestContent;

	public long idx { get { return _idx; } }
	public int like { get { return _like; } }
	public long lordIdx { get { return _lordIdx; } }
	public string nickName { get { return _nickName; } }
	public string content { get { return _content; } }
	public BoardState state { get { return _state; } }
	public bool isBestContent { get { return _isBestContent; } }

	public BoardBaseContent(BoardContents rawContent, bool isBestContent = false)
	{
		Update(rawContent, isBestContent);
	}

	public void Update(BoardContents rawContent, bool isBestContent = false)
	{
		_isBestContent = isBestContent;

		if (rawContent == null)
			return;

		_idx = rawContent.idx;
		_like = rawContent.like;
		_lordIdx = rawContent.lord_idx;
		_nickName = rawContent.nick_name ?? string.Empty;
		_content = rawContent.content ?? string.Empty;
		_state = rawContent.state;
	}
}
