using System.Collections;
using UnityEngine;

/// <summary>
/// A short system line shown during a tutorial (e.g. "Tutorial Complete"); it hides itself after
/// a few seconds.
/// </summary>
public class TutorialSystemMessage : MonoBehaviour
{
	[SerializeField]
	private UILabel _uiMessage = null;
	[SerializeField]
	private float _showTime = 2.0f;

	private string _message = string.Empty;

	public string message
	{
		get { return _message; }
	}

	public void ShowSystemMessage(string text)
	{
		_message = text ?? string.Empty;
		if (_uiMessage != null)
		{
			_uiMessage.text = _message;
		}
		gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine(HideAfterTime());
	}

	private IEnumerator HideAfterTime()
	{
		yield return new WaitForSeconds(_showTime);
		Destroy(gameObject);
	}
}
