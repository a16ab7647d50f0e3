/*
 * Loads UIAtlas assets by atlas type, atlas name, sprite name or atlas-table index. GetAtlasPath
 * maps each AtlasType to a path, and most loaders start from it. Types listed in IsExcludeAtlas
 * have relative paths and are loaded with Resources.Load. The rest are turned into asset-bundle
 * paths by ResourceManager.GetAssetBundlePath and loaded with LoadResourceFromAssetBundle. Shop,
 * reward, item and creature helpers only pick an AtlasType or a name and then hand off to those
 * loaders, while the table-driven lookups parse a '#'-separated display string and return null
 * when anything fails.
 */
using UnityEngine;

//! AtalsType별로 관리
public class AtlasManager : MonoBehaviour {
	private static AtlasManager _instance;
	/// <summary>
	/// Lazily creates a GameObject named AtlasManager on first access, parents it under
	/// GameApp.instance's transform, and caches the added component in _instance; the static
	/// loaders in this class never read this instance.
	/// </summary>
	public static AtlasManager instance {
		get {
			// Unity's overloaded == also treats a destroyed component as null, so a destroyed
			// instance is recreated here rather than returned.
			if ( _instance == null ) {
				GameObject go = new GameObject();
				go.name = "AtlasManager";
				go.transform.parent = GameApp.instance.transform;
				_instance = go.AddComponent<AtlasManager>();
				DontDestroyOnLoad(go);
				return _instance;
			}
			return _instance;
		}
	}
	
	//! 아틀라스 이름으로 AtlasType 정보 얻어옴
	public static AtlasType GetAtlasTypeAsAtalsName( string name ) {
		// Reverse lookup of GetAtlasPath: returns the first type whose path's final '/' segment
		// equals name, or AtlasType.Max when none matches.
		string path = string.Empty;
		//  최대 AtlasType 확인
		for( int i = 0; i < (int)AtlasType.Max; i++ ) {		
			path = GetAtlasPath( ((AtlasType)i) );
			// Types with no entry in GetAtlasPath return an empty path and are skipped.
			if ( string.IsNullOrEmpty(path) )
				continue;
			// Only the last segment is compared, so "GUI_ShopIcon_01" matches ShopItemIcon1, but a
			// name that still contains '/' never matches.
			string[] words = path.Split('/');
			
			//! 만일 아틀라스 이름을 찾는다면 정보전달
			if ( words[ words.Length-1 ].CompareTo( name ) == 0 )  {
				return (AtlasType)i;
			}
		}
		// Max doubles as the not-found marker; callers must check for it before loading.
		return AtlasType.Max;
	}


