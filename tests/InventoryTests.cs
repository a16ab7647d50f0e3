using Protocols;
using Xunit;

public class InventoryTests
{
	static ItemInfo Item(string code, int count, long idx = -1)
	{
		ItemInfo info = new ItemInfo();
		info.item_code = code;
		info.item_count = count;
		info.item_idx = idx;
		return info;
	}

	[Fact]
	public void ServerItemCountsAddUpdateAndRemoveTheStack()
	{
		InventoryItemManager inventory = InventoryItemManager.instance;
		inventory.Clear();

		InventoryItemData added = inventory.UpdateItem(Item("A10", 3, 77));
		Assert.Equal(3, inventory.GetItemCount(0xA10));

		Assert.Same(added, inventory.UpdateItem(Item("A10", 5, 77)));
		Assert.Single(inventory.items);
		Assert.Equal(5, inventory.GetItemCount(77L));

		Assert.Null(inventory.UpdateItem(Item("A10", 0, 77)));
		Assert.Empty(inventory.items);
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

		Assert.Null(inventory.UpdateItem(Item(code, count)));
		Assert.Empty(inventory.items);
	}
}
