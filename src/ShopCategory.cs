/// <summary>
/// Numbers are sparse and fixed, with gaps such as 13 to 15; new categories must not reuse an
/// existing number.
/// </summary>
public enum ShopCategory
{
    None = 0,       // 없음
    Jewel = 1,      // 보석
    Gold = 2,       // 골드  
    ManaStone = 3,  // 마나석
    RandomPickItem = 4, // 무작위로 1개 획득
    StaminaPotionItem = 5,	// 스테미나 회복
    FunctionalItem = 6,		// 기능성 아이템 (재화 조정 : + 개수만큼)
    PackageItem = 7,		// 패키지 아이템 (다수 아이템)
		ExpandEquipInven = 8,	// 장비 인벤토리 확장
		ExpandMonInven = 9,		// 컨트랙트몬스터 인벤토리 확장
		StaminaQuickRecovery = 10, // 스테미나 퀵 리커버리
		Gene = 11,					// 젠느 낱개 판매용
		ExpeditionQuickComplete = 12,// 원정 퀵 컴플리트
		ExpandFriendSlot = 16,	// 성주 친구 슬롯 확장
		Costume = 22,	// 성주 의상
        RechageRegionClearCount = 28,   // 지역 소탕권
        MonthlyDelivery = 31,           // 월간 정기배송권
        Equipment = 34,                 // 장비
        Random3PickSetItem = 37,        // 전설의 보물 상자
        NickName = 38,                  // 이름 변경권
        Soulgear = 39,                  // 소울기어(코나틀) 뽑기
        Hero = 13,                      // 영웅
}

/// <summary>
/// None is -1 and the real menus start at 1, so 0 matches no menu.
/// </summary>
public enum ShopContentMenuType
{
    None = -1,
    Honor = 1,
    CoinEvent = 2,
    Guild = 3,
    Normal = 4,
    Gold = 5,
}

/// <summary>
/// Uses the same -1 none value as the other shop tab enums.
/// </summary>
public enum ShopContentHornorTabType
{
    None = -1,
    Honor = 1,
}
/// <summary>
/// Tab values start at 1; None stays at -1.
/// </summary>
public enum ShopContentCoinEventTabType
{
    None = -1,
    Daily = 1,//일일
    LimitedCount = 2,//한정
    Etc = 3,//기타
}
/// <summary>
/// Tab values start at 0, unlike ShopContentMenuType; EquipUnSet at 21 sits far outside the 0 to 8
/// tab range.
/// </summary>
public enum ShopDataTabMenu
{
    None = -1,
    Jewel = 0,
    Gold = 1,
    ManaStone = 2,
    Equip = 3,//장비
    Special = 4,
    Coin = 5,
    Costume = 6,
	Recommned = 7,
	Functionality = 8,//기능성
	/// <summary>
	/// EquipUnSet is 21, so code that loops over the tabs 0 to 8 never reaches it.
	/// </summary>
	EquipUnSet = 21, // 상점 나가기 복원 가능 템 장비 = 상점 장비이외
}
/// <summary>
/// The value 6 is skipped between PromoDesc and Event.
/// </summary>
public enum ShopSpot : byte
{
    Shop = 1,           // 일반 구매 탭 
    Promotion = 2,      // 추천 상품 탭 
    Package = 3,        // 패키지 상품 탭 
    NotSell = 4,        // 미반매 수납함 탭 
    PromoDesc = 5,      // 추천 상품 설명 표시 
    Event = 7,          // 소급 수령 탭
    Recommand = 8,
    CoinEvent = 9,      // 이벤트 코인 상점
}
/// <summary>
/// None is 255 rather than 0, so a zero-initialized tag is not None and matches no tag either.
/// </summary>
public enum ShopIconTag : byte
{
    None = 255,     // 없음

    New = 1,        // NEW
    Hot,            // HOT
    Event,          // EVENT
}
public enum ShopEvent
{
    RequstUpdateShopItem = 0, // 상점 데이터 업데이트 필요
}
/// <summary>
/// Values are hexadecimal and run in sequence, so 0x70009 is followed by 0x70010 and then 0x70011,
/// skipping 0x7000A to 0x7000F.
/// </summary>
public enum ShopRecommendMoveMenu : int
{
    ExpeditionLevel = 0x70000,
    FriendAddShop = 0x70001,
    ShopCostume = 0x70002, 
    LordCostume = 0x70003,
    CooCoo1 = 0x70004, // 체력 +3
    CooCoo2 = 0x70005, // 공격력 +3
    CooCoo3 = 0x70006, // 방어력 +3
    CooCoo4 = 0x70007, // 크리티컬 +3
    CooCoo5 = 0x70008, // 회피율 +3
    LordMenuBattleMastery = 0x70009,
    LordMenuSupportMastgery = 0x70010,
    Equipment = 0x70011,
}
/// <summary>
/// Count is 8 and matches the number of tabs 0 to 7, so it can size arrays indexed by tab.
/// </summary>
public enum ShopUITabMenu
{
    None = -1,
    Equip = 0,
    Coin = 1,
    Costume = 2,
    Special = 3,
    Jewel = 4,
    Gold = 5,
    Functionality = 6,
    Recommend = 7,      // 주간 추천
    Count = 8,
}
/// <summary>
/// Entries are implicit and follow each other, so inserting one shifts every later value; each
/// comment notes the text the entry is used with.
/// </summary>
public enum ShopPopupMessage
{
    None = 0, // 없음