	//! 아틀라스 Path는 명시적으로 해줌.
	//! 위의 GetAtlasTypeAsAtlasName(string) 함수 참고
	static string GetAtlasPath( AtlasType type ) {
		//! Atalas 정보
		switch ( type ) {
		// Single source of atlas locations. Entries starting with "/Resources/" go through the
		// asset-bundle loaders, and relative entries belong to IsExcludeAtlas. A new relative
		// entry has to be added there too, or it is sent down the bundle path.
		case AtlasType.PlayerIcon				: return "/Resources/Illust/Player";
		case AtlasType.MonsterIcon				: return "/Resources/Illust/Monster";
		case AtlasType.EquipIcon				: return "/Resources/Illust/Item";
		case AtlasType.Region					: return "/Resources/Atlas/Region";
		case AtlasType.LordSkillIcon			: return "/Resources/Atlas/Icon/GUI_game_LordSkillIcon";
		case AtlasType.SkillIcon				: return "/Resources/Atlas/Icon/UI_game_Skill_I";
		case AtlasType.ShopBlackCooCooGrade1	: return "/Resources/Atlas/Icon/GUI_Black_Qooqoo_01";
		case AtlasType.ShopBlackCooCooGrade2	: return "/Resources/Atlas/Icon/GUI_Black_Qooqoo_02";
		case AtlasType.ShopBlackCooCooGrade3	: return "/Resources/Atlas/Icon/GUI_Black_Qooqoo_03";
		case AtlasType.ShopBlackCooCooGrade4	: return "/Resources/Atlas/Icon/GUI_Black_Qooqoo_04";
		case AtlasType.ShopBlackCooCooGrade5	: return "/Resources/Atlas/Icon/GUI_Black_Qooqoo_05";
		case AtlasType.DailyRegion				: return "/Resources/Atlas/Icon/GUI_Dungeon_Icon_01";
		case AtlasType.DungeonReward			: return "/Resources/Atlas/Icon/GUI_RewardIcon";
		case AtlasType.MainLobbyBackground		: return "/Resources/Atlas/Icon/GUI_Lobby_bg1";
		case AtlasType.ShopItemIcon3			: return "/Resources/Atlas/Icon/GUI_ShopIcon_03";
		case AtlasType.ShopItemIcon1			: return "/Resources/Atlas/Icon/GUI_ShopIcon_01";
		case AtlasType.ShopItemIcon2			: return "/Resources/Atlas/Icon/GUI_ShopIcon_02";
		case AtlasType.ShopPackageIcon			: return "/Resources/Atlas/Icon/GUI_Package_illust";
		case AtlasType.SubScenarioBackground	: return "/Resources/Atlas/Icon/GUI_SubScene_BG_01";
		case AtlasType.WorldMap02				: return "/Resources/Atlas/Icon/GUI_game_WorldMap_2";
		case AtlasType.ShopBonusPackageIcon		: return "/Resources/Atlas/Icon/GUI_BonusPackage_Icon";
		case AtlasType.LaboratoryBackground		: return "/Resources/Atlas/Icon/GUI_Lobby_Lab_02";
		case AtlasType.OpenAlarmIcon			: return "/Resources/Atlas/Icon/GUI_Open_Icon";
		case AtlasType.DungeonDetailSubScenarioIcon: return "/Resources/Atlas/Icon/GUI_Illust_0030";
		case AtlasType.DungeonDetailSubScenarioBackground: return "/Resources/Atlas/Icon/GUI_Table_20";
		case AtlasType.AttackTeamBackground		: return "/Resources/Atlas/Icon/GUI_Common_Table_03";
		case AtlasType.EmoticonIcon				: return "/Resources/Atlas/Emoticon";
		case AtlasType.Loading1					: return "/Resources/Atlas/Icon/GUI_Loading_Bg_01";
		case AtlasType.Loading2					: return "/Resources/Atlas/Icon/GUI_Loading_Bg_02"; 
		// From here to MainLobby, the relative paths are the ones IsExcludeAtlas sends to
		// Resources.Load, which expects paths relative to a Resources folder.
		case AtlasType.CommonIcon				: return "GUI/Game/Prefab/PrefabResources/GUI_Common_Icon_01"; // 공통 Atlas 들 중에 리스트 
		case AtlasType.CommonIcon2				: return "GUI/Game/Prefab/PrefabResources/GUI_Common_Icon_02"; // 공통 Atlas 들 중에 리스트
		case AtlasType.CommonIcon3				: return "GUI/Game/Prefab/PrefabResources/GUI_Common_Icon_03"; // 공통 Atlas 들 중에 리스트
        case AtlasType.LordInfoTopReward        : return "GUI/Game/Prefab/PrefabResources/GUI_Common_Table_01";
		case AtlasType.Common					: return "GUI/Game/Prefab/PrefabResources"; //! Common
		case AtlasType.TitleLogo				: return "DefineResources/TitleLogo"; //! TitleLogo
		case AtlasType.ShopPackageBanner		: return "/Resources/Atlas/Icon/GUI_Banner_01";
		case AtlasType.MainLobby				: return "GUI/Game/Prefab/PrefabResources/GUI_Lobby"; 
		case AtlasType.ShopItemIcon0			: return "/Resources/Atlas/Icon/GUI_ShopIcon_00";
		case AtlasType.GuideImagePath			: return "/Resources/Atlas/Icon";
		case AtlasType.SkillIconBuff			: return "/Resources/Atlas/Icon/UI_game_Skill_B";
		case AtlasType.SkillIconDebuff			: return "/Resources/Atlas/Icon/UI_game_Skill_D";
		case AtlasType.ShopBonusPackageIcon2	: return "/Resources/Atlas/Icon/GUI_BonusPackage_Icon_02";
		case AtlasType.ShopItemIcon4			: return "/Resources/Atlas/Icon/GUI_ShopIcon_04";
		case AtlasType.EventCoin			    : return "/Resources/Atlas/Icon/GUI_Event_Icon_01";
		case AtlasType.EventCoinEquipGradeBG	: return "/Resources/Atlas/Icon/GUI_Event_Bg";
		case AtlasType.EventCoinShopBG			: return "/Resources/Atlas/Icon/GUI_Event_Bg_02";
		case AtlasType.GuildFlagA		        : return "/Resources/Atlas/Icon/GUI_Guild_Flag_A";//길드 깃발 1번
		case AtlasType.GuildFlagB			    : return "/Resources/Atlas/Icon/GUI_Guild_Flag_B";//길드 깃발 2번
		case AtlasType.GuildFlagC				: return "/Resources/Atlas/Icon/GUI_Guild_Flag_C";//길드 깃발 3번
		case AtlasType.GuildLobbyBackground		: return "/Resources/Atlas/Icon/GUI_Guild_Lobby_bg";//길드 로비 배경
		case AtlasType.GuildFlagSmallA	        : return "/Resources/Atlas/Icon/GUI_Guild_SmallFlag_A";//길드 깃발 1번 축소본
		case AtlasType.GuildFlagSmallB	        : return "/Resources/Atlas/Icon/GUI_Guild_SmallFlag_B";//길드 깃발 2번 축소본
		case AtlasType.EventCoinCooCoo		    : return "/Resources/Atlas/Icon/GUI_Event_QooQoo";
		case AtlasType.MainLobbyBackground10	: return "/Resources/Atlas/Icon/GUI_Lobby_bg10";
		case AtlasType.MainLobbyBackground11	: return "/Resources/Atlas/Icon/GUI_Lobby_bg11";
		case AtlasType.CostumeBackground10		: return "/Resources/Atlas/Icon/GUI_Lobby_bg10_Shop";
		case AtlasType.CostumeBackground11		: return "/Resources/Atlas/Icon/GUI_Lobby_bg11_Shop";
		case AtlasType.CostumeBackground		: return "/Resources/Atlas/Icon/GUI_Lobby_bg1_Shop";
		case AtlasType.ShopIcon03_01			: return "/Resources/Atlas/Icon/GUI_ShopIcon_03_01";
		case AtlasType.ShopIcon03_30			: return "/Resources/Atlas/Icon/GUI_ShopIcon_03_30";
		case AtlasType.PackageIllustB			: return "/Resources/Atlas/Icon/GUI_Package_illust_B";
		case AtlasType.Black_Qooqoo_Noblesse_01	: return "/Resources/Atlas/Icon/GUI_Black_Qooqoo_Noblesse_01";
        case AtlasType.Black_Qooqoo_Noblesse_02	: return "/Resources/Atlas/Icon/GUI_Black_Qooqoo_Noblesse_02";
        case AtlasType.Black_Qooqoo_Noblesse_03	: return "/Resources/Atlas/Icon/GUI_Black_Qooqoo_Noblesse_03";
        case AtlasType.Black_Qooqoo_Noblesse_04	: return "/Resources/Atlas/Icon/GUI_Black_Qooqoo_Noblesse_04";
        case AtlasType.Black_Qooqoo_Noblesse_05	: return "/Resources/Atlas/Icon/GUI_Black_Qooqoo_Noblesse_05";
		case AtlasType.GuildRaidListMenu		: return "/Resources/Atlas/Icon/GUI_Guild_Icon_01";
		case AtlasType.GuildRaidBossIllust		: return "/Resources/Atlas/Icon/GUI_Guild_BossIllust_01";
		case AtlasType.GuildRaidClearBossIllust	: return "/Resources/Atlas/Icon/GUI_Dungeon_Icon_02";
		case AtlasType.GuildRaidMapBuff			: return "/Resources/Atlas/Icon/UI_game_Skill_G";
		case AtlasType.NewBonusPackageBg		: return "/Resources/Atlas/Icon/GUI_BonusPackage_Icon_00";
		case AtlasType.NewBonusPackageIcon		: return "/Resources/Atlas/Icon/GUI_BonusPackageBg_01";
		case AtlasType.NewBonusPackageIllust_01	: return "/Resources/Atlas/Icon/GUI_BonusPackage_Illust_01";
		case AtlasType.NewBonusPackageIllust_02	: return "/Resources/Atlas/Icon/GUI_BonusPackage_Illust_02";
		case AtlasType.NewPackageIcon			: return "/Resources/Atlas/Icon/GUI_BonusPackage_Lobby_01";
		case AtlasType.SoulGearIcon				: return "/Resources/Illust/SoulGear";
		case AtlasType.RewardSetItem_01			: return "/Resources/Atlas/Icon/GUI_Reward_SetItem_01";
		case AtlasType.DefenseRegion			: return "/Resources/Atlas/Icon/GUI_Wavemode_Icon_01";
		case AtlasType.PackageIllustA			: return "/Resources/Atlas/Icon/GUI_Package_illust_A";
		case AtlasType.PackageIllustC			: return "/Resources/Atlas/Icon/GUI_Package_illust_C";
        case AtlasType.PackageIllustD           : return "/Resources/Atlas/Icon/GUI_Package_illust_D";
        case AtlasType.PackageIllustE           : return "/Resources/Atlas/Icon/GUI_Package_illust_E";
        case AtlasType.PackageIllustF           : return "/Resources/Atlas/Icon/GUI_Package_illust_F";
        case AtlasType.PackageIllustG           : return "/Resources/Atlas/Icon/GUI_Package_illust_G";
		case AtlasType.PackageIllustA2			: return "/Resources/Atlas/Icon/GUI_Package_illust_A2";
		case AtlasType.PackageIllustA3			: return "/Resources/Atlas/Icon/GUI_Package_illust_A3";
		case AtlasType.EventSDillust			: return "/Resources/Atlas/Icon/GUI_EventSDillust_01";
		case AtlasType.RainbowBG				: return "/Resources/Atlas/Icon/GUI_Shop_BG_01";
		case AtlasType.RainbowBanner			: return "/Resources/Atlas/Icon/Shop_EventBanner_01";
		case AtlasType.MainBanner				: return "/Resources/Atlas/Icon/Shop_EventBanner_02";
        case AtlasType.JPCommonIcon				: return "GUI/Game/Prefab/PrefabResources/GUI_JP_Common_Icon_01";
		case AtlasType.JPCostumeBackground90	: return "/Resources/Atlas/Icon/GUI_Lobby_bg90";
		case AtlasType.JPCostumeBackground90Shop: return "/Resources/Atlas/Icon/GUI_Lobby_bg90_Shop";
		case AtlasType.JPQooQoo					: return "/Resources/Atlas/Icon/GUI_Event_QooQoo_JP";
		case AtlasType.JPIcon					: return "/Resources/Atlas/Icon/GUI_Event_Icon_JP_01";
		case AtlasType.JPPackageIllust			: return "/Resources/Atlas/Icon/GUI_Package_illust_JP_A";
		case AtlasType.JPPackageIllustB			: return "/Resources/Atlas/Icon/GUI_Package_illust_JP_B";
		case AtlasType.JPPackageIllustC         : return "/Resources/Atlas/Icon/GUI_Package_illust_JP_C";
		case AtlasType.JPPackageIllustD         : return "/Resources/Atlas/Icon/GUI_Package_illust_JP_D";	
		case AtlasType.JPPackageIllustE         : return "/Resources/Atlas/Icon/GUI_Package_illust_JP_E";
		case AtlasType.JPPackageIllustF         : return "/Resources/Atlas/Icon/GUI_Package_illust_JP_F";
		case AtlasType.JPPackageIllustG         : return "/Resources/Atlas/Icon/GUI_Package_illust_JP_G";
		case AtlasType.JPPackageIllustH         : return "/Resources/Atlas/Icon/GUI_Package_illust_JP_H";
		case AtlasType.JPPackageIllustI         : return "/Resources/Atlas/Icon/GUI_Package_illust_JP_I";
		case AtlasType.JPBonusPackageLobby		: return "/Resources/Atlas/Icon/GUI_BonusPackage_Lobby_JP_01";
		case AtlasType.JPShopIcon				: return "/Resources/Atlas/Icon/GUI_ShopIcon_JP_01";
		case AtlasType.BingoBG					: return "/Resources/Atlas/Icon/GUI_Bingo_bg";
		case AtlasType.BingoCommonAtlas			: return "/Resources/Atlas/Icon/GUI_Bingo_Event";
		case AtlasType.BingoRewardBanner		: return "/Resources/Atlas/Icon/GUI_Bingo_RewardBanner_01";
		case AtlasType.BingoRewardPopup			: return "/Resources/Atlas/Icon/GUI_BingoLvReward_Popup_01";
		case AtlasType.JPPackageThumbnailA		: return "/Resources/Atlas/Icon/GUI_Package_Thumbnail_A";
		case AtlasType.JPPackageThumbnailB		: return "/Resources/Atlas/Icon/GUI_Package_Thumbnail_B";
		case AtlasType.JPPackageThumbnailC		: return "/Resources/Atlas/Icon/GUI_Package_Thumbnail_C";
		case AtlasType.JPPackageThumbnailD		: return "/Resources/Atlas/Icon/GUI_Package_Thumbnail_D";
		
		
		// Unlisted types, including Max, get an empty path, which GetAtlasTypeAsAtalsName skips.
		default       : return string.Empty;
		}
	}


