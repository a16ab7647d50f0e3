using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI of a player character: runs the auto play like the other character AIs, and for the easy
/// skill controls simulates where the character could move to cast a skill on an opponent.
/// </summary>
public class PlayerAI : CharactersAI
{
	public PlayerAI(Character owner) : base(owner)
	{
	}

	/// <summary>
	/// Whether this AI plays a hero in a player-against-player battle (PVP or dimension break),
	/// where map objects are not attacked.
	/// </summary>
	public bool IsPvpPlayer
	{
		get
		{
			if (GameStage.instance == null)
				return false;
			return GameStage.instance.stageType == GameStageType.PVP || GameStage.instance.stageType == GameStageType.DimensionBreak;
		}
	}

	/// <summary>
	/// Any tile the character can move to this turn, nearest first, on which the skill reaches an
	/// opponent.
	/// </summary>
	public InfoDataAI ExecuteSimulateMove(int skillIndex)
	{
		return Simulate(skillIndex, GetMovableTiles(), null);
	}

	/// <summary>
	/// Only the given tile is tried.
	/// </summary>
	public InfoDataAI ExecuteSimulateMove(int skillIndex, GameMapTile casterTile)
	{
		List<GameMapTile> tiles = new List<GameMapTile>();
		if (casterTile != null)
			tiles.Add(casterTile);
		return Simulate(skillIndex, tiles, null);
	}

	/// <summary>
	/// The nearest tile from which the skill reaches the given target.
	/// </summary>
	public InfoDataAI ExecuteSimulateMove(int skillIndex, Character target)
	{
		if (target == null)
			return null;

		List<Character> targets = new List<Character>();
		targets.Add(target);
		return Simulate(skillIndex, GetMovableTiles(), targets);
	}

	private InfoDataAI Simulate(int skillIndex, List<GameMapTile> casterTiles, List<Character> targets)
	{
		if (owner == null || owner.skills == null)
			return null;

		Skill skill = owner.skills[skillIndex];
		if (skill == null)
			return null;

		if (targets == null)
			targets = GetOpponents();

		foreach (GameMapTile casterTile in casterTiles)
		{
			foreach (Character target in targets)
			{
				if (target == null || target.assets == null || target.assets.tile == null)
					continue;

				if (skill.IsCastableTo(owner, casterTile, target.assets.tile))
					return new InfoDataAI(casterTile, skillIndex, target);
			}
		}
		return null;
	}

	/// <summary>
	/// The owner's own tile first, then the tiles it can move to, nearest first.
	/// </summary>
	protected List<GameMapTile> GetMovableTiles()
	{
		List<GameMapTile> tiles = new List<GameMapTile>();
		if (owner == null || owner.assets == null || owner.assets.tile == null)
			return tiles;

		GameMapTile ownTile = owner.assets.tile;
		tiles.Add(ownTile);

		GameMap map = GameStage.currentMap;
		if (map == null)
			return tiles;

		for (int y = 0; y < map.floorCount; ++y)
		{
			for (int z = 0; z < map.rowCount; ++z)
			{
				for (int x = 0; x < map.columnCount; ++x)
				{
					GameMapTile tile = map[y, z, x];
					if (tile == null || tile == ownTile)
						continue;
					if (owner.IsMovableTo(tile))
						tiles.Add(tile);
				}
			}
		}

		tiles.Sort((a, b) => Distance(ownTile, a).CompareTo(Distance(ownTile, b)));
		return tiles;
	}

	private static int Distance(GameMapTile from, GameMapTile to)
	{
		if (from == to)
			return -1;
		return Mathf.Abs(from.indexX - to.indexX) + Mathf.Abs(from.indexZ - to.indexZ) + Mathf.Abs(from.indexY - to.indexY);
	}

	protected List<Character> GetOpponents()
	{
		List<Character> opponents = new List<Character>();
		if (GameStage.instance == null || GameStage.instance.allCamps == null)
			return opponents;

		for (int i = 0; i < GameStage.instance.allCamps.Count; ++i)
		{
			Camp camp = GameStage.instance.allCamps[i];
			if (camp == null)
				continue;

			for (int j = 0; j < camp.Count; ++j)
			{
				Character member = camp[j];
				if (member != null && owner.IsOpponent(member))
					opponents.Add(member);
			}
		}
		return opponents;
	}
}
