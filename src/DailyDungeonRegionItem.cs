/*
 * Renders one row of the region scroll list: the region name and art, and the last dungeon's title
 * reward. Daily regions also show the remaining attempt count with a refill button; lost island
 * and defense regions show an event countdown instead. UpdateDisplay fills the row from RegionData
 * and ends by setting the lock overlay, which then gates the click handlers that raise the select
 * and refill events to the owning popup. While the row is enabled, a coroutine refreshes the
 * countdown every 0.1 seconds from the region stored by UpdateDisplay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyDungeonRegionItem : cUIScrollListBase
{
	/// <summary>
	/// Raised only when the row is not locked; the popup subscribes once per item instance.
	/// </summary>
	public delegate void OnSelectRegionHandler( int regionID);
	public event OnSelectRegionHandler OnSelectRegionEvent = null;
	public delegate void OnRegionCountRefillHandler( int regionID);
	public event OnRegionCountRefillHandler OnRegionCountRefillEvent = null;

	[SerializeField]
	private UISprite			uiRegionSpriteMonster;
	[SerializeField]
	private UISprite			uiRegionSpriteCreature;
	[SerializeField]
	private UILabel				uiRegionName;

	/// <summary>
	/// Every label in this array receives the same count text.
	/// </summary>
	[SerializeField]
	private UILabel[]			uiPossibleCount;
	[SerializeField]
	private SpriteOnOff			uiPossibleCountOnOff;
	[SerializeField]
	private UILabel				uiRefillCost;
	[SerializeField]
	private UIButton			uiRefillButton;

	[SerializeField]
	private GameObject			uiSelect;
	[SerializeField]
	private GameObject			uiNewImage;
	[SerializeField]
	private GameObject			uiLock;

	[SerializeField]
	private RewardIcon			uiRewardIcon;

	[SerializeField]
	private UISprite			uiRewardIllust;


	[SerializeField]
	private GameObject			uiLeftTimeGroup;
	[SerializeField]
	private UILabel				uiLeftTime;	
	[SerializeField]
	private UILabel				uiLeftTimeTitle;	


	/// <summary>
	/// Stored by UpdateDisplay and read by the countdown coroutine; it stays null until the first
	/// UpdateDisplay.
	/// </summary>
	RegionData 		currentRegionData;

	[HideInInspector]
	public int regionID = -1;

	void Awake ()
	{
		UIEventListener.Get(gameObject).onClick += new UIEventListener.VoidDelegate(OnSelectRegionPressed);
		UIEventListener.Get(uiRefillButton.gameObject).onClick += new UIEventListener.VoidDelegate(OnReFillPressed);
		
		uiRefillButton.titleText = StringTableManager.GetString(UIText.RefillCount);
		uiPossibleCountOnOff.SetLabel( StringTableManager.GetString(UIText.DungeonClearCount) );
		uiLeftTimeTitle.text = StringTableManager.GetString(UIText.CommonLeftTime);
	}

	void OnEnable()
	{
		// The countdown loop restarts on each enable and is stopped in OnDisable.
		StartCoroutine(OnUpdate());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void Start ()
	{}

	void OnDestroy()
	{
		if(gameObject != null)
		{
			UIEventListener.Get(gameObject).onClick -= new UIEventListener.VoidDelegate(OnSelectRegionPressed);
		}

		if (uiRefillButton != null)
		{
			UIEventListener.Get(uiRefillButton.gameObject).onClick -= new UIEventListener.VoidDelegate(OnReFillPressed);
		}
	}

	/// <summary>
	/// Both region sprites are hidden first, so an early return below leaves no art. The lock,
	/// count and countdown widgets keep whatever the previous data set.
	/// </summary>
	public void UpdateDisplay(RegionData regionData)
	{
		if (regionData == null)
			return;
		
		uiRegionSpriteMonster.gameObject.SetActive(false);
		uiRegionSpriteCreature.gameObject.SetActive(false);

		regionID = regionData.regionId;
		currentRegionData = regionData;
		RegionType type = (RegionType)regionData.regionType;

		// The reward title icon comes from the last route, while the reward table row is taken
		// from the first route.
		List<RouteData> dungeonRouteList = RouteDataManager.GetRoutesInRegion(regionID, true, true);
		if (dungeonRouteList == null || dungeonRouteList.Count == 0)
			return;
		
		// Show Reward Title Icon
		ShowRewardTitleIcon(dungeonRouteList[dungeonRouteList.Count - 1].dgId);

		// 보상을 위한 bossData
		DungeonListTable bossTable = DungeonListTableManager.GetData( dungeonRouteList[0].dgId );

		// Lost Island
		if (type == RegionType.LostIsland)
		{
			uiRegionName.text = regionData.regionName;

			int monsterid = DungeonListTableManager.instance.GetRewardMonsterID(bossTable);
			// An invalid monster ID returns before the countdown and lock are updated.
			if (Global.IsInvalidValue(monsterid))
				return;

			MonsterData monster = MonsterDataManager.GetData(monsterid);
			CreatureData cData = CreatureDataManager.GetData(monster.creatureid);

			string spriteName = SpriteManager.CreatureSpriteName(null, cData, 5);
			spriteName = GameRule.GetCreatureIllustSpriteName(spriteName, 1);

			uiRegionSpriteCreature.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
			uiRegionSpriteCreature.spriteName = spriteName;
			uiRegionSpriteCreature.gameObject.SetActive(true);

			// 남은 시간 보여주기
			UpdateRegionInfo();

			uiLeftTimeGroup.SetActive(true);

			// 아이콘 끄기
			uiPossibleCountOnOff.gameObject.SetActive(false);
			uiRefillButton.gameObject.SetActive(false);
		}
		// Daily Dungeon
		else if (type == RegionType.DailyDungeon)
		{
			// The region ID itself is cast to DailyRegionType to look up the name.
			DailyRegionType dailyType = (DailyRegionType)regionID;
			uiRegionName.text = StringTableManager.GetStringDailyRegionName(dailyType);

			uiRegionSpriteMonster.atlas = AtlasManager.GetAtlasSelf(AtlasType.DailyRegion);
			uiRegionSpriteMonster.spriteName = bossTable.dungeonlistimage;
			uiRegionSpriteMonster.gameObject.SetActive(true);

			uiLeftTimeGroup.SetActive(false);

			// 시도 횟수
			RegionClear currentCountData = DungeonManager.instance.GetRegionClear(regionID);					
			// Remaining attempts are clamped at zero: with maxClearCount 3 and clearCount 5, the
			// row shows 0.
			int count = currentCountData.maxClearCount - currentCountData.clearCount;
			count = (count > 0) ? count : 0;
			
			for (int i = 0; i < this.uiPossibleCount.Length; ++i)
			{
				this.uiPossibleCount[i].text = string.Format( StringTableManager.GetString(UIText.StatInteger), count );
			}
			
			uiPossibleCountOnOff.gameObject.SetActive(true);
			// An invalid maxClearCount puts the count in the None state with no refill button,
			// whatever the count is.
			if (currentCountData.maxClearCount.IsInvalidValue())
			{
				uiPossibleCountOnOff.state = ButtonState.None;
				uiRefillButton.gameObject.SetActive(false);
			}
			// 던전 입장 제한 횟수가 있고 입장 가능한 횟수가 남아 있을때
			else if (count > 0)
			{
				uiPossibleCountOnOff.state = ButtonState.On;
				uiRefillButton.gameObject.SetActive(false);
			}
			else
			{
				uiPossibleCountOnOff.state = ButtonState.Off;

				// 충전 비용
				if (currentCountData.rechargeClearCount != 5)
				{
					// The refill cost is looked up by rechargeClearCount and shows "0" when no
					// shop row exists. The refill button appears only when that count is not 5.
					ShopData shopData = ShopDataManager.instance.GetDataWithDailyInit(currentCountData.rechargeClearCount);
					if (shopData != null)
						uiRefillCost.text = string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.gamecashPrice);
					else
						uiRefillCost.text = "0";

					uiRefillButton.gameObject.SetActive(true);
				}
				else
				{
					uiRefillButton.gameObject.SetActive(false);
				}
			}
		}
		// Defense Mode
		else if (type == RegionType.Defense)
		{
			uiRegionName.text = regionData.regionName;

			int monsterid = DungeonListTableManager.instance.GetRewardMonsterID(bossTable);
			if (Global.IsInvalidValue(monsterid))
				return;

			uiRegionSpriteMonster.atlas = AtlasManager.GetAtlasSelf(AtlasType.DailyRegion);
			uiRegionSpriteMonster.spriteName = regionData.regionSprite;
			uiRegionSpriteMonster.gameObject.SetActive(true);

			// 남은 시간 보여주기
			UpdateRegionInfo();

			uiLeftTimeGroup.SetActive(true);

			// 아이콘 끄기
			uiPossibleCountOnOff.gameObject.SetActive(false);
			uiRefillButton.gameObject.SetActive(false);
		}
		else
		{
			return;
		}

		// 입장 잠금 처리
		if (GameRule.PossibleEnterRegion(regionID, false) == false)
		{
			// Both click handlers test the lock overlay's active state, so this decides whether
			// taps pass through.
			uiLock.SetActive(true);
		}
		else
		{
			uiLock.SetActive(false);
		}
	}

	void UpdateRegionInfo()
	{
		// Runs from UpdateDisplay and on every tick of OnUpdate.
		if (currentRegionData == null)
			return;
		// Only lost island and defense areas have a countdown; other types leave the label as it is.
		if (currentRegionData.regionType != (int)RegionType.LostIsland && currentRegionData.regionType != (int)RegionType.Defense)
			return;

		bool isDay = false;
		string destTimeString;
		EventTimeLineType type;
		// When no near event is valid for this region, a fixed date is passed to GetDestTimeString
		// in place of the event end time.
		GameEventInfo gameEvent = EventManager.instance.GetNearEvent(regionID, out type);
		if (gameEvent != null && gameEvent.IsValidEventRegion(regionID))
		{
			destTimeString = GameRule.instance.GetDestTimeString(gameEvent.displayEndEventTerm, out isDay);
		}
		else
		{
			System.DateTime invalideTime = new System.DateTime(1900, 1, 1);
			destTimeString = GameRule.instance.GetDestTimeString(invalideTime, out isDay);
		}

		uiLeftTime.text = destTimeString;
	}

	/// <summary>
	/// Loops until StopAllCoroutines runs in OnDisable or the object is destroyed.
	/// </summary>
	IEnumerator OnUpdate()
	{
		while(true)
		{
			UpdateRegionInfo();
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Both icons are hidden first, so a missing reward row, or a category other than the four
	/// handled here, leaves nothing shown.
	/// </summary>
	void ShowRewardTitleIcon(int dungeonID)
	{
		DungeonTitleReward bossReward = DungeonTitleRewardManager.GetData(dungeonID);
		if (bossReward == null)
		{	
			uiRewardIllust.gameObject.SetActive(false);
			uiRewardIcon.gameObject.SetActive(false);

			return;
		}

		uiRewardIcon.gameObject.SetActive(false);
		uiRewardIllust.gameObject.SetActive(false);

		// 놉티스 던전일 경우
		if( bossReward.category == (int)RewardType.Neptis )
		{
			// This branch uses mainTitleIcon2 as a sprite name; the other branches pass
			// mainTitleIcon to the icon or item lookups.
			uiRewardIllust.atlas = AtlasManager.GetAtlasSelf(AtlasType.DungeonReward);
			uiRewardIllust.spriteName = bossReward.mainTitleIcon2;
			uiRewardIllust.MakePixelPerfect();
			uiRewardIllust.gameObject.SetActive(true);
		}
		// Player Creature일 경우
		else if (bossReward.category == (int)RewardType.Creature)
		{
			uiRewardIcon.ShowIconAsCreatue(bossReward.mainTitleIcon, false);
			PortraitIconAsPlayer icon = uiRewardIcon.uiRewardIcon as PortraitIconAsPlayer;
			icon.HideGene();
			uiRewardIcon.gameObject.SetActive(true);
		}
		// Monster일 경우
		else if (bossReward.category == (int)RewardType.Monster)
		{ 
			uiRewardIcon.ShowIconAsMonster(bossReward.mainTitleIcon, true);
			PortraitIconAsMonster icon = uiRewardIcon.uiRewardIcon as PortraitIconAsMonster;
			icon.HideLevelOnOff(false);
			icon.UpdateDisplayAtBoss(false);	
			uiRewardIcon.gameObject.SetActive(true);
		}
		// Item일 경우
		else if (bossReward.category == (int)RewardType.Item)
		{ 
			Item item = ItemManager.GetItem(bossReward.mainTitleIcon);
			uiRewardIcon.ShowIconAsItem(item, 0, false, true, false);
			uiRewardIcon.gameObject.SetActive(true);
		}
	}

	public void Select( bool on )
	{
		uiSelect.SetActive(on);
	}

	public void ShowNew(bool isActive)
	{
		uiNewImage.SetActive(isActive);
	}

	void OnSelectRegionPressed( GameObject go )
	{
		// A locked row plays the cancel sound and shows a client message instead of raising
		// OnSelectRegionEvent.
		if (uiLock.activeSelf)
		{
			SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );
			AlarmManager.instance.AlarmClientMessage(ClientMessage.PreventRegionEnter);
		}
		else
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			if (OnSelectRegionEvent != null)
			{
				OnSelectRegionEvent(regionID);
			}
		}
	}

	void OnReFillPressed( GameObject go )
	{
		// A locked row only plays the cancel sound and shows no message.
		if (uiLock.activeSelf)
		{
			SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );			
		}
		else
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			if (OnRegionCountRefillEvent != null)
			{
				OnRegionCountRefillEvent(regionID);
			}
		}
	}
}
