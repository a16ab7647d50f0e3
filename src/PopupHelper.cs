using UnityEngine;

/// <summary>
/// Added to a popup at run time: while the popup is shown it stays in the popup layer, in front
/// of the windows behind it (GameDefs.PopupPosition depth).
/// </summary>
public class PopupHelper : MonoBehaviour
{
	private void OnEnable()
	{
		Vector3 position = transform.localPosition;
		transform.localPosition = new Vector3(position.x, position.y, GameDefs.PopupPosition.z);
	}
}
