using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// LordData Class
///
/// Explanation : Lord data.
/// </summary>
public class LordData
{
	/// <summary>
	/// Numeric state is held in ObscuredTypes so it is not stored as a plain value in memory;
	/// properties below cast it back to the plain type on each read.
	/// </summary>
	private ObscuredLong _lordID;				// lord id
	private ObscuredInt _lordGauge;				// lord gauge (double data)
	/// <summary>
	/// Kept apart from _lordGauge; Clear() resets _lordGauge but never this field.
	/// </summary>
	private ObscuredInt _lordGaugeServerData;
	private ObscuredInt _battlePoint;			// battle point
	private ObscuredInt _enablePurchaseBattlePoint;		// btlpoint enable purcahse
	private ObscuredInt _supportPoint;			// support point
	private ObscuredInt _enablePurchaseUtilPoint;		// support point enable purchase
	private ObscuredByte _lordLevel;			// lord level
	private ObscuredInt _exp;					// exp
	private ObscuredByte _activeAutoGauge;		// multiple auto gauge service
	private ObscuredInt _masteryResetCount;		// Mastery reset count

	private List<CostumeData> _retentionCostumes = new List<CostumeData>();				// Retention Costume.

	// Props
	public long lordID		{ get { return (long)_lordID; } set { _lordID = value; } }
	public int lordGauge		{ get { return (int)_lordGauge; } set { _lordGauge = value; } }
	public int lordGaugeServerData	{ get { return (int)_lordGaugeServerData; } set { _lordGaugeServerData = value; } }
	public int battlePoint		{ get { return (int)_battlePoint; } set { _battlePoint = value; } }
	public int enablePurchaseBattlePoint { get { return (int)_enablePurchaseBattlePoint; } set { _enablePurchaseBattlePoint = value; } }
	public int supportPoint		{ get { return (int)_supportPoint; } set { _supportPoint = value; } }
	public int enablePurchaseUtilPoint { get { return (int)_enablePurchaseUtilPoint; }set { _enablePurchaseUtilPoint = value; } }
	/// <summary>
	/// Only a rise to a level above zero reports GameStatistics.LordLevel(), and never while the
	/// scene type is TOWER. Setting the same or a lower level, or resetting to 0, reports nothing.
	/// </summary>
	public byte lordLevel		{ get { return (byte)_lordLevel; } set { 
			// Compared before the assignment, because afterwards the old level is gone.
			bool up = (byte)_lordLevel < value;
			_lordLevel = value;
			
			if(up && (byte)_lordLevel>0 && GameApp.instance.gameSceneType != GameSceneType.TOWER) GameStatistics.instance.LordLevel();
			} }
	public int exp			{ get { return (int)_exp; } set { _exp = value; } }
	public byte activeAutoGauge	{ get { return (byte)_activeAutoGauge; } set { _activeAutoGauge = value; } }
	public int masteryResetCount 	{ get { return (int)_masteryResetCount; } set { _masteryResetCount = value; } }
	/// <summary>
	/// Loaded lazily from the creature table with a fixed id on first read and then cached; Clear()
	/// does not reset this cache.
	/// </summary>
	public CreatureData creatureData {
		get {
			if( _creatureData == null ) _creatureData = CreatureDataManager.GetData( 1310721 );
			return _creatureData;
		}
	}
	public LordGenderData lordGenderData	{ get { return _lordGenderData; } }
	public CostumeData costumeData		{ get { return _costumeData; } }
	public List<CostumeData> retentionCostumes { get { return _retentionCostumes; } }
	public bool isMaleLord			{ get { return _isMaleLord; } }
	public string modelPrefabName		{ get { return _modelPrefabName; } }
	public string illustName			{ get { return _illustName; } }
	public string iconName			{ get { return _iconName; } }
	public LordMasteryPower lordMasteryPower	{ get { return _lordMasteryPower; } }

	/// <summary>
	/// Clear This instance.
	/// </summary>
	public void Clear()
	{
		_battlePoint = 0;
		_enablePurchaseBattlePoint = 0;
		_supportPoint = 0;
		_enablePurchaseUtilPoint = 0;
		_lordLevel = 0;
		_lordID = 0;
		_exp = 0;
		_masteryResetCount = 0;
		_lordGauge = 0;
		_lordGenderData = null;
		_costumeData = null;
		_isMaleLord = false;
		_modelPrefabName = null;
		_illustName = null;
		_iconName = null;
		_retentionCostumes.Clear();
		// The mastery tree is emptied too, so LordMasteryPower.Create() must run again before
		// GetMastery can find anything.
		_lordMasteryPower.Clear();
	}

	// 장비 아이템 수령 메일에 혹시 모를 로드 정보가 없는 경우를 방지하기 위해 사용함.
	public LordData()
	{
		// The mastery power is built here so it is never null, even for a LordData that was never
		// filled from the server.
		_lordMasteryPower = new LordMasteryPower(this);
	}

