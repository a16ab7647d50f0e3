/*
 * One entry in the gene list, showing a gene item's image, name and count, and whether culturing
 * it lets the player choose the hero or gives a random one. Its detail button opens the culture
 * detail popup through LaboratoryGUI. Its select button reports the entry's index to a single
 * registered handler. A second detail button shows a recruit description chosen by unknown gene
 * type, and ChangeInfoMode decides which of these buttons take input.
 */
using UnityEngine;

public class LaboratoryGeneElement : cUIScrollListBase 
{
	[SerializeField]
	private UISprite		uiGeneSprite = null;
	[SerializeField]
	private UILabel			uiGeneName = null;
	[SerializeField]
	private UILabel			uiGeneCount = null;
	[SerializeField]
	private UIButton		uiDetailButton = null;
	[SerializeField]
	private UIButton		uiSelectButton = null;
	[SerializeField]
	private UIButton		uiDetail2Button = null;
	[SerializeField]
	private GameObject		borderGameObject = null;
	
	[SerializeField]
	private UILabel			uiSelectable = null;

	private UIScrollView	uiScrollParent;
	public int				index;
	public int				itemId;

	public delegate void OnPressedDetailButtonHandler ( GeneCultureType type );
	public event OnPressedDetailButtonHandler OnPressedDetailButtonEvent;

	/// <summary>
	/// Click handlers are added on enable and removed on disable, which keeps one subscription each
	/// across repeated enable cycles.
	/// </summary>
	void OnEnable()
	{
		UIEventListener.Get( uiDetailButton.gameObject ).onClick += OnDetailButtonPressed;
		UIEventListener.Get( uiSelectButton.gameObject ).onClick += OnSelectButtonPressed;
		UIEventListener.Get( uiDetail2Button.gameObject ).onClick += OnDetail2ButtonPressed;
	}
	
	void OnDisable()
	{
		if ( uiDetailButton != null )
		{
			UIEventListener.Get( uiDetailButton.gameObject ).onClick -= OnDetailButtonPressed;
		}
		if ( uiSelectButton != null )
		{
			UIEventListener.Get( uiSelectButton.gameObject ).onClick -= OnSelectButtonPressed;
		}
		if ( uiDetail2Button != null )
		{
			UIEventListener.Get( uiDetail2Button.gameObject ).onClick -= OnDetail2ButtonPressed;
		}
	}
	
	/// <summary>
	/// Lets drags that start on the detail and select buttons scroll the parent list through their
	/// UIDragScrollView components.
	/// </summary>
	public void SetDragParent( UIScrollView scrollParent )
	{
		uiDetailButton.GetComponent<UIDragScrollView>().scrollView = scrollParent;
		uiSelectButton.GetComponent<UIDragScrollView>().scrollView = scrollParent;
		uiScrollParent = scrollParent;
	}

	/// <summary>
	/// Ignored while a gene culture is in progress, or when the LaboratoryGUI window is not found.
	/// </summary>
	void OnDetailButtonPressed( GameObject go )
	{
		if ( GeneCultureManager.instance.isGeneCulturing )
		{
			return;
		}

		LaboratoryGUI	laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
		if ( laboratoryGUI == null )
		{
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		laboratoryGUI.OpenGeneCultureDetailPopup( GeneCultureType.Gene, itemId );
	}

	public delegate void OnSelectOnScrollViewHandler( int index );
	OnSelectOnScrollViewHandler		OnSelectOnScrollViewEvent;

	/// <summary>
	/// Replaces any earlier handler rather than adding to it, so only the last one set is called.
	/// </summary>
	public void SetSelectEventHandler ( OnSelectOnScrollViewHandler handler )
	{
		OnSelectOnScrollViewEvent = handler;
	}
	/// <summary>
	/// Ignored while culturing is in progress; otherwise it passes this entry's index, which
	/// SetGeneProperty sets.
	/// </summary>
	void OnSelectButtonPressed( GameObject go )
	{
		if ( GeneCultureManager.instance.isGeneCulturing )
		{
			return;
		}

		if ( OnSelectOnScrollViewEvent != null )
		{
			OnSelectOnScrollViewEvent( index );
		}
	}

	/// <summary>
	/// Shows a different description for common, blue and all unknown gene types; any other type
	/// shows nothing.
	/// </summary>
	void OnDetail2ButtonPressed( GameObject go )
	{
		ItemType	itemType = ItemTypeManager.GetDataWithValue( (int)ItemType.ColumnName.Id, itemId );
		UnknownGeneType type = (UnknownGeneType)(int)itemType.value;
		if ( type == UnknownGeneType.CommonUnknownGene )
		{
			AlarmManager.instance.AlarmClientMessage( StringTableManager.GetString(UIText.LaboratoryCommonUnknownRecuritDesc) );
		}
		else if ( type == UnknownGeneType.BlueUnknownGene )
		{
			AlarmManager.instance.AlarmClientMessage( StringTableManager.GetString(UIText.LaboratoryBuleUnknownRecruitDesc) );
		}
		else if ( type == UnknownGeneType.AllUnknownGene )
		{
			AlarmManager.instance.AlarmClientMessage( StringTableManager.GetString(UIText.LaboratoryAllUnknownRecruitDesc) );
		}
	}

	/// <summary>
	/// Resets the entry to normal mode with the count visible, then fills it from the item and item
	/// type tables. The sprite atlas is chosen from the item type's type field.
	/// </summary>
	public void SetGeneProperty( int index, int itemId, int count, bool isSelected )
	{
		Item	itemdata = ItemManager.GetDataWithValue((int)Item.ColumnName.Id, itemId);
		uiGeneName.text = itemdata.name;
		
		HideCount(false);
		uiGeneCount.text = string.Format( "x {0}", count );
		
		ChangeInfoMode(false);
		
		this.index = index;
		this.itemId = itemId;

		ItemType	itemType = ItemTypeManager.GetDataWithValue( (int)ItemType.ColumnName.Id, itemId );

		uiGeneSprite.atlas = AtlasManager.GetAtlasItemFunctionType((ItemFunctionType)itemType.type);
		uiGeneSprite.spriteName = itemdata.itemImage;

		if ( isSelected )
		{
			borderGameObject.SetActive( true );
		}
		else
		{
			borderGameObject.SetActive( false );
		}

		// Only the Selectable type gets the selective hero text; every other type is labelled as a
		// random hero.
		GeneCultureSelectType type = LaboratoryCultureManager.GetType( itemId );
		switch ( type )
		{
			case GeneCultureSelectType.Selectable:
				uiSelectable.text = StringTableManager.GetString( UIText.LaboratoryGeneCultureSelectiveHero );
				break;

			default:
				uiSelectable.text = StringTableManager.GetString( UIText.LaboratoryGeneCultureRandomHero );
				break;
		}
	}
	
	public void HideCount( bool isHide )
	{
		uiGeneCount.gameObject.SetActive( !isHide );
	}	

	/// <summary>
	/// Info mode makes only the second detail button clickable; normal mode enables the detail and
	/// select buttons and disables the second detail button.
	/// </summary>
	public void ChangeInfoMode( bool isInfoMode )
	{
		if ( isInfoMode )
		{
			uiDetailButton.GetComponent<BoxCollider>().enabled = false;
			uiSelectButton.GetComponent<BoxCollider>().enabled = false;
			uiDetail2Button.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			uiDetailButton.GetComponent<BoxCollider>().enabled = true;
			uiSelectButton.GetComponent<BoxCollider>().enabled = true;
			uiDetail2Button.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
