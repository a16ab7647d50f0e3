/*
 * One shared EnumFunctions instance converts between game enums, their indexes and names, and
 * server-side types. VALRITOLanguageCultureInfo supplies a culture code per language. Lookups that
 * find no match return a fixed default (Japanese, None, Message or 0) instead of throwing, but the
 * string parsers throw on a null argument.
 */
using System;

public class EnumFunctions
{	
	/// <summary>
	/// The private constructor and the static readonly field keep this to one instance, created at
	/// type initialization.
	/// </summary>
	private EnumFunctions() {}
	
	private static readonly EnumFunctions _instance = new EnumFunctions();
	
	public static EnumFunctions instance
	{
		get { return _instance; }
	}
	
	public string GetLanguage(int index)
	{
		// The index is cast through byte, so 256 wraps to 0 and returns the name of value 0.
		return ((VALRITOLanguage)(byte)index).ToString();
	}
	
	public VALRITOLanguage GetLanguage(string lan)
	{
		// Compares the exact, case-sensitive enum name of each value below Max; a string that
		// matches none of them yields Japanese.
		for(int i = 0; i < (int)VALRITOLanguage.Max; i++)
		{
			if((byte)i == (byte)VALRITOLanguage.Max)
			{
				break;
			}
			
			if(lan.Equals(GetLanguage(i)))
			{
				return (VALRITOLanguage)(byte)i;
			}
		}
		
		return VALRITOLanguage.Japanese;
	}
	
	public string GetLanguageCultureName(VALRITOLanguage language)
	{
		// Indexes the culture table by the enum's integer value.
		return VALRITOLanguageCultureInfo.name[(int)language];
	}
	
	public int GetIndex(EquipCategory category, int equipGrade)
	{
		// Category values start at 1 and each grade holds three slots, so category 2 at grade 3
		// gives (2-1) + (3-1)*3 = 7.
		int index = (int)category - 1;
		index += (equipGrade - 1) * 3;
		
		return index;
	}
	
	public EquipCategory GetEquipCategory(int index)
	{
		// Adds back only the category offset, e.g. 1 gives category 2; the grade part that
		// GetIndex adds is not removed here.
		return (EquipCategory)(index + 1);
	}
	
	public int GetIndex(GrowthType growthType)
	{
		// Growth types start at 1, so the first one maps to index 0.
		return (byte)growthType - 1;
	}
	
	public GrowthType GetGrowthType(int index)
	{
		// The sum is cast to byte before the enum cast, so index 255 wraps to 0.
		return (GrowthType)((byte)(index + 1));
	}
	
	public RewardType GetRewardType(ServerResourceType serverResourceType)
	{
		// Several server types collapse onto one reward: Cash_Gold onto Gold, and Gacha, GachaSet
		// and GuildGacha onto Gacha. Any other value gives None.
		switch(serverResourceType)
		{
		case ServerResourceType.Cash:
			return RewardType.RedRuby;
		case ServerResourceType.Gold:
			return RewardType.Gold;
		case ServerResourceType.Cash_Gold:
			return RewardType.Gold;
		case ServerResourceType.FriendShipPoint:
			return RewardType.FriendshipPoint;
		case ServerResourceType.Manastone:
			return RewardType.ManaStone;
		case ServerResourceType.Coin:
			return RewardType.Coin;
		case ServerResourceType.Stamina:
			return RewardType.Stamina;
		case ServerResourceType.Stamina_pvp:
			return RewardType.PVPStaminaPotion;
		case ServerResourceType.Equipment:
			return RewardType.Equipment;
		case ServerResourceType.Monster:
			return RewardType.Monster;
		case ServerResourceType.Costume:
			return RewardType.Costume;
		case ServerResourceType.Item:
			return RewardType.Item;
		case ServerResourceType.Gene:
			return RewardType.Gene;
		case ServerResourceType.Gacha:
			return RewardType.Gacha;
		case ServerResourceType.GachaSet:
			return RewardType.Gacha;			
		case ServerResourceType.GuildGacha:
			return RewardType.Gacha;
		case ServerResourceType.Creature:
			return RewardType.Creature;
		case ServerResourceType.Cash_jewelry:
			return RewardType.RealCash;
		case ServerResourceType.LordEXP:
			return RewardType.LordEXP;
		case ServerResourceType.EventCoin:
			return RewardType.CoinEvent;
		}
		
		return RewardType.None;
	}
	
	public int GetArtifactValue(ExpeditionArtifactType expeditionArtifactType)
	{
		// GiantGemstone is worth 50, each of the four other listed artifacts 2, and any other type
		// 0.
		switch(expeditionArtifactType)
		{
		case ExpeditionArtifactType.GiantGemstone:
			return 50;
			
		case ExpeditionArtifactType.GoldenPeerie:
			return 2;
			
		case ExpeditionArtifactType.OldSword:
			return 2;
			
		case ExpeditionArtifactType.SealedMagicBoock:
			return 2;
			
		case ExpeditionArtifactType.OldCoin:
			return 2;
		}
		
		return 0;
	}
	
