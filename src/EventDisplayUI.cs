using UnityEngine;

/// <summary>
/// The coin event banner that plays when the world map opens: the running coin event's coin
/// sprite and tooltip, brought in by its tweens. Hidden while no coin event runs.
/// </summary>
public class EventDisplayUI : MonoBehaviour
{
	[SerializeField] private UISprite uiCoinSprite = null;
	[SerializeField] private UILabel uiEventTitle = null;
	[SerializeField] private UILabel uiEventTooltip = null;
	[SerializeField] private UITweener[] tweens = new UITweener[0];

	public void PlayEventDisplay()
	{
		if (EventManager.instance.isRunningEvent == false)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		if (uiCoinSprite != null)
			uiCoinSprite.spriteName = EventManager.instance.coinEventSprite;
		if (uiEventTitle != null)
			uiEventTitle.text = EventManager.instance.eventTitle;
		if (uiEventTooltip != null)
			uiEventTooltip.text = EventManager.instance.coinEventTooltip;

		for (int i = 0; i < tweens.Length; ++i)
		{
			if (tweens[i] == null)
				continue;

			tweens[i].ResetToBeginning();
			tweens[i].PlayForward();
		}
	}
}
