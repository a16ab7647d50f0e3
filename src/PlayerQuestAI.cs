using System.Collections.Generic;

/// <summary>
/// AI of a player character in a quest dungeon: besides the player AI it knows the quests the
/// stage gives (PLAYERAITYPE) and the tag of the map object the quest is about.
/// </summary>
public class PlayerQuestAI : PlayerAI
{
	private List<PLAYERAITYPE> _quests = new List<PLAYERAITYPE>();

	public string specialMapObjectTag { get; set; }

	public PlayerQuestAI(Character owner) : base(owner)
	{
		specialMapObjectTag = string.Empty;
	}

	public List<PLAYERAITYPE> quests { get { return _quests; } }

	public bool HasQuest(PLAYERAITYPE quest)
	{
		return _quests.Contains(quest);
	}
}