	public MovingType GetMovingType(string typeName)
	{
		// Both sides are lowercased, so "LAVA" and "lava" both match Lava; a name matching no case
		// gives None.
		if(MovingType.Land.ToString().ToLower().Equals(typeName.ToLower()))
		{
			return MovingType.Land;
		}
		
		if(MovingType.Plain.ToString().ToLower().Equals(typeName.ToLower()))
		{
			return MovingType.Plain;
		}
		
		if(MovingType.Water.ToString().ToLower().Equals(typeName.ToLower()))
		{
			return MovingType.Water;
		}
		
		if(MovingType.Swamp.ToString().ToLower().Equals(typeName.ToLower()))
		{
			return MovingType.Swamp;
		}
		
		if(MovingType.Glacier.ToString().ToLower().Equals(typeName.ToLower()))
		{
			return MovingType.Glacier;
		}
		
		if(MovingType.Thornbush.ToString().ToLower().Equals(typeName.ToLower()))
		{
			return MovingType.Thornbush;
		}
		
		if(MovingType.Lava.ToString().ToLower().Equals(typeName.ToLower()))
		{
			return MovingType.Lava;
		}
		
		if(MovingType.Poison.ToString().ToLower().Equals(typeName.ToLower()))
		{
			return MovingType.Poison;
		}
		
		if(MovingType.Sky.ToString().ToLower().Equals(typeName.ToLower()))
		{
			return MovingType.Sky;
		}
		
		if(MovingType.SuddenDeath.ToString().ToLower().Equals(typeName.ToLower()))
		{
			return MovingType.SuddenDeath;
		}
		
		return MovingType.None;
	}
	
	public ChatType GetChatType(string typeName)
	{
		// Lowercased once and compared with each lowercased enum name. An unknown name falls back
		// to Message, the same result as an exact Message match.
		string tempName = typeName.ToLower();
		if(ChatType.Message.ToString().ToLower().Equals(tempName))
		{
			return ChatType.Message;
		}
		
		if(ChatType.Equipment.ToString().ToLower().Equals(tempName))
		{
			return ChatType.Equipment;
		}
		
		if(ChatType.Rebirth.ToString().ToLower().Equals(tempName))
		{
			return ChatType.Rebirth;
		}
		
		if(ChatType.DungeonClear.ToString().ToLower().Equals(tempName))
		{
			return ChatType.DungeonClear;
		}
		
		if(ChatType.CreatureLevelUP.ToString().ToLower().Equals(tempName))
		{
			return ChatType.CreatureLevelUP;
		}
		
		if(ChatType.LordLevelUP.ToString().ToLower().Equals(tempName))
		{
			return ChatType.LordLevelUP;
		}
		
		return ChatType.Message;
	}
	
	public ServerResourceType GetServerResourceType(ShopItemCategory shopItemCategory)
	{
		// Only the eight shop categories below have server counterparts; any other category gives
		// None.
		switch(shopItemCategory)
		{
		case ShopItemCategory.Equipment:
			return ServerResourceType.Equipment;
		case ShopItemCategory.Monster:
			return ServerResourceType.Monster;
		case ShopItemCategory.Costume:
			return ServerResourceType.Costume;
		case ShopItemCategory.Item:
			return ServerResourceType.Item;
		case ShopItemCategory.Gene:
			return ServerResourceType.Gene;
		case ShopItemCategory.Manastone:
			return ServerResourceType.Manastone;
		case ShopItemCategory.Gacha:
			return ServerResourceType.Gacha;
		case ShopItemCategory.GachaSet:
			return ServerResourceType.GachaSet;
		}
		
		return ServerResourceType.None;
	}
}

public class VALRITOLanguageCultureInfo
{
	/// <summary>
	/// Culture codes indexed by the VALRITOLanguage value.
	/// </summary>
	public static readonly string[] name;
	
	static VALRITOLanguageCultureInfo()
	{
		// Nine slots are created but only eight are filled below, so a language value with no
		// assignment reads null.
		name = new string[9];
		
		name[(int)VALRITOLanguage.Korean]		= "ko-KR";
		name[(int)VALRITOLanguage.English]		= "en-US";
		name[(int)VALRITOLanguage.Japanese]		= "ja-JP";
		name[(int)VALRITOLanguage.TraditionChina]	= "zh-TW";
		name[(int)VALRITOLanguage.SimplifiedChina]	= "zh-CN";
		name[(int)VALRITOLanguage.Thai]			= "th-TH";
		name[(int)VALRITOLanguage.German]		= "de-DE";
		name[(int)VALRITOLanguage.Spanish]		= "es-ES";
	}
}
