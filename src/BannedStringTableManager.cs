/*
 * Checks and masks banned words in player text using tables loaded from asset bundles. The English
 * table always applies, and for Korean, Japanese or Chinese one more table is chosen from
 * GameConfig's language. IsHaveBannedString reports the first entry whose masked result differs
 * from the message. FilterByBannedAsLanguage chains every applicable entry through
 * FilterBannedString and returns the masked text. The class also lazily loads and holds the Korean
 * table, with lookups by index or field value and a JSON copy cached through ES2.
 */
using UnityEngine;
using System;
using System.Text;
using System.Text.RegularExpressions;

public class BannedStringTableManager : ScriptableObject
{
    /// <summary>
    /// Detection runs the masking filter and checks whether anything changed, so a match is any
    /// entry the filter would replace. Entries are tested in table order and the search stops at
    /// the first hit, which is returned through bannedString; with no hit, bannedString is empty
    /// and the result is false. An entry with empty text never reports, because its pattern matches
    /// only zero-length positions and replaces them with an empty mask.
    /// </summary>
    public static bool IsHaveBannedString(string message, out string bannedString)
    {
        // Reassigning the parameter leaves the caller's string untouched, since strings are
        // immutable and the parameter is passed by value.
        message = message.ToLower();
        string filteredString = string.Empty;

        foreach(BannedStringTableEnglish bannedData in BannedStringTableEnglishManager.instance.data)
        {
            filteredString = FilterBannedString(message, bannedData.text);
            if (filteredString.Equals(message) == false)
            {
                bannedString = bannedData.text;
                return true;
            }
        }

		// At most one language table joins the English one; any other language is checked against
		// the English table alone.
		VALRITOLanguage language = GameConfig.instance.language;
		if (language == VALRITOLanguage.Korean)
		{
			foreach (BannedStringTable bannedData in BannedStringTableManager.instance.data)
			{
				filteredString = FilterBannedString(message, bannedData.text);
				if (filteredString.Equals(message) == false)
				{
					bannedString = bannedData.text;
					return true;
				}
			}
		}
		else if (language == VALRITOLanguage.Japanese)
		{
			foreach (BannedStringTableJapanese bannedData in BannedStringTableJapaneseManager.instance.data)
			{
				filteredString = FilterBannedString(message, bannedData.text);
				if (filteredString.Equals(message) == false)
				{
					bannedString = bannedData.text;
					return true;
				}
			}
		}
		else if (language == VALRITOLanguage.Chinese)
		{
			foreach (BannedStringTableChinese bannedData in BannedStringTableChineseManager.instance.data)
			{
				filteredString = FilterBannedString(message, bannedData.text);
				if (filteredString.Equals(message) == false)
				{
					bannedString = bannedData.text;
					return true;
				}
			}
		}

        bannedString = string.Empty;
        return false;
    }

