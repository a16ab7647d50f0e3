/*
 * Shows up to three move-type icons for a creature; tapping one shows its tooltip for one second.
 * UpdateDisplay sets icons and tooltip texts. OnTouchedPressed hides the other tooltips and starts
 * a timer. showTooltipCount counts running timers, so the tooltips are hidden only when the last
 * one ends.
 */
using UnityEngine;
using System.Collections;

public class HeroInfoDetailTile : MonoBehaviour
{
	[SerializeField] private UISprite[] uiMoveTypes = new UISprite[3];
	[SerializeField] private UILabel[] uiMoveTooltips = new UILabel[3];

	private int showTooltipCount = -1;

	private void Awake()
	{
	}
	private void OnEnable()
	{
		for (int i = 0; i < uiMoveTypes.Length; i++)
		{
			UIEventListener.Get(uiMoveTypes[i].gameObject).onClick += OnTouchedPressed;
		}
	}

	private void OnDisable()
	{
		for (int i = 0; i < uiMoveTypes.Length; i++)
		{
			if (uiMoveTypes[i] != null)
				UIEventListener.Get(uiMoveTypes[i].gameObject).onClick -= OnTouchedPressed;
		}

		for (int i = 0; i < uiMoveTooltips.Length; i++)
		{
			if (uiMoveTooltips[i] != null)
				uiMoveTooltips[i].gameObject.SetActive(false);
		}

		// Unity stops coroutines when the object is disabled, so pending decrements never run and
		// the counter is reset here.
		showTooltipCount = 0;
	}

	private void Start()
	{
		for (int i = 0; i < uiMoveTooltips.Length; i++)
		{
			uiMoveTooltips[i].gameObject.SetActive(false);
		}
	}

	private void OnDestroy()
	{

	}

	public void UpdateDisplay(CreatureData creatureData)
	{
		showTooltipCount = 0;

		// A fixed count of three, matching the default array size. A None slot hides its icon, but
		// its tooltip text is still set.
		for (int i = 0; i < 3; i++)
		{
			MovingType movingType = CreatureDataManager.GetMovingTypeAtIndex(creatureData, i);
			uiMoveTooltips[i].text = StringTableManager.GetStringToolTipByMovingType(movingType);
			uiMoveTooltips[i].gameObject.SetActive(false);
			if (movingType == MovingType.None)
				uiMoveTypes[i].gameObject.SetActive(false);
			else
			{
				uiMoveTypes[i].spriteName = SpriteManager.GetMoveTypeSpriteName(movingType);
				uiMoveTypes[i].gameObject.SetActive(true);
			}
		}
	}

	private void OnTouchedPressed(GameObject go)
	{
		// Stays -1 when the tapped object is none of the icons.
		int index = -1;
		for (int i = 0; i < uiMoveTypes.Length; i++)
		{
			if (uiMoveTypes[i].gameObject == go)
			{
				index = i;
			}
			else
			{
				uiMoveTooltips[i].gameObject.SetActive(false);
			}
		}

		if (Global.IsValidValue(index))
		{
			// 이미 툴팁이 떠 있으면 넘어가지 않는다
			if (uiMoveTooltips[index].gameObject.activeSelf == false)
				StartCoroutine(OnTimeToDisable(index));
		}
	}

	IEnumerator OnTimeToDisable(int index)
	{
		showTooltipCount++;

		uiMoveTooltips[index].gameObject.SetActive(true);
		yield return new WaitForSeconds(1f);

		showTooltipCount--;
		// Tapping icon A at 0s and icon B at 0.5s gives a count of 2. A's timer drops it to 1 and
		// hides nothing; B's timer at 1.5s drops it to 0 and hides every tooltip.
		if (showTooltipCount == 0)
		{
			for (int i = 0; i < uiMoveTooltips.Length; i++)
			{
				uiMoveTooltips[i].gameObject.SetActive(false);
			}
		}
	}
}
