/*
 * Singleton that builds one trace log per stage. StartGame creates a fresh log, GameOver drops it,
 * ResumeGame creates one only if none exists, and RestoreTraceLog swaps in a saved log. The Add
 * methods append snapshots of camp members at start and end, and of both sides of each kill. Each
 * returns false without logging when there is no log or an argument is null.
 * GetCompressedLogString serialises to JSON, deflates it and Base64-encodes it;
 * UncompressedLogString undoes those steps in reverse order.
 */
using System;
using System.Collections.Generic;


/****************************************************************
 어뷰징 파악을 위한 추적 로그 관리자
 ****************************************************************/
public class AbusingTraceLogManager
{
	AbusingTraceLogManager.StageTraceLog	_log;


	AbusingTraceLogManager () {}

	private static readonly AbusingTraceLogManager _instance = new AbusingTraceLogManager();

	public AbusingTraceLogManager.StageTraceLog log { get { return _log; } }

	public static AbusingTraceLogManager instance
	{
		get { return _instance; }
	}


	public void StartGame ()
	{
		_log	= new AbusingTraceLogManager.StageTraceLog();
	}
	public void GameOver ()
	{
		_log	= null;
	}
	public void ResumeGame ()
	{
		if( _log == null )
			_log	= new AbusingTraceLogManager.StageTraceLog();
	}

	public void RestoreTraceLog ( AbusingTraceLogManager.StageTraceLog stageTraceLog )
	{
		_log	= stageTraceLog;
	}

	public bool AddStartGameTraceLog ( Camp camp )
	{
		if( _log == null || camp == null )
			return false;

		// Each member gets its own snapshot of id, HP and status effects at this moment.
		foreach( var character in camp )
			_log.starts.Add( CreateCreatureTracLog(character) );

		return true;
	}
	public bool AddEndGameTraceLog ( Camp camp, int turnNo )
	{
		if( _log == null || camp == null )
			return false;

		foreach( var character in camp )
			_log.ends.Add( CreateCreatureTracLog(character) );
		// Overwritten on each call, while ends is appended, so a second call adds a second set of
		// end snapshots.
		_log.endTurnNo	= turnNo;

		return true;
	}


	public bool AddKillTraceLog ( Character from, Character to, int damage )
	{
		if( _log == null || from == null || to == null )
			return false;

		var k			= new AbusingTraceLogManager.StageTraceLog.Kill();
		k.f				= CreateCreatureTracLog(from);
		k.t				= CreateCreatureTracLog(to);
		k.d				= damage;

		_log.kills.Add( k );

		return true;
	}


	private AbusingTraceLogManager.StageTraceLog.Creature CreateCreatureTracLog ( Character character )
	{
		var c			= new AbusingTraceLogManager.StageTraceLog.Creature();

		// The id prefix is P or E for players, depending on whether their camp is the player camp,
		// M for monsters, and O for both map items and map objects. The data id follows in hex,
		// e.g. 26 becomes "P:1a". Other character types leave id null.
		switch( character.characterType )
		{
		case CharacterType.Player:
			if( character.camp.campType == GameCampType.Player )
				c.id			= String.Format( "P:{0:x}", character.data.id );
			else
				c.id			= String.Format( "E:{0:x}", character.data.id );
			break;
		case CharacterType.Monster:		c.id = String.Format( "M:{0:x}", (character as Monster).mdata.monsterId );		break;
		case CharacterType.MapItem:		c.id = String.Format( "O:{0:x}", (character as MapItem).odata.objectId );		break;
		case CharacterType.MapObject:	c.id = String.Format( "O:{0:x}", (character as MapObject).odata.objectId );		break;
		}

		c.cHP			= character.stats.hp;
		c.mHP			= character.stats.maxHp;

		// Container indices 0 to 3 are cast to StatusEffectContainerType. Each effect gets a
		// letter prefix from its container, and a value outside the four switch cases leaves the
		// effect id null.
		for( int j = 0; j < 4; ++j )
		{
			var v		= character.effects.GetEffectContainer( (StatusEffectContainerType) j );
			foreach( StatusEffect se in v )
			{
				var cse		= new AbusingTraceLogManager.StageTraceLog.Creature.StatusEffect();

				switch( (StatusEffectContainerType) j )
				{
				case StatusEffectContainerType.Buff:	cse.id = String.Format( "B:{0:x}", se.statusEffectId );	break;
				case StatusEffectContainerType.Debuff:	cse.id = String.Format( "D:{0:x}", se.statusEffectId );	break;
				case StatusEffectContainerType.Passive:	cse.id = String.Format( "P:{0:x}", se.statusEffectId );	break;
				case StatusEffectContainerType.ByTile:	cse.id = String.Format( "T:{0:x}", se.statusEffectId );	break;
				}

				// Remaining turns at snapshot time.
				cse.rt		= se.remainTurnNum;

				c.ses.Add( cse );
			}
		}

		return c;
	}

	public string GetCompressedLogString ()
	{
		string rawStr		= UtilFunc.JsonSerialize(_log);
		byte[] compbyte		= Ionic.Zlib.DeflateStream.CompressString(rawStr);
		return System.Convert.ToBase64String(compbyte);
	}

	/// <summary>
	/// Static, so a stored string can be decoded without the live instance.
	/// </summary>
	public static AbusingTraceLogManager.StageTraceLog UncompressedLogString ( string compressedLogString )
	{
		byte[] compbyte		= System.Convert.FromBase64String(compressedLogString);
		string rawStr		= Ionic.Zlib.DeflateStream.UncompressString(compbyte);
		return UtilFunc.JsonDeserialize<AbusingTraceLogManager.StageTraceLog>(rawStr);
	}


	/****************************************************************
	 Stage Trace Log Data Class
	 ****************************************************************/
	public class StageTraceLog
	{
		/// <summary>
		/// Turn number passed to the last AddEndGameTraceLog call.
		/// </summary>
		public int							endTurnNo;

		public List<AbusingTraceLogManager.StageTraceLog.Creature>	starts	= new List<AbusingTraceLogManager.StageTraceLog.Creature>();
		public List<AbusingTraceLogManager.StageTraceLog.Creature>	ends	= new List<AbusingTraceLogManager.StageTraceLog.Creature>();
		public List<AbusingTraceLogManager.StageTraceLog.Kill>			kills	= new List<AbusingTraceLogManager.StageTraceLog.Kill>();

		/****************************************************************
		 Stage Trace Log Internal Data Classes
		 ****************************************************************/
		public class Kill
		{
			/// <summary>
			/// d holds the damage given to AddKillTraceLog, f the snapshot of the from character,
			/// and t the snapshot of the to character.
			/// </summary>
			public int							d;
			public AbusingTraceLogManager.StageTraceLog.Creature	f	= new AbusingTraceLogManager.StageTraceLog.Creature();
			public AbusingTraceLogManager.StageTraceLog.Creature	t	= new AbusingTraceLogManager.StageTraceLog.Creature();
		}

		public class Creature
		{
			public string						id;

			/// <summary>
			/// cHP and mHP are copied from stats.hp and stats.maxHp when the snapshot is made.
			/// </summary>
			public int							cHP;
			public int							mHP;

			public List<AbusingTraceLogManager.StageTraceLog.Creature.StatusEffect>	ses	= new List<AbusingTraceLogManager.StageTraceLog.Creature.StatusEffect>();

			public class StatusEffect
			{
				public string						id;
				public int							rt;
			}
		}
	}
}
