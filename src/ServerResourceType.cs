/// <summary>
/// Values are sparse and some are fixed explicitly; GachaSet jumps to 27, so 26 is unused, and
/// EventCoin and SoulGear follow as 28 and 29.
/// </summary>
public enum ServerResourceType
{
    None = -1,
    Cash = 1,
    Gold,
    FriendShipPoint,
    Manastone,
    Coin,
    Stamina,
    Stamina_pvp,
    Mastery_battle,
    Mastery_util,
    Friend_max,
    Monster_max,
    Equipment_max,
    Stamina_max,
    Equipment,
    Monster,
    Costume,
    Item,
    Gene,
    Gacha,
    Shop,
    Creature,
    StaminaPotion,
    PVPPotion,
    MonthlyDelivery,
    GachaSet = 27,
    EventCoin,
    SoulGear, // 코나틀 장비

    /// <summary>
    /// GuildGacha is set to 31 explicitly, skipping 30 after SoulGear.
    /// </summary>
    GuildGacha = 31, // 길드 뽑기권

    /// <summary>
    /// The values from 98 up sit apart from the item range; adding entries near them must not
    /// collide with these numbers.
    /// </summary>
    Mail = 98,
    String = 99,
    Cash_jewelry = 100,
    Cash_Gold = 101,

    LordEXP = 201,
}
/// <summary>
/// Values start at 1, so a zero-initialized field matches none of them.
/// </summary>
public enum ServerState
{
    /**
     정상적으로 가능한 상태
     @brief Success = 1
     */
    Success = 1,
    /**
     서버 점검 중
     @brief Maintenance = 2
     */
    Maintenance,
    /**
     CBT 종료 화면인지 체크
     @brief FinishCBT = 3
     */
    FinishCBT,
    /**
     유저 로그인 제한/차단
     @brief AllowUser = 4
     */

    AllowUser,
}
