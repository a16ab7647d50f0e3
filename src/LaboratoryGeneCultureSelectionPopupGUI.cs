/*
 * Lets the player pick a base creature for culturing a gene item. OpenWindow filters the culture
 * reward table down to rows that match the item type's value, then lays them out five per row in a
 * recycled scroll view. Each row is a LaboratoryGeneDetailElement that reports the player's pick
 * back through SetSelectedCreature. The culture button then either asks for confirmation first or
 * goes straight to ProcessGeneCultureWithCreature, which forwards the pick to the open
 * LaboratoryGUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class LaboratoryGeneCultureSelectionPopupGUI : LaboratoryGeneCulturePopupGUIBase
{
	[SerializeField]
	LaboratoryGeneDetailElement	laboratoryGeneDetailElement = null;
	[SerializeField]
	UIScrollView2	uiScrollView;
	[SerializeField]
	UILabel		uiWindowSubName;

	[SerializeField]
	UIButton	uiCultureWithCreature = null;
	[SerializeField]
	UILabel		uiCultureWithCreatureLabel = null;
	[SerializeField]
	UILabel		uiCultureWithCreatureLabelDisabled = null;

	/// <summary>
	/// One reward table row copied out for display; the rows shown in the list use only creatureId
	/// and valueOpen, the latter passed to each icon as its ratio.
	/// </summary>
	public class CultureReward
	{
		public int creatureId
		{
			get;
			set;
		}

		public int valueOpen
		{
			get;
			set;
		}

		public int valueNo
		{
			get;
			set;
		}

		public int valueMin
		{
			get;
			set;
		}

		public int valueMax
		{
			get;
			set;
		}

		public CultureReward( int creatureId, int valueOpen, int valueNo, int valueMin, int valueMax )
		{
			this.creatureId = creatureId;
			this.valueOpen = valueOpen;
			this.valueNo = valueNo;
			this.valueMin = valueMin;
			this.valueMax = valueMax;
		}
	}	

	private int	itemId = 0;
	/// <summary>
	/// Filtered rows for the current item, kept in table order; the list is rebuilt on every
	/// OpenWindow and cleared on CloseWindow.
	/// </summary>
	private List<CultureReward>		cultureRewardList = new List<CultureReward>();
	private int		totalRow;
	private readonly int	colsInRow = 5;

	/// <summary>
	/// Creature picked in the list, or -1 when nothing is picked; the row elements write it through
	/// SetSelectedCreature.
	/// </summary>
	private int	selectedCreatureId = -1;

	public LaboratoryGeneCultureSelectionPopupGUI()
	{
	}

	public void Awake()
	{
	}

	public new void Start()
	{
		base.Start();

		UIEventListener.Get( uiCultureWithCreature.gameObject ).onClick += OnCultureWithCreatureButtonPressed;
	}

	public void OnEnable()
	{	
	}

	/// <summary>
	/// Calls the scroll view's Destory when the popup is hidden; OpenWindow calls Init again each
	/// time the popup opens.
	/// </summary>
	public void OnDisable()
	{
		if ( uiScrollView != null )
		{
			uiScrollView.Destory();
		}
	}		
	
	new public void OnDestroy()
	{
		base.OnDestroy();

		if ( uiCultureWithCreature != null )
		{
			UIEventListener.Get( uiCultureWithCreature.gameObject ).onClick -= OnCultureWithCreatureButtonPressed;
		}
	}

	public bool OpenWindow( GeneCultureType type, int itemId )
	{
		OpenWindow();

		Item	itemData = ItemManager.GetDataWithValue((int)Item.ColumnName.Id, itemId);

		uiWindowNames.text = StringTableManager.GetString( UIText.LaboratoryGeneCultureSelectHero );
		uiCultureWithCreatureLabel.text = StringTableManager.GetString( UIText.LaboratoryGeneCultureCultureText );

		this.itemId = itemId;

		uiRoot.SetActive( true );

		// Keeps only reward rows whose valueNo equals the item type's value; with no item type
		// row, valueNo stays 0 and only rows with valueNo 0 match.
		int itemCount = LaboratoryCultureRewardManager.instance.data.Length;
		ItemType itemType = ItemTypeManager.GetDataWithValue((int)ItemType.ColumnName.Id, itemId);
		int	valueNo = 0;
		if ( itemType != null )
		{
			valueNo = (int)itemType.value;
		}
		cultureRewardList.Clear();
		for ( int j = 0; j < itemCount; j++ )
		{
			if ( LaboratoryCultureRewardManager.instance.data[j].valueNo == valueNo )
			{
				cultureRewardList.Add(new CultureReward(LaboratoryCultureRewardManager.instance.data[j].creatureId, LaboratoryCultureRewardManager.instance.data[j].valueOpen, LaboratoryCultureRewardManager.instance.data[j].valueNo, LaboratoryCultureRewardManager.instance.data[j].valueMin, LaboratoryCultureRewardManager.instance.data[j].valueMax));
			}
		}
		// Rounds up to whole rows: 12 rewards give 12 / 5 = 2, plus 1 for the remainder of 2, so 3
		// rows.
		totalRow = cultureRewardList.Count / colsInRow;
		if ( cultureRewardList.Count % colsInRow != 0 )
		{
			totalRow += 1; 
		}
		// Each row is filled on demand by UpdateItemsAsDraggable, and afterwards the view is
		// scrolled back to the first row.
		uiScrollView.Init( totalRow, UpdateItemsAsDraggable, laboratoryGeneDetailElement.gameObject, -1 );
		uiScrollView.UpdateItemCallback();
		uiScrollView.UpdateCurrentPosition();
		uiScrollView.ScrollMoveFirstAtIndex( 0 );

		// Clears any pick from a previous opening, so the culture button demands a fresh one.
		selectedCreatureId = -1;

		return true;
	}

	/// <summary>
	/// Row callback from the scroll view: fills one row with its slice of up to five rewards, or
	/// hides the row when the index is invalid or past the last row. With 12 rewards, row 2 starts
	/// at 10 and gets 12 - 10 = 2 icons.
	/// </summary>
	void UpdateItemsAsDraggable( UIListItem item, int index )
	{
		LaboratoryGeneDetailElement laboratoryGeneDetailElement = item.Target.GetComponent<LaboratoryGeneDetailElement>();
		if ( Global.IsInvalidValue(index) )
		{
			laboratoryGeneDetailElement.gameObject.SetActive( false );
			return;
		}		

		if ( index < totalRow )
		{
			int cultureRewardListCount = cultureRewardList.Count;
			int start = index*colsInRow;
			int numItems = colsInRow;
			if ( cultureRewardListCount - start < colsInRow )
			{
				numItems = cultureRewardListCount-start;
			}
			int[]	creatureId = new int[numItems];
			int[]	ratio = new int[numItems];
			for ( int i = 0; i < numItems; i++ )
			{
				creatureId[i] = cultureRewardList[start+i].creatureId;
				ratio[i] = cultureRewardList[start+i].valueOpen;
			}

			laboratoryGeneDetailElement.isSelectionMode = true;
			laboratoryGeneDetailElement.SetCreaturesData( index, numItems, creatureId, ratio );
			laboratoryGeneDetailElement.SetDragParent( uiScrollView );
			// Passing this popup as the listener makes portrait picks land in selectedCreatureId.
			laboratoryGeneDetailElement.SetSelectionListener( this );
		}
		else
		{
			laboratoryGeneDetailElement.gameObject.SetActive( false );
			return;
		}

		laboratoryGeneDetailElement.gameObject.SetActive( true );
	}

	/// <summary>
	/// Refuses with a client message when nothing is picked.
	/// </summary>
	void OnCultureWithCreatureButtonPressed( GameObject go )
	{
		if ( Global.IsInvalidValue(selectedCreatureId) )
		{
			AlarmManager.instance.AlarmClientMessage( StringTableManager.GetString(ClientMessage.NeedBaseCreature) );
			return;
		}

		// A confirmation is shown unless the culture row for this item has a non-zero popup value;
		// a missing culture row also leads to the confirmation path.
		bool isWarnnigAsAcquired = true;
		LaboratoryCulture culture = LaboratoryCultureManager.GetDataWithValue( (int)LaboratoryCulture.ColumnName.ItemId, itemId );
		if ( culture != null && culture.popup != 0 )
		{
			isWarnnigAsAcquired = false;
		}

		if ( isWarnnigAsAcquired )
		{
			InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature( selectedCreatureId );
			Item	geneItemData = ItemManager.GetDataWithValue( (int)Item.ColumnName.Id, itemId );
			// If the owned creature or the gene item cannot be looked up, the confirmation is
			// skipped and culturing proceeds directly.
			if ( creatureData != null && geneItemData != null )
			{
				MessageBoxData	msgData = new MessageBoxData();
				msgData.messageText = string.Format( StringTableManager.GetString( UIText.LaboratoryGeneCultureConfirm ), geneItemData.name, creatureData.name );
				msgData.warningMessage = StringTableManager.GetString( UIText.LaboratoryGeneCultureAcquiredHero );
				msgData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
				msgData.OnResultHandler += OnConfirmAcquiredGeneCulture;
				MessageBoxManager.instance.RequestOpen( ref msgData );
				return;
			}
		}

		ProcessGeneCultureWithCreature( selectedCreatureId );
	}

	/// <summary>
	/// Reads selectedCreatureId when the box closes, so it uses whatever pick is current at that
	/// moment; any result other than OK does nothing.
	/// </summary>
	void OnConfirmAcquiredGeneCulture( MessageBoxResult result )
	{
		if ( result.resultType != MessageBoxResultType.OK )
		{
			return;
		}

		ProcessGeneCultureWithCreature( selectedCreatureId );
	}

	/// <summary>
	/// Does nothing when the LaboratoryGUI window is not found.
	/// </summary>
	public void ProcessGeneCultureWithCreature( int creatureId )
	{
		LaboratoryGUI	laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
		if ( laboratoryGUI != null )
		{
			laboratoryGUI.ProcessGeneCultureWithCreature( creatureId );	
		}
	}

	public void SetSelectedCreature( int creatureId )
	{
		selectedCreatureId = creatureId;
	}

	new public bool CloseWindow()
	{
		if ( cultureRewardList != null )
		{
			cultureRewardList.Clear();
		}

		return base.CloseWindow();
	}
}