	#region GetAtlas
	//! Atlas 얻기
	public static UIAtlas GetAtlas( AtlasType type, string atlasName ) {
		// Excluded types load atlasName as a child of the type's folder, for example CommonIcon
		// with "X" gives "GUI/Game/Prefab/PrefabResources/GUI_Common_Icon_01/X". The as-cast
		// yields null if the asset is missing or of another type.
		if ( IsExcludeAtlas( type ) ) {
			string atlasNamePath = string.Format("{0}/{1}", GetAtlasPath( type ), atlasName);
			return Resources.Load( atlasNamePath, typeof(UIAtlas) ) as UIAtlas;
		}

		// Other types pass the type's path and atlasName to GetAssetBundlePath, then load
		// atlasName from that bundle path.
		string path = ResourceManager.GetAssetBundlePath( GetAtlasPath( type ), atlasName );
		return ResourceManager.LoadResourceFromAssetBundle<UIAtlas>( path, atlasName );
	}

	//!
	public static UIAtlas GetAtlasAsSpriteName( AtlasType type, string spriteName ) {
		// spriteName is used both to build the bundle path and as the asset name to load. This
		// overload never checks IsExcludeAtlas, so excluded types are also sent down the bundle
		// path.
		string path = ResourceManager.GetAssetBundlePath( GetAtlasPath( type ), spriteName );
		return ResourceManager.LoadResourceFromAssetBundle<UIAtlas>( path, spriteName );
	}

