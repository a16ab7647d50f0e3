/*
 * Shows a creature's three friendly-hero slots, each either locked or holding an icon and a name
 * tooltip. UpdateDisplay checks each slot against the creature's grade and level, then fills in
 * the related creature's icon. It uses the costume icon when the player owns that creature with a
 * costume equipped. Tapping an icon shows only its tooltip and starts a one-second coroutine.
 * showTooltipCount counts these pending timers, so tooltips hide only when the last timer ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroInfoDetailFriendly : MonoBehaviour
{
	[SerializeField]
	private UILabel title;

	[SerializeField]
	private UISprite[] uiFriends = new UISprite[3];

	[SerializeField]
	private GameObject[] uiLockImage = new GameObject[3];

	[SerializeField]
	private UILabel[] uiFriendTooltips = new UILabel[3];

	/// <summary>
	/// Number of tooltip timers still running; reset to 0 on display updates and on disable.
	/// </summary>
	private int showTooltipCount = -1;

	private void Awake()
	{
		this.title.text = StringTableManager.GetString(UIText.CommonFriendly);
	}

	private void OnEnable()
	{
		for (int i = 0; i < this.uiFriends.Length; i++)
		{
			UIEventListener.Get(this.uiFriends[i].gameObject).onClick += new UIEventListener.VoidDelegate(this.OnTouchedPressed);
		}
	}

	private void OnDisable()
	{
		// The arrays are expected to line up index by index: uiFriends[i], uiLockImage[i] and
		// uiFriendTooltips[i] describe one slot.
		for (int i = 0; i < this.uiFriends.Length; i++)
		{
			if (this.uiFriends[i] != null)
			{
				UIEventListener.Get(this.uiFriends[i].gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnTouchedPressed);
			}
		}
		for (int j = 0; j < this.uiFriendTooltips.Length; j++)
		{
			if (this.uiFriendTooltips[j] != null)
			{
				this.uiFriendTooltips[j].gameObject.SetActive(false);
			}
		}
		this.showTooltipCount = 0;
	}

	private void Start()
	{
		for (int i = 0; i < this.uiFriendTooltips.Length; i++)
		{
			if (this.uiFriendTooltips[i] != null)
			{
				this.uiFriendTooltips[i].gameObject.SetActive(false);
			}
		}
	}

	private void OnDestroy()
	{
	}

	public void UpdateDisplay(InventoryCreatureData invenCreature, CreatureData creatureData)
	{
		this.showTooltipCount = 0;
		for (int i = 0; i < 3; i++)
		{
			// With no inventory creature, unlocking is checked as grade 1, level 1.
			if (invenCreature == null)
			{
				if (!LearnSkillTableManager.instance.IsEnableFriendlyHero(i, 1, 1))
				{
					this.ShowLockImage(i);
					continue;
				}
			}
			else if (!LearnSkillTableManager.instance.IsEnableFriendlyHero(i, invenCreature.grade, invenCreature.level))
			{
				this.ShowLockImage(i);
				continue;
			}
			// The friend for slot i comes from IntimacyDataManager; if no CreatureData exists for
			// it, the slot stays empty rather than locked.
			int creatureIDAtIndex = IntimacyDataManager.GetCreatureIDAtIndex(creatureData.creatureId, i);
			CreatureData data = CreatureDataManager.GetData(creatureIDAtIndex);
			if (this.uiFriendTooltips[i] != null)
			{
				this.uiFriendTooltips[i].gameObject.SetActive(false);
			}
			if (this.uiLockImage[i] != null)
			{
				this.uiLockImage[i].SetActive(false);
			}
			if (data == null)
			{
				this.uiFriends[i].gameObject.SetActive(false);
			}
			else
			{
				if (this.uiFriendTooltips[i] != null)
				{
					this.uiFriendTooltips[i].text = GameRule.GetCreatureFullName(data.title, data.name);
				}
				// Only an owned copy of the friend that has a costume equipped changes the icon;
				// anything else uses the base creature icon.
				InventoryCreatureData itemAsSameCreature = InventoryCreatureManager.instance.GetItemAsSameCreature(data.creatureId);
				if (itemAsSameCreature != null && itemAsSameCreature.costume != null)
				{
					CostumeData data2 = itemAsSameCreature.costume.data;
					this.uiFriends[i].atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, data2.costumeIcon);
					this.uiFriends[i].spriteName = data2.costumeIcon;
				}
				else
				{
					this.uiFriends[i].atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, data.creatureIcon);
					this.uiFriends[i].spriteName = data.creatureIcon;
				}
				this.uiFriends[i].gameObject.SetActive(true);
			}
		}
	}

	private void ShowLockImage(int index)
	{
		this.uiFriends[index].gameObject.SetActive(false);
		if (this.uiLockImage[index] != null)
		{
			this.uiLockImage[index].SetActive(true);
		}
	}

	/// <summary>
	/// Finds the tapped slot and hides every other tooltip. num stays -1 when go matches no icon.
	/// Tapping a tooltip that is already visible does nothing, so it neither toggles off nor
	/// extends its timer.
	/// </summary>
	private void OnTouchedPressed(GameObject go)
	{
		int num = -1;
		for (int i = 0; i < this.uiFriendTooltips.Length; i++)
		{
			if (this.uiFriends[i].gameObject == go)
			{
				num = i;
			}
			else if (this.uiFriendTooltips[i] != null)
			{
				this.uiFriendTooltips[i].gameObject.SetActive(false);
			}
		}
		if (num.IsValidValue() && this.uiFriendTooltips[num] != null && !this.uiFriendTooltips[num].gameObject.activeSelf)
		{
			this.uiFriendTooltips[num].gameObject.SetActive(true);
			base.StartCoroutine(this.OnTimeToDisable(num));
		}
	}

	/// <summary>
	/// Example: slot 0 tapped at 0s and slot 1 at 0.5s makes the count 2. At 1s the count drops to
	/// 1 and nothing hides. At 1.5s it reaches 0 and every tooltip is hidden.
	/// </summary>
	private IEnumerator OnTimeToDisable(int index)
	{
		this.showTooltipCount++;
		yield return new WaitForSeconds(1f);
		this.showTooltipCount--;
		if (this.showTooltipCount == 0)
		{
			int i = 0;
			while (i < this.uiFriendTooltips.Length)
			{
				if (this.uiFriendTooltips[i] != null)
				{
					this.uiFriendTooltips[i].gameObject.SetActive(false);
				}
				i++;
			}
			this.showTooltipCount = 0;
		}
		yield break;
	}
}
