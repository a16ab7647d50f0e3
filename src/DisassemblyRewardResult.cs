using UnityEngine;

/// <summary>
/// What one disassembled equipment gave back: gold, smelt material and option change stone. The
/// names follow the server packet.
/// </summary>
public class DisassemblyRewardResult
{
	public long equip_instance_id = -1;
	public int equip_id = -1;
	public int equip_enchant_count = 0;
	public bool isTranscend = false;

	public int reward_gold = 0;

	public int smelt_item_id = -1;
	public int smelt_item_count = 0;

	public int convert_item_id = -1;
	public int convert_item_count = 0;

	// Where the equipment stood in the inventory; an invalid x means unknown.
	public Vector3 position_inventory = new Vector3(-1, -1, 0);
}