    DoYouBuyStamina,			// 9000556	스태미나를 [FFFF00][B]%s[-][/B][-] 포션(을) 사용하여 회복 하시겠습니까?

    BuyItem,					// 9000557	[FBF334]%s[-] 주문하시겠습니까? [FFFFFF]%d[-]/%d

    BuyCostumeWithoutFitInHero, // 9000558	성주의 의상과 [FBF334]%s[-] 캐릭터에게 입혀지는 의상이 달라 착용하지 못할 수 있습니다.\n그래도 구매하시겠습니까?

    CompletedItemBuy,			// 9000559	구매가 완료되었습니다.

    CompletedItemBuyWithMail,	// 9000560	구매가 완료되었습니다.\n지급되지 않은 물품은 우편함에서 확인 할 수 있습니다.

    BuyJewerlyFirst,			// 9000561	금액 부족 힐러 젬 부터 구매됩니다.

    BuyDailyLimitCount,				// 9000562	하루 [FF0000]%d[-] 회 구매제한 되어있습니다. [FBF334]%s[-] 구매 하시겠습니까?

    BuyPeriodLimitCount, 		// 9000563	기간 [FF0000]%d[-] 회 구매제한 되어있습니다. [FBF334]%s[-] 구매 하시겠습니까?

    BuyRebirthMaterialMonster,	// 9000564	환생 재료용 몬스터 입니다. 재료 몬스터로 사용시 해금지만 획득되고 재획득이 되지 않으니 신중한 선택 바랍니다.

    CompletedCostumePutOn,		// 9000565	성주의 의상 착용 완료.

    BuyPromotionItem,			// 9000566	이 상품과 함께된 다른 제품도 있습니다. 한 상품의 구매를 취소 하시겠습니까?

		DoYouBuyCash,				// 9000570	[FBF334]%s[-] [FBF334]%s[-](을)를 구매하시겠습니까?

    NotEnoughFriendPoint,		// 9000571 관심포인트가 부족합니다!

    AddJewerly,					// 9000572 보석이 %s 만큼 구매되었습니다!

    ItemNationalCount, // 9000573 하루 %d회 구매제한 되어있습니다. (%s)

    ItemNationalPrice, // 9000574 하루 %s 구매제한 되어있습니다. (%s)

    ItemJewelPrice,// 9000575 %d-> 보석 > %d -> 마나석 > %d -> 골드 순으로 차감됩니다.

    StaminaRechargeComplete,// 9000576 스태미나 회복을 완료하였습니다. 생명력이 충전 되었습니다.

    CompleteSellItem,// 9000577 아이템 판매를 완료 하였습니다.

    FailSelectedItems,// 9000578 선택된 아이템이 없습니다.

    ExtendEquipInventory,// 9000579 장비를 [FBF334]%d[-] 칸 늘리시겠습니까?",

    ExtendMonInventory,// 9000580 계약몬스터를 [FBF334]%d[-] 칸 늘리시겠습니까?",

    CompleteExtendInventory,// 9000581 가방칸 수를 늘였습니다."

    CompleteExtendFriendSlot, // 9000582 마차를 %d 추가하였습니다.

    CurrentCountDesc,// 9000583 %s(%d/%d)

    ItemPriceSale,// 9000584 할인가격: %s (원가: %s)

    ConfirmBuyStaminPotionDesc,// 9000585 포션을 구매하시겠습니까?

    DoYouBuyGold,// 9000586 [FBF334]%s[-] 골드를(를) 구매하시겠습니까?

    DoYouBuyManastone,// 9000587 [FBF334]%s[-] 마나석을(를) 구매하시겠습니까?

    DoYouBuyPVPStamina,// 9000588 명예의 증표를 [FFFF00][B]%s[-][/B][-] 포션(를) 사용하여 회복 하시겠습니까?

    PVPStaminaChargeCompleted,// 9000589 명예의 증표 회복을 완료하였습니다. 생명력이 충전 되었습니다.
    CurrentPurchableCountDesc,// 9000590 구매 가능 수량은 %d/%d개 입니다

		/// <summary>
		/// Entries from here on continue the implicit numbering, whatever gaps the text numbers in
		/// the comments show.
		/// </summary>
		DoBuyCashToEnterDungeon,// 9000591 던전에 진입 하시겠습니까?\n[FBF334]%d[-]잼이 소모됩니다.,
		DailyPurchasedItem,// 9000592 일일 구매 아이템
		LaboratoryPaidCollectionGold,// 9000606 연구소 유료 채집 골드 GD00111
		LaboratoryPaidReceiptEnergy,// 9000607 연구소 유료 기프 에너지777 GD00112
		LaboratoryPaidDrawManastone,// 9000608 연구소 유료 만드랙타이 마나스톤 GD00113
		GeneCompleteBuy,// 9000609 젠이(가) 왕성에 부가 성련 중입니다.\n 열심히 수련 할수록 빨리 나옵니다!
		AddFristBonus, // 9000620 첫 구매 혜택이 포함된 금액을 상점에 추가 하여 구매 가능합니다.
		LaboratoryPaidGeneCultureCharge,// 9000630 젠느 배양 충전 유료 재화 9000607번 재활용 GD00112
}
