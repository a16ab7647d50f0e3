/*
 * Records, for one stat, the sequence of changes with their causes and checks each commit for
 * inconsistencies that raise the abuse score. Callers set a pending cause with SetLastChangeCause
 * and optionally an initial value with SetInitValue, then call Commit with the previous and new
 * stat. Commit compares the sum of stored deltas with prevStat and checks the first delta against
 * the initial value. It then appends newStat minus prevStat with the pending cause and clears that
 * cause. Each flagged case adds 1 to AbusingScoreManager and logs a cause through
 * StatChangeTraceLogManager. ToPublicChanges and RestoreChanges convert the list to and from plain
 * Change objects.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


/****************************************************************
 * @brief 스탯 변경 정보 (이전 값, 변경 원인들)
 ****************************************************************/
public class StatChangeSet
{
	public class CreatureId
	{
		/// <summary>
		/// Camp and character type are stored as byte casts of their enums.
		/// </summary>
		public byte							campType;
		public byte							charType;
		public int							dataId;
	}

	public class Change
	{
		public class Cause
		{
			public byte							turnNo;
			public CreatureId					causerId	= new CreatureId();
			public byte							kind;
			public int							param;
			public int							opt1;
			public int							opt2;
		}

		public int							value;
		public Cause						cause;


		public Change ()
		{
			value				= 0;
			cause				= null;
		}
		public Change ( int value, Cause cause )
		{
			this.value			= value;
			this.cause			= cause;
		}
	}

	private class InternalChange
	{
		private ObscuredInt				_value					= 0;
		private StatChangeSet.Change.Cause	_cause;

		public ObscuredInt				value		{ get { return _value; } }
		public StatChangeSet.Change.Cause	cause		{ get { return _cause; } }

		public InternalChange ( int value, StatChangeSet.Change.Cause cause )
		{
			_value				= value;
			// A null cause becomes an empty Cause, so stored changes always carry one.
			_cause				= cause != null ? cause : new StatChangeSet.Change.Cause();
		}
	}

	private const int									DEFAULT_ABUSING_SCORE = 1;

	private StatChangeSet.Change.Cause					_lastChangeCause;
	private List<StatChangeSet.InternalChange>			_internalChanges		= new List<InternalChange>();
	/// <summary>
	/// -1 means no initial value is pending; Commit resets it to -1 once it has been checked.
	/// </summary>
	private int											_initValue				= -1;


	public StatChangeSet () {}


	public void SetLastChangeCause ( byte turnNo, Character causer, StatChangeCauseKind kind, int param, int opt1 = 0, int opt2 = 0 )
	{
		_lastChangeCause		= CreateChangeCause( turnNo, causer, kind, param, opt1, opt2 );
	}
	public void SetLastChangeCause ( StatChangeSet.Change.Cause changeCause )
	{
		_lastChangeCause		= changeCause;
	}
	public void SetInitValue ( int initStat )
	{
		_initValue				= initStat;
	}
	public int GetInitValue ()
	{
		return _initValue;
	}

	public static StatChangeSet.Change.Cause CreateChangeCause ( byte turnNo, Character causer, StatChangeCauseKind kind, int param, int opt1 = 0, int opt2 = 0 )
	{
		var cause			= new StatChangeSet.Change.Cause();
		cause.turnNo		= turnNo;
		// A null causer leaves causerId at its fresh defaults.
		MakeCreatureId( causer, ref cause.causerId );
		cause.kind			= (byte) kind;
		cause.param			= param;
		cause.opt1			= opt1;
		cause.opt2			= opt2;

		return cause;
	}
	public static void MakeCreatureId ( Character character, ref StatChangeSet.CreatureId creatureId )
	{
		if( character != null )
		{
			// A character with no camp is recorded as System0.
			creatureId.campType		= (byte) (character.camp != null ? character.camp.campType : GameCampType.System0);
			creatureId.charType		= (byte) character.characterType;

			// Types not listed leave dataId unchanged.
			switch( character.characterType )
			{
			case CharacterType.Player:		creatureId.dataId = character.data.id;										break;
			case CharacterType.Monster:		creatureId.dataId = (character as Monster).mdata.monsterId;					break;
			case CharacterType.MapItem:		creatureId.dataId = (character as MapItem).odata.objectId;					break;
			case CharacterType.MapObject:	creatureId.dataId = (character as MapObject).odata.objectId;				break;
			case CharacterType.TutorialPlayer: creatureId.dataId = (character as TutorialPlayer).data.id;				break;
			}
		}
	}


