/// <summary>
/// Values are sparse; Nont is 255 and Cash is 100.
/// </summary>
public enum ShopItemCategory : byte
{
    // 골드
    Gold = 2,
    // 보석
    Manastone = 4,
    // 친구 슬롯
	FriendSlot = 10,
	// 몬스터 슬롯
	MonsterSlot = 11,
    // 장비 슬롯
    EquipmentSlot = 12,

    // 장비
    Equipment = 14,
    // 몬스터 (그 일반 몬스터)
    Monster = 15,
    // 코스튬
    Costume = 16,
    // 아이템
    Item = 17,
    // 젠느
    Gene = 18,
    // 가챠
    Gacha = 19,
		// 가차 셋트
		GachaSet = 27,
    // 소울기어 (코나틀 장비)
    SoulGear = 29,
    // NONT
    Nont = 255,
    // 캐쉬(구성상 몰아 놓음)
    Cash = 100,

    // Names used by the package shop for the same values.
    Cache = Cash,
    SoulGearData = SoulGear,
    // 월간 정기배송권, the shop category of the monthly delivery.
    MonthlyDeliveryData = 31,
}
