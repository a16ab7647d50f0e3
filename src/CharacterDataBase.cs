using UnityEngine;



public interface CharacterDataBase : ICharOutData, ICharOutDataLocal
{

	/// <summary>
	/// lordType defaults to Avatar when not given.
	/// </summary>
	void set(int characterType, int characterID, LordType lordType = LordType.Avatar);
}
