/*
 * Shows the monthly set equipment offered for one equipment grade and when that offer ends.
 * SetMonthlySetInfo finds the alchemy row for the grade, then the first SetModTable entry with the
 * same reward id whose start and end times enclose the current UTC time. It writes that entry's
 * end time to a label and fills four list items from its four set group ids. Awake creates one
 * list item per slot parent and loads the notice sprites from an asset bundle, while OnEnable and
 * OnDisable register and remove the close handler as a pair.
 */
using UnityEngine;
using System;

public class EquipmentJPMonthlySetGUI : WindowGUI
{
	[SerializeField] private UIButton			closeButton;
	[SerializeField] private UILabel 			explainLabel;
	[SerializeField] private UILabel			explainTimeLabel;
	[SerializeField] private UILabel			nextRefreshTimeLabel;
	[SerializeField] protected GameObject		set4EquipParent;
	[SerializeField] protected GameObject[]		set4SetEquipParents;
	
	private ShopEquipPopupJPMonthlyListItem[]	equipListItem;
	
	[SerializeField] private UISprite[]			noticeSprite;
	
	protected override void Awake()
	{
		explainLabel.text = StringTableManager.GetString(UIText.EquipMonthlyExplain);
		explainTimeLabel.text = StringTableManager.GetString(UIText.EquipMonthlyExplainTime);
		
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// The array is as long as set4SetEquipParents, and SetMonthlySetInfo indexes items 0 to 3,
		// so at least four slot parents are required.
		equipListItem = new ShopEquipPopupJPMonthlyListItem[set4SetEquipParents.Length];
		for( int i = 0; i < set4SetEquipParents.Length; i++ )
		{
			// The new items are not parented here; they are only moved into the slot parents once
			// all four get their data.
			GameObject instObj = Instantiate(widgetGUIPrefabs.shopEquipPopupJPMonthlyListItem.gameObject) as GameObject;
			equipListItem[i] = instObj.GetComponent<ShopEquipPopupJPMonthlyListItem>();
		}
		
		#region imagefont 로딩
		string path = "/Resources/Atlas/Icon/GUI_JP_ImageFont_01";
		path = ResourceManager.GetAssetBundlePath(path);
		// The resource name is the last path segment cut at its first dot, so a path ending
		// "/Name.ext" gives "Name".
		string[] Paths = path.Split('/');
		string resourceName = Paths[Paths.Length-1];
		resourceName = resourceName.Split('.')[0];

		// Both sprites use the same atlas, which is loaded twice with the same arguments.
		noticeSprite[0].atlas = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>(path, resourceName, true, false);
		noticeSprite[0].spriteName = "ImgFontJP_Notice_03";

		noticeSprite[1].atlas = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>(path, resourceName, true, false);
		noticeSprite[1].spriteName = "ImgFontJP_Notice_02";
		#endregion
	}
	
	protected override void OnEnable()
	{
		InputController.instance.PushPopup(OnClickCloseButton, false);
		if( closeButton != null )
		{
			UIEventListener.Get(closeButton.gameObject).onClick += OnClickCloseButton;
		}
	}
	
	protected override void OnDisable()
	{
		if ( InputController.instance != null )
		{
			InputController.instance.RemoveAtPopupAction(OnClickCloseButton);
		}
		
		if( closeButton != null )
		{
			UIEventListener.Get(closeButton.gameObject).onClick -= OnClickCloseButton;
		}
	}
	
	public void SetMonthlySetInfo( int equipGrade )
	{
		AlchemyTable table = AlchemyTableManager.GetDataWithValue(0, (object)equipGrade);
		// When no row matches the grade, nothing is updated and the labels keep their previous
		// text.
		if( table == null ) return;
		
		DateTime now = UtilFunc.GetUtcNow();		
		// If no entry matches, or the table is empty, nothing is filled and the four-set panel
		// stays hidden.
		SetModTable setmodInfo = null;
		bool found = false;
		for( int i = 0; i < SetModTableManager.instance.data.Length; i++ )
		{
			setmodInfo = SetModTableManager.instance.data[i];
			if( setmodInfo.rewardid != table.alchemyReward ) continue;
				
			DateTime startDate = GetRefreshTime(setmodInfo.startDate);
			// An entry counts as current when start <= now <= end; equal ticks at either end still
			// match.
			if( startDate.Ticks > now.Ticks ) continue;
			
			DateTime endDate = GetRefreshTime(setmodInfo.endDate);
			if( endDate.Ticks < now.Ticks ) continue;
			nextRefreshTimeLabel.text = UtilFunc.GetInfinityGMTTimeString(endDate, 0);
			found = true;
			break;
		}
		
		if( !found ) return;
		
		int tempCount = 0;
		// All four calls always run, and each success adds one; with three successes the items
		// keep their data but are not placed.
		if( equipListItem[0].SetEquipmentInfo(setmodInfo.setgroupid01, gameObject) ) ++tempCount;
		if( equipListItem[1].SetEquipmentInfo(setmodInfo.setgroupid02, gameObject) ) ++tempCount;
		if( equipListItem[2].SetEquipmentInfo(setmodInfo.setgroupid03, gameObject) ) ++tempCount;
		if( equipListItem[3].SetEquipmentInfo(setmodInfo.setgroupid04, gameObject) ) ++tempCount;
		
		if( tempCount == 4 )
		{
			for( int i = 0; i < 4; i++ )
			{
				Transform instTrans = equipListItem[i].transform;
				instTrans.parent = set4SetEquipParents[i].transform;
				instTrans.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				// Each item sits at local position (1, 1, 1) under its slot parent, with unit
				// scale.
				instTrans.localPosition = new Vector3(1.0f, 1.0f, 1.0f);
			}
			set4EquipParent.SetActive(true);
		}
	}
	
	/// <summary>
	/// Reads a fourteen-digit yyyyMMddHHmmss string. A shorter string makes Substring throw, and a
	/// field that fails to parse becomes 0, which DateTime rejects for month or day. The result is
	/// shifted by the game's time zone offset in minutes, so an offset of 60 moves it one hour
	/// later.
	/// </summary>
	private DateTime GetRefreshTime( string timeString )
	{
		string year = timeString.Substring(0, 4);
		string month = timeString.Substring(4, 2);
		string day = timeString.Substring(6, 2);
		string hour = timeString.Substring(8, 2);
		string minute = timeString.Substring(10, 2);
		string second = timeString.Substring(12, 2);
			
		int realYear = 0;
		int realMonth = 0;
		int realday = 0;
		int realHour = 0;
		int realMinute = 0;
		int realSecond = 0;
		
		int.TryParse(year, out realYear);
		int.TryParse(month, out realMonth);
		int.TryParse(day, out realday);
		int.TryParse(hour, out realHour);
		int.TryParse(minute, out realMinute);
		int.TryParse(second, out realSecond);
		
		DateTime dt = new DateTime(realYear, realMonth, realday, realHour, realMinute, realSecond);
		dt = dt.AddMinutes(UtilFunc.GetGameTimeZoneOffset());
		
		return dt;
	}
	
	private void OnClickCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		GUIManager.instance.CloseWindow(WindowType.EquipmentJPMonthlySet);
	}
}
