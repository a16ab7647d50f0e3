using UnityEngine;

/// <summary>
/// A monster of the opponent camp in battle: its monster table row (mdata), the AI kind the row
/// gives (the boss column), and the subordinate monster it guards while that one lives.
/// </summary>
public class Monster : Character
{
	private MonsterData _mdata = null;

	/// <summary>
	/// The monster table row, looked up by the character data id when not set.
	/// </summary>
	public MonsterData mdata
	{
		get
		{
			if (_mdata == null && data != null)
			{
				_mdata = MonsterDataManager.GetDataWithValue(1, data.id);
			}
			return _mdata;
		}
		set { _mdata = value; }
	}

	/// <summary>
	/// The boss column of the monster row: 0 for a normal monster, the DimensionRaidMonster boss
	/// number or another boss kind otherwise.
	/// </summary>
	public byte monsterAIType
	{
		get { return (mdata != null) ? mdata.boss : (byte)0; }
	}

	/// <summary>
	/// The monster this one guards; cleared by the stat container when it dies.
	/// </summary>
	public Character subordinatingObject { get; set; }

	protected override void Awake()
	{
		base.Awake();
		characterType = CharacterType.Monster;
		assets = new CharacterAsset(this);
	}
}
