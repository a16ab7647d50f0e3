/*
 * Holds one tag string and compares other strings against it after trimming and upper-casing them.
 * Init stores the tag in that same normalized form, while the settagname setter and AddTagName
 * store the value exactly as given.
 */
using UnityEngine;

public class GameTag
{
    [SerializeField]
    private string _tag = string.Empty;

    public string settagname
    {
        set{ _tag = value; }
    }
    public string tagName
    {
        get{ return _tag; }
    }

    public void Init(string getTag)
    {
        _tag = getTag.Trim();
        _tag = _tag.ToUpper();
    }

    public void AddTagName(string setTag)
    {
        _tag = setTag;

    }

    /// <summary>
    /// Returns false when either side is null or empty. Only the argument is normalized here, so a
    /// match needs a stored tag that is already upper-case, as Init leaves it.
    /// </summary>
    public bool IsEqualTagName(string cmpTag)
    {
        if( string.IsNullOrEmpty(_tag) ) return false;
        if( string.IsNullOrEmpty(cmpTag) ) return false;

        cmpTag = cmpTag.Trim();
        cmpTag = cmpTag.ToUpper();

        if( _tag.Equals(cmpTag) ) return true;
        else return false;
    }

    /// <summary>
    /// Substring test: the trimmed, upper-cased argument is searched for inside the stored tag.
    /// </summary>
    public bool IsContainName(string cmpTag)
    {
        if( string.IsNullOrEmpty(_tag) ) return false;

        cmpTag = cmpTag.Trim();
        cmpTag = cmpTag.ToUpper();

        if( _tag.Contains(cmpTag) ) return true;
        else return false;
    }
}
