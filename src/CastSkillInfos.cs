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
        // cpInfos is never set here, so it is only cleared when a list was assigned.
        if (cpInfos != null)
            cpInfos.Clear();
    }

    public void StartTurn() { }
    public void EndTurn()
    {
        Clear();
    }
}
