/*
 * Holds one HUDText per team faction, with the array sized by TeamFaction.Max. It exposes them
 * through an int indexer and can check whether a string is live in one of them.
 */
using UnityEngine;

/// <summary>
/// Holds the HUDTexts per team faction.
/// </summary>
public class HUDTextsManager : MonoBehaviour 
{
	// Unity Instance
	[SerializeField] private HUDText[] _uiHudTexts = new HUDText[(int)TeamFaction.Max];
	
	#region Property
	private HUDText[] uiHudTexts
	{
		get { return _uiHudTexts; }
	}

	public HUDText this[int index]
	{
		get	{ return _uiHudTexts[index]; }
	}
	#endregion

	#region Unity Function
	void Awake()
	{
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
	void Start ()
	{	
	}
	void OnDestroy()
	{
	}
	#endregion

	#region IsContainString
	/// <summary>
	/// An index at or past the array length returns false instead of indexing into the array.
	/// </summary>
	public bool isContainStringInHudText(int index, string str)
	{
		if (uiHudTexts.Length <= index)
		{
			return false;
		}
		
		return uiHudTexts[index].isContainStringInLive(str);
	}
	#endregion
}
