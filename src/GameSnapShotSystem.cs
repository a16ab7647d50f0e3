using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps a snapshot of a running battle in a file, so that a battle cut off (app closed, crash)
/// can be resumed or settled with the server at the next start. The snapshot holds the basis
/// of the battle (dungeon, dungeon key, lord gauge, mode data) and the state inside it.
/// </summary>
public class GameSnapShotSystem
{
	#region SnapInfo

	public class VerifyInfo
	{
		public GameStageType snapShotType;
		public long lordID = Global.INVALID_VALUE_LONG;
		public string gameVersion = GameDefs.GameVersion;
	}

	public class BasisSnapInfo
	{
		public class DefenseBasisSnapInfo
		{
			public DungeonDefenseManager.Data defenseData;
		}

		public class PVPBasisSnapInfo
		{
			public PVPRankInfo.Data myRankingInfoData;
			public PVPStaminaInfo.Data myPVPStaminaInfoData;
			public PVPMonsterManager.Data oppPVPTeamData;
			public bool isRevengeBattle;
			public GameCampType firstTurnCamp;
		}

		public class DBBasisSnapInfo
		{
			public DimensionBreakInfo.Data myInfoData;
			public long[] myDimensionTeamData;
			public DimensionStageInfo.Data stageInfoData;
			public PVPMonsterManager.Data oppDimensionTeamData;
			public DimensionMonsterManager.StatData oppDimensionTeamStatData;
		}

		public int lordUser_dungeonID = Global.INVALID_VALUE;
		public int lordUser_dungeonKey = Global.INVALID_VALUE;
		public int lordData_lordGauge = 0;
		public DefenseBasisSnapInfo defenseBasis;
		public PVPBasisSnapInfo pvpBasis;
		public DBBasisSnapInfo dbBasis;
	}

	public class InGameSnapInfo
	{
		public class GuildSkillEffectSnapInfo
		{
			public class EffectTargetInfo
			{
				public int dataId;
			}

			public int skillEffectId;
			public int effectTarget;
			public int affectTurnCount;
			public int remainTurn;
			public byte startTurnNo;
			public List<EffectTargetInfo> effectTargetList = new List<EffectTargetInfo>();
		}

		public class StageMisc
		{
			public int currentTurnNo;
			public int abusingScore;
		}

		public StageMisc stageMisc = new StageMisc();
		public List<GuildSkillEffectSnapInfo> guildSkillEffectList = new List<GuildSkillEffectSnapInfo>();
	}

	public class GameSnapInfo
	{
		public VerifyInfo verifyInfo = new VerifyInfo();
		public BasisSnapInfo basisSnapInfo = new BasisSnapInfo();
		public InGameSnapInfo inGameSnapInfo = new InGameSnapInfo();
	}

	#endregion // SnapInfo

	#region Variable_Member

	private static readonly GameSnapShotSystem _instance = new GameSnapShotSystem();

	private GameSnapInfo _gameSnapInfo = new GameSnapInfo();

	#endregion // Variable_Member

	#region Property

	public static GameSnapShotSystem instance
	{
		get { return _instance; }
	}

	public GameSnapInfo gameSnapInfo
	{
		get { return _gameSnapInfo; }
	}

	public VerifyInfo verifyInfo
	{
		get { return _gameSnapInfo.verifyInfo; }
	}

	public BasisSnapInfo basisSnapInfo
	{
		get { return _gameSnapInfo.basisSnapInfo; }
	}

	public InGameSnapInfo inGameSnapInfo
	{
		get { return _gameSnapInfo.inGameSnapInfo; }
	}

	public static string snapShotFilePath
	{
		get { return Global.defaultDataPath + "/GameSnapShot.dat"; }
	}

	public bool isExistSnapShot
	{
		get { return File.Exists(snapShotFilePath); }
	}

	#endregion // Property

	#region Function

	private GameSnapShotSystem()
	{
	}

	/// <summary>
	/// Starts the snapshot of a new battle.
	/// </summary>
	public void BeginSnapShot(GameStageType stageType, long lordID, int dungeonID, int dungeonKey, int lordGauge)
	{
		_gameSnapInfo = new GameSnapInfo();
		_gameSnapInfo.verifyInfo.snapShotType = stageType;
		_gameSnapInfo.verifyInfo.lordID = lordID;
		_gameSnapInfo.basisSnapInfo.lordUser_dungeonID = dungeonID;
		_gameSnapInfo.basisSnapInfo.lordUser_dungeonKey = dungeonKey;
		_gameSnapInfo.basisSnapInfo.lordData_lordGauge = lordGauge;
	}

	/// <summary>
	/// Writes the snapshot to its file. False when the file cannot be written.
	/// </summary>
	public bool SaveSnapShot()
	{
		try
		{
			string directory = Path.GetDirectoryName(snapShotFilePath);
			if (string.IsNullOrEmpty(directory) == false && Directory.Exists(directory) == false)
			{
				Directory.CreateDirectory(directory);
			}
			File.WriteAllText(snapShotFilePath, UtilFunc.JsonSerialize(_gameSnapInfo));
			return true;
		}
		catch (System.Exception e)
		{
			Debug.LogWarning("SaveSnapShot failed: " + e.Message);
			return false;
		}
	}

	/// <summary>
	/// Reads the snapshot file. False when there is none or it cannot be read.
	/// </summary>
	public bool LoadSnapShot()
	{
		if (isExistSnapShot == false)
		{
			return false;
		}

		try
		{
			GameSnapInfo info = UtilFunc.JsonDeserialize<GameSnapInfo>(File.ReadAllText(snapShotFilePath));
			if (info == null)
			{
				return false;
			}
			_gameSnapInfo = info;
			return true;
		}
		catch (System.Exception e)
		{
			Debug.LogWarning("LoadSnapShot failed: " + e.Message);
			return false;
		}
	}

	/// <summary>
	/// A loaded snapshot may be used only for the same lord and the same game version, and only
	/// with a dungeon.
	/// </summary>
	public bool VerifySnapShot()
	{
		if (_gameSnapInfo == null || _gameSnapInfo.verifyInfo == null || _gameSnapInfo.basisSnapInfo == null)
		{
			return false;
		}
		if (_gameSnapInfo.verifyInfo.gameVersion != GameDefs.GameVersion)
		{
			return false;
		}
		if (Global.IsInvalidValue(_gameSnapInfo.basisSnapInfo.lordUser_dungeonID))
		{
			return false;
		}

		LordUserManager lordUserManager = LordUserManager.instance;
		if (lordUserManager != null && lordUserManager.lordData != null && Global.IsValidValue(_gameSnapInfo.verifyInfo.lordID))
		{
			return lordUserManager.lordData.lordID == _gameSnapInfo.verifyInfo.lordID;
		}
		return true;
	}

	/// <summary>
	/// Deletes the snapshot file and forgets the snapshot.
	/// </summary>
	public void DestroySnapShot()
	{
		try
		{
			if (File.Exists(snapShotFilePath))
			{
				File.Delete(snapShotFilePath);
			}
		}
		catch (System.Exception e)
		{
			Debug.LogWarning("DestroySnapShot failed: " + e.Message);
		}
		_gameSnapInfo = new GameSnapInfo();
	}

	#endregion // Function
}
