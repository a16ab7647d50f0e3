/*
 * Shows one defense region as an entry in a scroll list: its icon, name, remaining clear count,
 * selection state, a new badge and a countdown. UpdateDisplay fills the entry from a RegionData
 * and stores regionID, currentRegionData and isHideTime. While the entry is enabled, a coroutine
 * refreshes the countdown label every 0.1 s from the region's nearest event, but only if
 * isHideTime was false when it was enabled. A click plays a cancel sound when the state is None.
 * Otherwise it plays the OK sound and raises OnSelectRegionEvent with regionID. SetState lets the
 * owning list change the selection afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DefenseRegionElement : cUIScrollListBase
{
	/// <summary>
	/// Stays -1 until UpdateDisplay assigns a region, and is the value handed to
	/// OnSelectRegionEvent subscribers on click.
	/// </summary>
	[HideInInspector]public int regionID = -1;

	[SerializeField]UISprite[] uiRegionSprites;		//Used for Event Icon or just defense
	[SerializeField]UILabel uiRegionName;
	[SerializeField]UILabel[] uiPossibleCount;			//clear dungeon count
	[SerializeField]SpriteOnOff uiPossibleCountOnOff;
	[SerializeField]SpriteOnOff uiStateOnOff;
	[SerializeField]GameObject uiLeftTimeGroup;
	[SerializeField]UILabel uiLeftTime;
	[SerializeField]UILabel uiLeftTimeTitle;
	
	[SerializeField]GameObject uiNewIcon;

	[SerializeField]UILabel uiCommingSoonTitle;

	[HideInInspector]public RegionData currentRegionData;

	/// <summary>
	/// Written by UpdateDisplay but read only in OnEnable and OnDisable, so a new value only
	/// affects the countdown coroutine at the next enable or disable.
	/// </summary>
	bool isHideTime = false;

	#region Delegate & Event
	public delegate void OnSelectRegionHandler(int regionID);
	public event OnSelectRegionHandler OnSelectRegionEvent;
	#endregion //Delegate & Event

	#region MonoBehaviour
	void Awake()
	{
		uiNewIcon.SetActive(false);
		
		// Listens for clicks on the entry's own GameObject; OnDestroy removes this same handler.
		UIEventListener.Get(gameObject).onClick += OnSelectRegionPressed;

		uiPossibleCountOnOff.SetLabel(StringTableManager.GetString(UIText.DungeonClearCount));

		uiLeftTimeTitle.text = StringTableManager.GetString(UIText.CommonLeftTime);

		uiCommingSoonTitle.text = StringTableManager.GetString(ClientMessage.PreventRegionEnter);
	}
	
	void OnEnable()
	{
		if(!isHideTime)
		{
			StartCoroutine(OnUpdate());
		}
	}
	
	void OnDisable()
	{
		if(!isHideTime)
		{
			StopAllCoroutines();
		}
	}
	
	void Start()
	{
	}
	
	void OnDestroy()
	{
		if(gameObject != null)
		{
			UIEventListener.Get(gameObject).onClick -= OnSelectRegionPressed;
		}
	}
	#endregion //MonoBehaviour
	
	#region Public
	/// <summary>
	/// Update display as data
	/// </summary>
	public void UpdateDisplay(RegionData regionData, bool isSelected = false)
	{
		// A missing or non-enterable region still records its id and data when present, but gets
		// state None, so clicks play the cancel sound and are not forwarded; the other widgets
		// keep whatever they showed before.
		if(regionData == null ||
		   regionData.possibleEnter != (int)GSDefine.enum_trueOrfalse.True) //Hide
		{
			if(regionData != null)
			{
				this.regionID = regionData.regionId;
				this.currentRegionData = regionData;
			}
			
			uiStateOnOff.state = ButtonState.None;

			return;
		}
		
		if(isSelected == true)
		{
			uiStateOnOff.state = ButtonState.On;
		}
		else
		{
			uiStateOnOff.state = ButtonState.Off;
		}
		
		regionID = regionData.regionId;
		currentRegionData = regionData;
		// Every sprite gets the same atlas and name; the name is built from the text after the
		// last underscore of regionSprite, e.g. "icon_fire" passes "fire".
		for(int i = 0; i < uiRegionSprites.Length; i ++)
		{
			uiRegionSprites[i].atlas = AtlasManager.GetAtlasSelfInIcon(regionData.regionSprite);
			string[] splitIconText = regionData.regionSprite.Split('_');
			if(splitIconText.Length > 0)
			{

				uiRegionSprites[i].spriteName = SpriteManager.GetDefenseRegionSpriteName(true, splitIconText[splitIconText.Length - 1]);
			}
			else
			{
				uiRegionSprites[i].spriteName = string.Empty;
			}
		}
		uiRegionName.text = regionData.regionName;
		
		RegionClear regionClear = DungeonManager.instance.GetRegionClear(regionID);
		// Remaining clears clamped at zero: with max 5 and clear 7 the labels show 0 rather than
		// -2.
		int possibleCount = regionClear.maxClearCount-regionClear.clearCount;
		possibleCount = (possibleCount>0)?possibleCount:0;
		for(int i = 0; i < uiPossibleCount.Length; i ++)
		{
			uiPossibleCount[i].text = string.Format(StringTableManager.GetString(UIText.StatInteger), possibleCount);
		}
		uiPossibleCountOnOff.gameObject.SetActive(true);
		
		// The unlimited case is tested first, so such regions show None whatever possibleCount is.
		if(regionClear.maxClearCount.IsInvalidValue()) //Infinite Clear Count	//Event Region or Challenge Region
		{
			uiPossibleCountOnOff.state = ButtonState.None;
		}
		else if(possibleCount > 0) //On
		{
			uiPossibleCountOnOff.state = ButtonState.On;
		}
		else //off
		{
			uiPossibleCountOnOff.state = ButtonState.Off;
		}
		
		EventTimeLineType eventType;

		GameEventInfo nearEvent = EventManager.instance.GetNearEvent(regionID, out eventType);
		
		// The countdown group is hidden when the nearest event is a Reward event or the region's
		// timer flag is False.
		if((nearEvent != null && nearEvent.controlType == EventControlType.Reward) ||
			currentRegionData.rgTimeOnoff == (int)GSDefine.enum_trueOrfalse.False)
		{
			isHideTime = true;
			uiLeftTimeGroup.SetActive(false);
		}
		else
		{
			uiLeftTimeGroup.SetActive(true);
			isHideTime = false;
		}
		
		if(GameRule.isNewRegion((RegionType)currentRegionData.regionType, currentRegionData.regionId))
		{
			uiNewIcon.SetActive(true);
		}
		else
		{
			uiNewIcon.SetActive(false);
		}
	}
	
	public void SetState(ButtonState state)
	{
		// An entry that has never received data cannot be made selectable and never shows the new
		// badge.
		if(currentRegionData == null)
		{
			uiStateOnOff.state = ButtonState.None;
			uiNewIcon.SetActive(false);

			return;
		}
		
		uiStateOnOff.state = state;
	}
	#endregion //Public
	
	#region Private
	/// <summary>
	/// Loops until StopAllCoroutines in OnDisable ends it; each pass calls UpdateRegionInfo and
	/// then waits 0.1 s.
	/// </summary>
	private IEnumerator OnUpdate()
	{
		while(true)
		{
			UpdateRegionInfo();

			yield return new WaitForSeconds(0.1f);
		}
	}

	private void UpdateRegionInfo()
	{
		// This check hides the countdown on every pass, even when UpdateDisplay left the group
		// active.
		if(currentRegionData == null || currentRegionData.rgTimeOnoff == (int)GSDefine.enum_trueOrfalse.False)
		{
			uiLeftTimeGroup.SetActive(false);
			return;
		}
		
		bool isManyValue;
		string text;

		EventTimeLineType eventType;
		GameEventInfo nearEvent = EventManager.instance.GetNearEvent(regionID, out eventType);
		
		// Uses the event's display end time when the event applies to this region; otherwise a
		// fixed early DateTime goes to the same formatter. The isManyValue result is ignored.
		if(nearEvent != null && nearEvent.IsValidEventRegion(regionID))
		{
			text = GameRule.instance.GetDestTimeString(nearEvent.displayEndEventTerm, out isManyValue);
		}
		else
		{
			System.DateTime dt = new System.DateTime(1900, 1, 1);
			text = GameRule.instance.GetDestTimeString(dt, out isManyValue);
		}
		
		uiLeftTime.text = text;
	}
	#endregion  //Private
	
	#region Event
	void OnSelectRegionPressed(GameObject go)
	{
		if(uiStateOnOff.state == ButtonState.None){
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		// The handler is copied to a local so that an unsubscribe between the null check and the
		// call cannot leave a null reference.
		OnSelectRegionHandler temp = OnSelectRegionEvent;
		if(temp != null)
			temp(regionID);
	}
	#endregion //Event
}
