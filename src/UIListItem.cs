using UnityEngine;

/// <summary>
/// One row of a UIScrollView2: the object that shows it and the index of the data it shows.
/// </summary>
public class UIListItem
{
	public UIListItem(GameObject target, int index)
	{
		Target = target;
		Index = index;
	}

	public GameObject Target { get; set; }

	public int Index { get; set; }
}
