/// <summary>
/// Country, language, save data and server node lists. Countries count up from 0 after ETC at -1,
/// and Count closes the list. Languages add aliases, so some names share a value.
/// </summary>
public enum VALRITOCountry
{
	ETC = -1,
	Australia,
	Brunei,
	China,
	Guam,
	HongKong,
	Indonesia,
	Japan,
	Korea,
	Macau,
	Malaysia,
	Mongolia,
	NewZealand,
	Philippines,
	Singapore,
	SriLanka,
	Taiwan,
	Thailand,
	Vietnam,
	Albania,
	Belgium,
	Cyprus,
	CzechRepublic,
	Denmark,
	Germany,
	Spain,
	France,
	Iceland,
	Ireland,
	Italy,
	Liechtenstein,
	Luxembourg,
	Macedonia,
	Hungary,
	Malta,
	Moldova,
	Montenegro,
	Nederland,
	Norway,
	Austria,
	Poland,
	Portugal,
	Russia,
	Switzerland,
	Finland,
	Sweden,
	Turkey,
	UK,
	Anguilla,
	AntiguaAndBarbuda,
	Argentina,
	Barbados,
	Belize,
	Bermuda,
	Bolivia,
	Brazil,
	BritishVirginIslands,
	CaymanIslands,
	Chile,
	Colombia,
	CostaRica,
	Dominica,
	Dominican,
	Ecuador,
	ElSalvador,
	Grenada,
	Guatemala,
	Guyana,
	Honduras,
	Jamaica,
	Mexico,
	Montserrat,
	Nicaragua,
	Panama,
	Paraguay,
	Peru,
	SaintKittsAndNevis,
	SaintLucia,
	SaintVincentAndTheGrenadines,
	Suriname,
	Bahamas,
	TrinidadAndTobago,
	TurksAndCaicosIslands,
	Uruguay,
	Venezuela,
	Canada,
	PuertoRico,
	UnitedStates,
	Armenia,
	Bahrain,
	Botswana,
	Cameroon,
	IvoryCoast,
	Egypt,
	GuineaBissau,
	Guinea,
	EquatorialGuinea,
	India,
	Israel,
	Jordan,
	Kenya,
	Kuwait,
	Lebanon,
	Madagascar,
	Mali,
	Morocco,
	Mauritius,
	Mozambique,
	Niger,
	Nigeria,
	Oman,
	Qatar,
	CentralAfricanRepublic,
	SaudiArabia,
	Senegal,
	SouthAfrica,
	Tunisia,
	UnitedArabEmirates,
	/// <summary>
	/// Count follows the last country, so it is 117, the number of countries from Australia on; ETC
	/// at -1 is not counted.
	/// </summary>
	Count
}
public enum VALRITOLanguage : byte
{
    Korean,
    English,
    Japanese,
    Chinese,
    Thai,
    German,
    Spanish,
	Chinese_CN,
	/// <summary>
	/// NotUse is 8, the number of languages listed before it, and Max shares that value.
	/// </summary>
	NotUse,
    // 배열 계산용
    Max = NotUse,

    /// <summary>
    /// None is 254, well apart from the 0 to 8 run.
    /// </summary>
    None = 254,

    // Other names of the two Chinese languages.
    TraditionChina = Chinese,
    /// <summary>
    /// SimplifiedChina equals Chinese_CN at 7, and TraditionChina equals Chinese at 3, so a stored
    /// value alone cannot tell the names apart.
    /// </summary>
    SimplifiedChina = Chinese_CN,
}
public enum VALRITOSaveDataType : byte
{
    VALRITOUserData = 0,        // 유저 검색 설정 데이터
    VALRITOOptionData = 1,      // 게임 설정 데이터
    VALRITOSystemData = 2,      // 시스템 데이터
    VALRITOInfinityDungeon = 3, // 무한던전 데이터
	VALRITOGuildUserData = 4,   // 길드 유저 데이터
	VALRITOEventCoin = 5,		// 이벤트 코인 데이터
	VALRITOGuideQuest = 6,
}
public enum VALRITOServerNode
{
    None = -1,
    Global = 0,
    Asia,
    Korea,
    Frontier,
    Japan,
    /// <summary>
    /// MaxNum is 5, the number of nodes from Global on; None at -1 lies outside that count.
    /// </summary>
    MaxNum
}
