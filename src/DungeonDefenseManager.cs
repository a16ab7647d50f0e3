/*
 * Holds the state of a wave-based defense run in one lazily created instance: current and last
 * cleared wave, initial spawn positions per character, and flags for menu exit and result sending.
 * GetDefenseData snapshots that state into Data, and RestoreDefenseData rebuilds it through Init,
 * marking the run restored until FinishRestoration. It also sends start and result requests and
 * gates log transfers.
 */
using System.Collections.Generic;

public class DungeonDefenseManager
{
	public class InitSpawnPosition
	{
		public string	position;
		public long		instanceID;
	}
	
	/// <summary>
	/// Snapshot format passed between GetDefenseData and RestoreDefenseData.
	/// </summary>
	public class Data
	{
		public int waveCount;
		public int lastClearedWaveCount;
		public List<InitSpawnPosition>	initSpawnPosition;
	}
	
	private static DungeonDefenseManager _instance;

	private int							_currentWave = 1;
	private bool						_isRestored = false;

	public WaveStatus waveStatus = WaveStatus.None;

	public bool	isAutoEnabled;
	public WaveMissionType waveMissionType;

	public System.Collections.Generic.Dictionary<long/* Character.instanceID*/, string> initSpawnPositions;
	public bool isSpawnInitPosition;
	private int firstWave = 1;

	public int lastWave = -1;
	public int lastClearedWaveCount;

	public string currentTargetTag = string.Empty;
	public string commonBossTag = "DEFENSE_BOSS";
    public int currentProtectRange = 1;

	private int logTransferCount = 0;
	private int maxLogTransferCount = 5;

	public bool isExitFromMenu = false;

	public bool isPreparingNextWave = false;

	public bool isSentDungeonResult = false;

	public int currentWave
	{
		get { return _currentWave; }
	}
	
	public bool isRestored
	{
		get { return _isRestored; }
	}

	public int previousWave
	{
		get { return currentWave - 1; }
	}
	
	public static DungeonDefenseManager instance
	{
		get
		{
			// Created on first access.
			if (_instance == null) {
				_instance = new DungeonDefenseManager();
			}
			
			return _instance;
		}
	}

	public void Init(int firstWave = 1, bool isRestored = false)
	{
		this.firstWave = firstWave;
		_currentWave = firstWave;
		_isRestored = isRestored;
		
		isAutoEnabled = false;
		waveMissionType = WaveMissionType.KillAll;

		lastWave = -1;
		initSpawnPositions = new Dictionary<long, string>();
		isSpawnInitPosition = false;

		// Starting at wave 1 means no wave is cleared yet (0); restoring at wave 4 first gives 3,
		// before the saved value overrides it.
		lastClearedWaveCount = firstWave - 1;

		logTransferCount = 0;

		isExitFromMenu = false;

		isPreparingNextWave = false;

		isSentDungeonResult = false;
    }

	public void RestoreDefenseData(Data restoreData)
	{
		// The saved current wave becomes the first wave, so the restored run resumes at that wave.
		Init(restoreData.waveCount, true);

		lastClearedWaveCount = restoreData.lastClearedWaveCount;

		// Spawn positions are re-added after Init replaced the dictionary with an empty one.
		for (int i = 0; i < restoreData.initSpawnPosition.Count; i++)
		{
			SetInitSpawnPosition(restoreData.initSpawnPosition[i].instanceID, restoreData.initSpawnPosition[i].position);
		}
	}

	public void IncreaseWaveCount()
	{
		_currentWave++;
	}

	public void StartGame()
	{
		Init(1, false);

		NetworkManager.instance.SendDefenseStartGame(DungeonManager.instance.curDungeonId, true);
	}

	public void SendGameResult(int waveCount)
	{
		DungeonType dungeonType = (DungeonType)DungeonManager.instance.curDungeon.dgType;

		// The result is sent as a win (1); the wave count passed in is recorded in the trace log
		// before sending.
		int isWin = 1;

		StatChangeTraceLogManager.instance.SetWaveCount(waveCount);

		if (NetworkManager.instance.SendDefenseGameResult(LordUserManager.instance.lordUser.dungeonKey, LordUserManager.instance.lordData.lordGauge, DungeonManager.instance.curDungeonId,
			isWin, waveCount, AbusingScoreManager.instance.abusingScore, StatChangeTraceLogManager.instance.CompressedTraceLog()))
		{
			// Set only when the send call reports success.
			isSentDungeonResult = true;
		}
	}

	public string GetInitSpawnPosition(long instanceID)
	{
		string position = string.Empty;

		// Returns an empty string for an invalid id or a character with no stored position.
		if (Global.IsValidValue(instanceID) && initSpawnPositions.TryGetValue(instanceID, out position))
		{
			return position;
		}

		return position;
	}

	public void SetInitSpawnPosition(long instanceID, string position)
	{
		if (Global.IsInvalidValue(instanceID))
		{
			return;
		}

		// Creates the dictionary if Init has not run yet; an existing entry for the id is
		// overwritten.
		if (initSpawnPositions == null)
		{
			initSpawnPositions = new Dictionary<long, string>();
		}

		if (initSpawnPositions.ContainsKey(instanceID))
		{
			initSpawnPositions[instanceID] = position;
		}
		else
		{
			initSpawnPositions.Add(instanceID, position);
		}
	}

	public Data GetDefenseData()
	{
		Data defenseData = new Data();

		defenseData.waveCount = _currentWave;
		defenseData.initSpawnPosition = new List<InitSpawnPosition>();
		defenseData.lastClearedWaveCount = lastClearedWaveCount;

		if (initSpawnPositions != null)
		{
			foreach (var kv in initSpawnPositions)
			{
				InitSpawnPosition initSpawnPosition = new InitSpawnPosition();
				initSpawnPosition.instanceID = kv.Key;
				initSpawnPosition.position = kv.Value;

				defenseData.initSpawnPosition.Add(initSpawnPosition);
			}
		}

		return defenseData;
	}

	public void FinishRestoration()
	{
		_isRestored = false; // 최초 라운드 진입 때만 사용 - 종료(즉시)
	}

	public void IncreaseLogTransferCount()
	{
		logTransferCount++;
	}

	public bool IsLogTransferAvailable()
	{
		// 최대 전송횟수 체크
		if (logTransferCount > maxLogTransferCount)
			return false;

		// The count check above returns false only once the count exceeds 5, so counts 0 through 5
		// reach this 25 chance check; the count itself rises only through
		// IncreaseLogTransferCount.
		if (UtilFunc.PassProbability(25) == false)
			return false;

		return true;
	}
}
