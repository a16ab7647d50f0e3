// Stands in for NGUI's UIDragScrollView: passes drags on an item to the scroll view that holds it.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnDrag(Vector2 delta)
	{
		if (scrollView == null) scrollView = GetComponentInParent<UIScrollView>();
		if (scrollView != null && enabled) scrollView.Drag(delta);
	}
}
