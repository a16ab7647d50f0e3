using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the player between the dungeon windows: the world map, the dungeon list of a region and
/// the detail window of a dungeon, and back to the lobby. Also plays the directions of the world
/// map (region clear, the lord walking to the next region). GUIManager makes it on first use.
/// </summary>
public class DungeonGUIManager : MonoBehaviour
{
	#region Variable_Member

	/// <summary>
	/// A dungeon whose detail the dungeon list opens at once; -1 for none.
	/// </summary>
	public int openDirectDungeonID = -1;

	/// <summary>
	/// The object the tutorial waits for a touch on, or null.
	/// </summary>
	public GameObject waitForTouchGameObject = null;

	private bool _isPlayingWorldMapDirect = false;
	private GameObject _lordMarker = null;
	private Coroutine _moveLordCoroutine = null;

	/// <summary>
	/// Seconds the lord takes to walk from one region to the next on the world map.
	/// </summary>
	private const float LordMoveTime = 1.0f;

	#endregion // Variable_Member

	#region Property

	/// <summary>
	/// True while a direction of the world map plays; popups of the world map wait for it.
	/// </summary>
	public bool isPlayingWorldMapDirect
	{
		get { return _isPlayingWorldMapDirect; }
	}

	#endregion // Property

	#region Enter Windows

	public void OnEnterWorldMap()
	{
		CloseDungeonWindow();
		GUIManager.instance.CloseWindow(WindowType.MainLobby);
		ShowWindow(WindowType.DungeonWorldMap);
	}

	/// <summary>
	/// Opens the list window of a region, by the kind of the region: defense regions open the
	/// defense list, daily and lost island regions the world map, whose opening shows the daily
	/// list of the current region, and any other region (the dimension break among them, once its
	/// match is in) the dungeon list.
	/// </summary>
	public void OnEnterDungeonList(int regionID)
	{
		RegionData regionData = RegionDataManager.GetData(regionID);
		if (regionData == null)
			return;

		RegionType regionType = (RegionType)regionData.regionType;
		CloseDungeonWindow();
		GUIManager.instance.CloseWindow(WindowType.MainLobby);
		DungeonManager.instance.SetCurrentRegion(regionID);

		switch (regionType)
		{
		case RegionType.Defense:
		case RegionType.DefenseNormal:
			ShowWindow(WindowType.DefenseList);
			break;
		case RegionType.DailyDungeon:
		case RegionType.LostIsland:
			ShowWindow(WindowType.DungeonWorldMap);
			break;
		default:
			ShowWindow(WindowType.DungeonList);
			break;
		}
	}

	/// <summary>
	/// Chooses a dungeon and opens its detail window, which picks the panel for the dungeon.
	/// </summary>
	public void OnEnterDungeonDetail(int dungeonID)
	{
		DungeonData dungeonData = DungeonDataManager.GetData(dungeonID);
		if (dungeonData == null)
			return;

		DungeonManager.instance.SetCurrentDungeon(dungeonID);
		DungeonManager.instance.recentDungeonDetail = dungeonID;

		GUIManager.instance.CloseWindow(WindowType.MainLobby);
		ShowWindow(WindowType.DungeonInfo);
	}

