using UnityEngine;

/// <summary>
/// Tag battles with a friend's mercenary: the friend (and the hero the friend lends) that may
/// join the battle, the mercenary character once it is on the map, and a tag that waits to be
/// carried out after the current move or after a death.
/// </summary>
public class TagManager
{
	/// <summary>
	/// The friend who lends the mercenary.
	/// </summary>
	public class MercenaryFriendData
	{
		public LordFriend info;

		public MercenaryFriendData(LordFriend info)
		{
			this.info = info;
		}
	}

	private MercenaryFriendData _friendData = null;
	private InventoryCreatureData _mercenaryCreatureData = null;
	private Character _mercenaryCharacter = null;
	private Character _deferredTagTarget = null;
	private bool _isUsingMercenaryCharacter = false;

	public MercenaryFriendData friendData
	{
		get { return _friendData; }
	}

	public InventoryCreatureData mercenaryCreatureData
	{
		get { return _mercenaryCreatureData; }
	}

	public Character mercenaryCharacter
	{
		get { return _mercenaryCharacter; }
	}

	/// <summary>
	/// True in a battle where the mercenary can tag in.
	/// </summary>
	public bool isUsingMercenaryCharacter
	{
		get { return _isUsingMercenaryCharacter; }
	}

	/// <summary>
	/// The friend chosen to start the dungeon lends its hero; without one no mercenary joins.
	/// </summary>
	public void SetFriendInfoForMercenary(FriendInfo friend)
	{
		ClearFriendInfoForMercenary();
		if (friend == null || friend.firstCreatureData == null)
		{
			return;
		}
		_friendData = new MercenaryFriendData(friend.ConvertFriendInfo());
		_mercenaryCreatureData = friend.firstCreatureData;
	}

	public void ClearFriendInfoForMercenary()
	{
		_friendData = null;
		_mercenaryCreatureData = null;
		_mercenaryCharacter = null;
		_deferredTagTarget = null;
		_isUsingMercenaryCharacter = false;
	}

	public void StartGame()
	{
		_mercenaryCharacter = null;
		_deferredTagTarget = null;
		_isUsingMercenaryCharacter = _friendData != null && _mercenaryCreatureData != null;
	}

	public bool IsMercenaryCharacter(Character character)
	{
		return character != null && _mercenaryCharacter != null && character == _mercenaryCharacter;
	}

	/// <summary>
	/// A member of the player camp died. When it is not the mercenary and the mercenary has not
	/// joined yet, the mercenary tags in for it once the death has played. Returns how the died
	/// member's index in the camp moves (0: it does not).
	/// </summary>
	public int HandleMercenaryCharacterDie(Character died)
	{
		if (_isUsingMercenaryCharacter == false || died == null)
		{
			return 0;
		}

		if (IsMercenaryCharacter(died))
		{
			_mercenaryCharacter = null;
			_isUsingMercenaryCharacter = false;
			return 0;
		}

		if (_mercenaryCharacter == null)
		{
			_deferredTagTarget = died;
		}
		return 0;
	}

	/// <summary>
	/// Called when a dead member is removed from the map: the tag waiting for it may run now.
	/// </summary>
	public void DoDieTagExecution(Character dead)
	{
		if (dead != null && dead == _deferredTagTarget)
		{
			DoDeferredTagExecution();
		}
	}

	/// <summary>
	/// Carries out a waiting tag. True when one was carried out.
	/// </summary>
	public bool DoDeferredTagExecution()
	{
		if (_deferredTagTarget == null)
		{
			return false;
		}

		Character target = _deferredTagTarget;
		_deferredTagTarget = null;
		TagInMercenary(target);
		return true;
	}

	#region Tag In

	/// <summary>
	/// The player calls the mercenary in (TagExecutionType.Manual): it takes the place of the hero
	/// whose turn it is. During a move the tag is reserved until the move has ended (MoveState),
	/// and a second press cancels the reservation.
	/// </summary>
	public void OnFriendChangeButtonPressed(InventoryCreatureData mercenary)
	{
		if (BattleManager.instance.isCharacterMoving == false)
		{
			_deferredTagTarget = GameStage.instance.currentMember;
			DoDeferredTagExecution();
			return;
		}

		_deferredTagTarget = (_deferredTagTarget == null) ? GameStage.instance.currentMember : null;
		GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(_deferredTagTarget != null ? BattleString.ReserveTagCharacter : BattleString.CancelReserveTagCharacter));
	}

	/// <summary>
	/// The mercenary tags in for the hero whose turn it is (TagDirType.PlayerToMercenary): the hero
	/// tags out, and the mercenary stands on its tile at its place in the turn order and takes the
	/// turn. A hero no longer in the player camp (one that died) is left as it is.
	/// </summary>
	private void TagInMercenary(Character target)
	{
		Camp camp = GameStage.instance.playerCamp;
		int index = camp.FindIndexOfMember(target);
		if (index < 0)
		{
			return;
		}

		GameMapTile tile = target.assets.tile;
		Character mercenary = GameStage.instance.SpawnObject(StageObjectType.Player, _mercenaryCreatureData.dataId, tile, DirectionType.Front, 1f, "MercenaryTag", false, null, _mercenaryCreatureData);
		if (mercenary == null)
		{
			return;
		}

		camp.TagOutMember(target);
		camp.TagInMember(index, mercenary, tile);
		_mercenaryCharacter = mercenary;

		EventGenerator.instance.TagEvent(TagEventType.MercenaryCharacterTagIn);
		camp.StartMemberTurn(mercenary);
	}

	#endregion // Tag In
}