	/// <summary>
	/// Sets the lord gender.
	/// </summary>
	/// <param name="isMale">If set to <c>true</c> is male.</param>
	public void SetLordGender(bool isMale)
	{
		_isMaleLord = isMale;
		if (isMale == true) {
			_lordGenderData = LordGenderDataManager.GetDataAtIndex( (int)LordGender.MALE );
			_modelPrefabName = lordGenderData.graphicPrefeb;
			_illustName = GameRule.GetCreatureIllustSpriteName(_lordGenderData.creatureIcon, 1);
			_iconName = lordGenderData.creatureIcon;
		} else {
			_lordGenderData = LordGenderDataManager.GetDataAtIndex( (int)LordGender.FEMALE );
			_modelPrefabName = lordGenderData.graphicPrefeb;
			_illustName = GameRule.GetCreatureIllustSpriteName(_lordGenderData.creatureIcon, 1);
			_iconName = lordGenderData.creatureIcon;
		}

		// Only this method writes originalillustName, so SetCostume leaves it at the plain gender
		// portrait; IsOriginalIllustName compares against that.
		originalillustName = _illustName;
	}

	/// <summary>
	/// Male Convert To Female Animation Name. Original.
	/// </summary>
	/// <returns>The convert to female animation name.</returns>
	/// <param name="animationName">Animation name.</param>
	public string ConvertMaleAnimationNameToFemale(string animationName)
	{
		return animationName.Replace( "Lord", "LordF" );
	}

	/// <summary>
	/// Determines whether this instance is original illust name the specified IllustName.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is original illust name the specified IllustName; otherwise, <c>false</c>.
	/// </returns>
	/// <param name="IllustName">Illust name.</param>
	public bool IsOriginalIllustName( string IllustName )
	{
		if( originalillustName.CompareTo(IllustName) == 0) return true;

		return false;
	}

	/// <summary>
	/// Gets the name of the face name as costume.
	/// Lord를 의상 착용시 리소스 출력을 위함.
	/// </summary>
	/// <returns><c>true</c>, if face name as costume was gotten, <c>false</c> otherwise.</returns>
	/// <param name="faceName">Face name.</param>
	public string GetFaceNameAsCostume(string faceName)
	{
		if( Global.IsInvalidValue(faceName) ) return faceName;
		if( faceName.Contains("Cos") == false) return faceName;

		string[] count = faceName.Split('_');
		string index = string.Empty;
		string animationType = string.Empty;

		try{
			index = count[3];
			animationType = count[4];
		}
		catch(Exception)
		{
			int errCode = -1;
			return errCode.ToString();
		}

		string convertedIllustName = string.Format("Emo_Lord_Cos_{0}_{1}", index, animationType);
		return convertedIllustName;
	}

	/// <summary>
	/// Sets the costume.
	/// </summary>
	/// <param name="costumeData">Costume data.</param>
	public void SetCostume(CostumeData costumeData)
	{
		_costumeData = costumeData;
		
		if(_costumeData == null)
		{
			SetLordGender(_isMaleLord);
			return;
		}

		_modelPrefabName = _costumeData.costumePrefeb;
		_illustName = GameRule.GetCreatureIllustSpriteName(_costumeData.costumeIcon, 1);
		_iconName = _costumeData.costumeIcon;
	}

	/// <summary>
	/// Adds the retention costumes.
	/// </summary>
	/// <param name="costumeData">Costume data.</param>
	public void AddRetentionCostumes(CostumeData costumeData)
	{
		// Null entries are skipped, but duplicates are not checked and will be added twice.
		if(costumeData == null) return;
		_retentionCostumes.Add(costumeData);
	}

	/// <summary>
	/// Gets the type of the lobby background atlas.
	/// </summary>
	/// <returns>The lobby background atlas type.</returns>
	public UIAtlas GetLobbyBackgroundAtlasType()
	{
		if(costumeData != null && costumeData.premium > 0)
		{
			CostumeLordPremiumData data = CostumeLordPremiumDataManager.GetDataAtId(costumeData.costumeNumber);
			if(data != null)
			{
				UIAtlas pakageAtlas = AtlasManager.GetAtlasAsAtalsTableSprite(data.background, string.Empty);

				if(pakageAtlas != null)
				{
					return pakageAtlas;
				}
			}
		}

		return AtlasManager.GetAtlasSelf(AtlasType.MainLobbyBackground);
	}


	private CreatureData _creatureData;			// Creature 정보(on/off 정보 등)

	private LordGenderData _lordGenderData;		// 로드 성별.
	private CostumeData _costumeData;			// 의상(Costume)

	private bool _isMaleLord;					// 남성체인가.?
	private string _modelPrefabName;
	public string originalillustName;
	private string _illustName;				// 캐릭터 이미지 서술자
	private string _iconName;					// 캐릭터 아이콘 서술자

	private LordMasteryPower _lordMasteryPower;
}