	//!
	public static UIAtlas GetAtlasAsSpriteName( string path, string spriteName ) {
		//! 패스 정보 얻어옴
		//! Create : 2011.06.22
		string assetBundlepPath = ResourceManager.GetAssetBundlePath( path, spriteName );
		// Same as the type overload, but the caller supplies the folder path directly, as
		// GetAtlasAsSoulGearIcon does.
		return ResourceManager.LoadResourceFromAssetBundle<UIAtlas>( assetBundlepPath, spriteName );
	}

	//! 크리쳐 아이콘 Atlas 인스턴스 얻기
	public static UIAtlas GetAtlasAsCreatureIcon( AtlasType type, string spriteName ) {
		//! 스프라이트 데이터가 비어있지 않은지 체크해줌
		if ( Global.IsInvalidValue( spriteName ) ) {
			// Rejects sprite names that Global.IsInvalidValue flags before any load is attempted.
			return null;
		}
		
		
		//!
		UIAtlas atlas = null;
		string atlasName = string.Empty;
		
		//! 다이렉트로 아틀라스 접근
		atlas = AtlasManager.GetAtlasAsSpriteName( type, spriteName );
		atlasName = string.Format("{0} in {1}", spriteName, type.ToString() );
		
		//! 불러온 테이블 데이터에 부합하는 인스턴스 리턴
		return atlas;
	}

