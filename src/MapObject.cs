using UnityEngine;

/// <summary>
/// An object standing on the battle map (a fortress, a gate, a tower...). It is a character of
/// the map object camp; its row in the map object table says who may target it and which skill it
/// has.
/// </summary>
public class MapObject : Character
{
	private MapObjectData _odata = null;
	
	/// <summary>
	/// The table row of this object, looked up by the character data id when not set.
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
	
	/// <summary>
	/// An object without a skill takes no action; its turns are skipped.
	/// </summary>
	public bool isNotControllObject
	{
		get { return (odata == null || odata.lifeSkill == 0); }
	}
	
	protected override void Awake()
	{
		base.Awake();
		characterType = CharacterType.MapObject;
	}
	
	/// <summary>
	/// Whether skills of a camp may affect this object, as its attacked column says.
	/// </summary>
	public bool IsEnableEffectable(GameCampType casterCampType)
	{
		if (odata == null) return true;
		
		switch ((MapObjectPropertyType)odata.attacked)
		{
		case MapObjectPropertyType.All:
			return true;
		case MapObjectPropertyType.Player:
			return (casterCampType == GameCampType.Player0);
		case MapObjectPropertyType.Monster:
			return (casterCampType == GameCampType.Opponent0);
		default:
			return false;
		}
	}
}