	/************************************************************************
	 내부 스탯 변경 사항을 확정하고 어뷰징 체크를 수행한다
	 ************************************************************************/
	public void Commit ( Character owner, HeroStatType statType, int prevStat, int newStat )
	{
		// With stored deltas 100, -30 and 5, the sum is 75. If prevStat is 80 and a cause is
		// pending, the score rises and the log records opt1 80 and opt2 75. With no stored changes
		// the sum is 0.
		int accuChanges			= 0;
		for( int i = 0; i < _internalChanges.Count; ++i )
			accuChanges			+= _internalChanges[i].value;

		// 누적 변경 사항이 현재 스탯에 대한 변경 사항이 없을 경우 어뷰징 대상이 된다
		if( prevStat != accuChanges && _lastChangeCause != null )
		{
			var cause			= new StatChangeSet.Change.Cause();
			cause.turnNo		= _lastChangeCause.turnNo;
			StatChangeSet.MakeCreatureId( owner, ref cause.causerId );
			cause.kind			= (byte) StatChangeCauseKind.A_NormalizeStat;
			cause.param			= (int) statType;
			cause.opt1			= prevStat;
			cause.opt2			= accuChanges;

			AbusingScoreManager.instance.AddAbusingScore( DEFAULT_ABUSING_SCORE );
			StatChangeTraceLogManager.instance.AddAbusingScoreOccurLog( DEFAULT_ABUSING_SCORE, cause );
		}

		// 누적 변경 사항이 있을 경우 어뷰징 로그로 내림
		if( newStat != prevStat )
		{
			// 초기값 설정이 정상 호출되지 않은 상황
			if( _initValue != -1 && _lastChangeCause != null )
			{
				// Causes of kind StartGame or ContinueDB skip this check and keep _initValue for a
				// later commit.
				var kind		= (StatChangeCauseKind) _lastChangeCause.kind;
				if( kind != StatChangeCauseKind.StartGame && kind != StatChangeCauseKind.ContinueDB )
				{
					// The first stored delta must equal the initial value. For example, a first
					// delta of 100 against an initial value of 120 is flagged with opt1 100 and
					// opt2 120.
					if( _internalChanges[0].value != _initValue )
					{
						var cause			= new StatChangeSet.Change.Cause();
						cause.turnNo		= _lastChangeCause.turnNo;
						StatChangeSet.MakeCreatureId( owner, ref cause.causerId );
						cause.kind			= (byte) StatChangeCauseKind.A_NoInitStat;
						cause.param			= (int) statType;
						cause.opt1			= _internalChanges[0].value;
						cause.opt2			= _initValue;

						AbusingScoreManager.instance.AddAbusingScore( DEFAULT_ABUSING_SCORE );
						StatChangeTraceLogManager.instance.AddAbusingScoreOccurLog( DEFAULT_ABUSING_SCORE, cause );
					}
					// Cleared so the initial-value check runs only once.
					_initValue		= -1;
				}
			}


			// 순서 : A_NormalizeStat > A_NoInitStat > 일반
			_internalChanges.Add( new InternalChange( newStat - prevStat, _lastChangeCause ) );
			// The next Commit needs a new SetLastChangeCause. Without one, its delta is stored
			// with an empty Cause and both checks are skipped. When newStat equals prevStat, the
			// cause stays pending.
			_lastChangeCause		= null;
		}
	}


	public List<StatChangeSet.Change> ToPublicChanges ()
	{
		var changes				= new List<StatChangeSet.Change>();
		// Values are copied out as plain ints; the Cause objects are passed on as the same
		// references.
		_internalChanges.ForEach( e => changes.Add( new StatChangeSet.Change( e.value, e.cause ) ) );
		return changes;
	}
	/// <summary>
	/// Replaces every stored change and the initial value together, so a restored set resumes the
	/// same checks.
	/// </summary>
	public void RestoreChanges ( List<StatChangeSet.Change> changes, int initValue )
	{
		_internalChanges.Clear();
		changes.ForEach( e => _internalChanges.Add( new InternalChange( e.value, e.cause ) ) );
		_initValue				= initValue;
	}
}