	/// <summary>
	/// Goes on after a dungeon result, to the window the result asked for.
	/// </summary>
	public void NextDungeonResult(DungeonResultNextType nextType)
	{
		switch (nextType)
		{
		case DungeonResultNextType.NormalToDungeonWorldMap:
			OnEnterWorldMap();
			break;
		case DungeonResultNextType.NormalToDungeonList:
			OnEnterDungeonList(DungeonManager.instance.curRegionId);
			break;
		case DungeonResultNextType.NormalToDungeonDetailCurrent:
			OnEnterDungeonDetail(DungeonManager.instance.curDungeonId);
			break;
		case DungeonResultNextType.NormalToDungeonDetailNext:
			{
				int nextDungeonID = DungeonManager.instance.GetNextDungeon();
				if (Global.IsValidValue(nextDungeonID))
					OnEnterDungeonDetail(nextDungeonID);
				else
					OnEnterDungeonList(DungeonManager.instance.curRegionId);
			}
			break;
		case DungeonResultNextType.NormalToLostIsland:
			{
				var regions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.LostIsland);
				if (regions.Count > 0)
					OnEnterDungeonList(regions[0].regionId);
				else
					OnEnterWorldMap();
			}
			break;
		case DungeonResultNextType.InfinityDungeon:
			{
				var regions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.InfinityDungeon, true);
				if (regions.Count > 0)
					OnEnterDungeonList(regions[0].regionId);
				else
					OnEnterWorldMap();
			}
			break;
		case DungeonResultNextType.DefenseMenu:
			CloseDungeonWindow();
			ShowWindow(WindowType.DefenseList);
			break;
		case DungeonResultNextType.ToDimentionMenu:
			OnEnterDungeonList(1280);
			break;
		case DungeonResultNextType.GuildMenu:
			ReturnMainLobbyForGuild();
			break;
		case DungeonResultNextType.ToPVPmenu:
		case DungeonResultNextType.PVPToFriend:
			ReturnMainLobby();
			ShowWindow(nextType == DungeonResultNextType.ToPVPmenu ? WindowType.PVP : WindowType.FriendInfo);
			break;
		case DungeonResultNextType.ShopMenu:
			ReturnMainLobby();
			ShowWindow(WindowType.Shop);
			break;
		case DungeonResultNextType.NormalToExpedition:
			ReturnMainLobby();
			ShowWindow(WindowType.Expedetion);
			break;
		case DungeonResultNextType.NormalToLaboratory:
			ReturnMainLobby();
			ShowWindow(WindowType.LaboratoryGUI);
			break;
		case DungeonResultNextType.NormalToLordMenu:
			ReturnMainLobby();
			ShowWindow(WindowType.LordInfo);
			break;
		default:
			ReturnMainLobby();
			break;
		}
	}

	/// <summary>
	/// Closes every dungeon window and the directions of the world map.
	/// </summary>
	public void CloseDungeonWindow()
	{
		DestroyRegionClearDirection();
		StopLordMove();

		GUIManager.instance.CloseWindow(WindowType.DungeonInfoNormal);
		GUIManager.instance.CloseWindow(WindowType.DungeonInfoScenario);
		GUIManager.instance.CloseWindow(WindowType.DungeonInfoDimension);
		GUIManager.instance.CloseWindow(WindowType.DungeonInfoGuildRaid);
		GUIManager.instance.CloseWindow(WindowType.DungeonInfo);
		GUIManager.instance.CloseWindow(WindowType.DefenseDetailInfoGUI);
		GUIManager.instance.CloseWindow(WindowType.DungeonList);
		GUIManager.instance.CloseWindow(WindowType.DungeonDaily);
		GUIManager.instance.CloseWindow(WindowType.DefenseList);
		GUIManager.instance.CloseWindow(WindowType.DungeonWorldMap);
	}

	public void ReturnMainLobby()
	{
		CloseDungeonWindow();
		DungeonManager.instance.targetMaterialDungeonID = -1;
		ShowWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// Back to the lobby with the guild lobby open over it.
	/// </summary>
	public void ReturnMainLobbyForGuild()
	{
		ReturnMainLobby();
		ShowWindow(WindowType.GuildLobbyGUI);
	}

	/// <summary>
	/// Forgets the dungeon that the windows would open next.
	/// </summary>
	public void resetCurrentID()
	{
		openDirectDungeonID = -1;
		waitForTouchGameObject = null;
		DungeonManager.instance.recentDungeonDetail = -1;
	}

	/// <summary>
	/// Forgets every pending state, for example when the lobby is rebuilt.
	/// </summary>
	public void Clear()
	{
		resetCurrentID();
		DestroyRegionClearDirection();
		StopLordMove();
	}

	private void ShowWindow(WindowType windowType)
	{
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, windowType);
		GUIManager.instance.OpenWindow(windowType);
	}

	#endregion // Enter Windows

	#region Direction

	/// <summary>
	/// Plays the clear direction of the chosen region once, when its main missions are all
	/// cleared and its direction has not been shown yet. Only the world map (isWorldMap) holds
	/// its popups while the direction plays.
	/// </summary>
	public void DoRegionClearDirection(bool isWorldMap = true)
	{
		int regionID = DungeonManager.instance.curRegionId;
		if (Global.IsInvalidValue(regionID))
			return;

		RegionData regionData = DungeonManager.instance.curRegion;
		if (regionData == null || (RegionType)regionData.regionType != RegionType.Normal)
			return;

		if (DungeonManager.instance.IsClearRegion(regionID, DungeonMissionType.Main) == false)
			return;

		if (GameConfig.instance.clearDirectRegeionID == regionID)
			return;

		GameConfig.instance.clearDirectRegeionID = regionID;
		_isPlayingWorldMapDirect = isWorldMap;
		ShowWindow(WindowType.DungeonClearRegionDirect);
	}

	public void DestroyRegionClearDirection()
	{
		_isPlayingWorldMapDirect = false;
		if (GUIManager.instance.GetWindow(WindowType.DungeonClearRegionDirect) != null)
		{
			GUIManager.instance.CloseWindow(WindowType.DungeonClearRegionDirect);
		}
	}

	/// <summary>
	/// At login, marks the furthest story region already cleared as shown, so that its clear
	/// direction does not play again on the world map.
	/// </summary>
	public void DicideFiveStarDirectionWithoutClearRegion()
	{
		if (Global.IsValidValue(GameConfig.instance.clearDirectRegeionID))
			return;

		int lastClearRegion = -1;
		var regions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.Normal, true);
		for (int i = 0; i < regions.Count; ++i)
		{
			if (DungeonManager.instance.IsClearRegion(regions[i].regionId, DungeonMissionType.Main))
				lastClearRegion = regions[i].regionId;
		}

		if (Global.IsValidValue(lastClearRegion))
			GameConfig.instance.clearDirectRegeionID = lastClearRegion;
	}

	/// <summary>
	/// Walks the lord's marker from one region to the next on the world map; the positions are in
	/// this object's space.
	/// </summary>
	public void MoveLordCharacterToNextRegion(Vector3 prevRegionPos, Vector3 nextRegionPos)
	{
		StopLordMove();

		if (_lordMarker == null)
		{
			_lordMarker = new GameObject("LordMarker");
			_lordMarker.transform.parent = transform;
			_lordMarker.transform.localScale = Vector3.one;
			_lordMarker.transform.localRotation = Quaternion.identity;
		}
		_lordMarker.SetActive(true);
		_lordMarker.transform.localPosition = prevRegionPos;

		_moveLordCoroutine = StartCoroutine(CoMoveLord(prevRegionPos, nextRegionPos));
	}

	private IEnumerator CoMoveLord(Vector3 from, Vector3 to)
	{
		_isPlayingWorldMapDirect = true;

		float elapsed = 0f;
		while (elapsed < LordMoveTime)
		{
			elapsed += Time.deltaTime;
			float rate = Mathf.Clamp01(elapsed / LordMoveTime);
			_lordMarker.transform.localPosition = Vector3.Lerp(from, to, rate);
			yield return null;
		}

		_lordMarker.transform.localPosition = to;
		_isPlayingWorldMapDirect = false;
		_moveLordCoroutine = null;
	}

	private void StopLordMove()
	{
		if (_moveLordCoroutine != null)
		{
			StopCoroutine(_moveLordCoroutine);
			_moveLordCoroutine = null;
			_isPlayingWorldMapDirect = false;
		}

		if (_lordMarker != null)
			_lordMarker.SetActive(false);
	}

	#endregion // Direction
}