	//! 장비 아이콘 반환
	public static UIAtlas GetAtlasAsEquipIcon( string spriteName ) {
		UIAtlas atlas = null;
		
		//! 다이렉트로 아틀라스 접근
		atlas = AtlasManager.GetAtlasAsSpriteName(AtlasType.EquipIcon, spriteName);
		
		//! 불러온 테이블 데이터에 부합하는 인스턴스 리턴
		return atlas;
	}

	public static UIAtlas GetAtlasAsSoulGearIcon(string themeName, string spriteName) {
		UIAtlas atlas = null;
		
		//! 다이렉트로 아틀라스 접근할 경로
		string atlasPath = string.Format("{0}/{1}", GetAtlasPath(AtlasType.SoulGearIcon), themeName);
		
		atlas = AtlasManager.GetAtlasAsSpriteName(atlasPath, spriteName);
		
		//! 불러온 테이블 데이터에 부합하는 인스턴스 리턴
		return atlas;
	}


	public static UIAtlas GetAtlasAsRegion( string spriteName ) {
		UIAtlas atlas = null;
		
		//! 다이렉트로 아틀라스 접근
		atlas = AtlasManager.GetAtlasAsSpriteName( AtlasType.Region, spriteName );
		
		//! 불러온 테이블 데이터에 부합하는 인스턴스 리턴
		return atlas;
	}

	//! 자기 자신 정보 스프라이트 Atlas 인스턴스 얻기
	public static UIAtlas GetAtlasSelfInIcon( string atlasName ) {
		string path = string.Empty;
		UIAtlas atlas = null;
		
		// Fixed Icon folder: atlasName "A" gives "/Resources/Atlas/Icon/A", and "A" is also the
		// asset name loaded from the resulting bundle path.
		path = string.Format("/Resources/Atlas/Icon/{0}", atlasName);
		path = ResourceManager.GetAssetBundlePath( path );
		atlas = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>( path, atlasName );
		return atlas;
	}

	public static UIAtlas GetAtlasSelfInRegion( string atlasName ) {
		string path = string.Empty;
		UIAtlas atlas = null;

		// Same pattern as GetAtlasSelfInIcon, under the Region folder.
		path = string.Format("/Resources/Atlas/Region/{0}", atlasName);
		path = ResourceManager.GetAssetBundlePath( path );
		atlas = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>( path, atlasName );
		return atlas;
	}

	//! 
	public static UIAtlas GetAtlasSelf( AtlasType type ) {
		string path = string.Empty;
		UIAtlas atlas = null;

		// Excluded types are loaded straight from their relative path, for example CommonIcon
		// loads "GUI/Game/Prefab/PrefabResources/GUI_Common_Icon_01".
		if ( IsExcludeAtlas( type ) ) {
			path 	= GetAtlasPath( type );
			return Resources.Load( path, typeof(UIAtlas) ) as UIAtlas;
		}
		
		//! 패스 정보 얻어옴
		//! Create : 2011.06.22
		path = ResourceManager.GetAssetBundlePath( GetAtlasPath( type ) );
		
		//! 리소스에서 오브젝트 얻어옴 
		string[] words = path.Split('/');
		// The asset name is taken from the bundle path itself: its last '/' segment, cut before
		// the first '.'.
		string atlasName = words[ words.Length-1 ];	// 배열 마지막 칸
		// Everything after the first dot is dropped, so a segment "name.ext" yields "name", and a
		// name that contains a dot is truncated at it.
		atlasName = atlasName.Split('.')[0];
		atlas = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>( path, atlasName );
		
		//! 인스턴스 생성
		return atlas;
	}

	//! 이모티콘 Atlas 인스턴스 얻기
	public static UIAtlas GetAtlasAsEmoticon( string emoticonType ) {
		UIAtlas atlas = null;
		
		//! 다이렉트로 아틀라스 접근
		string atlasPath = string.Format("{0}/{1}", GetAtlasPath(AtlasType.EmoticonIcon), emoticonType );
		// Loads emoticonType as the sprite name in the EmoticonIcon bundle.
		atlas = AtlasManager.GetAtlasAsSpriteName( AtlasType.EmoticonIcon, emoticonType );
		
		//! 불러온 테이블 데이터에 부합하는 인스턴스 리턴
		return atlas;
	}








