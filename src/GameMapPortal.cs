using UnityEngine;

/// <summary>
/// A portal on a map tile, linked to the portal on another tile (usually on another floor). A
/// character standing on it can teleport to the linked tile while the link is open.
/// </summary>
public class GameMapPortal : MonoBehaviour
{
	[SerializeField]
	private GameMapPortal _linkedPortal = null;
	
	[SerializeField]
	private bool _isClosedLink = false;
	
	private GameMapTile _tile = null;
	
	/// <summary>
	/// The tile the portal stands on.
	/// </summary>
	public GameMapTile tile
	{
		get
		{
			if (_tile == null)
			{
				_tile = GetComponent<GameMapTile>();
				if (_tile == null && transform.parent != null)
				{
					_tile = transform.parent.GetComponent<GameMapTile>();
				}
			}
			return _tile;
		}
		set { _tile = value; }
	}
	
	public GameMapPortal linkedPortal
	{
		get { return _linkedPortal; }
		set { _linkedPortal = value; }
	}
	
	/// <summary>
	/// A closed link cannot be used, even though it is linked.
	/// </summary>
	public bool IsClosedLink
	{
		get { return _isClosedLink; }
		set { _isClosedLink = value; }
	}
	
	/// <summary>
	/// A portal stands for its tile where a tile is expected.
	/// </summary>
	public static implicit operator GameMapTile(GameMapPortal portal)
	{
		return (portal != null) ? portal.tile : null;
	}
}
