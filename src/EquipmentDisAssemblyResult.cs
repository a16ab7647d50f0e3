using System.Collections.Generic;

/// <summary>
/// Result of an equipment disassembly, kept for the result popup and the stone direction.
/// </summary>
public class EquipmentDisAssemblyResult
{
	public int equipGrade = 0;
	public int beforAlchemyPoint = 0;
	public int beforAlchemyCount = 0;
	public int rewardAlchemyCount = 0;

	// Instance id of the set equipment that was given back modified, or -1.
	public long setModEquipInstanceID = -1;

	public List<long> equipInstanceList = new List<long>();
	public List<DisassemblyRewardResult> disassembles = new List<DisassemblyRewardResult>();

	public void Clear()
	{
		equipGrade = 0;
		beforAlchemyPoint = 0;
		beforAlchemyCount = 0;
		rewardAlchemyCount = 0;
		setModEquipInstanceID = -1;
		equipInstanceList.Clear();
		disassembles.Clear();
	}
}
