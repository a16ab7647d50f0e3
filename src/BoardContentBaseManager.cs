using System.Collections.Generic;

/// <summary>
/// Posts of comment boards, kept per board code: best posts and normal posts, and the id from
/// which the next page is read. The dungeon and hero boards each keep one instance.
/// </summary>
public class BoardContentBaseManager
{
	private Dictionary<string, List<BoardBaseContent>> _boardContents = new Dictionary<string, List<BoardBaseContent>>();
	private Dictionary<string, long> _nextBoardContentIds = new Dictionary<string, long>();

	public void Clear()
	{
		_boardContents.Clear();
		_nextBoardContentIds.Clear();
	}

	/// <summary>
	/// All posts of a board, best posts first; an empty list for an unknown board.
	/// </summary>
	public List<BoardBaseContent> GetBoardContents(string boardCode)
	{
		List<BoardBaseContent> contents = null;
		if (string.IsNullOrEmpty(boardCode) || _boardContents.TryGetValue(boardCode, out contents) == false)
			return new List<BoardBaseContent>();

		return contents;
	}

	public bool HasBoardContents(string boardCode)
	{
		return string.IsNullOrEmpty(boardCode) == false && _boardContents.ContainsKey(boardCode);
	}

	/// <summary>
	/// The stored post with this id and the same best flag, or null.
	/// </summary>
	public BoardBaseContent GetBoardContent(string boardCode, long boardContentId, bool isBestContent = false)
	{
		List<BoardBaseContent> contents = GetBoardContents(boardCode);
		for (int i = 0; i < contents.Count; ++i)
		{
			if (contents[i] == null)
				continue;

			if (contents[i].idx == boardContentId && contents[i].isBestContent == isBestContent)
				return contents[i];
		}
		return null;
	}

	/// <summary>
	/// Every stored copy of a post, best and normal.
	/// </summary>
	public List<BoardBaseContent> FindBoardContents(string boardCode, long boardContentId)
	{
		return GetBoardContents(boardCode).FindAll(e => e != null && e.idx == boardContentId);
	}

	public void AddBoardContent(string boardCode, BoardBaseContent boardContent)
	{
		if (string.IsNullOrEmpty(boardCode) || boardContent == null)
			return;

		List<BoardBaseContent> contents = null;
		if (_boardContents.TryGetValue(boardCode, out contents) == false)
		{
			contents = new List<BoardBaseContent>();
			_boardContents.Add(boardCode, contents);
		}
		contents.Add(boardContent);
	}

	/// <summary>
	/// Removes every copy of the post, best and normal.
	/// </summary>
	public void RemoveBoardContent(string boardCode, long boardContentId)
	{
		List<BoardBaseContent> contents = null;
		if (string.IsNullOrEmpty(boardCode) || _boardContents.TryGetValue(boardCode, out contents) == false)
			return;

		contents.RemoveAll(e => e == null || e.idx == boardContentId);
	}

	/// <summary>
	/// -1 means there is no further page.
	/// </summary>
	public void SetNextBoardContentId(string boardCode, long nextBoardContentId)
	{
		if (string.IsNullOrEmpty(boardCode))
			return;

		_nextBoardContentIds[boardCode] = nextBoardContentId;
	}

	/// <summary>
	/// 0 for a board not read yet, which reads the first page; -1 when every page is read.
	/// </summary>
	public long GetNextBoardContentId(string boardCode)
	{
		long nextId = 0;
		if (string.IsNullOrEmpty(boardCode) || _nextBoardContentIds.TryGetValue(boardCode, out nextId) == false)
			return 0;

		return nextId;
	}

	/// <summary>
	/// Best posts first, then newer posts (higher id) first; a repeated post with the same best
	/// flag is kept once.
	/// </summary>
	public void SortAndDistinct(string boardCode)
	{
		List<BoardBaseContent> contents = null;
		if (string.IsNullOrEmpty(boardCode) || _boardContents.TryGetValue(boardCode, out contents) == false)
			return;

		List<BoardBaseContent> distinct = new List<BoardBaseContent>();
		for (int i = 0; i < contents.Count; ++i)
		{
			BoardBaseContent content = contents[i];
			if (content == null)
				continue;

			if (distinct.Exists(e => e.idx == content.idx && e.isBestContent == content.isBestContent))
				continue;

			distinct.Add(content);
		}

		distinct.Sort((lhs, rhs) =>
		{
			if (lhs.isBestContent != rhs.isBestContent)
				return lhs.isBestContent ? -1 : 1;

			return rhs.idx.CompareTo(lhs.idx);
		});

		_boardContents[boardCode] = distinct;
	}
}
