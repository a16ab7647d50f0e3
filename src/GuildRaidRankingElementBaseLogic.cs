/*
 * Base logic for a guild raid ranking element. Both UpdateDisplay overloads only call the virtual
 * UpdateIcon, which does nothing here, so subclasses can override it to draw.
 */
using UnityEngine;

public class GuildRaidRankingElementBaseLogic : MonoBehaviour
{
    protected GuildRaidRankingListElement uiElement;

    [HideInInspector]
    public GuildRaidGuildRankType currentRankType;

	void Awake ()
    {

    }
	void OnEnable () 
	{

	}
	void OnDisable () 
	{

	}
	void Start () 
	{

	}
	void OnDestroy () 
	{

	}

    public virtual void UpdateDisplay(long instanceID)
    {
        UpdateIcon();
    }

    public virtual void UpdateDisplay(GuildRaidGuildMemberRankInfo memberRankInfo)
    {
        UpdateIcon();
    }
    protected virtual void UpdateIcon()
    {
    }

    public virtual void GoHome()
    {
    }
}
