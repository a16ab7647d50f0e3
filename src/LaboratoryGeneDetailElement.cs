/*
 * One row of up to five creature portraits in the culture selection list. Awake builds the five
 * portrait icons once. SetCreaturesData fills and positions them for each row. In selection mode,
 * a tap highlights one icon and reports its creature id, or -1, to the listener popup.
 */
using System;
using UnityEngine;

public class LaboratoryGeneDetailElement : cUIScrollListBase 
{
	private PortraitIconAsPlayer[]		uiCreatureIcon = null;
	private UIScrollView	uiScrollParent;
	private int				index;

	private bool _isSelectionMode = false;
	public bool		isSelectionMode
	{
		get { return _isSelectionMode; }
		set { _isSelectionMode = value; }
	}

	private LaboratoryGeneCultureSelectionPopupGUI	selectionListener;

	void Awake()
	{
		if ( uiCreatureIcon != null && uiCreatureIcon.Length > 0 )
		{
			return;
		}

		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		// Five icons are spaced 164 apart, giving x = -328, -164, 0, 164 and 328.
		uiCreatureIcon = new PortraitIconAsPlayer[5];
		for ( int i = 0; i < 5; i++ )
		{
			uiCreatureIcon[i] = UnityEngine.Object.Instantiate(widgetGUIPrefabs.playerIconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(uiCreatureIcon[i].gameObject, transform, widgetGUIPrefabs.playerIconPrefab.transform);
			Vector3 pos = Vector3.zero;
			pos.x = -328 + ( 328 * 0.5f ) * i;
			uiCreatureIcon[i].transform.localPosition = pos;
			uiCreatureIcon[i].OnSelectPortraitEvent += OnSelectPortrait;
		}
	}

	void Destroy()
	{
		for ( int i = 0; i < 5; i++ )
		{
			uiCreatureIcon[i].OnSelectPortraitEvent -= OnSelectPortrait;
		}
	}

	public void InitializePortraits()
	{
		for ( int i = 0; i < 5; i++ )
		{
			uiCreatureIcon[i].UpdateDisplayAtSelect( false );
			uiCreatureIcon[i].UpdateGeneSelect( false );
		}
	}

	/// <summary>
	/// Ignored unless selection mode is on. Every icon's highlight and gene selection is cleared
	/// first, so at most one icon in the row stays selected. The result of UpdateGeneSelect decides
	/// whether the listener gets the icon's dataID or -1.
	/// </summary>
	void OnSelectPortrait( PortraitIconBase item )
	{
		if ( !isSelectionMode)
		{
			return;
		}

		PortraitIconAsPlayer selectedItem = item as PortraitIconAsPlayer;
		if ( selectedItem == null )
		{
			return;
		}

		for ( int i = 0; i < 5; i++ )
		{
			uiCreatureIcon[i].UpdateDisplayAtSelect( false );
			uiCreatureIcon[i].UpdateGeneSelect( false );
		}
		
		selectedItem.UpdateDisplayAtSelect( true );
		bool	selected = selectedItem.UpdateGeneSelect( true );
		if ( selectionListener != null )
		{
			selectionListener.SetSelectedCreature(selected ? item.dataID : -1);
		}
	}
	
	public void SetSelectionListener( LaboratoryGeneCultureSelectionPopupGUI listener )
	{
		selectionListener = listener;
	}

	public void SetDragParent( UIScrollView scrollParent )
	{
		uiScrollParent = scrollParent;
	}
	
	/// <summary>
	/// count must not exceed the five icons, and icons past count are hidden. A ratio of zero or
	/// less is passed as true to UpdateDisplayAtNameGroup.
	/// </summary>
	public void SetCreaturesData( int index, int count, int[] creatureId, int[] ratio )
	{
		this.index = index;

		int i = 0;
		for ( ; i < count; i++ )
		{
			CreatureData	cData = CreatureDataManager.GetDataAtDataId(creatureId[i]);
			uiCreatureIcon[i].gameObject.SetActive( true );
			uiCreatureIcon[i].UpdateDisplayAtNameGroup(cData, ratio[i] <= 0 ? true : false );
			uiCreatureIcon[i].UpdateGeneSelect( false );
		}

		for ( ; i < uiCreatureIcon.Length; i++ )
		{
			uiCreatureIcon[i].gameObject.SetActive( false );
		}

		// Selection mode respaces the shown icons 175 apart, giving x = -350, -175, 0, 175 and
		// 350.
		if ( isSelectionMode )
		{
			i = 0;
			for ( ; i < count; i++ )
			{
				Vector3 pos = Vector3.zero;
				pos.x = -350 + ( 350 * 0.5f ) * i;
				uiCreatureIcon[i].transform.localPosition = pos;
			}
		}
	}
}
