using UnityEngine;

/// <summary>
/// Base of the row widgets of a UIScrollView2; ListItem is the row the widget currently shows.
/// </summary>
public class cUIScrollListBase : MonoBehaviour
{
	private UIListItem _listItem = null;

	public UIListItem ListItem
	{
		get { return _listItem; }
		set { _listItem = value; }
	}
}
