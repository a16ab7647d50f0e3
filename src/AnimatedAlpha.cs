using UnityEngine;

/// <summary>
/// Simple script used to animate alpha of a panel or a widget.
/// </summary>

[ExecuteInEditMode]
public class AnimatedAlpha : MonoBehaviour
{
	private UIWidget mWidget;
	private UIPanel mPanel;

	[Range(0, 1)]
	public float alpha = 1f;


	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		mPanel = GetComponent<UIPanel>();
		// Apply at once so the element shows the current alpha before the first LateUpdate.
		LateUpdate();
	}


	void LateUpdate ()
	{
		// Rewritten every frame, so an animated field value always reaches the widget and the
		// panel.
		if (mWidget != null) mWidget.alpha = alpha;
		if (mPanel != null) mPanel.alpha = alpha;
	}
}
