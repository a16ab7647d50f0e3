using UnityEngine;



public interface CharacterDataBase : ICharOutData, ICharOutDataLocal
{

	/// <summary>
	/// lordType defaults to MyLord when not given.
	/// </summary>
	void set(int characterType, int characterID, LordType lordType = LordType.MyLord);
}