	//! 크리쳐의 경우 넘버링으로 어떤 타입인지 알 수 있으므로 기획상의 넘버링 함수를 찾아오며 거기에 따른 Blue Atlas Type 그대로 반환.
	public static AtlasType CreatureAtalsType( int dataID ){
		// Every branch below overwrites this default, so the result depends only on the creature
		// group reported by GameRule.GetCreatureNumbering.
		AtlasType atlas = AtlasType.PlayerIcon;
		//! 넘버링 함수에 접근
		GameRule.CreatureNumberingInfo numbering = GameRule.GetCreatureNumbering( dataID );

		//! 분류 하기
		if ( numbering.creatureGroupType == CreatureGroupType.Player || numbering.creatureGroupType == CreatureGroupType.PlayerOther ){
			atlas = AtlasType.PlayerIcon;
		}
		else if ( numbering.creatureGroupType == CreatureGroupType.Monster || numbering.creatureGroupType == CreatureGroupType.MonsterOther ){
			atlas = AtlasType.MonsterIcon;
		}
		else{
			// Any group other than the four player and monster groups falls back to Common, which
			// is loaded through Resources.Load.
			atlas = AtlasType.Common;
		}
		return atlas;
	}



	//! 샾 데이터로 아이템 Atlas얻기
	public static UIAtlas GetAtlasAsShopData( ShopData data ){
		//! 방어 코드
		if ( data == null || Global.IsInvalidValue( data.display ) )
			return null;

		// The shop data's name is passed along only as context for the failure handler.
		return GetAtlasAsAtalsTableSprite( data.display, data.name);
	}

	//! 아틀라스 테이블을 기준으로 
	public static UIAtlas GetAtlasAsAtalsTableSprite( string shopDisplay, string shopDataName = ""){
		//! 방어 코드
		if (shopDisplay == null || shopDisplay == string.Empty)
			return null;
		
		// Every failure inside this block is caught below and turned into a null return: a
		// non-numeric index, a missing table row, a display without '#', or an atlas that does not
		// load.
		try {
			string display = shopDisplay;
			// Expects a display of the form "index#...": only words[0] is used, so "12#anything"
			// looks up atlas-table index 12. Text without '#' is used whole.
			string[] words = display.Split('#');

			//! 아틀라스 테이블의 인덱스로 접근하여 error검사
			AtlasTable atlasTable = AtlasTableManager.GetAtlasTableAtIndexValue( int.Parse(words[0]));
			// When no row has this index value, the code reads the raw array slot at the same
			// position (only for 1 to Length - 1) to put extra detail in the exception message,
			// then throws.
			if (atlasTable == null) {
				
				int index_int = int.Parse(words[0]);
				int atlasIndex_int = -1;

				//! error 체크
				if (0 < index_int && index_int < AtlasTableManager.instance.data.Length)
					if (AtlasTableManager.instance.data[index_int] != null)
						atlasIndex_int = AtlasTableManager.instance.data[index_int].index;

				// In the message, the slot's own index is shown only if it is positive; otherwise
				// the table name text is shown.
				throw new System.Exception( string.Format("AtlasTable table == null. str(atlas index) : {0}, AtlasTableManager table count : {1}, atlasIndex at {2} : {3}", words[0], AtlasTableManager.instance.data.Length, index_int, (0 < atlasIndex_int) ? atlasIndex_int.ToString() : AtlasTableManager.tableName + "Table(atlas) is not atlas index list" ));
			}

			//! 전용 매니저를 통해 얻어도 되는 것들. CommonIcon, CommonIcon2, MonsterIcon, PlayerIcon
			// optimize - 굳이 GetAtlasForcedType()함수 일일히 비교하지 않고 명시적으로 아틀라스 Type을 구해본다음 있으면 사용함.
			AtlasType atlasType = GetAtlasTypeAsAtalsName( atlasTable.atlas );
			// A table atlas name that matches an AtlasType path segment is loaded through
			// GetAtlasSelf. A null result falls through to the generic path load below instead of
			// failing.
			if ( atlasType != AtlasType.Max ) {
				UIAtlas atlas = GetAtlasSelf( atlasType );
				if ( atlas != null )
					return atlas;
			}



			string path = string.Empty;			// optimize - string구하기는 어차피 단순문자로 바꾸니까 걱정 ㄴ
			// Table atlas values are relative to Resources, so "Atlas/Icon/X" becomes
			// "/Resources/Atlas/Icon/X" before bundle resolution.
			path = string.Format("/Resources/{0}", atlasTable.atlas);
			path = ResourceManager.GetAssetBundlePath( path );
			UIAtlas atlas2;
			string[] words2 = path.Split('/');
			string atlasName = words2[ words2.Length-1 ];	// 배열 마지막 칸
			// Asset name derived the same way as in GetAtlasSelf.
			atlasName = atlasName.Split('.')[0];
			atlas2 = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>( path, atlasName );
			if ( atlas2 == null ) {
				// A null atlas is turned into an exception so it ends in the same catch-and-null
				// path as the other failures.
				throw new System.Exception( string.Format( "atlas == null path : {0}", path ) );
			}

			return atlas2;
		}
		catch (System.Exception e) {
			string strError = "GetAtlasAsAtalsTableSprite() ERROR " ;
			string str = e.ToString() + "\n Wrong Data : " + shopDataName + " display : " + shopDisplay;

			// The built error strings are not passed anywhere, so callers only see null.
			return null;
		}
	}






