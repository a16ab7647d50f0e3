using UnityEngine;

/// <summary>
/// One tile of a battle map, at (indexY floor, indexZ row, indexX column). It knows what stands
/// on it (a character, an item, a portal), its terrain (movingType), whether it can be walked on,
/// who occupies it in an occupation battle, and the mark it shows while a move or skill is being
/// chosen (attribute).
/// </summary>
public class GameMapTile : MonoBehaviour
{
	#region Variable_Member

	[SerializeField]
	private int _indexX = 0;
	[SerializeField]
	private int _indexY = 0;
	[SerializeField]
	private int _indexZ = 0;
	[SerializeField]
	private MovingType _movingType = MovingType.Land;
	[SerializeField]
	private bool _isMovable = true;
	[SerializeField]
	private bool _forOccupation = false;
	[SerializeField]
	private string _gameTag = string.Empty;
	[SerializeField]
	private GameMapPortal _portal = null;

	private Character _character = null;
	private MapItem _mapItem = null;
	private Skill _castskill = null;
	private TileAttribute _attribute = TileAttribute.None;
	private TileAttribute _effectAttribute = TileAttribute.None;
	private GameCampType _occupyType = GameCampType.MaxNum;	// nobody
	private BattleAdvantageType _movingTypeAdvantage = BattleAdvantageType.Normal;
	private bool _isShowReconizeEffect = false;
	private bool _isLockon = false;
	private Character _lastMovingCharacter = null;

	#endregion // Variable_Member

	#region Property

	public int indexX
	{
		get { return _indexX; }
		set { _indexX = value; }
	}

	public int indexY
	{
		get { return _indexY; }
		set { _indexY = value; }
	}

	public int indexZ
	{
		get { return _indexZ; }
		set { _indexZ = value; }
	}

	public MovingType movingType
	{
		get { return _movingType; }
		set { _movingType = value; }
	}

	public bool forOccupation
	{
		get { return _forOccupation; }
		set { _forOccupation = value; }
	}

	/// <summary>
	/// Tag given in the map data (e.g. "place" for an occupation spot).
	/// </summary>
	public string gameTag
	{
		get { return _gameTag; }
		set { _gameTag = value; }
	}

	public GameMapPortal portal
	{
		get
		{
			if (_portal == null)
			{
				_portal = GetComponent<GameMapPortal>();
			}
			return _portal;
		}
		set { _portal = value; }
	}

	/// <summary>
	/// The tile the portal on this tile leads to; null without a linked portal.
	/// </summary>
	public GameMapTile linkedTile
	{
		get
		{
			GameMapPortal p = portal;
			if (p == null || p.linkedPortal == null)
			{
				return null;
			}
			return p.linkedPortal.tile;
		}
	}

	public GameMapPortal linkedPortal
	{
		get
		{
			GameMapPortal p = portal;
			return p != null ? p.linkedPortal : null;
		}
	}

	/// <summary>
	/// The character standing on the tile (set when a character's tile changes).
	/// </summary>
	public Character character
	{
		get { return _character; }
		set { _character = value; }
	}

	public Player player
	{
		get { return _character as Player; }
	}

	public Monster monster
	{
		get { return _character as Monster; }
	}

	public MapItem mapItem
	{
		get { return _mapItem; }
		set { _mapItem = value; }
	}

	/// <summary>
	/// A skill cast on the tile that works on whoever comes there.
	/// </summary>
	public Skill castskill
	{
		get { return _castskill; }
		set { _castskill = value; }
	}

	public TileAttribute attribute
	{
		get { return _attribute; }
	}

	public GameCampType occupyType
	{
		get { return _occupyType; }
	}

	public BattleAdvantageType movingTypeAdvantage
	{
		get { return _movingTypeAdvantage; }
	}

	public bool isShowReconizeEffect
	{
		get { return _isShowReconizeEffect; }
	}

	public bool isLockon
	{
		get { return _isLockon; }
	}

	public Character lastMovingCharacter
	{
		get { return _lastMovingCharacter; }
	}

	/// <summary>
	/// The tile itself lets characters stand on it.
	/// </summary>
	public bool IsPropsMoving
	{
		get { return _isMovable; }
		set { _isMovable = value; }
	}

	/// <summary>
	/// A character other than a map item stands here.
	/// </summary>
	public bool HasCharacterIgnoreItem
	{
		get { return _character != null && (_character is MapItem) == false; }
	}

	/// <summary>
	/// A character that moves (a hero or monster, not an item or a fixed map object) stands here.
	/// </summary>
	public bool HasOnlyMoveCharacter
	{
		get { return _character != null && (_character is Player || _character is Monster); }
	}

