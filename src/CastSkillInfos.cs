using UnityEngine;
using System.Collections.Generic;

public class CastSkillInfos
{
    public CastSkillInfos() { }

    //Properties
    public GameMapTile targetTile
	{
		get;
		set;
	}

	public GameMapTile casteeTile
	{
		get;
		set;
	}

    public List<CastPowerInfo> cpInfos
    {
        get;
        set;
    }

    //Methods

    public void Clear()
    {
        targetTile = null;
        casteeTile = null;
        // cpInfos is never set here, so Clear throws unless a list was assigned first.
        cpInfos.Clear();
    }

    public void StartTurn() { }
    public void EndTurn()
    {
        Clear();
    }
}
