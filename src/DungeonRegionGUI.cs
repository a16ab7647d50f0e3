/*
 * Runs one region button on the dungeon world map. InitRegion looks up the region's data from the
 * serialized regionCode and works out whether the region can be entered. The result is shown
 * through the button state, the next flag, event info, coin sprites and the collider. A click
 * passes two checks and then raises OnEnterRegionEvent with the region ID. OnEnable chooses the
 * listener: region 1280 goes to DimensionBreakManager and also waits for a dimension-break network
 * reply; every other region goes to the dungeon GUI manager's dungeon list. OnDisable detaches the
 * same pair.
 */
using UnityEngine;

public class DungeonRegionGUI : MonoBehaviour
{
	public delegate		void			OnEnterRegionHandler(int id);
	/// <summary>
	/// Listeners are attached in OnEnable and detached in OnDisable, so the event is wired only
	/// while the button is active.
	/// </summary>
	public event			OnEnterRegionHandler	OnEnterRegionEvent		= null;

	[HideInInspector]	private		UIButton		uiRegionButton			= null;
	[SerializeField]	private		UILabel			_uiRegionName;
	public				UILabel			uiRegionName			{ get{ return _uiRegionName;			} }

	private				ButtonState		_state					= ButtonState.Off;
	/// <summary>
	/// Setting the state also pushes it to the SpriteOnOff component on this object, which must be
	/// present.
	/// </summary>
	public				ButtonState		state
	{
		get
		{
			return _state;
		}
		set
		{
			_state					= value;
			GetComponent<SpriteOnOff>().state	= _state;
		}
	}

	[SerializeField]	private		GameObject		_uiNextFlag				= null;
	[SerializeField]	private		UISprite		_uiNewRegionFlic		= null;
	[SerializeField]	private		EventRegionInfoUI	uiEventRegionInfo		= null;
	[SerializeField]	private		UISprite[]		uiCoinEventSprites	= null;
	public				GameObject		uiNextFlag				{ get{ return _uiNextFlag;				} }
	public				UISprite		uiNewRegionFlic			{ get{ return _uiNewRegionFlic;			} }
	/// <summary>
	/// Null until InitRegion runs, so regionNo and regionID throw if they are read before that.
	/// </summary>
	private				RegionData		curRegionData			= null;

	public				int				regionNo				{ get{ return curRegionData.regionNo;	} }
	public				int				regionID				{ get{ return curRegionData.regionId;	} }
	[SerializeField]	private		int				regionCode				= 0;

	private				bool			isRegionClearLock		= false;

	void Awake()
	{
		uiRegionButton = GetComponent<UIButton>();
		// The click hook lives from Awake to OnDestroy, independent of enable and disable.
		UIEventListener.Get(uiRegionButton.gameObject).onClick += OnRegionButtonPressed;
	}

	void OnEnable()
	{
		// OnEnable and OnDisable convert regionCode the same way, so they attach and detach the
		// same handlers.
		int			regionID	= DataFunc.ConverHexToDec(regionCode);
		if (regionID != 1280)
		{
			OnEnterRegionEvent	+= GUIManager.instance.dungeonGUIManager.OnEnterDungeonList;
		}
		else
		{
			OnEnterRegionEvent	+= DimensionBreakManager.instance.OnEnterDungeonList;

			EventGenerator.instance.OnDimensionBreakNetworkEvent += OnEventStartDimensionBreak;
		}

	}

	void OnDisable()
	{
		int			regionID	= DataFunc.ConverHexToDec(regionCode);
		if (regionID != 1280)
		{
			OnEnterRegionEvent	-= GUIManager.instance.dungeonGUIManager.OnEnterDungeonList;
		}
		else
		{
			OnEnterRegionEvent	-= DimensionBreakManager.instance.OnEnterDungeonList;

			// Checked because the event source may already be gone when this runs during teardown.
			if (EventGenerator.instance != null)
			{
				EventGenerator.instance.OnDimensionBreakNetworkEvent -= OnEventStartDimensionBreak;
			}
		}
	}

	void OnDestroy()
	{
		if (uiRegionButton != null)
		{
			UIEventListener.Get(uiRegionButton.gameObject).onClick -= OnRegionButtonPressed;
		}
	}

