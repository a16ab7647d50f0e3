using UnityEngine;

/// <summary>
/// Simple script used to animate color of a widget.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
public class AnimatedColor : MonoBehaviour
{
	private UIWidget mWidget;

	public Color color = Color.white;


	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		// Apply immediately on enable rather than waiting for the first LateUpdate.
		LateUpdate();
	}


	void LateUpdate ()
	{
		mWidget.color = color;
	}
}