    /// <summary>
    /// Escapes regex metacharacters so an entry matches literally, for example "a.b" becomes "a\.b"
    /// and no longer matches "axb". The backslash must be replaced first; done later, it would
    /// double the backslashes just added for the other characters.
    /// </summary>
    public static string ReplaceRexReservationCharacter(string text)
    {
        string returnText = text;
        returnText = returnText.Replace(@"\", @"\\");
        returnText = returnText.Replace("^", @"\^");
        returnText = returnText.Replace("$", @"\$");
        returnText = returnText.Replace(".", @"\.");
        returnText = returnText.Replace("*", @"\*");
        returnText = returnText.Replace("+", @"\+");
        returnText = returnText.Replace("?", @"\?");
        returnText = returnText.Replace("=", @"\=");
        returnText = returnText.Replace("!", @"\!");
        returnText = returnText.Replace(":", @"\:");
        returnText = returnText.Replace("|", @"\|");
        returnText = returnText.Replace("/", @"\/");
        returnText = returnText.Replace("(", @"\(");
        returnText = returnText.Replace(")", @"\)");
        returnText = returnText.Replace("[", @"\[");
        returnText = returnText.Replace("]", @"\]");
        returnText = returnText.Replace("{", @"\{");
        returnText = returnText.Replace("}", @"\}");
        return returnText;
    }

    /// <summary>
    /// Masks whole-word matches with one asterisk per character, so "abc" becomes "***". The \b
    /// anchors mean a word that starts or ends in punctuation only matches next to a word
    /// character. An edge that is a Japanese or Chinese character gets no anchor, since those
    /// scripts are written without spaces.
    /// </summary>
    private static string FilterBannedString(string message, string bannedString)
    {
        string regexBannedString = ReplaceRexReservationCharacter(bannedString);
        // For "abc" both anchors are \b, giving \babc\b, so "xabc abc" becomes "xabc ***". Hangul
        // falls outside IsCjkCharacter's ranges, so Korean entries keep both anchors, and an entry
        // followed directly by another Hangul syllable does not match.
        string startAnchor = (bannedString.Length > 0 && IsCjkCharacter(bannedString[0])) ? string.Empty : @"\b";
        string endAnchor = (bannedString.Length > 0 && IsCjkCharacter(bannedString[bannedString.Length - 1])) ? string.Empty : @"\b";
        regexBannedString = string.Format(@"{1}{0}{2}", regexBannedString, startAnchor, endAnchor);

        StringBuilder filterString = new StringBuilder();
        for (int i = 0; i < bannedString.Length; ++i)
        {
            filterString.Append("*");
        }

        return Regex.Replace(message, regexBannedString, filterString.ToString(), RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Covers the Unicode blocks for hiragana and katakana, CJK unified ideographs including
    /// extension A, CJK compatibility ideographs, and halfwidth katakana; Hangul and fullwidth
    /// Latin lie outside.
    /// </summary>
    private static bool IsCjkCharacter(char c)
    {
        return (c >= '\u3040' && c <= '\u30FF')
            || (c >= '\u3400' && c <= '\u9FFF')
            || (c >= '\uF900' && c <= '\uFAFF')
            || (c >= '\uFF66' && c <= '\uFF9F');
    }

    /// <summary>
    /// Keeps the message's original case and masks every applicable entry instead of stopping at
    /// the first. Each pass takes the previous pass's output, so text already masked shows as
    /// asterisks to later entries. Entries whose chat field is 1 are skipped here, though
    /// IsHaveBannedString still tests them.
    /// </summary>
    public static string FilterByBannedAsLanguage(string message)
    {
        string filteringMessage = message;
        foreach(BannedStringTableEnglish bannered in BannedStringTableEnglishManager.instance.data)
        {
            if (bannered.chat == 1)
                continue;
            filteringMessage = FilterBannedString(filteringMessage, bannered.text);
        }

        VALRITOLanguage language = GameConfig.instance.language;
        if (language == VALRITOLanguage.Korean)
        {
            foreach (BannedStringTable bannered in BannedStringTableManager.instance.data)
            {
                if (bannered.chat == 1)
                    continue;

                filteringMessage = FilterBannedString(filteringMessage, bannered.text);
            }
        }
        else if (language == VALRITOLanguage.Japanese)
        {
            foreach (BannedStringTableJapanese bannered in BannedStringTableJapaneseManager.instance.data)
            {
                if (bannered.chat == 1)
                    continue;

                filteringMessage = FilterBannedString(filteringMessage, bannered.text);
            }
        }
        else if (language == VALRITOLanguage.Chinese)
        {
            foreach (BannedStringTableChinese bannered in BannedStringTableChineseManager.instance.data)
            {
                if (bannered.chat == 1)
                    continue;

                filteringMessage = FilterBannedString(filteringMessage, bannered.text);
            }
        }

        return filteringMessage;
    }

    /// <summary>
    /// Shared by all static accessors; stays null until a load succeeds.
    /// </summary>
    private static BannedStringTableManager _instance = null;

    [SerializeField]
    private BannedStringTable[] _data = new BannedStringTable[0];
    public BannedStringTable[] data { get { return _data; } }

    public static BannedStringTableManager instance
    {
        get
        {
            return BannedStringTableManager.LoadInstance();
        }
    }

    /// <summary>
    /// A null result from the asset-bundle load leaves _instance null, so the next access tries
    /// again.
    /// </summary>
    private static BannedStringTableManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "bannedstringtable");
            _instance = ResourceManager.LoadResourceFromAssetBundle<BannedStringTableManager>(assetPath, "bannedstringtable");
        }

        return _instance;
    }

    /// <summary>
    /// Returns null for an index outside 0 to Length - 1 instead of throwing.
    /// </summary>
    public static BannedStringTable GetDataAtIndex(int index)
    {
        if (index >= 0 && index < BannedStringTableManager.instance.data.Length)
            return BannedStringTableManager.instance.data[index];

        return null;
    }

    /// <summary>
    /// Compares string forms, so an int 5 finds a row whose field holds 5 or "5"; the first such
    /// row in table order wins, otherwise null.
    /// </summary>
    public static BannedStringTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (BannedStringTable crs in BannedStringTableManager.instance.data)
        {
            object currentData = crs.GetValueAtIndex(fieldNo);
            if (currentData.ToString() == value.ToString())
                return crs;
        }

        return null;
    }

    /// <summary>
    /// Uses the same comparison as GetDataWithValue but returns the position, skips null rows, and
    /// gives -1 when nothing matches.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        BannedStringTable[] data = BannedStringTableManager.instance.data;
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == null) continue;
            object currentData = data[i].GetValueAtIndex(fieldNo);
            if (currentData.ToString() == value.ToString())
                return i;
        }

        return -1;
    }

    public void SaveDataCache()
    {
        string jsonData = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save(jsonData, fileName);
    }

    /// <summary>
    /// Without a saved cache, _data keeps the asset-bundle rows; otherwise the cached rows replace
    /// them wholesale.
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName)) return;

        string jsonData = ES2.Load<string>(fileName);
        _data = UtilFunc.JsonDeserialize<BannedStringTable[]>(jsonData);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    /// <summary>
    /// The key is constant, so there is one cache slot for this table whatever language is
    /// selected.
    /// </summary>
    private string GetCacheFileName()
    {
        string fileName = "BannedStringTableJapan";
        return fileName;
    }
}