	// 200414 출석 이벤트 한정 리턴
	public static UIAtlas GetAtlasAsAtalsTableAttendanceSprite( string shopDisplay, string shopDataName = ""){
		// 이벤트 리턴
		if (string.IsNullOrEmpty(shopDisplay))
			return null;
		
		try {
			string display = shopDisplay;
			string[] words = display.Split('#');

			// 200414 이벤트 특별 처리 - 아틀라스 인덱스 + 캐릭터 데모 id 데이터 리턴
			int result_int = -1;
			// A numeric first field follows the same steps as GetAtlasAsAtalsTableSprite. A
			// non-numeric one instead treats the second '#' field as a player-icon sprite name, so
			// "abc#Hero01" loads Hero01 via GetAtlasAsCreatureIcon, and a value with no '#' fails
			// on words[1] and returns null.
			if (int.TryParse(words[0],out result_int)) {
				//! 아틀라스 테이블의 인덱스로 접근하여 error검사
				AtlasTable atlasTable = AtlasTableManager.GetAtlasTableAtIndexValue( result_int);
				if (atlasTable == null) {
					
					// TryParse has already succeeded, so this Parse cannot throw here.
					int index_int = int.Parse(words[0]);
					int atlasIndex_int = -1;
	
					//! error 체크
					if (0 < index_int && index_int < AtlasTableManager.instance.data.Length)
						if (AtlasTableManager.instance.data[index_int] != null)
							atlasIndex_int = AtlasTableManager.instance.data[index_int].index;
	
					throw new System.Exception( string.Format("AtlasTable table == null. str(atlas index) : {0}, AtlasTableManager table count : {1}, atlasIndex at {2} : {3}", words[0], AtlasTableManager.instance.data.Length, index_int, (0 < atlasIndex_int) ? atlasIndex_int.ToString() : AtlasTableManager.tableName + "Table(atlas) is not atlas index list" ));
				}
	
				//! 전용 매니저를 통해 얻어도 되는 것들. CommonIcon, CommonIcon2, MonsterIcon, PlayerIcon
				// optimize - 굳이 GetAtlasForcedType()함수 일일히 비교하지 않고 명시적으로 아틀라스 Type을 구해본다음 있으면 사용함.
				AtlasType atlasType = GetAtlasTypeAsAtalsName( atlasTable.atlas );
				if ( atlasType != AtlasType.Max ) {
					UIAtlas atlas = GetAtlasSelf( atlasType );
					if ( atlas != null )
						return atlas;
				}
	
	
	
				string path = string.Empty;			// optimize - string구하기는 어차피 단순문자로 바꾸니까 걱정 ㄴ
				// As in GetAtlasAsAtalsTableSprite, this path is passed through
				// GetAssetBundlePath before loading.
				path = string.Format("/Resources/{0}", atlasTable.atlas);
				path = ResourceManager.GetAssetBundlePath( path );
				UIAtlas atlas2;
				string[] words2 = path.Split('/');
				string atlasName = words2[ words2.Length-1 ];	// 배열 마지막 칸
				atlasName = atlasName.Split('.')[0];
				atlas2 = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>( path, atlasName );
				if ( atlas2 == null ) {
					throw new System.Exception( string.Format( "atlas == null path : {0}", path ) );
				}
	
				return atlas2;
			}

			// 200414 이벤트 캐릭터 리턴
			return GetAtlasAsCreatureIcon( AtlasType.PlayerIcon, words[1]);
		}
		catch (System.Exception e) {
			string strError = "GetAtlasAsAtalsTableAttendanceSprite() ERROR " ;
			string str = e.ToString() + "\n Wrong Data : " + shopDataName + " display : " + shopDisplay;

			// As in the general version, the error text goes unused and the caller only receives
			// null.
			return null;
		}
	}













	//! 샾 데이터로 아이템 Atlas얻기
	public static UIAtlas GetAtlasAsShopData( ShopContentsData data ){
		//! 방어 코드
		if ( data == null || Global.IsInvalidValue( data.display ) )
			return null;
			

		// No name is passed, so shopDataName keeps its empty default.
		return GetAtlasAsAtalsTableSprite( data.display );
	}

