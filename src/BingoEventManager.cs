/*
 * Holds one shared set of bingo event values (event code, level, line, a data string and a
 * first-time flag) plus a table of background colors, one per bingo level. Callers reach the
 * single object through the static instance property, and every setter stores its value as given
 * with no checks.
 */
using UnityEngine;

public class BingoEventManager {

	private static readonly BingoEventManager _instance = new BingoEventManager();

	public int eventCode 
	{ 
		get { return _eventCode; }
		set { _eventCode = value; }
	}

	public int level 
	{ 
		get { return _level; }
		set{_level = value;}
	}

	public int line 
	{ 
		get { return _line; }
		set{_line = value;}
	}

	public string data 
	{ 
		get { return _data; }
		set{_data = value;} 
	}

	public bool isFirst 
	{
		get { return _isFirst; }
		set {_isFirst = value;}
	} 

	/// <summary>
	/// MaxBingoLevel sizes bgColor, so any level used as an index into it must stay in 0 to 11.
	/// </summary>
	public const int MaxBingoLevel = 12;
	public const int MaxLineNum = 12;
	public const int MaxCheckInLineNum = 5;
	public const int MaxCheckNum = 25;

	public Color[] bgColor;

	private int _eventCode;
	private int _level;
	private int _line;
	private string _data;
	/// <summary>
	/// Starts true, so the first read of isFirst reports true until a caller sets it otherwise.
	/// </summary>
	private bool _isFirst = true;

	/// <summary>
	/// The private constructor runs only for the static _instance field.
	/// </summary>
	BingoEventManager()	{
	
		bgColor = new Color[MaxBingoLevel];

		bgColor[0] = new Color( 140/255f, 103/255f, 76/255f );
		bgColor[1] = new Color( 94/255f, 140/255f, 77/255f );
		bgColor[2] = new Color( 88/255f, 121/255f, 159/255f );
		bgColor[3] = new Color( 175/255f, 84/255f, 79/255f );
		bgColor[4] = new Color( 195/255f, 121/255f, 146/255f );
		bgColor[5] = new Color( 199/255f, 117/255f, 103/255f );

		// Entries 6 to 11 repeat the RGB values of 0 to 5, so the palette cycles every six levels;
		// for example, level 7 gets the same color as level 1.
		bgColor[6] = new Color( 140/255f, 103/255f, 76/255f );
		bgColor[7] = new Color( 94/255f, 140/255f, 77/255f );
		bgColor[8] = new Color( 88/255f, 121/255f, 159/255f );
		bgColor[9] = new Color( 175/255f, 84/255f, 79/255f );
		bgColor[10] = new Color( 195/255f, 121/255f, 146/255f );
		bgColor[11] = new Color( 199/255f, 117/255f, 103/255f );
	}


	public static BingoEventManager instance{ 
		
		get {return _instance;}
	}

}
