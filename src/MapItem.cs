using UnityEngine;

/// <summary>
/// An item lying on a map tile. A character that arrives on the tile takes it: the item casts its
/// skill on that character.
/// </summary>
public class MapItem : Character
{
	private MapObjectData _odata = null;
	
	/// <summary>
	/// The table row of this item, looked up by the character data id when not set.
	/// </summary>
	public MapObjectData odata
	{
		get
		{
			if (_odata == null && data != null)
			{
				_odata = MapObjectDataManager.GetData(data.id);
			}
			return _odata;
		}
		set { _odata = value; }
	}
	
	protected override void Awake()
	{
		base.Awake();
		characterType = CharacterType.MapItem;
	}
	
	/// <summary>
	/// Whether this character may take the item: some items are for players only.
	/// </summary>
	public bool IsTakableBy(Character taker)
	{
		if (taker == null || Destroyed || stats == null || stats.IsDead()) return false;
		if (odata == null) return false;
		
		if ((ItemAquireType)odata.getitem == ItemAquireType.OnlyPlayer)
		{
			return (taker.characterType == CharacterType.Player);
		}
		return true;
	}
	
	/// <summary>
	/// The taker gets the item: its skill is cast on the taker's tile. False when the taker may not
	/// take it.
	/// </summary>
	public bool Use(Character taker)
	{
		if (!IsTakableBy(taker)) return false;
		
		if (odata.lifeSkill != 0)
		{
			SelectSkillWithId(odata.lifeSkill);
		}
		states.ExecuteState<UseItemState>(null, taker.assets.tile);
		return true;
	}
}