	#endregion // Property

	#region Movement

	/// <summary>
	/// The tile's own object (its visual).
	/// </summary>
	public GameObject tile
	{
		get { return gameObject; }
	}

	/// <summary>
	/// Same tile as the one named (map tiles are named after their position text).
	/// </summary>
	public bool IsEqualTile(string tileName)
	{
		return string.IsNullOrEmpty(tileName) == false && name == tileName;
	}

	public bool IsEqualTile(GameMapTile other)
	{
		return other != null && other.indexY == indexY && other.indexZ == indexZ && other.indexX == indexX;
	}

	/// <summary>
	/// Tiles apart, counting rows and columns (and floors when includeFloor).
	/// </summary>
	public int GetDistance(GameMapTile other, bool includeFloor = true)
	{
		if (other == null)
		{
			return int.MaxValue;
		}
		return GetDistance(includeFloor ? other.indexY : indexY, other.indexZ, other.indexX);
	}

	public int GetDistance(int y, int z, int x)
	{
		return Mathf.Abs(indexY - y) + Mathf.Abs(indexZ - z) + Mathf.Abs(indexX - x);
	}

	/// <summary>
	/// Length of the walk from here to the target over the map; the plain distance when the two
	/// are on different floors, -1 when no walk exists.
	/// </summary>
	public int GetDistanceWithPath(GameMapTile target)
	{
		if (target == null)
		{
			return -1;
		}
		if (IsEqualTile(target))
		{
			return 0;
		}

		GameMap map = GameStage.currentMap;
		if (map == null || target.indexY != indexY)
		{
			return GetDistance(target);
		}

		System.Collections.Generic.List<PathFinderNode> path = map.FindPath(this, target, true);
		if (path == null)
		{
			return -1;
		}
		return path.Count - 1;
	}

