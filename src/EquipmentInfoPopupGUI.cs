/*
 * Shows a popup with the details of one equipment item, built either from a table row alone or
 * from an owned inventory item. Each UpdateDisplay overload stores its input, creates the shared
 * icons once, fills the name, stats and quality markers, then turns on one of three panels
 * (normal, set, platinum) by the row's equip type and opens the window. The set panel looks up the
 * 2-piece and 3-piece bonus rows, counts how many pieces of the group the owning creature wears,
 * and gives each slot icon a tap tooltip that lasts one second. Opening pushes the close handler
 * onto the input controller's popup stack, and closing removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentInfoPopupGUI : WindowGUI
{
	/// <summary>
	/// Values are indices into popupParent, so the inspector order must be Normal, SetEquip,
	/// Platinum.
	/// </summary>
	private enum PopupType
	{
		Normal,
		SetEquip,
		Platinum,
		Count
	}

	[SerializeField]
	private GameObject[]	popupParent;

	[SerializeField]
	private GameObject[]	uiEquipIconParent;

	[SerializeField]
	private UILabel[]	uiEquipName;

	[SerializeField]
	private UILabel[]	uiEquipDesc;

	[SerializeField]
	private StatWithUpDownInComposeGUI[]	uiEquipStats = new StatWithUpDownInComposeGUI[9] { null, null, null, null, null, null, null, null, null };

	[SerializeField]
	private UIButton[]	uiBackButton;

	[SerializeField]
	private GameObject	uiBackground;

	private InventoryEquipmentData	invenEquipData;

	private EquipTable				tableData; 

	/// <summary>
	/// Filled at runtime by CreateEquipIcon, one icon per uiEquipIconParent entry, so that array
	/// needs at least three parents.
	/// </summary>
	private PortraitIconAsEquip[]		uiEquipIcon = new PortraitIconAsEquip[3] { null, null, null };

	[SerializeField]
	private GameObject[]			uiEquipEqualityColor = new GameObject[5] { null, null, null, null, null };

	[SerializeField]
	private GameObject[]			uiEquipEqualityColor2 = new GameObject[5] { null, null, null, null, null };

	[SerializeField]
	private GameObject[]			uiPlatinumEqualityColor = new GameObject[5] { null, null, null, null, null };

	// Equip Set
	[SerializeField]
	private GameObject[]		setEquipCetegoryIconParents = new GameObject[3] { null, null, null };

	[SerializeField]
	private UILabel				uiEquipSetTitle;

	[SerializeField]
	private UILabel[]			uiEquipSetNames;

	[SerializeField]
	private UILabel				uiEquipSetCondition;

	[SerializeField]
	private UILabel[]			uiEquipSetEffectNumber;

	[SerializeField]
	private UILabel[]			uiEquipSetEffectTitle;

	[SerializeField]
	private UILabel[]			uiEquipSetEffectDesc;

	[SerializeField]
	private UISprite			uiEquipCondeitionJobType;

	[SerializeField]
	private StatWithUpDownInComposeGUI[]	uiEquipStats2 = new StatWithUpDownInComposeGUI[9] { null, null, null, null, null, null, null, null, null };

	/// <summary>
	/// Stays empty until CreateEquipSetIcon adds three icons; a nonzero count means they are
	/// already built.
	/// </summary>
	private List<PortraitIconAsEquip>	uiEquipSetIcons = new List<PortraitIconAsEquip>();

	// Platinum
	[SerializeField]
	private UILabel				uiPlatinumTitle;

	[SerializeField]
	private UILabel				uiPlatinumEffectDesc;

	[SerializeField]
	private StatWithUpDownInComposeGUI[]	uiEquipPlatinumStats = new StatWithUpDownInComposeGUI[9] { null, null, null, null, null, null, null, null, null };

	// Weapon Alert Message
	[SerializeField]
	public GameObject		uiWeaponAlertLabel1;

	[SerializeField]
	private UISprite[]		uiWeaponAlertSprite1;

	/// <summary>
	/// When true, closing plays the scale tween before the window shuts.
	/// </summary>
	bool	isShowGacha;
	bool	isEnableOpenTween;
	PopupScaleTween		popupTween;

	/// <summary>
	/// Number of tooltip timers still running; only the timer that brings it back to zero hides the
	/// names.
	/// </summary>
	int	showTooltipCount = 0;

	/// <summary>
	/// Captured in Awake and restored in OnDisable.
	/// </summary>
	Vector3		originalPosition;

	/// <summary>
	/// When set, OnDisable sends a divert-completion event using invenEquipData's instance id and
	/// then clears the flag, so an inventory item must be shown while it is set.
	/// </summary>
	bool _isDivertDirection = false;
	public bool isDivertDirection
	{
		get { return _isDivertDirection; }
		set { _isDivertDirection = value; }
	}

	protected override void Awake()
	{
		base.Awake();

		// The matching unsubscribe is in OnDestroy.
		for ( int i=0; i<uiBackButton.Length; ++i )
		{
			UIEventListener.Get( uiBackButton[i].gameObject ).onClick += OnCloseButtonPressed;
		}

		// Effect titles come from the string table once and are never rewritten here.
		for ( int i=0; i<uiEquipSetEffectTitle.Length; ++i )
		{
			uiEquipSetEffectTitle[i].text = StringTableManager.GetString( UIText.EquipSetEffect );
		}

		originalPosition = transform.localPosition;
	}

	protected override void OnEnable()
	{
		// The weapon alert label is hidden on every enable, before the base class runs.
		if ( uiWeaponAlertLabel1 != null ) uiWeaponAlertLabel1.SetActive( false );
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		if ( _isDivertDirection )
		{
			EventGenerator.instance.UpdateEquipInventory( EquipInventoryEventType.CompleteDivertDirection, invenEquipData.instanceId, true, -1 );
		}
		_isDivertDirection = false;

		// divert direction 으로 들어간 경우 에 대한 예외처리
		transform.localPosition = originalPosition;
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}

	protected override void OnDestroy()
	{
		for ( int i = 0; i < uiBackButton.Length; ++i )
		{
			if ( uiBackButton[i] != null )
			{
				UIEventListener.Get( uiBackButton[i].gameObject ).onClick -= OnCloseButtonPressed;
			}
		}

		for ( int i=0; i<uiEquipIcon.Length; ++i )
		{
			if ( uiEquipIcon[i] != null )
			{
				UtilFunc.Destroy( uiEquipIcon[i].gameObject );
			}
		}
	}

	public override bool OpenWindow()
	{
		// The tween component is added only on the first gacha or tween-enabled open. It plays
		// PlayOpen when the window is closed and PlayReOpen when it is already open.
		if ( isShowGacha || isEnableOpenTween )
		{
			if ( popupTween == null )
				popupTween = this.gameObject.AddComponent< PopupScaleTween >();
			
			if ( !isOpened ) popupTween.PlayOpen();
			else popupTween.PlayReOpen();
		}

		// Pushing the close handler lets the back input close this popup; CloseWindow pops it
		// through UnregisterBackButton.
		InputController.instance.PushPopup( OnCloseButtonPressed, false );

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		//--------------------------------------------------------------------
		// 버튼 입력 풀리기
		//--------------------------------------------------------------------
		UnregisterBackButton();

		return base.CloseWindow();
	}

	/// <summary>
	/// Table-only view: invenEquipData is cleared, so the set panel counts zero equipped pieces and
	/// stats come from the row alone.
	/// </summary>
	public void UpdateDisplay( EquipTable tableData, bool isEnableOpenTween = false )
	{
		this.isShowGacha = false;
		this.isEnableOpenTween = isEnableOpenTween;

		invenEquipData = null;
		this.tableData = tableData;

		CreateEquipIcon();
		UpdateEquipDictionaryInfo();

		// The switch has no default, so an equip type outside these three leaves the panels as
		// they were.
		switch ( (EquipType)tableData.equipType )
		{
		case EquipType.Normal:
			popupParent[(int)PopupType.Normal].SetActive( true );
			popupParent[(int)PopupType.SetEquip].SetActive( false );
			popupParent[(int)PopupType.Platinum].SetActive( false );
			break;

		case EquipType.Set:
			popupParent[(int)PopupType.Normal].SetActive( false );
			popupParent[(int)PopupType.SetEquip].SetActive( true );
			popupParent[(int)PopupType.Platinum].SetActive( false );
			UpdateEquipSet();
			break;

		case EquipType.Platinum:
			popupParent[(int)PopupType.Normal].SetActive( false );
			popupParent[(int)PopupType.SetEquip].SetActive( false );
			popupParent[(int)PopupType.Platinum].SetActive( true );
			UpdateEquipPlatinum();
			break;
		}

		this.HideBackground( false );
		this.HideCloseButton( false );

		this.OpenWindow();
	}

	/// <summary>
	/// A null item returns right after storing the flags and clearing invenEquipData, so the window
	/// is not opened and tableData keeps its old row.
	/// </summary>
	public void UpdateDisplay( InventoryEquipmentData item, bool isGacha = false, bool isEnableOpenTween = false )
	{
		this.isShowGacha = isGacha;
		this.isEnableOpenTween = isEnableOpenTween;

		invenEquipData = item;
		if ( invenEquipData == null ) return;

		tableData = EquipTableManager.GetData( invenEquipData.dataId );

		CreateEquipIcon();
		UpdateEquipInfo();

		switch ( (EquipType)tableData.equipType )
		{
		case EquipType.Normal:
			popupParent[(int)PopupType.Normal].SetActive( true );
			popupParent[(int)PopupType.SetEquip].SetActive( false );
			popupParent[(int)PopupType.Platinum].SetActive( false );
			break;

		case EquipType.Set:
			popupParent[(int)PopupType.Normal].SetActive( false );
			popupParent[(int)PopupType.SetEquip].SetActive( true );
			popupParent[(int)PopupType.Platinum].SetActive( false );
			UpdateEquipSet();
			break;

		case EquipType.Platinum:
			popupParent[(int)PopupType.Normal].SetActive( false );
			popupParent[(int)PopupType.SetEquip].SetActive( false );
			popupParent[(int)PopupType.Platinum].SetActive( true );
			UpdateEquipPlatinum();
			break;
		}

		this.HideBackground( false );
		this.HideCloseButton( false );

		this.OpenWindow();
	}

	void CreateEquipIcon()
	{
		// The icons are built as a group, so a non-null first slot means all three exist.
		if ( uiEquipIcon[0] != null ) return;

		WidgetGUIPrefabs w = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
		PortraitIconAsEquip iconPrefab = w.equipIconPrefab;

		for ( int i=0; i<uiEquipIcon.Length; ++i )
		{
			uiEquipIcon[i] = Instantiate( iconPrefab ) as PortraitIconAsEquip;
			UtilFunc.SetTransform( uiEquipIcon[i].gameObject, uiEquipIconParent[i].transform, w.equipIconPrefab.transform );
			uiEquipIcon[i].transform.localPosition = Vector3.zero;
			uiEquipIcon[i].gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// For example, quality 2 turns on the index-2 marker in all three panels and turns off the
	/// rest. A quality outside the array's range leaves every marker off.
	/// </summary>
	void UpdateEquipDictionaryInfo()
	{
		for ( int i=0; i<uiEquipIcon.Length; ++i )
		{
			uiEquipIcon[i].UpdateDisplay( tableData );
			uiEquipIcon[i].VisibleEnchant( false );
		}

		for ( int i=0; i<uiEquipName.Length; ++i )
		{
			uiEquipName[i].text = EquipmentStringManager.EquipmentNameWithGradeState( tableData );
		}
		
		UpdateEquipStatUnKnown();
		
		for ( int i=0; i<uiEquipEqualityColor.Length; ++i )
		{
			if ( i == tableData.quality )
			{
				uiEquipEqualityColor[i].SetActive( true );
				uiEquipEqualityColor2[i].SetActive( true );
				uiPlatinumEqualityColor[i].SetActive( true );
			}
			else
			{
				uiEquipEqualityColor[i].SetActive( false );
				uiEquipEqualityColor2[i].SetActive( false );
				uiPlatinumEqualityColor[i].SetActive( false );
			}
		}

	}

	void UpdateEquipInfo()
	{
		for ( int i=0; i<uiEquipIcon.Length; ++i )
		{
			uiEquipIcon[i].UpdateDisplay( invenEquipData );
			uiEquipIcon[i].VisibleEnchant( false );
		}

		for ( int i=0; i<uiEquipName.Length; ++i )
		{
			uiEquipName[i].text = EquipmentStringManager.EquipmentNameWithGradeState( invenEquipData );
		}

		UpdateEquipStat();

		for ( int i=0; i<uiEquipEqualityColor.Length; ++i )
		{
			if ( i == invenEquipData.data.quality )
			{
				uiEquipEqualityColor[i].SetActive( true );
				uiEquipEqualityColor2[i].SetActive( true );
				uiPlatinumEqualityColor[i].SetActive(true);

			}
			else
			{
				uiEquipEqualityColor[i].SetActive( false );
				uiEquipEqualityColor2[i].SetActive( false );
				uiPlatinumEqualityColor[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides every stat row in all three panels and clears the descriptions, so rows from the
	/// previously shown item do not stay visible.
	/// </summary>
	void InitStatString()
	{
		for ( int i=0; i<uiEquipStats.Length; ++i )
		{
			uiEquipStats[i].gameObject.SetActive( false );
			uiEquipStats2[i].gameObject.SetActive( false );
			uiEquipPlatinumStats[i].gameObject.SetActive( false );
		}

		for ( int i=0; i<uiEquipDesc.Length; ++i )
		{
			uiEquipDesc[i].text = string.Empty;
		}
	}

	/// <summary>
	/// Magic equipment shows a description string instead of stat rows; returning true tells the
	/// caller to skip filling the stats.
	/// </summary>
	bool ShowMaginEquipStat()
	{
		if ( GameRule.isMagicEquip( tableData ) )
		{
			string desc = EquipmentStringManager.EquipmentMagicString( tableData );
			for ( int i=0; i<uiEquipDesc.Length; ++i )
			{
				uiEquipDesc[i].text = desc;
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Order of checks: magic first, then set, then platinum, otherwise the normal stat rows.
	/// </summary>
	void UpdateEquipStat()
	{
		InitStatString();

		if ( invenEquipData == null ) return;

		if ( ShowMaginEquipStat() ) return;

		if ( invenEquipData.isSetEquip() )
		{
			EquipmentDetailPopup.UpdateEquipSetEach( invenEquipData, null, uiEquipStats2 );

		}
		else if ( invenEquipData.isPlatinumEquip() )
		{
			EquipmentDetailPopup.UpdateEquipSetEach( invenEquipData, null, uiEquipPlatinumStats );
		}
		else
		{
			EquipmentDetailPopup.UpdateEquipSetEach( invenEquipData, null, uiEquipStats );
		}
	}

	/// <summary>
	/// Same order as UpdateEquipStat, but the stats come from the table row because no owned item
	/// exists.
	/// </summary>
	void UpdateEquipStatUnKnown()
	{
		InitStatString();

		if ( tableData == null ) return;

		if ( ShowMaginEquipStat() ) return;

		if ( tableData.equipType == (int)EquipType.Set )
		{
			EquipmentDetailPopup.UpdateUnKnownEquipSetEachU( tableData, uiEquipStats2 );
		}
		else if ( tableData.equipType == (int)EquipType.Platinum )
		{
			EquipmentDetailPopup.UpdateUnKnownEquipSetEachU(tableData, uiEquipPlatinumStats);
		}
		else
		{
			EquipmentDetailPopup.UpdateUnKnownEquipSetEachU( tableData, uiEquipStats );
		}
	}

	public void HideBackground( bool isHide )
	{
		uiBackground.SetActive( !isHide );
	}

	public void HideCloseButton( bool isHide )
	{
		for ( int i=0; i<uiBackButton.Length; ++i )
		{
			uiBackButton[i].gameObject.SetActive( !isHide );
		}
	}

	public void UnregisterBackButton()
	{
		if ( InputController.instance != null )
		{
			InputController.instance.RemoveAtPopupAction( OnCloseButtonPressed );
		}
	}

	void OnCloseButtonPressed( GameObject go )
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );

		// A gacha popup closes through IECloseWindow, which depends on popupTween having been
		// created when OpenWindow ran with isShowGacha set.
		if ( isShowGacha )
		{
			StartCoroutine( IECloseWindow() );
		}
		else
		{
			CloseWindow();
		}
	}

	IEnumerator IECloseWindow()
	{
		popupTween.PlayClose();
		yield return new WaitForSeconds( popupTween.closeTweenDuration );

		CloseWindow();
	}

	void UpdateEquipSet()
	{
		CreateEquipSetIcon();

		// Bonus rows for 2 and 3 pieces of the group; the title, condition text and condition icon
		// all come from the 2-piece row.
		SetItemTable setItem = SetItemTableManager.instance.GetDataByIdAndCount( tableData.setgroupid, 2 );
		SetItemTable setItem2 = SetItemTableManager.instance.GetDataByIdAndCount( tableData.setgroupid, 3 );

		int currentEquipCount = 0;
		int setMaxEquipCount = 3;

		// With no inventory item the id is -1, and the creature is looked up only when
		// Global.IsValidValue accepts the id. A null creature gives a count of 0; a creature
		// wearing two pieces of the group gives a title such as "Name(2/3)".
		long creatureId = invenEquipData != null ? invenEquipData.creatureInstanceID : -1;
		InventoryCreatureData invenCreatureData = Global.IsValidValue( creatureId ) ? InventoryCreatureManager.instance.GetItem( creatureId ) : null;
		if ( invenCreatureData == null )
		{
			currentEquipCount = 0;
		}
		else
		{
			currentEquipCount = invenCreatureData.GetSetEquipmentSameGroup( tableData.setgroupid );
		}

		uiEquipSetTitle.text = string.Format( "{0}({1}/{2})", setItem.setName, currentEquipCount, setMaxEquipCount );

		uiEquipSetCondition.text = Global.IsValidValue( setItem.setPreconditionText ) ? setItem.setPreconditionText : string.Empty;

		// Index 0 holds the 2-piece bonus text and index 1 holds the 3-piece bonus text.
		uiEquipSetEffectDesc[0].text = SetItemTableManager.instance.GetSetBonusString( tableData.setgroupid, 2, 0 );
		uiEquipSetEffectDesc[1].text = SetItemTableManager.instance.GetSetBonusString( tableData.setgroupid, 3, 0 );

		// The precondition id is narrowed to a byte before the enum cast. The icon is hidden first
		// and shown only for the listed cases, so any other condition leaves it hidden.
		EffectConditionType conditionType = (EffectConditionType)(byte)setItem.setPreconditionid;
		uiEquipCondeitionJobType.gameObject.SetActive( false );
		switch ( conditionType )
		{
		case EffectConditionType.CasterCombatTypeIsBalance:
			uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType( CombatType.Balance );
			uiEquipCondeitionJobType.gameObject.SetActive( true );
			break;

		case EffectConditionType.CasterCombatTypeIsOffense:
			uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType( CombatType.Offense );
			uiEquipCondeitionJobType.gameObject.SetActive( true );
			break;

		case EffectConditionType.CasterCombatTypeIsDefense:
			uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType( CombatType.Defense );
			uiEquipCondeitionJobType.gameObject.SetActive( true );
			break;

		case EffectConditionType.CasterCombatTypeIsScope:
			uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType( CombatType.Scope );
			uiEquipCondeitionJobType.gameObject.SetActive( true );
			break;

		case EffectConditionType.CasterCombatTypeIsSupport:
			uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType( CombatType.Support );
			uiEquipCondeitionJobType.gameObject.SetActive( true );
			break;

		case EffectConditionType.CasterCreature:
			uiEquipCondeitionJobType.spriteName = "UI_Battle_02_0106";
			uiEquipCondeitionJobType.gameObject.SetActive( true );
			break;
		}

		UpdateEquipSetIcon( setMaxEquipCount, invenCreatureData );
		UpdateEquipEffectDesc( currentEquipCount, setMaxEquipCount, invenCreatureData, setItem );
	}

	void UpdateEquipPlatinum()
	{
		// The platinum panel reads the group's row for a count of 1.
		SetItemTable setItem = SetItemTableManager.instance.GetDataByIdAndCount( tableData.setgroupid, 1 );
		
		uiPlatinumTitle.text = setItem.setName;
		
		uiPlatinumEffectDesc.text = SetItemTableManager.instance.GetSetBonusString( tableData.setgroupid, 1, 0 );
	}
	
	void CreateEquipSetIcon()
	{
		if ( uiEquipSetIcons.Count != 0 ) return;

		WidgetGUIPrefabs w = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
		PortraitIconAsEquip iconPrefab = w.equipIconPrefab;
		
		for ( int i=0; i<3; ++i )
		{
			PortraitIconAsEquip instance = Instantiate( iconPrefab ) as PortraitIconAsEquip;
			UtilFunc.SetTransform( instance.gameObject, setEquipCetegoryIconParents[i].transform, iconPrefab.transform );
			instance.transform.localPosition = Vector3.zero;
			
			UIEventListener.Get( instance.gameObject ).onClick += OnTouchedEquipSetIconPressed;
			
			instance.gameObject.SetActive( true );
			
			uiEquipSetIcons.Add( instance );
		}
	}
	
	/// <summary>
	/// Slot i shows category i + 1, so slots 0 to 2 map to categories 1 to 3. Slots at or past
	/// setMaxEquipCount have their icon and name hidden.
	/// </summary>
	void UpdateEquipSetIcon( int setMaxEquipCount, InventoryCreatureData invenCreatureData )
	{
		for ( int i=0; i<uiEquipSetIcons.Count; ++i )
		{
			if ( i >= setMaxEquipCount )
			{
				uiEquipSetIcons[i].gameObject.SetActive( false );
				uiEquipSetNames[i].gameObject.SetActive( false );
			}
			else
			{
				EquipCategory category = (EquipCategory)( i + 1 );
				EquipmentDetailWithSetPopup.UpdateEquipSetIconEach( tableData, invenCreatureData, uiEquipSetIcons[i], uiEquipSetNames[i], category, false );
			}
		}
	}
	
	void UpdateEquipEffectDesc( int currentCount, int setMaxEquipCount, InventoryCreatureData invenCreatureData, SetItemTable setItem )
	{
		// With setMaxEquipCount 3, i = 1 fills label index 0 and i = 2 fills label index 1.
		for ( int i=1; i<setMaxEquipCount; ++i )
		{
			int index = i - 1;

			EquipmentDetailWithSetPopup.UPdateEquipEffectDescEach(	currentCount,
																	i,
																	invenCreatureData,
																	setItem,
																	uiEquipSetEffectNumber[index], uiEquipSetEffectDesc[index], uiEquipSetEffectTitle[index] );
		}
		
		// Number labels from index setMaxEquipCount onward are hidden; lower indices are left to
		// the loop above.
		for ( int i=setMaxEquipCount; i<uiEquipSetEffectNumber.Length; ++i )
		{
			uiEquipSetEffectNumber[i].gameObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// Hides the names of all icons except the tapped one, then starts a timer only if the tapped
	/// icon's name is currently hidden. If go matches no icon, index stays -1.
	/// </summary>
	void OnTouchedEquipSetIconPressed( GameObject go )
	{
		int index = -1;
		for ( int i=0; i<uiEquipSetIcons.Count; ++i )
		{
			if ( uiEquipSetIcons[i].gameObject == go )
			{
				index = i;
			}
			else
			{
				uiEquipSetNames[i].gameObject.SetActive( false );
			}
		}
		
		if ( Global.IsValidValue( index ) && uiEquipSetNames[index].gameObject.activeSelf == false )
		{
			StartCoroutine( OnTimeToDisable( index ) );
		}
	}
	
	/// <summary>
	/// For example, tap icon A, then tap icon B half a second later, and the count reaches 2. When
	/// A's timer ends the count drops to 1 and nothing is hidden; when B's timer ends the count
	/// drops to 0 and all names are hidden.
	/// </summary>
	IEnumerator OnTimeToDisable( int index )
	{
		showTooltipCount++;
		
		uiEquipSetNames[index].gameObject.SetActive( true );
		
		yield return new WaitForSeconds( 1.0f );
		
		showTooltipCount--;
		
		if ( showTooltipCount == 0 )
		{
			for ( int i=0; i<uiEquipSetNames.Length; ++i )
			{
				uiEquipSetNames[i].gameObject.SetActive( false );
			}
		}
	}
};
