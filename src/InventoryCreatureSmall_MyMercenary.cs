/*
 * Lists every creature in the player's inventory as a mercenary candidate and forwards taps to
 * EventGenerator. OnEnable copies the inventory items, restores the saved sort index and sorts;
 * the scroll view then builds rows through UpdateItemAtIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryCreatureSmall_MyMercenary : InventoryCreatureSmallComponent
{
	private InventoryCreatureSmallGUI		smallGUI;

	private string titleString;

	private List<InventoryCreatureData>	invenCreatureForGUI	= new List<InventoryCreatureData>();

	void Awake()
	{
		smallGUI		= GetComponent<InventoryCreatureSmallGUI>();

		titleString		= StringTableManager.GetString(UIText.SmallSelectHero);
	}

	void OnEnable()
	{
		smallGUI.title.text = titleString;

		smallGUI.scrollExpedition.gameObject.SetActive(true);
		smallGUI.sortPopup.gameObject.SetActive(true);

		// Rebuilt on each enable so sorting reorders this copy and never the manager's list.
		invenCreatureForGUI.Clear();
		foreach (InventoryCreatureData cInfo in InventoryCreatureManager.instance.items)
		{
			invenCreatureForGUI.Add(cInfo);
		}

		smallGUI.sortPopup.SetSelectIndex(GameConfig.instance.smallInventorySortIndex);
		Sort();
	}

	void OnDisable()
	{
		for (int i = 0; i < scrollItems.Count; ++i)
		{
			scrollItems[i].OnSelectItem		-= OnSelectItem;
		}
	}

	public override void Sort()
	{
		switch (smallGUI.sortType)
		{
		// DecreaseGrade uses the same GradeTypes comparer as the default case.
		case FriendSortType.DecreaseGrade:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.GradeTypes());
			break;
		case FriendSortType.IncreaseGrade:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.IncreaseGradeTypes());
			break;
		case FriendSortType.Rock:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.RockType());
			break;
		case FriendSortType.Paper:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.PaperType());
			break;
		case FriendSortType.Scissor:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.ScissorType());
			break;
		// The default case sorts by grade, then the scroll is refreshed like the others.
		default:
			invenCreatureForGUI.Sort(new InventoryCreatureSort.GradeTypes());
			break;
		}

		scrollItems.Clear();
		smallGUI.scrollExpedition.UpdateTotalCount(invenCreatureForGUI.Count);
		if (false == smallGUI.scrollExpedition.ResetPosition())
		{
			smallGUI.scrollExpedition.UpdateItemCallback();
		}
	}

	public override void UpdateItemAtIndex(InventoryCreatureSmallItem listItem, int index)
	{
		if (listItem == null)
			return;

		listItem.portraitIndex = index;

		if (index >= invenCreatureForGUI.Count)
		{
			listItem.gameObject.SetActive(false);
			return;
		}

		listItem.invenType = SmallInventoryType.Mercenary;

		InventoryCreatureData		invenCreature		= invenCreatureForGUI[index];

		listItem.SetMyCreature(invenCreature, -1);

		listItem.gameObject.SetActive(true);
	}

	/// <summary>
	/// Each tap is passed on as a Mercenary event with the creature instance ID, -1 as the second
	/// ID and the select flag; no selection is kept here.
	/// </summary>
	protected override void OnSelectItem(long instanceID, bool isSelect)
	{
		EventGenerator.instance.UpdateSmallInventory(SmallInventoryType.Mercenary, instanceID, -1, isSelect);
	}
}