	public void InitRegion()
	{
		int		IntergeRegionID = DataFunc.ConvertHexU32(regionCode.ToString());
		curRegionData	= RegionDataManager.GetDataWithValue(0, IntergeRegionID);

		uiRegionName.text	= curRegionData.regionName;
		// Flags are hidden first, so a region that turns out to be locked never keeps a stale
		// flag.
		uiNewRegionFlic.gameObject.SetActive(false);
		if (uiNextFlag != null)
		{
			uiNextFlag.gameObject.SetActive(false);
		}

		// possible?
		if (GameRule.PossibleEnterRegion(IntergeRegionID) == false)
		{
			ImpossibleRegion();
			return;
		}

		// 진행이 가능한 데이터가 있는가?
		System.Collections.Generic.List<RouteData>		routes	= RouteDataManager.GetRoutesInRegion(IntergeRegionID);
		// A region with no routes is shown as locked, whatever its other rules say.
		if (routes.Count == 0)
		{
			ImpossibleRegion();
			return;
		}

		// Rules in order: 256 and 1536 are always open; popup dungeon-list regions need the
		// DailyDungeon unlock and a nearby event that is Operating now; 2048 and 1280 each need
		// their own menu unlock; any other region needs the predecessor dungeon of its first route
		// to be cleared.
		if (IntergeRegionID == 256)
		{
			PossibleRegion();
		}
		else if (GameRule.IsPopupDungeonListRegiond(IntergeRegionID) == true)
		{
			if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.DailyDungeon) == true)
			{
				EventTimeLineType		timeLineType;
				GameEventInfo			curEventInfo	= EventManager.instance.GetNearEvent(IntergeRegionID, out timeLineType);
				if (curEventInfo != null)
				{
					if (timeLineType == EventTimeLineType.Operating)
					{
						PossibleRegion();
					}
					else
					{
						ImpossibleRegion();
					}
				}
				else
				{
					ImpossibleRegion();
				}

				isRegionClearLock	= false;
			}
			else
			{
				isRegionClearLock	= true;
				ImpossibleRegion();
			}
		}
		else if (IntergeRegionID == 2048)
		{
			if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LostIsland) == true)
			{
				PossibleRegion();
			}
			else
			{
				ImpossibleRegion();
			}
		}
		else if (IntergeRegionID == 1280)
		{
			if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.DimensionBreak) == true)
			{
				PossibleRegion();
			}
			else
			{
				ImpossibleRegion();
			}
		}
		else if (IntergeRegionID == 1536)
		{
			PossibleRegion();
		}
		else
		{
			if (DungeonManager.instance.isClearDungeon(routes[0].predgId) == true)
			{
				PossibleRegion();
			}
			else
			{
				ImpossibleRegion();
			}
		}
	}

	private void PossibleRegion()
	{
		state			= ButtonState.On;

		// next flag(*) 정보가 있다면 세팅한다.
		int				lastRegionId	= DungeonManager.instance.lastRegionId;
		// The next flag appears only on the player's last region, and only while its Main mission
		// is not yet cleared.
		if (lastRegionId == curRegionData.regionId)
		{
			if (DungeonManager.instance.IsClearRegion(lastRegionId, DungeonMissionType.Main) == false)
			{
				if (uiNextFlag != null)
				{
					uiNextFlag.gameObject.SetActive(true);
				}
			}
		}

		uiEventRegionInfo.SetEventRegion(regionID);

		// coin event
		EventCoinEventInfo		coinEventInfo	= EventManager.instance.GetCoinEventInfo(CoinEventGetType.CoinRewardInDungeon, regionID, -1);
		// "-1" is the value both paths pass when there is no coin event; UpdateCoinEvent hides
		// every coin sprite when Global.IsInvalidValue flags it.
		string					spriteName		= (coinEventInfo == null) ? "-1" : coinEventInfo.coinSpriteName;
		UpdateCoinEvent(spriteName);
		
		BoxCollider	boxCollider = gameObject.GetComponent<BoxCollider>();
		// The collider is switched on and off with the state, so only enterable regions take
		// touches.
		boxCollider.enabled = true;
	}

	private void ImpossibleRegion()
	{
		state			= ButtonState.Off;
		uiEventRegionInfo.gameObject.SetActive(false);
		UpdateCoinEvent("-1");

		BoxCollider	boxCollider = gameObject.GetComponent<BoxCollider>();
		boxCollider.enabled	= false;
	}

	private void OnRegionButtonPressed(GameObject go)
	{
		// Entry is checked again at click time, and the state from the last InitRegion must also
		// be On; failing either plays the cancel sound.
		if (GameRule.CanRegionEnter(regionID) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		if (state != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (OnEnterRegionEvent != null)
		{
			OnEnterRegionEvent(regionID);
		}
	}

	private void UpdateCoinEvent(string coinSprite)
	{
		// Every coin sprite shows the same coin, or all of them are hidden.
		for (int i = 0; i < uiCoinEventSprites.Length; ++i)
		{
			UISprite		uiSprite	= uiCoinEventSprites[i];
			if (Global.IsInvalidValue(coinSprite))
			{
				uiSprite.gameObject.SetActive(false);
			}
			else
			{
				uiSprite.gameObject.SetActive(true);
				uiSprite.atlas				= AtlasManager.GetAtlasAsAtalsTableSprite(coinSprite);
				uiSprite.spriteName			= SpriteManager.GetSpriteAsAtlasTableDisplay(coinSprite);
			}
		}
	}

	public void OnAniFlicByNewRegion()
	{
		AnimationUtil.PlayTween(uiNewRegionFlic.gameObject, true, 0, true);
	}

	private		void		OnEventStartDimensionBreak(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode)
	{
		// Only the rank-list reply and the start failure are handled: the first opens the dungeon
		// list, the second raises a server alarm with the error code.
		if (eventType != DimensionBreakNetworkEventType.GetDimensionBreakRankList &&
			eventType != DimensionBreakNetworkEventType.StartDimensionBreakFailed)
		{
			return;
		}

		if (eventType == DimensionBreakNetworkEventType.GetDimensionBreakRankList)
		{
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(regionID);
		}
		else
		{
			AlarmManager.instance.AlarmServerMessage("REQ_STAGE_MATCHING", errorCode);
		}
	}
}
