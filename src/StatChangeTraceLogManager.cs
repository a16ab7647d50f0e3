/*
 * Keeps one trace per battle of creature HP changes and abusing-score events, and turns it into a
 * Base64 string and back. StartGame, ResumeGame, ResetLog or RestoreTraceLog set the current log.
 * The add and set methods write to it only while it exists. CompressedTraceLog writes the log as a
 * versioned binary record, deflates it and Base64-encodes it. UncompressedTraceLog reverses these
 * steps and reads leniently, skipping items that do not fit in the remaining bytes. GameOver
 * stamps the end time and then drops the log, so compression must happen before GameOver to carry
 * any data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Ionic.Zlib;

public class StatChangeTraceLogManager {
	// Singleton
	private StatChangeTraceLogManager(){}
	/// <summary>
	/// Created by the static initializer; the private constructor prevents any other instance.
	/// </summary>
	private static readonly StatChangeTraceLogManager _instance = new StatChangeTraceLogManager();
	public static StatChangeTraceLogManager instance { get { return _instance; }}

    /// <summary>
    /// Null before a start or resume call and again after GameOver; the add and set methods check
    /// for null and then do nothing.
    /// </summary>
    private StatChangeTraceLog _log;
    public StatChangeTraceLog log { get { return _log; } }

    /// <summary>
    /// Serialized as one byte, so the numeric values are part of the stored format: NONE is 0,
    /// SERVER_REQ 1, ABUSING_SCORE 2 and SPECIFIC_DUNGEON_ID 3.
    /// </summary>
    public enum SendReplayCause : byte
    {
        NONE = 0,
        SERVER_REQ = 1,
        ABUSING_SCORE,
        SPECIFIC_DUNGEON_ID
    }

    /// <summary>
    /// CheckSendReplayCause reads this as the lowest-priority reason for sending a replay.
    /// </summary>
    public bool IsDungeonToSendReplay { get; set; }

    /// <summary>
    /// SerializeTraceLog writes every field in a fixed order, and DeserializeTraceLog reads them
    /// back in the same order guided by the format version.
    /// </summary>
    public class StatChangeTraceLog
    {
        public class Creature
        {
            public int hp;
            public StatChangeSet.CreatureId creatureId = new StatChangeSet.CreatureId();
            public List<StatChangeSet.Change> hpChangeSet = new List<StatChangeSet.Change>();
        }
        public List<Creature> survivors = new List<Creature>();
        public List<Creature> deads = new List<Creature>();
        public List<StatChangeSet.Change> abusingScoreOccurs = new List<StatChangeSet.Change>();
        /// <summary>
        /// Both times default to the moment the log is constructed, so a log that never gets an
        /// explicit stamp still carries a value.
        /// </summary>
        public DateTime gameStartTime = UtilFunc.GetUtcNow();
        public DateTime gameEndTime = UtilFunc.GetUtcNow();
        public SendReplayCause sendReplayCause;
        public int waveCount;
    }
    
    public void StartGame()
    {
        // Replaces any previous log and drops its entries.
        _log = new StatChangeTraceLog();

        // 게임시작시 게임시작시간 세팅
        SetGameStartTime();
    }

	public void GameOver()
	{
        // 게임종료시 게임종료시간 세팅
        SetGameEndTime();

		// The end time is stamped on the object that is dropped here; only references taken
		// earlier through the log property still see it.
		_log = null;
	}

    public void ResumeGame()
    {
        // An existing log is kept, so a resumed battle continues the same trace; a new one is
        // created only when none is present.
        if (_log == null)
        {
            _log = new StatChangeTraceLog();
        }

        // A log set through RestoreTraceLog may carry a null abusingScoreOccurs list.
        // AddAbusingScoreOccurLog would then skip every entry, and serialization would throw and
        // return an empty array.
        if (_log != null)
        {
            if (_log.abusingScoreOccurs == null)
                _log.abusingScoreOccurs = new List<StatChangeSet.Change>();
        }
    }

    public void ResetLog()
    {
        // Same effect as StartGame: entries are discarded and the start time is restamped.
        _log = new StatChangeTraceLog();

        // 리셋 시 게임시작시간 갱신
        SetGameStartTime();
    }

    public void RestoreTraceLog(StatChangeTraceLog statChangeTraceLog)
    {
        // Stores the reference as given, so later additions modify the caller's object; passing
        // null turns logging off until the next start.
        _log = statChangeTraceLog;
    }

    /// <summary>
    /// Snapshots the character's id, current HP and public HP changes at call time; survivors and
    /// deads are kept and serialized as separate lists.
    /// </summary>
    public void AddCreatureTraceLog(Character owner, bool isSurvivor)
    {
        if(_log == null || owner == null)
            return;
        
        StatChangeTraceLog.Creature creature = new StatChangeTraceLog.Creature();
        
        StatChangeSet.MakeCreatureId(owner, ref creature.creatureId);
        creature.hp = owner.stats.hp;
        creature.hpChangeSet = owner.stats.hpChangeSet.ToPublicChanges();

        if(isSurvivor)
            _log.survivors.Add(creature);
        else
            _log.deads.Add(creature);
    }

    /// <summary>
    /// Builds a cause from the causer and parameters, then records the score with it; opt1 and opt2
    /// default to 0.
    /// </summary>
    public void AddAbusingScoreOccurLog(int abusingScore, byte turnNo, Character causer, 
        AbusingScoreCauseKind kind, int param, int opt1 = 0, int opt2 = 0)
    {
        if(_log == null || _log.abusingScoreOccurs == null)
            return;

        StatChangeSet.Change.Cause occurCause = CreateAbusingScoreOccurCause(turnNo, causer, 
            kind, param, opt1, opt2);

        _log.abusingScoreOccurs.Add(
            new StatChangeSet.Change(abusingScore, occurCause));
    }

    /// <summary>
    /// Takes a cause built elsewhere. A null cause is ignored, so every stored entry has one for
    /// the writer to dereference.
    /// </summary>
    public void AddAbusingScoreOccurLog(int abusingScore, StatChangeSet.Change.Cause occurCause)
    {
        if(_log == null || _log.abusingScoreOccurs == null || occurCause == null)
            return;

        _log.abusingScoreOccurs.Add(
            new StatChangeSet.Change(abusingScore, occurCause));
    }

    private StatChangeSet.Change.Cause CreateAbusingScoreOccurCause(byte turnNo, Character causer, 
        AbusingScoreCauseKind kind, int param, int opt1 = 0, int opt2 = 0)
    {
        StatChangeSet.Change.Cause occurCause = new StatChangeSet.Change.Cause();
        
        occurCause.turnNo = turnNo;

        // With no causer, causerId keeps whatever a new Cause starts with, and only the turn, kind
        // and parameters are filled.
        if(causer != null)
        {
            // A causer without a camp is recorded under GameCampType.System0.
            occurCause.causerId.campType = 
                (byte)(causer.camp != null ? causer.camp.campType : GameCampType.System0);
            
            occurCause.causerId.charType = (byte)causer.characterType;
            // Each character type keeps its id in a different data object; any other type leaves
            // dataId unset.
            switch(causer.characterType)
            {
                case CharacterType.Player:
                    occurCause.causerId.dataId = causer.data.id;
                    break;
                case CharacterType.Monster:
                    occurCause.causerId.dataId = (causer as Monster).mdata.monsterId;
                    break;
                case CharacterType.MapItem:
                    occurCause.causerId.dataId = (causer as MapItem).odata.objectId;
                    break;
                case CharacterType.MapObject:
                    occurCause.causerId.dataId = (causer as MapObject).odata.objectId;
                    break;
            }
        }

        occurCause.kind = (byte)kind;
        occurCause.param = param;
        occurCause.opt1 = opt1;
        occurCause.opt2 = opt2;
        
        return occurCause;
    }

    ////////////////////////////////////////////////////////////////////////////////////
    /// 데이터 직렬화, 압축하기
    private static readonly string DATA_FOURCC = "SCTL";
    /// <summary>
    /// The reader accepts versions 1 up to this value. It reads the abusing-score list only from
    /// version 2 and waveCount only from version 3.
    /// </summary>
    private const int DATA_FORMAT_VERSION = 3;

    #region Anti-Abusing User에게 BATTLE PLAY REPLAY 직렬 압축

    // 게임 시작 시 게임 시작 시각 세팅
    public void SetGameStartTime()
    {
        // StartGame and ResetLog call this right after creating a new log.
        if(log != null)
            log.gameStartTime = UtilFunc.GetUtcNow();
    }

    // 게임 종료 시 게임 종료 시각 세팅
    public void SetGameEndTime()
    {
        if(log != null)
            log.gameEndTime = UtilFunc.GetUtcNow();
    }

    /// <summary>
    /// Picks exactly one cause in priority order: the lord user's replay flag, then a positive
    /// abusing score, then IsDungeonToSendReplay, otherwise NONE. The result reflects the state at
    /// call time, so call this before serializing.
    /// </summary>
    public void CheckSendReplayCause()
    {
        if(log != null)
        {
            if(LordUserManager.instance.lordUser.replay)
                log.sendReplayCause = SendReplayCause.SERVER_REQ;
            else if(AbusingScoreManager.instance.abusingScore > 0)
                log.sendReplayCause = SendReplayCause.ABUSING_SCORE;
            else if(IsDungeonToSendReplay)
                log.sendReplayCause = SendReplayCause.SPECIFIC_DUNGEON_ID;
            else
                log.sendReplayCause = SendReplayCause.NONE;
        }
    }

    /// <summary>
    /// Written as the last field of the record; read back only from format version 3.
    /// </summary>
    public void SetWaveCount(int waveCount)
    {
        if(log != null)
            log.waveCount = waveCount;
    }

    // Trace로그를 직렬화, 압축하여 리턴
	public string CompressedTraceLog()
	{
        // When there is no log or writing failed, an empty array still goes through deflate and
        // Base64.
        byte[] serializedByte = SerializeTraceLog(_log);
        byte[] outputBuffer = DeflateStream.CompressBuffer(serializedByte);

		return System.Convert.ToBase64String(outputBuffer);
	}

	// 직렬화하기(binary)
	private byte[] SerializeTraceLog(StatChangeTraceLog statChangeTraceLog)
	{
		// The empty array stands for both a null log and any exception during writing, because the
		// catch leaves it unchanged.
		byte[] serializedByte = new byte[0];

		if(statChangeTraceLog == null)
			return serializedByte;

		try
		{
        	using (var ms = new System.IO.MemoryStream())
        	{
                // Writes the FOURCC,  plus the version number and live players count and dead players count, then each player's info
    			using (var bw = new BinaryWriter(ms))
    			{
                    // Layout in order: fourcc and version as int32; survivor count and records;
                    // dead count and records; abusing count and records; start and end time as
                    // int64; cause byte; wave count int32. BinaryWriter writes little-endian.
                    bw.Write(ConvertFourCharCode(DATA_FOURCC));
                    bw.Write(DATA_FORMAT_VERSION);

                    // Each list is preceded by its count, so the reader knows how many records
                    // follow.
                    bw.Write(statChangeTraceLog.survivors.Count);
    				foreach (var creature in statChangeTraceLog.survivors)
    					WriteCreatureDataTo(creature, bw);

                    bw.Write(statChangeTraceLog.deads.Count);
    				foreach (var creature in statChangeTraceLog.deads)
    					WriteCreatureDataTo(creature, bw);

                    bw.Write(statChangeTraceLog.abusingScoreOccurs.Count);
                    foreach(var abusingScoreOccur in statChangeTraceLog.abusingScoreOccurs)
                        WriteAbusingScoreOccurDataTo(abusingScoreOccur, bw);

                    // ToBinary keeps the DateTimeKind, so FromBinary brings UTC times back as UTC.
                    bw.Write(statChangeTraceLog.gameStartTime.ToBinary());
                    bw.Write(statChangeTraceLog.gameEndTime.ToBinary());
                    bw.Write((byte)statChangeTraceLog.sendReplayCause);
                    bw.Write(statChangeTraceLog.waveCount);
    			}

                // ToArray runs after the writer's using block, so everything has been flushed.
                // Disposing the writer also closes ms, but MemoryStream.ToArray still works on a
                // closed stream.
                serializedByte = ms.ToArray ();
        	}
		}
        catch(Exception)
        {
        }

		return serializedByte;
	}

	// Creature 정보를 binary writer에 쓴다
	private void WriteCreatureDataTo(StatChangeTraceLog.Creature creature, BinaryWriter bw)
	{
		// Field order must match CreateCreatureDataFrom. That method reads campType and charType
		// as bytes and dataId, hp and count as int32, which gives a 14-byte header, then 24 bytes
		// per change.
		bw.Write(creature.creatureId.campType);
		bw.Write(creature.creatureId.charType);
		bw.Write(creature.creatureId.dataId);
		bw.Write(creature.hp);
		bw.Write(creature.hpChangeSet.Count);

        for(int i = 0; i < creature.hpChangeSet.Count; i++)
        {
            StatChangeSet.Change hpChange = creature.hpChangeSet[i];
            
			bw.Write(hpChange.value);
            bw.Write(hpChange.cause.turnNo);
			bw.Write(hpChange.cause.causerId.campType);
			bw.Write(hpChange.cause.causerId.charType);
			bw.Write(hpChange.cause.causerId.dataId);
            bw.Write(hpChange.cause.kind);
            bw.Write(hpChange.cause.param);
            bw.Write(hpChange.cause.opt1);
            bw.Write(hpChange.cause.opt2);
		}
	}

	/// <summary>
	/// Same field order as an HP change, mirrored by CreateAbusingScoreOccurDataFrom.
	/// </summary>
	private void WriteAbusingScoreOccurDataTo(StatChangeSet.Change abusingScoreOccur, BinaryWriter bw)
    {
        bw.Write(abusingScoreOccur.value);
        bw.Write(abusingScoreOccur.cause.turnNo);
        bw.Write(abusingScoreOccur.cause.causerId.campType);
        bw.Write(abusingScoreOccur.cause.causerId.charType);
        bw.Write(abusingScoreOccur.cause.causerId.dataId);
        bw.Write(abusingScoreOccur.cause.kind);
        bw.Write(abusingScoreOccur.cause.param);
        bw.Write(abusingScoreOccur.cause.opt1);
        bw.Write(abusingScoreOccur.cause.opt2);
	}
    
    // Trace로그를Uncompress, DeSerialize하여 리턴
	public StatChangeTraceLog UncompressedTraceLog(string encodedString)
	{
        // Invalid Base64 throws FormatException here. Only the parsing step below catches
        // exceptions.
        byte[] inputBuffer = System.Convert.FromBase64String(encodedString);
        byte[] outputBuffer = DeflateStream.UncompressBuffer(inputBuffer);

        return DeserializeTraceLog(outputBuffer);
	}

	// deSerialize Trace Log
	private StatChangeTraceLog DeserializeTraceLog(byte[] serializedByte)
	{
		// Parsing fills this object in place, so an early return or a caught exception yields
		// whatever was read so far, never null.
		StatChangeTraceLog statChangeTraceLog = new StatChangeTraceLog();
		
        if(serializedByte == null || serializedByte.Length == 0)
            return statChangeTraceLog;

		try
		{
        	using (var ms = new System.IO.MemoryStream(serializedByte))
        	{
                // Reads the FOURCC, the version number and live players count and dead players count, then careates each player's info
				using (var br = new BinaryReader(ms))
				{
                    // 16 bytes covers the fourcc, the version and both list counts; shorter input
                    // returns an empty log.
                    long minDataChunkSize = 4 + 4 + 4 + 4; // fourcc + version + survivors + deads
                    long creatureMinSize = 1 + 1 + 4 + 4 + 4; // campType(1) + charType(1) + dataId(4) + hp(4) + changesCount(4)
                    // Each remaining-bytes check compares against these sizes before reading one
                    // item. An item that does not fit is not read, but its loop keeps counting.
                    // Example: with 10 bytes left and creatureMinSize 14, the remaining survivors
                    // are skipped. The ReadInt32 for deadCount then throws EndOfStreamException,
                    // which is caught, and the survivors read so far are returned.
                    long statChangePartialDataMinSize = 4 + 4 + 4 + 4 + 4 + 4; 
                        // value(4) + turnNo(4) + dataId(4) + kind(4) + param(4) + opt(4)
                    if (br.BaseStream.Length < minDataChunkSize) 
                        return statChangeTraceLog;

					int fourcc = br.ReadInt32();
					int version = br.ReadInt32();
					
                    // Compared with the same int that the writer got from ConvertFourCharCode, so
                    // the byte order cancels out.
                    if (fourcc != ConvertFourCharCode(DATA_FOURCC))
                        return statChangeTraceLog;

                    // Versions below 1 or above DATA_FORMAT_VERSION return an empty log.
                    if(version < 1 || version > DATA_FORMAT_VERSION)
                        return statChangeTraceLog;
					
                    int survivorCount = br.ReadInt32();

			        for (int i = 0; i < survivorCount; i++)
			        {
                        if ((br.BaseStream.Length - br.BaseStream.Position) >= creatureMinSize)
						    statChangeTraceLog.survivors.Add(
                                CreateCreatureDataFrom(br, statChangePartialDataMinSize));
			        }

                    int deadCount = br.ReadInt32();

			        for (int i = 0; i < deadCount; i++)
			        {
                        if ((br.BaseStream.Length - br.BaseStream.Position) >= creatureMinSize)
						    statChangeTraceLog.deads.Add(
                                CreateCreatureDataFrom(br, statChangePartialDataMinSize));
			        }

                    // Version 1 data has no abusing-score list, so the times follow the dead list
                    // directly.
                    if(version >= 2)
                    {
                        long creatureChangeMinSize = statChangePartialDataMinSize;

                        int changeCount = br.ReadInt32();

                        for(int i = 0; i < changeCount; i++)
                        {
                            if ((br.BaseStream.Length - br.BaseStream.Position) >= creatureChangeMinSize)
                                statChangeTraceLog.abusingScoreOccurs.Add(
                                    CreateAbusingScoreOccurDataFrom(br));
                        }
                    }

                    // 시작시간과 종료시간 널 여부 알고 있어야 안전하게 파싱 가능
                    long startTimeSize = 64 / 8; // long = 64 bit
                    // Read only if 8 bytes remain. Otherwise the time keeps the constructor's
                    // current-time default, and a missing cause byte leaves NONE.
                    if((br.BaseStream.Length - br.BaseStream.Position) >= startTimeSize)
                        statChangeTraceLog.gameStartTime = CreateTimeFrom(br, startTimeSize);

                    if((br.BaseStream.Length - br.BaseStream.Position) >= startTimeSize)
                        statChangeTraceLog.gameEndTime = CreateTimeFrom(br, startTimeSize);

                    // 리플레이 전송 원인
                    if ((br.BaseStream.Length - br.BaseStream.Position) >= 1)
                        statChangeTraceLog.sendReplayCause = (SendReplayCause)br.ReadByte();

                    // Read without a length check; if the bytes are missing, EndOfStreamException
                    // is caught and waveCount stays 0.
                    if(version >= 3)
                        statChangeTraceLog.waveCount = br.ReadInt32();
				}
			}
		}
        catch(Exception)
		{
		}

		return statChangeTraceLog;
	}
    
    // 특정 던전을 리플레이 보내기 위해 체크
    internal bool CheckDungeonToSendReplay(int curDungeonId)
    {
        // A dungeon without an entry never sends a replay.
        ReplayDungeonList replayDungeonList = ReplayDungeonListManager.GetData(curDungeonId);
        if(replayDungeonList == null)
        {
            return false;
        }
        
        int randomValue = UtilFunc.RandomRange(1, 100);

        // The rate is scaled to a percentage. For example, rate 0.3 gives 30, so draws below 30
        // return true.
        if(randomValue < replayDungeonList.rate * 100f)
        {
            return true;
        }
        
        return false;
    }

    // 디시리얼라이즈시 Binary Reader 로 Creature정보 읽기 create creature from binary reader
    private static StatChangeTraceLog.Creature CreateCreatureDataFrom(BinaryReader br, long statChangeChunkSize)
    {
        StatChangeTraceLog.Creature creature = new StatChangeTraceLog.Creature();
        
        creature.creatureId.campType = br.ReadByte();
        creature.creatureId.charType = br.ReadByte();
        creature.creatureId.dataId = br.ReadInt32();
        creature.hp = br.ReadInt32();

        int changesCount = br.ReadInt32();

        // The count comes straight from the data. A change that does not fit in the remaining
        // 24-byte chunk is not read, but the loop still runs through the full count.
        for(int i = 0; i < changesCount; i++)
        {
            if ((br.BaseStream.Length - br.BaseStream.Position) >= statChangeChunkSize)
            {
                StatChangeSet.Change change = new StatChangeSet.Change();
                
                change.value = br.ReadInt32();
                change.cause = new StatChangeSet.Change.Cause();
                change.cause.turnNo = br.ReadByte();
                change.cause.causerId.campType = br.ReadByte();
                change.cause.causerId.charType = br.ReadByte();
                change.cause.causerId.dataId = br.ReadInt32();
                change.cause.kind = br.ReadByte();
                change.cause.param = br.ReadInt32();
                change.cause.opt1 = br.ReadInt32();
                change.cause.opt2 = br.ReadInt32();

                creature.hpChangeSet.Add(change);
            }
        }

        return creature;
    }

    // 디시리얼라이즈시 Binary Reader 로 어뷰징 원인 정보 읽기
    private static StatChangeSet.Change CreateAbusingScoreOccurDataFrom(BinaryReader br)
    {
        // Reads the layout written by WriteAbusingScoreOccurDataTo; the caller has already checked
        // the remaining length.
        StatChangeSet.Change change = new StatChangeSet.Change();
        
        change.value = br.ReadInt32();
        change.cause = new StatChangeSet.Change.Cause();
        change.cause.turnNo = br.ReadByte();
        change.cause.causerId.campType = br.ReadByte();
        change.cause.causerId.charType = br.ReadByte();
        change.cause.causerId.dataId = br.ReadInt32();
        change.cause.kind = br.ReadByte();
        change.cause.param = br.ReadInt32();
        change.cause.opt1 = br.ReadInt32();
        change.cause.opt2 = br.ReadInt32();
        
        return change;
	}

	// 4-char string 으로부터 32비트 정수로 변환, convert 4-char string to 32bit integer
	private int ConvertFourCharCode(string fourcc)
	{
		// Any string that is null or not exactly four characters maps to 0.
		if(fourcc == null || fourcc.Length != 4)
			return 0;
		
		// The first character goes into the high byte, so c0 c1 c2 c3 becomes c0<<24 | c1<<16 |
		// c2<<8 | c3. Written little-endian, c3 is the first byte in the stream.
		return fourcc[3] | fourcc[2] << 8 | fourcc[1] << 16 | fourcc[0] << 24;   
	}
    
	// 역직렬화시 읽기 create DateTime from Binary Reader
	private static DateTime CreateTimeFrom(BinaryReader br, long startTimeSize)
	{
        // Returns local DateTime.Now when fewer than 8 bytes remain. DeserializeTraceLog checks
        // the length before calling, so that branch is not reached from there.
        if((br.BaseStream.Length - br.BaseStream.Position) >= startTimeSize)
		    return DateTime.FromBinary(br.ReadInt64());
        else
            return DateTime.Now;
	}
    #endregion Anti-Abusing User에게 BATTLE PLAY REPLAY 직렬 압축

	public void WriteTraceLog(string dungeonCode)
	{
	}
}
