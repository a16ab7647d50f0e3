/*
 * Coin event use flags; combined members add distinct bits, so BingoAndEquipGrade is 4 + 2 = 6.
 */
using System;

[Flags]
public enum CoinEventUseType
{
	CoinEventUseShop = 1,
	CoinEventUseEquipGrade = 2,
	CoinEventUseShopAndEquipGrade = CoinEventUseShop + CoinEventUseEquipGrade,
	CoinEventUseBingo = 4,
	CoinEventUseBingoAndEquipGrade = CoinEventUseBingo + CoinEventUseEquipGrade,
}