	//! Shop카테고리에 따른 아틀라스 얻기
	public static UIAtlas GetAtlasAsShopCategory( ShopData shopdata ) {
		// Chooses the lookup by shop category; categories without their own case fall to
		// CommonIcon.
		ShopCategory shopCategory = (ShopCategory)shopdata.category;
		
		switch ( shopCategory ) {
		case ShopCategory.FunctionalItem:
			Item item = ItemManager.GetItem( shopdata.itemId );
			// The item's type row is found by matching item.itemid in column 0. No row means no
			// atlas.
			ItemType itemType = ItemTypeManager.GetDataWithValue( 0, item.itemid );
			
			if ( itemType != null ) {
				// The stored type number is cast to ItemFunctionType so that it picks CommonIcon2
				// or CommonIcon.
				return GetAtlasItemFunctionType((ItemFunctionType)itemType.type);
			}
			return null;
		
		case ShopCategory.RandomPickItem:
		case ShopCategory.Random3PickSetItem:
			// Random-pick categories carry their icon in the display string and use the
			// atlas-table lookup.
			return GetAtlasAsShopData( shopdata );
		
		case ShopCategory.Soulgear:
			SoulGearTable soulGearData 		= SoulGearTableManager.GetDataWithValue( 0, shopdata.itemId );
			// The soul gear row supplies both the theme folder and the sprite name.
			return GetAtlasAsSoulGearIcon(soulGearData.iconFolder, soulGearData.icon);

		case ShopCategory.Costume:
			CostumeData costumeData = CostumeDataManager.instance.GetCoustmeDataAtShopItemID( shopdata.itemId );
			if (costumeData != null){
				// Costume icons live in the PlayerIcon bundle. A shop item with no matching
				// costume gives null.
				return GetAtlasAsCreatureIcon( AtlasType.PlayerIcon, costumeData.costumeIcon );
			}
			return null;
		
		default:
			// CommonIcon is an excluded type, so this is a Resources.Load rather than a bundle
			// load.
			return GetAtlasSelf( AtlasType.CommonIcon );
		}
	}

	/// <summary>
	/// CoinEvent loads the EventCoin bundle atlas, and the listed currency rewards use CommonIcon2.
	/// Every other reward type gets CommonIcon.
	/// </summary>
	public static UIAtlas GetAtlasRewardType( RewardType type ) {
		switch (type ) {
		case RewardType.CoinEvent:
			return GetAtlasSelf( AtlasType.EventCoin );
		
		case RewardType.UnknownGene:
		case RewardType.Diamond:
		case RewardType.PerpectDivert:
		case RewardType.Divert1Grade:
		case RewardType.Divert2Grade:
		case RewardType.Divert3Grade:
		case RewardType.Divert4Grade:
		case RewardType.Divert5Grade:
		case RewardType.SoulStone:
		case RewardType.SoulGearChangePiece:
		case RewardType.SoulGearChange:
		case RewardType.DefenseCoin1:
		case RewardType.DefenseCoin2:
		case RewardType.DefenseCoin3:
			// CommonIcon2 and the default CommonIcon are both excluded types, so they load through
			// Resources.Load.
			return GetAtlasSelf( AtlasType.CommonIcon2 );
			
		default:
			return GetAtlasSelf( AtlasType.CommonIcon );
		}
	}

	//! item의 function에 부합하는 아이콘 반환
	public static UIAtlas GetAtlasItemFunctionType( ItemFunctionType functionType ) {
		// Mirrors GetAtlasRewardType for item functions: the listed functions use CommonIcon2, and
		// all others use CommonIcon.
		switch ( functionType ) {
		case ItemFunctionType.UnknownGene:
		case ItemFunctionType.Diamond:
		case ItemFunctionType.Divert:
		case ItemFunctionType.Transcend:
		case ItemFunctionType.SoulStone:
		case ItemFunctionType.SoulGearChangePiece:
		case ItemFunctionType.SoulGearChange:
		case ItemFunctionType.InstantlyRebirth:
		case ItemFunctionType.DefenseCoin:
			return GetAtlasSelf( AtlasType.CommonIcon2 );
		
		default:
			return GetAtlasSelf( AtlasType.CommonIcon );
		}
	}
	

	//! 스킬 아틀라스 이름을 부분적 인자매칭으로 아틀라스 타입 반환. 
	//! GUI_game_LordSkillIcon -> UI_game_Skill_I
	public static AtlasType GetAtlasAsSkillIconName(string iconName)
	{
		// Substring checks run in order I_, B_, D_, G_, and the first hit wins.
		// "GUI_game_LordSkillIcon" matches "I_" inside "GUI_", and so does any name starting with
		// "GUI_". A null name throws.
		if(iconName.Contains("I_")) {
			return AtlasType.SkillIcon;
		}
		else if(iconName.Contains("B_")) {
			return AtlasType.SkillIconBuff;
		}
		else if(iconName.Contains("D_")) {
			return AtlasType.SkillIconDebuff;
		}
		else if(iconName.Contains("G_")) {
			return AtlasType.GuildRaidMapBuff;
		}
		
		// Names matching none of the markers also map to SkillIcon.
		return AtlasType.SkillIcon;
	}

	//! 예외상황을 체크함.
	static bool IsExcludeAtlas( AtlasType type ) {
		// These eight types are exactly the GetAtlasPath entries without the "/Resources/" prefix.
		// GetAtlas and GetAtlasSelf use this check to choose Resources.Load over the bundle
		// loaders.
		if ( type == AtlasType.CommonIcon ||
			type == AtlasType.CommonIcon2 ||
			type == AtlasType.CommonIcon3 ||
			type == AtlasType.Common ||
			type == AtlasType.TitleLogo ||
			type == AtlasType.MainLobby ||
            type == AtlasType.LordInfoTopReward ||
            type == AtlasType.JPCommonIcon )
			return true;

		return false;
	}
	#endregion
}
