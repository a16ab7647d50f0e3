using System.Collections.Generic;

/// <summary>
/// Lookups for the stage event actions: finds the character on the stage that an action names,
/// by its object type and either its tag name or its data id.
/// </summary>
public class EventActionManager
{
	private static readonly EventActionManager _instance = new EventActionManager();
	public static EventActionManager instance
	{
		get { return _instance; }
	}

	private EventActionManager()
	{
	}

	/// <summary>
	/// The first character of the type whose tag is tagName, or null.
	/// </summary>
	public Character GetStageObjectWithTagname(StageObjectType objectType, string tagName)
	{
		foreach (Character character in GetStageCharacters())
		{
			if (IsObjectType(character, objectType) && character.gametag != null && character.gametag.IsEqualTagName(tagName))
				return character;
		}
		return null;
	}

	/// <summary>
	/// The first character of the type whose data id is dataId, or null.
	/// </summary>
	public Character GetStageObjectWithDataId(StageObjectType objectType, int dataId)
	{
		foreach (Character character in GetStageCharacters())
		{
			if (IsObjectType(character, objectType) && character.data != null && character.data.id == dataId)
				return character;
		}
		return null;
	}

	/// <summary>
	/// None matches every type. Otherwise the stage type and the character type must have the same
	/// name (Player, Monster, Npc, MapObject, MapItem, TutorialPlayer).
	/// </summary>
	private bool IsObjectType(Character character, StageObjectType objectType)
	{
		if (character == null)
			return false;
		if (objectType == StageObjectType.None)
			return true;
		return character.characterType.ToString() == objectType.ToString();
	}

	private List<Character> GetStageCharacters()
	{
		List<Character> characters = new List<Character>();
		if (GameStage.instance == null || GameStage.instance.allCamps == null)
			return characters;

		for (int i = 0; i < GameStage.instance.allCamps.Count; ++i)
		{
			Camp camp = GameStage.instance.allCamps[i];
			if (camp == null)
				continue;

			for (int j = 0; j < camp.Count; ++j)
			{
				if (camp[j] != null)
					characters.Add(camp[j]);
			}
		}
		return characters;
	}
}
