using System.Globalization;
using UnityEngine;

/// <summary>
/// Small guild flag: a mark and an edge sprite, each tinted with a colour code. The mark data is
/// the four strings GameRule.ParsingGuildMark gives: mark, mark colour, edge, edge colour.
/// </summary>
public class PortraitIconAsGuildFlagSmall : WindowGUI
{
	#region variables
	[SerializeField]
	private UISprite uiMarkSprite = null;
	[SerializeField]
	private UISprite uiEdgeSprite = null;
	#endregion variables

	#region private variable
	private string[] _markData = null;
	#endregion private variable

	public string[] markData
	{
		get
		{
			return _markData;
		}
	}

	#region public methods
	public void UpdateGuildMark(string[] data)
	{
		if (data == null || data.Length < 4)
			return;

		_markData = data;

		if (uiMarkSprite != null)
		{
			uiMarkSprite.spriteName = data[0];
			uiMarkSprite.color = ParseColorCode(data[1]);
		}

		if (uiEdgeSprite != null)
		{
			uiEdgeSprite.spriteName = data[2];
			uiEdgeSprite.color = ParseColorCode(data[3]);
		}
	}

	/// <summary>
	/// The shown mark as the two values the server keeps: panel (mark row and mark colour row)
	/// and logo (edge row and edge colour row), each row 1-based in the mark table and packed as
	/// row &lt;&lt; 6 | colour row. Null when no mark is shown or a part is not in the table.
	/// </summary>
	public short[] GetMarkdServerData()
	{
		if (_markData == null || _markData.Length < 4)
			return null;

		int mark = FindMarkRow(_markData[0], 0);
		int markColor = FindMarkRow(_markData[1], 1);
		int edge = FindMarkRow(_markData[2], 2);
		int edgeColor = FindMarkRow(_markData[3], 1);

		if (mark <= 0 || markColor <= 0 || edge <= 0 || edgeColor <= 0)
			return null;

		short[] result = new short[2];
		result[0] = (short)((mark << 6) | markColor);
		result[1] = (short)((edge << 6) | edgeColor);
		return result;
	}
	#endregion public methods

	#region private methods
	// part 0 : mark, 1 : colour, 2 : edge. Returns the 1-based row, or 0.
	private static int FindMarkRow(string value, int part)
	{
		if (string.IsNullOrEmpty(value))
			return 0;

		MarkTable[] rows = MarkTableManager.instance.data;
		for (int i = 0; i < rows.Length; ++i)
		{
			if (rows[i] == null)
				continue;

			string rowValue = (part == 0) ? rows[i].mark : (part == 1) ? rows[i].colorCode : rows[i].edge;
			if (string.Equals(rowValue, value))
				return i + 1;
		}

		return 0;
	}

	// "RRGGBB" or "RRGGBBAA", with or without '#'. Anything else gives white.
	private static Color ParseColorCode(string code)
	{
		if (string.IsNullOrEmpty(code))
			return Color.white;

		string hex = code.Trim().TrimStart('#');
		uint value;
		if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
			return Color.white;

		if (hex.Length == 6)
			value = (value << 8) | 0xFF;

		return new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
	}
	#endregion private methods
}
