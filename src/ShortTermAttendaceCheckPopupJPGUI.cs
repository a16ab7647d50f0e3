/*
 * Displays the short-term attendance reward popup as a snaking 2×4 grid of day elements cloned
 * from a template, then plays an effect on today's slot. OpenWindow reads the lord user's
 * attendance data. Unless forced, it stops when the ES2-saved check count matches the current
 * count, so the popup opens once per count. Otherwise it saves the count, pushes a back action,
 * loads the atlases and labels, builds the grid with checked and earlier-day flags, and stores
 * today's element. Start then runs the effect coroutine on that element. CloseWindow removes the
 * back action and notifies EventGenerator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShortTermAttendaceCheckPopupJPGUI : WindowGUI 
{
	#region Properties
	//Short Term
	[SerializeField] ShortTermAttendanceCheckElement element;
	/// <summary>
	/// Parent for the day clones; the serialized element above is a hidden template that is cloned
	/// once per day.
	/// </summary>
	[SerializeField] GameObject rootOfElements;
	[SerializeField] UIButton uiCloseButton;

	[SerializeField] private UILabel uiTitle;
	[SerializeField] private UILabel uiDescLabel;
	[SerializeField] private UILabel uiWarningNoticeLabel;
	[SerializeField] private UILabel uiBottomLabel;

	private ShortTermAttendanceCheckElement selectItem = null;
	/// <summary>
	/// Layout in local units: columns are 245 apart from x 30, and rows are 298.6 apart going down
	/// from y 0.
	/// </summary>
	private readonly float xOffset = 30f;
	private readonly float yOffset = 0.0f;
	private readonly float xSpace = 245f;
	private readonly float ySpace = 298.6f;
	/// <summary>
	/// rowsInColumn serves as the row count (2) and columnsInRow as the column count (4), giving 8
	/// day slots.
	/// </summary>
	private readonly int rowsInColumn = 2;
	private readonly int columnsInRow = 4;
	
	private Vector3[] flagPosition = new Vector3[2];

	[SerializeField]
	private UISprite uiTitleSprite;

	[SerializeField]
	private UISprite[] uiDecoSprite = new UISprite[2];
	

	/// <summary>
	/// Timing and size for today's effect: the delay before the twinkle, its particle size, the
	/// delay before the explosion and the explosion's scale factor.
	/// </summary>
	[SerializeField]
	private float boxTwinkleStarTime = 1.5f;

	[SerializeField]
	private float boxTwinkleScale = 0.2f;

	[SerializeField]
	private float effectExplosionTime = 1f;

	[SerializeField]
	private float effectScale = 0.2f;
	#endregion

	#region System
	protected override void Awake()
	{
		TweenScale scaleTween = this.gameObject.GetComponent<TweenScale>();
		if(scaleTween != null)
			scaleTween.enabled = true;
	}
	protected override void OnEnable() {}
	protected override void OnDisable()	{}

	protected override void Start()
	{
		if(uiCloseButton != null)
			UIEventListener.Get( uiCloseButton.gameObject ).onClick += OnCancelButtonPressed;
		// Only OpenWindow sets selectItem, so the effect plays only when OpenWindow has run before
		// Unity calls Start.
		if(selectItem != null)
		{
			StartCoroutine(IEAttendanceCheckEffect(selectItem));
		}
	}

	protected override void OnDestroy()
	{
		if(uiCloseButton != null)
			UIEventListener.Get( uiCloseButton.gameObject ).onClick -= OnCancelButtonPressed;
	}

	public bool OpenWindow(bool force = false)
	{
		LordUser attendnaceData = LordUserManager.instance.lordUser;
		AttendanceShort attendanceShortTermData = attendnaceData.shortTermAttendaceData;
		// Zero-based day index from the one-based check count: a count of 1 gives day index 0.
		int nowDay = attendnaceData.shortTermAttendanceCheckCount - 1;

		if (attendanceShortTermData == null || attendanceShortTermData.check_list == null)
		{
			CloseWindow();
			return false;
		}

		string saveKey = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "shorttermattendanceinfo");
		// This is saved on every call that reaches it, even one that then returns early below.
		ES2.Save ((int)-1, saveKey);

		string saveCountKey = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "shorttermnowcount");
		// A non-forced call whose saved count equals the current count returns false and opens
		// nothing; otherwise the count is stored, so it shows once per count.
		if(force == false && ES2.Exists(saveCountKey) == true && ES2.Load<int>(saveCountKey) == attendnaceData.shortTermAttendanceCheckCount)
		   return false;

		ES2.Save (attendnaceData.shortTermAttendanceCheckCount, saveCountKey);

		// Makes the cancel handler the popup's back action until CloseWindow removes it.
		InputController.instance.PushPopup(OnCancelButtonPressed, false);
		
		var popupData = ShortAttendPopupManager.instance.GetDataWithDay(attendanceShortTermData.popup_code);
		var data = ShortAttendDataManager.instance.GetShortAttendanceData(popupData);

		string assetPath = string.Empty;
		string fontAssetPath = string.Empty;
			
		assetPath = "/Resources/Atlas/Icon/GUI_Guide_SDillust";
		fontAssetPath = "/Resources/Atlas/Icon/GUI_JP_ImageFont_01";
		
		// The asset name is taken from the last path segment up to its first dot: a path ending in
		// 'Name.ext' loads 'Name'.
		assetPath = ResourceManager.GetAssetBundlePath(assetPath);
		var assetSplits = assetPath.Split('/');
		string atlasAssetName = assetSplits[assetSplits.Length - 1];
		atlasAssetName = atlasAssetName.Split('.')[0];
		uiDecoSprite[0].atlas = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>(assetPath, atlasAssetName, true, false);
		uiDecoSprite[0].spriteName = "Guide_SDillust_08";


		uiDecoSprite[1].atlas = uiDecoSprite[0].atlas;
		uiDecoSprite[1].spriteName = "Guide_SDillust_07";
			
		fontAssetPath = ResourceManager.GetAssetBundlePath(fontAssetPath);
		assetSplits = fontAssetPath.Split('/');
		atlasAssetName = assetSplits[assetSplits.Length - 1];
		atlasAssetName = atlasAssetName.Split('.')[0];
		uiTitleSprite.atlas = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>(fontAssetPath, atlasAssetName, true, false);
		uiTitleSprite.spriteName = "ImgFontJP_ShortTernmAttendanceTitle";
			
		// Popup text ids are hex strings, converted here into decimal string table ids.
		uiTitle.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(popupData.popupTitle));
		uiDescLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(popupData.popupDesc));
		uiWarningNoticeLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(popupData.popupWarning));
		uiBottomLabel.text = StringTableManager.instance.GetDataId(25112);

		// The template is hidden so that only the clones are visible.
		element.gameObject.SetActive(false);
        byte[] _listData = null;
        bool[] _isAltheadyGives = new bool[rowsInColumn * columnsInRow];

        // check
        _listData = attendanceShortTermData.check_list.ToArray();

        // Today is marked as given when the check list is longer than the day index, or when it is
        // the first day.
        if (Global.IsValidValue(nowDay) == true)
        {
            if (_listData.Length > nowDay || nowDay == 0)
            {
                _isAltheadyGives[nowDay] = true;
            }
        }

        for (int i = 0; i < _listData.Length; i++)
        {
            // Entries are one-based days. An entry of 0 wraps to 255 in byte arithmetic and is
            // skipped by the length check, like any entry above 8. Example: entry 5 marks slot 4.
            byte itemIndex = (byte)(_listData[i] - 1);
            if (itemIndex >= _isAltheadyGives.Length || Global.IsInvalidValue(itemIndex) == true)
            {
                continue;
            }

            _isAltheadyGives[itemIndex] = true;
        }

        for (int j = 0; j < rowsInColumn; j++)
        {
            for (int i = 0; i < columnsInRow; i++)
            {
                // base row
				int nowIndex = i + j * columnsInRow;
				// Slots without reward data get no element; data is indexed by slot 0 to 7.
				if (data[nowIndex] == null)
					continue;
				
	            ShortTermAttendanceCheckElement newEle = (ShortTermAttendanceCheckElement)UnityEngine.Object.Instantiate(element);
	            newEle.gameObject.SetActive(true);
	            UtilFunc.SetTransform(newEle.gameObject, rootOfElements.transform, newEle.gameObject.transform);

				// Row 0 runs left to right and row 1 right to left: slot 3 is at x 765, y 0, slot
				// 4 directly below it at x 765, y −298.6, and slot 7 at x 30.
				if(j == 0)
	            	newEle.gameObject.transform.localPosition = new Vector3(xOffset + i * xSpace, yOffset - j * ySpace, 0f);
				else
					newEle.gameObject.transform.localPosition = new Vector3(xOffset + (columnsInRow-1-i) * xSpace, yOffset - j * ySpace, 0f);
	            newEle.gameObject.transform.localScale = Vector3.one;

	            // bChecked follows the given marks, and bTodayCheck is set for earlier slots
	            // without a mark. Example: day index 3 with check list {1, 2} gives slots 0 and 1
	            // checked, slot 2 flagged, and slot 3 kept as selectItem.
	            bool bChecked = false;
	            bool bTodayCheck = false;
	            if(_isAltheadyGives[nowIndex])
	            	bChecked = true;
	            if(!bChecked && nowIndex < nowDay)
	            	bTodayCheck = true;
	            if(nowIndex == nowDay) // day of today
				{
					selectItem = newEle;
	             	bTodayCheck = false;
				}

	            newEle.gameObject.name = "Day_" + nowIndex;

				RewardType type = GetRewardType(data[nowIndex].resourceType);
	            newEle.SetReward(nowIndex, nowDay, type, data[nowIndex].name, data[nowIndex].display, data[nowIndex].resourceValue01, data[nowIndex].resourceValue02,  bChecked, bTodayCheck);
            }
        }		
        return base.OpenWindow();
	}	

	/// <summary>
	/// After boxTwinkleStarTime it plays a small reward effect under the element's effect root,
	/// with particle size boxTwinkleScale. After effectExplosionTime it sets the element checked
	/// and plays the explosion effect scaled by effectScale.
	/// </summary>
	IEnumerator IEAttendanceCheckEffect(ShortTermAttendanceCheckElement element)
	{
		yield return new WaitForSeconds(boxTwinkleStarTime);

		GameObject firstEffect = EffectManager.PlayUIEffect(EffectId.RewardIconEffectSmall, element.rootOfEffect, true, true);
		firstEffect.transform.parent = element.rootOfEffect.gameObject.transform;
		firstEffect.transform.localPosition = new Vector3(0,0,0);


		ParticleSystem[] effectSystems = firstEffect.GetComponentsInChildren<ParticleSystem>();
		if(effectSystems != null )
		{
			foreach(var e in effectSystems )
			{
				if(e != null)
					e.startSize = boxTwinkleScale;
			}
		}

        yield return new WaitForSeconds(effectExplosionTime);
		element.SetChecked(true, false, false, true);
		
        GameObject explosionEffect = EffectManager.PlayUIEffect(EffectId.ShortTermAttendanceEffect, element.rootOfEffect, true, true);
        if (explosionEffect != null)
        {
            explosionEffect.transform.parent = element.rootOfEffect.gameObject.transform;
            explosionEffect.transform.localPosition = new Vector3(0, 0, 0);
            explosionEffect.transform.localScale *= effectScale;
        }
	}

	public override bool CloseWindow()
	{
		// Removes the back action pushed in OpenWindow; this is skipped if the input controller is
		// already gone.
		if(InputController.instance != null)
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);

		bool result = base.CloseWindow();
		// After the base close, the generator is told to refresh attendance events and that this
		// popup's GUI was destroyed.
		EventGenerator.instance.UpdatePostAttendanceEvent();
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.ShorTermAttendancePopupJPGUI);

		return result;
	}
	#endregion

	#region Methods
	void OnCancelButtonPressed(GameObject go)
	{
		// Used by both the close button and the back action; it closes the window by type through
		// GUIManager.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);		
		GUIManager.instance.CloseWindow(WindowType.ShorTermAttendancePopupJPGUI);
	}

	RewardType GetRewardType(byte btype)
	{
		// Maps the data's resource type code to a reward type; any unlisted code, e.g. 10, gives
		// None.
		switch(btype)
		{
		case 1: return RewardType.RedRuby;
		case 2: return RewardType.Gold;
		case 3: return RewardType.FriendshipPoint;
		case 4: return RewardType.ManaStone;
		case 5: return RewardType.Coin;
		case 6: return RewardType.Stamina;
		case 14: return RewardType.Equipment;
		case 15: return RewardType.Monster;
		case 17: return RewardType.Item;
		case 19: return RewardType.Gacha;
		default: return RewardType.None;
		}
	}
	#endregion
}