	/// <summary>
	/// Unit vector (x, z) of a facing angle of a character, in tile steps.
	/// </summary>
	private static Vector2 FacingVector(float angle)
	{
		// Same convention as Character.GetAngleFromTileCoord: facing angle a points to map
		// direction (135 - a) on the (x, -z) plane.
		float dir = (135f - angle) * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(dir), -Mathf.Sin(dir));
	}

	private Vector2 OffsetFrom(GameMapTile origin)
	{
		return new Vector2(indexX - origin.indexX, indexZ - origin.indexZ);
	}

	/// <summary>
	/// Angle (0 to 180) between the caster's facing and the direction to this tile.
	/// </summary>
	public int GetAngleFromFront(Character caster)
	{
		if (caster == null || caster.assets == null || caster.assets.tile == null)
		{
			return 0;
		}
		return caster.GetAngleFromTileCoord(indexZ, indexX);
	}

	/// <summary>
	/// Angle (0 to 180) between the facing of the character on this tile and the direction to
	/// (x, z), rounded to steps of snapAngle degrees. 0 when nobody stands here.
	/// </summary>
	public int GetAngleFromFront(int x, int z, float snapAngle)
	{
		if (_character == null)
		{
			return 0;
		}
		int angle = _character.GetAngleFromTileCoord(z, x);
		if (snapAngle <= 0f)
		{
			return angle;
		}
		return Mathf.RoundToInt(Mathf.Round(angle / snapAngle) * snapAngle);
	}

	/// <summary>
	/// Same, for the character standing on another tile (0 when nobody stands there).
	/// </summary>
	public int GetAngleFromFront(GameMapTile casterTile)
	{
		return (casterTile != null && casterTile.character != null) ? GetAngleFromFront(casterTile.character) : 0;
	}

	public int GetDistanceFromFront(GameMapTile casterTile)
	{
		return (casterTile != null && casterTile.character != null) ? GetDistanceFromFront(casterTile.character) : GetDistance(casterTile);
	}

	/// <summary>
	/// Tiles from the caster along its facing line (behind counts too).
	/// </summary>
	public int GetDistanceFromFront(Character caster)
	{
		if (caster == null || caster.assets == null || caster.assets.tile == null)
		{
			return int.MaxValue;
		}
		Vector2 offset = OffsetFrom(caster.assets.tile);
		Vector2 front = FacingVector(caster.assets.angle);
		return Mathf.RoundToInt(Mathf.Abs(offset.x * front.x + offset.y * front.y));
	}

	/// <summary>
	/// Tiles from the caster's facing line to the side.
	/// </summary>
	public int GetDistanceFromSide(Character caster)
	{
		if (caster == null || caster.assets == null || caster.assets.tile == null)
		{
			return int.MaxValue;
		}
		Vector2 offset = OffsetFrom(caster.assets.tile);
		Vector2 front = FacingVector(caster.assets.angle);
		return Mathf.RoundToInt(Mathf.Abs(offset.x * front.y - offset.y * front.x));
	}

	/// <summary>
	/// True when this tile lies ahead of origin for a character facing direction.
	/// </summary>
	public bool IsTileFromFront(GameMapTile origin, DirectionType direction)
	{
		if (origin == null)
		{
			return false;
		}
		Vector2 offset = OffsetFrom(origin);
		Vector2 front = FacingVector((int)direction * 45f);
		return offset.x * front.x + offset.y * front.y > 0.01f;
	}

	/// <summary>
	/// A touch on the tile (the UI camera sends OnClick to the collider it hits) goes to the
	/// character whose turn it is.
	/// </summary>
	private void OnClick()
	{
		Character member = GameStage.instance.currentMember;
		if (member != null)
		{
			member.HandleInput(this);
		}
	}

	/// <summary>
	/// The tile is marked as one the character whose turn it is can move to.
	/// </summary>
	public bool IsEnableToMove()
	{
		return _attribute == TileAttribute.MovableTile;
	}

	/// <summary>
	/// Sky tiles take only characters that fly; every other terrain takes everybody.
	/// </summary>
	public bool IsEnableMovingType(Character target)
	{
		if (_movingType != MovingType.Sky)
		{
			return true;
		}
		return target != null && target.stats != null && target.stats.HasMovingType(MovingType.Sky);
	}

	/// <summary>
	/// The character can end a move here: the tile is walkable, its terrain takes the character
	/// and (with checkCharacter) nobody else stands on it.
	/// </summary>
	public bool IsMovableTile(Character target, bool checkCharacter = true)
	{
		if (_isMovable == false || IsEnableMovingType(target) == false)
		{
			return false;
		}
		if (checkCharacter && HasCharacterIgnoreItem && _character != target)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same check for a creature not placed yet (spawning), from its table row.
	/// </summary>
	public bool IsMovableTileWithData(CreatureData data, bool isPlayer)
	{
		if (_isMovable == false || _movingType == MovingType.SuddenDeath)
		{
			return false;
		}
		return _movingType != MovingType.Sky;
	}

	public bool IsEnableToSpawn()
	{
		return _isMovable && _character == null && _movingType != MovingType.SuddenDeath;
	}

	/// <summary>
	/// A skill can be cast on the tile while it shows a castable or affected mark.
	/// </summary>
	public bool IsEnableToCast()
	{
		switch (_attribute)
		{
		case TileAttribute.CastableTile:
		case TileAttribute.CastableTileWithAlly:
		case TileAttribute.CastableTileWithEnemy:
		case TileAttribute.AffectedTile:
		case TileAttribute.AffectedTileWithAlly:
		case TileAttribute.AffectedTileWithEnemy:
		case TileAttribute.SelectedObject:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// A target can be picked here: somebody stands on a tile marked for the skill.
	/// </summary>
	public bool IsEnableToTargetOn()
	{
		if (HasCharacterIgnoreItem == false)
		{
			return false;
		}
		return IsEnableToCast() || _effectAttribute != TileAttribute.None || _isShowReconizeEffect;
	}

	/// <summary>
	/// Remembers the character that just walked off the tile (for the step effect).
	/// </summary>
	public void PlayCharacterMoving(Character mover)
	{
		_lastMovingCharacter = mover;
	}

	#endregion // Movement

	#region Effect

	public void SetAttribute(TileAttribute attribute, bool useDelay = false)
	{
		_attribute = attribute;
		if (attribute == TileAttribute.None)
		{
			_isLockon = false;
		}
	}

	public void SetTileEffect(TileAttribute attribute, bool useDelay = false)
	{
		SetAttribute(attribute, useDelay);
	}

	public void UnsetTileEffect(bool useDelay = false)
	{
		SetAttribute(TileAttribute.None, useDelay);
	}

	public void SetEffectEnableSkillTarget(TileAttribute attribute)
	{
		_effectAttribute = attribute;
	}

	public void ShowHideReconizeTileEffect(bool isShow)
	{
		_isShowReconizeEffect = isShow;
	}

	public void ClearReconizeTileEffect()
	{
		_isShowReconizeEffect = false;
		_effectAttribute = TileAttribute.None;
	}

	public void SetLockonEffect()
	{
		// The lock-on shows over the tile's mark, which still says the tile can be cast on.
		_isLockon = true;
	}

	public void SetMovingTypeAdvantage(BattleAdvantageType advantage)
	{
		_movingTypeAdvantage = advantage;
	}

	public void SetOccupyType(GameCampType campType)
	{
		_occupyType = campType;
	}

	#endregion // Effect
}
