// Stands in for NGUI's UIScrollView: moves its content inside the clip region of its panel.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public delegate void OnScrollDragHandler(float value);

	/// <summary>Raised whenever the content moves, with the vertical distance moved.</summary>
	public event OnScrollDragHandler OnScrollDragEvent;

	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	UIPanel mPanel;
	Vector3 mStartPosition;
	Vector2 mStartClipOffset;
	bool mStartKept;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	void KeepStart()
	{
		if (mStartKept) return;
		mStartKept = true;
		mStartPosition = transform.localPosition;
		if (panel != null) mStartClipOffset = panel.clipOffset;
	}

	/// <summary>Moves the content by the offset; the clip region moves the other way so the panel stays in place.</summary>
	public void MoveRelative(Vector3 relative)
	{
		KeepStart();
		transform.localPosition = transform.localPosition + relative;
		if (panel != null)
		{
			Vector2 offset = panel.clipOffset;
			offset.x -= relative.x;
			offset.y -= relative.y;
			panel.clipOffset = offset;
		}
		UpdateScrollbars();
		OnScrollDragHandler handler = OnScrollDragEvent;
		if (handler != null) handler(relative.y);
	}

	/// <summary>Returns the content to where it started.</summary>
	public void ResetPosition()
	{
		KeepStart();
		transform.localPosition = mStartPosition;
		if (panel != null) panel.clipOffset = mStartClipOffset;
		if (horizontalScrollBar != null) horizontalScrollBar.value = 0f;
		if (verticalScrollBar != null) verticalScrollBar.value = 0f;
	}

	/// <summary>Sets the bars from how far the content has moved from its start within the clip height.</summary>
	public void UpdateScrollbars()
	{
		KeepStart();
		if (panel == null) return;
		Vector4 clip = panel.baseClipRegion;
		Vector3 moved = transform.localPosition - mStartPosition;
		if (verticalScrollBar != null && clip.w > 0f) verticalScrollBar.value = moved.y / clip.w;
		if (horizontalScrollBar != null && clip.z > 0f) horizontalScrollBar.value = -moved.x / clip.z;
	}

	public void Drag(Vector2 delta)
	{
		if (enabled) MoveRelative(new Vector3(0f, delta.y, 0f));
	}
}
