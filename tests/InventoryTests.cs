/*
 * Checks how InventoryItemManager.UpdateItem keeps one stack per item from server entries. A stack
 * is found by its instance id, or by its code when the id is -1. A count of zero removes the
 * stack, and an entry with no code or a negative count adds nothing. Every test clears the shared
 * singleton first, so stacks from other tests don't leak in.
 */
using Protocols;
using Xunit;

public class InventoryTests
{
	/// <summary>
	/// Builds a server entry; idx defaults to -1, the case of an entry with no instance id.
	/// </summary>
	static ItemInfo Item(string code, int count, long idx = -1)
	{
		ItemInfo info = new ItemInfo();
		info.item_code = code;
		info.item_count = count;
		info.item_idx = idx;
		return info;
	}

	// Windows that show item counts hear whether a stack was added, changed or removed.
	[Fact]
	public void ServerItemCountsAddUpdateAndRemoveTheStack()
	{
		InventoryItemManager inventory = InventoryItemManager.instance;
		inventory.Clear();
		var heard = new System.Collections.Generic.List<(ItemInventoryEventType, int, InventoryItemData)>();
		EventGenerator.DelegateItemInventory handler = (e, id, item) => heard.Add((e, id, item));
		EventGenerator.instance.OnItemInventory += handler;
		try
		{
			InventoryItemData added = inventory.UpdateItem(Item("A10", 3, 77));
			// The code "A10" is counted under the number 0xA10 (2576), which is also the id each
			// inventory event carries.
			Assert.Equal(3, inventory.GetItemCount(0xA10));

			Assert.Same(added, inventory.UpdateItem(Item("A10", 5, 77)));
			Assert.Single(inventory.items);
			// The long overload looks the stack up by its instance id, 77, rather than by its
			// code.
			Assert.Equal(5, inventory.GetItemCount(77L));

			// A count of 0 removes the stack, so UpdateItem returns null and the RemoveItem event
			// that follows carries no item.
			Assert.Null(inventory.UpdateItem(Item("A10", 0, 77)));
			Assert.Empty(inventory.items);

			Assert.Equal(3, heard.Count);
			Assert.Equal((ItemInventoryEventType.AddItem, 0xA10, added), heard[0]);
			Assert.Equal((ItemInventoryEventType.UpdateItem, 0xA10, added), heard[1]);
			Assert.Equal((ItemInventoryEventType.RemoveItem, 0xA10, (InventoryItemData)null), heard[2]);
		}
		finally
		{
			EventGenerator.instance.OnItemInventory -= handler;
			inventory.Clear();
		}
	}

	// An entry without an instance id is found by its item code.
	[Theory]
	[InlineData(77L)]
	[InlineData(-1L)]
	public void UpdateFindsTheStackByIdOrByCode(long idx)
	{
		InventoryItemManager inventory = InventoryItemManager.instance;
		inventory.Clear();
		inventory.UpdateItem(Item("B20", 2, 77));

		// With idx 77 the stack is matched by id; with -1 it is matched by the code "B20". Either
		// way the count of 2 is replaced by 9, not added to.
		inventory.UpdateItem(Item("B20", 9, idx));

		Assert.Single(inventory.items);
		Assert.Equal(9, inventory.GetItemCount(0xB20));
		inventory.Clear();
	}

	[Theory]
	[InlineData(null, 3)]
	[InlineData("", 3)]
	[InlineData("C30", -1)]
	public void EntriesWithoutCodeOrCountAddNothing(string code, int count)
	{
		InventoryItemManager inventory = InventoryItemManager.instance;
		inventory.Clear();

		// A null or empty code, or a count of -1, gives no stack and a null result.
		Assert.Null(inventory.UpdateItem(Item(code, count)));
		Assert.Empty(inventory.items);
	}
}
