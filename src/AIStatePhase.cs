/*
 * Turn-phase AI that picks a skill, a target and a tile to move to before casting.
 * AIStatePhaseController holds one current phase object, set through SetState and run through
 * Execute. Each phase sets IsActed and, when it finds a plan, passes a move tile, a target and a
 * skill index to CharactersAI.SetMoveTileSkillAIState. The search phases try each tile in
 * AIManager's shared enableTileBuffer by moving the AI's asset tile there with BackUpAssetTile and
 * ChangeAssetTile, then restore it with RollBackAssetTile, so those calls must stay paired around
 * the loops. AISlectTargetWithSkill keeps the best candidate per priority (aggro, near, low HP),
 * and the records decide the result in that order; a separate phase redirects targeting for
 * charmed, confused or provoked owners.
 */
using System;
using UnityEngine;

/// <summary>
/// Best-candidate record for one targeting priority. Distances and HP start at their type's maximum
/// so the first real candidate compares smaller, and lockOnCount 0 means nothing has been chosen
/// yet; the attack search treats a record as usable only when lockOnCount is above zero.
/// </summary>
public class AISlectTargetWithSkill
{
	public int orgTileToCastTileDis = int.MaxValue;

	public int nearTargetDis = int.MaxValue;

	public float hpRate = float.MaxValue;

	public int absoulteHp = int.MaxValue;

	public int useSkillIdx = -1;

	public Character target;

	public GameMapTile toTile;

	public AttackPrioritySelect findTargetType;

	public CompareJobType compareJobtype;

	public bool isDominantAttack;

	public int lockOnCount;

	public int ourTeamLockOnCount;

	public bool isSupportBoss;

	/// <summary>
	/// Restores the same sentinels as the field initializers (maximum distances and HP, skill -1,
	/// None enums), so the next candidate offered passes any smaller-is-better comparison.
	/// </summary>
	public void InitData()
	{
		toTile = null;
		target = null;
		isSupportBoss = false;
		lockOnCount = 0;
		ourTeamLockOnCount = 0;
		isDominantAttack = false;
		hpRate = float.MaxValue;
		absoulteHp = int.MaxValue;
		nearTargetDis = int.MaxValue;
		orgTileToCastTileDis = int.MaxValue;
		useSkillIdx = -1;
		compareJobtype = CompareJobType.None;
		findTargetType = AttackPrioritySelect.None;
	}

	/// <summary>
	/// Attack variant: overwrites the choice fields but leaves hpRate, absoulteHp, isSupportBoss
	/// and ourTeamLockOnCount as they were. targetToTile is the target's distance from the origin,
	/// orgToCastTile the detour through the cast tile, and lockCount the count used to break ties
	/// between equally near targets.
	/// </summary>
	public void SetupTargetAttackDataInfo(Character toTarget, GameMapTile tile, AttackPrioritySelect findType, CompareJobType cmpJobType, int lockCount, int targetToTile, int orgToCastTile, bool isBackAttack, int skillIdx)
	{
		this.target = toTarget;
		this.findTargetType = findType;
		this.lockOnCount = lockCount;
		this.nearTargetDis = targetToTile;
		this.orgTileToCastTileDis = orgToCastTile;
		this.compareJobtype = cmpJobType;
		this.isDominantAttack = isBackAttack;
		this.toTile = tile;
		this.useSkillIdx = skillIdx;
	}

	/// <summary>
	/// Support variant: records HP both as a rate and as an absolute value, and leaves
	/// findTargetType, compareJobtype and isDominantAttack untouched.
	/// </summary>
	public void SetupTargetSupportDataInfo(Character toTarget, GameMapTile tile, float hprate, int abHp, int lockCount, int targetToTile, int orgToCastTile, int skillIdx)
	{
		this.target = toTarget;
		this.lockOnCount = lockCount;
		this.nearTargetDis = targetToTile;
		this.orgTileToCastTileDis = orgToCastTile;
		this.toTile = tile;
		this.hpRate = hprate;
		this.absoulteHp = abHp;
		this.useSkillIdx = skillIdx;
	}

	/// <summary>
	/// Sets only target, tile, lock count and skill; every distance and HP field keeps its previous
	/// value.
	/// </summary>
	public void SetupSimpleDataInfo(Character toTarget, GameMapTile movetoTile, int lockCount, int skillIdx)
	{
		this.target = toTarget;
		this.lockOnCount = lockCount;
		this.toTile = movetoTile;
		this.useSkillIdx = skillIdx;
	}
}

/// <summary>
/// Base phase: IsActed is the success flag reported through IsExecuted; SetState and Execute do
/// nothing here, so a phase that does not override Execute never reports success.
/// </summary>
public class AIStatePhaseState : AIStatePhaseInterface
{
	protected bool IsActed;

	protected AIStatePhaseController controller
	{
		get;
		set;
	}

	public virtual void InitController(AIStatePhaseController ctrl)
	{
		this.controller = ctrl;
	}

	public virtual void SetState(AIStatePhaseInterface state)
	{
	}

	public virtual void Execute(CharactersAI ai)
	{
	}

	public virtual bool IsExecuted()
	{
		return this.IsActed;
	}
}

/// <summary>
/// Target search for an owner under charm, confusion or provocation. Candidate lists are allocated
/// at the start of each Execute and dropped at its end, and orgTile pins the owner's real tile
/// because the search moves the AI's asset tile around.
/// </summary>
public class AIStatePhaseAbNormalFindTarget : AIStatePhaseState
{
	private Character owner;

	private int reserveSkillIdx;

	private BetterList<Character> findOurCampList;

	private BetterList<Character> findOtherCampList;

	private BetterList<Character> findAllCampList;

	private BetterList<GameMapTile> toMoveTiles;

	/// <summary>
	/// Fallback move destination, overwritten by each FindTargetInCamp call that allows moving, so
	/// it holds the pick of the last such call; used only when no skill could be cast.
	/// </summary>
	private GameMapTile nearToMoveTile;

	/// <summary>
	/// Best cast tile and target from the latest FindTargetInCamp call; both are reset when that
	/// call starts.
	/// </summary>
	private GameMapTile takenskillTargetTile;

	private Character takenskillTarget;

	private GameMapTile orgTile;

	public override void InitController(AIStatePhaseController ctrl)
	{
		base.InitController(ctrl);
	}

	public override void SetState(AIStatePhaseInterface state)
	{
	}

	public override bool IsExecuted()
	{
		return base.IsExecuted();
	}

	/// <summary>
	/// Must run after owner is set, because orgTile is read from the owner's tile.
	/// </summary>
	private void InitData()
	{
		this.findOurCampList = new BetterList<Character>();
		this.toMoveTiles = new BetterList<GameMapTile>();
		this.findOtherCampList = new BetterList<Character>();
		this.findAllCampList = new BetterList<Character>();
		this.nearToMoveTile = null;
		this.orgTile = this.owner.assets.tile;
	}

	public override void Execute(CharactersAI ai)
	{
		this.IsActed = false;
		this.owner = ai.owner;
		this.InitData();
		if (this.StateAbNormalFindTarget(ai))
		{
			this.IsActed = true;
		}
		// Runs whether or not a plan was found, so the lists are null between calls and valid only
		// inside Execute.
		this.ClearData();
	}

	private void ClearData()
	{
		this.findAllCampList.Clear();
		this.findOurCampList.Clear();
		this.toMoveTiles.Clear();
		this.findOtherCampList.Clear();
		this.nearToMoveTile = null;
		this.findAllCampList = null;
		this.findOtherCampList = null;
		this.findOurCampList = null;
		this.toMoveTiles = null;
	}

	/// <summary>
	/// The AI's pending plan is cleared first, so a false result leaves no move or cast set. Charm
	/// is checked before confusion and confusion before provocation, so only the first matching
	/// status drives the search. Players search only skill 0; other characters start at
	/// ai.skillFirstIndex and count down to 0.
	/// </summary>
	private bool StateAbNormalFindTarget(CharactersAI ai)
	{
		int count = this.owner.camp.Count;
		int count2 = this.owner.opponentCamp.Count;
		SkillEffectType skillEffectType = SkillEffectType.None;
		ai.SetMoveTileSkillAIState(null, null, -1);
		if (this.owner.effects.IsCharmed)
		{
			skillEffectType = SkillEffectType.Charmed;
		}
		else if (this.owner.effects.IsConfusion)
		{
			skillEffectType = SkillEffectType.Confusion;
		}
		else if (this.owner.effects.IsProvoked)
		{
			skillEffectType = SkillEffectType.Provoked;
		}
		CharacterType characterType = this.owner.characterType;
		int num = 0;
		if (characterType == CharacterType.Player)
		{
			num = 0;
		}
		else
		{
			num = ai.skillFirstIndex;
		}
		switch (skillEffectType)
		{
		case SkillEffectType.Confusion:
			if (this.EfficacyConfusion(num, ai))
			{
				return true;
			}
			break;
		case SkillEffectType.Charmed:
			if (this.EfficacyCharmd(num, ai))
			{
				return true;
			}
			break;
		case SkillEffectType.Provoked:
			if (this.EfficacyProvoked(num, ai))
			{
				return true;
			}
			break;
		}
		// Reached when no skill could be cast. With none of the three statuses this is still null
		// from InitData and the method returns false; otherwise the owner just moves to the
		// fallback tile, with no target and skill -1.
		if (this.nearToMoveTile != null)
		{
			ai.SetMoveTileSkillAIState(this.nearToMoveTile, null, -1);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Confused owners may hit anyone: allies and opponents near the origin are merged into one
	/// distance-sorted list, and only castable skills that do not target allies are tried, highest
	/// index first; the first skill that reaches a target wins.
	/// </summary>
	private bool EfficacyConfusion(int skillMax, CharactersAI ai)
	{
		this.CollectedNearTargets(this.owner, this.owner.camp, this.findOurCampList);
		this.CollectedNearTargets(this.owner, this.owner.opponentCamp, this.findOtherCampList);
		this.CollectedAllCampNearTarget();
		for (int i = skillMax; i >= 0; i--)
		{
			this.reserveSkillIdx = i;
			this.owner.skills.SelectSkill(this.reserveSkillIdx);
			Skill currentSkill = this.owner.skills.currentSkill;
			if (!currentSkill.IsCastable(true, true, null))
			{
				continue;
			}
			if (currentSkill.IsTargetTypeAlly())
			{
				continue;
			}
			if (this.FindTargetInCamp(this.owner, ai, currentSkill, this.findAllCampList, true))
			{
				ai.SetMoveTileSkillAIState(this.takenskillTargetTile, this.takenskillTarget, this.reserveSkillIdx);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Charmed owners act for the other side: ally-targeting skills are aimed at the opponent
	/// camp's nearest members and other skills at the owner's own camp. The ally-skill search
	/// passes false for moving, so only harmful skills can set the fallback move tile.
	/// </summary>
	private bool EfficacyCharmd(int skillMax, CharactersAI ai)
	{
		this.CollectedNearTargets(this.owner, this.owner.camp, this.findOurCampList);
		this.CollectedNearTargets(this.owner, this.owner.opponentCamp, this.findOtherCampList);
		for (int num = skillMax; num >= 0; num--)
		{
			this.reserveSkillIdx = num;
			this.owner.skills.SelectSkill(this.reserveSkillIdx);
			Skill currentSkill = this.owner.skills.currentSkill;
			if (!currentSkill.IsCastable(true, true, null))
			{
				continue;
			}
			if (currentSkill.IsTargetTypeAlly())
			{
				if (this.FindTargetInCamp(this.owner, ai, currentSkill, this.findOtherCampList, false))
				{
					ai.SetMoveTileSkillAIState(this.takenskillTargetTile, this.takenskillTarget, this.reserveSkillIdx);
					return true;
				}
			}
			else if (this.FindTargetInCamp(this.owner, ai, currentSkill, this.findOurCampList, true))
			{
				ai.SetMoveTileSkillAIState(this.takenskillTargetTile, this.takenskillTarget, this.reserveSkillIdx);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Provoked owners may only attack the caster of the provocation. It returns false when there
	/// is no such effect, when the caster is null or dead, or when the caster is in the owner's
	/// camp; otherwise the caster becomes the only entry of the opponent list, which is still empty
	/// here.
	/// </summary>
	private bool EfficacyProvoked(int skillMax, CharactersAI ai)
	{
		StatusEffect takableEffect = this.owner.effects.GetTakableEffect(SkillEffectType.Provoked, StatusEffectContainerType.All);
		if (takableEffect == null)
		{
			return false;
		}
		Character caster = takableEffect.caster;
		if (caster == null)
		{
			return false;
		}
		if (caster.stats.IsDead())
		{
			return false;
		}
		if (caster.camp.campType == this.owner.camp.campType)
		{
			return false;
		}
		this.findOtherCampList.Add(caster);
		for (int num = skillMax; num >= 0; num--)
		{
			this.reserveSkillIdx = num;
			this.owner.skills.SelectSkill(this.reserveSkillIdx);
			Skill currentSkill = this.owner.skills.currentSkill;
			if (!currentSkill.IsCastable(true, true, null))
			{
				continue;
			}
			if (currentSkill.IsTargetTypeAlly())
			{
				continue;
			}
			if (this.FindTargetInCamp(this.owner, ai, currentSkill, this.findOtherCampList, true))
			{
				ai.SetMoveTileSkillAIState(this.takenskillTargetTile, this.takenskillTarget, this.reserveSkillIdx);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Tries every buffered tile on the origin's layer with the AI placed there and scores each
	/// tile and target pair as the tile's distance to the target plus its distance back to the
	/// origin; a tile 2 from the origin and 3 from a target scores 5. The lowest score among
	/// castable pairs wins, a tie keeps the earlier find, and tiles are visited from the end of the
	/// buffer. Returns true when some pair was castable.
	/// </summary>
	private bool FindTargetInCamp(Character finder, CharactersAI ai, Skill skill, BetterList<Character> findCampList, bool IsMoveCondition)
	{
		BetterList<TilePoint> enableTileBuffer = AIManager.instance.enableTileBuffer;
		GameMap currentMap = GameStage.currentMap;
		int bestCastScore = int.MaxValue;
		int bestMoveScore = int.MaxValue;
		this.takenskillTarget = null;
		this.takenskillTargetTile = null;
		ai.BackUpAssetTile();
		for (int tileIndex = enableTileBuffer.size - 1; tileIndex >= 0; tileIndex--)
		{
			GameMapTile gameMapTile = currentMap[this.orgTile.indexY, enableTileBuffer[tileIndex].ptA, enableTileBuffer[tileIndex].ptB];
			bool isOrgTile = this.orgTile.IsEqualTile(gameMapTile);
			// The owner's own tile is always a candidate, whatever IsEnableToMove says about it.
			if (!(gameMapTile.IsEnableToMove() || isOrgTile))
			{
				continue;
			}
			// Moving the asset tile lets the cast check below treat the owner as standing here;
			// RollBackAssetTile after the loop restores it, so a return inside the loop would
			// leave the owner on a trial tile.
			ai.ChangeAssetTile(gameMapTile);
			for (int i = 0; i < findCampList.size; i++)
			{
				GameMapTile targetTile = findCampList[i].assets.tile;
				int score = gameMapTile.GetDistance(targetTile, false) + gameMapTile.GetDistance(this.orgTile, false);
				// The fallback tile ignores castability and never picks the origin, since it is
				// only used to move when nothing is castable.
				if (IsMoveCondition && bestMoveScore > score && !isOrgTile)
				{
					bestMoveScore = score;
					this.nearToMoveTile = gameMapTile;
				}
				if (skill.IsCastableWithTakenAbnormal(finder, gameMapTile, targetTile))
				{
					if (score >= bestCastScore)
					{
						continue;
					}
					bestCastScore = score;
					this.takenskillTargetTile = gameMapTile;
					this.takenskillTarget = findCampList[i];
				}
			}
		}
		ai.RollBackAssetTile();
		if (this.takenskillTarget != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fills findCampList with living members of findCamp other than finder, judged by distance
	/// from orgTile. A member is appended when it is at least as near as the nearest so far (num),
	/// and once the list holds more than three entries the oldest is removed first, so later and
	/// nearer members end up at the back. When the camp has more than three members the first few
	/// are also appended unconditionally, so in a five-member camp a first member 4 tiles away is
	/// added once by that rule and again as the new nearest.
	/// </summary>
	private void CollectedNearTargets(Character finder, Camp findCamp, BetterList<Character> findCampList)
	{
		findCampList.Clear();
		int num = int.MaxValue;
		GameMapTile tile = null;
		int count = findCamp.Count;
		foreach (Character current in findCamp)
		{
			if (current == null || current.stats.IsDead())
			{
				continue;
			}
			if (current == finder)
			{
				continue;
			}
			tile = current.assets.tile;
			int distance = this.orgTile.GetDistance(tile, false);
			if (findCampList.size < 3 && count > 3)
			{
				findCampList.Add(current);
			}
			if (distance > num)
			{
				continue;
			}
			num = distance;
			if (findCampList.size > 3)
			{
				findCampList.RemoveAt(0);
			}
			findCampList.Add(current);
		}
		Character[] array = new Character[findCampList.size];
		for (int i = findCampList.size - 1; i >= 0; i--)
		{
			array[i] = findCampList[i];
		}
		findCampList.Clear();
		for (int j = 0; j < array.Length; j++)
		{
			findCampList.Add(array[j]);
		}
	}

	/// <summary>
	/// Merges the own-camp and opponent lists without repeats, checked by reference against entries
	/// already merged, then orders them by distance from the owner's tile, which is still the
	/// origin at this point.
	/// </summary>
	private void CollectedAllCampNearTarget()
	{
		this.findAllCampList.Clear();
		for (int i = 0; i < this.findOurCampList.size; i++)
		{
			if (!this.IsEqaulTypeCharacter(this.findOurCampList[i]))
			{
				this.findAllCampList.Add(this.findOurCampList[i]);
			}
		}
		for (int j = 0; j < this.findOtherCampList.size; j++)
		{
			if (!this.IsEqaulTypeCharacter(this.findOtherCampList[j]))
			{
				this.findAllCampList.Add(this.findOtherCampList[j]);
			}
		}
		this.findAllCampList.Sort(new BetterList<Character>.CompareFunc(this.nearDistanceSort));
	}

	private bool IsEqaulTypeCharacter(Character target)
	{
		for (int i = 0; i < this.findAllCampList.size; i++)
		{
			if (this.findAllCampList[i] == target)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Comparer for the merge: returns 1 when a is farther from the owner's tile than b and 0
	/// otherwise, never a negative value.
	/// </summary>
	private int nearDistanceSort(Character a, Character b)
	{
		GameMapTile tile = this.owner.assets.tile;
		int distance = tile.GetDistance(a.assets.tile, false);
		int distance2 = tile.GetDistance(b.assets.tile, false);
		if (distance > distance2)
		{
			return 1;
		}
		return 0;
	}
}

/// <summary>
/// Holds the phase currently chosen for one CharactersAI and forwards Execute and IsExecuted to it.
/// </summary>
public class AIStatePhaseController
{
	private AIStatePhaseInterface curstate;

	private CharactersAI characterAI;

	private bool IsFindSomething;

	/// <summary>
	/// The AI is bound on the first call only; later calls with another AI keep the first. Each
	/// turn starts with no phase, so IsExecuted is false until SetState runs.
	/// </summary>
	public void StartTurn(CharactersAI ai)
	{
		if (this.characterAI == null)
		{
			this.characterAI = ai;
		}
		this.curstate = null;
		this.IsFindSomething = false;
	}

	public void SetFindSomthing(bool isflag)
	{
		this.IsFindSomething = isflag;
	}

	/// <summary>
	/// A null state becomes a new AIStatePhaseMove, so a phase is always set after this call; the
	/// phase gets this controller through InitController.
	/// </summary>
	public void SetState(AIStatePhaseInterface state)
	{
		if (state == null)
		{
			state = new AIStatePhaseMove();
		}
		if (this.curstate != null)
		{
			this.curstate = null;
		}
		this.curstate = state;
		state.InitController(this);
	}

	public AIStatePhaseInterface GetState()
	{
		return this.curstate;
	}

	public void Execute(CharactersAI ai)
	{
		if (this.curstate != null)
		{
			this.curstate.Execute(ai);
		}
	}

	/// <summary>
	/// False when no phase is set; otherwise the phase's own flag from its last Execute.
	/// </summary>
	public bool IsExecuted()
	{
		return this.curstate != null && this.curstate.IsExecuted();
	}
}

public class AIStatePhaseExecuteAttack : AIStatePhaseState
{
	public override void InitController(AIStatePhaseController ctrl)
	{
		base.InitController(ctrl);
	}

	public override void SetState(AIStatePhaseInterface state)
	{
	}

	/// <summary>
	/// Casts the skill the AI already holds and reports success whatever ExecuteTakingSkill does.
	/// </summary>
	public override void Execute(CharactersAI ai)
	{
		ai.ExecuteTakingSkill();
		this.IsActed = true;
	}

	public override bool IsExecuted()
	{
		return base.IsExecuted();
	}
}

/// <summary>
/// Attack target search: gathers opponents into AIManager's shared aggro, near and low-HP lists,
/// then tries each reachable tile and keeps the best target per list in the three records below.
/// The records are created once per instance and Execute does not reset them, so a reused instance
/// starts from the previous run's choices.
/// </summary>
public class AIStatePhaseFindAttack : AIStatePhaseState
{
	protected AISlectTargetWithSkill agroTargetData = new AISlectTargetWithSkill();

	protected AISlectTargetWithSkill nearTargetData = new AISlectTargetWithSkill();

	protected AISlectTargetWithSkill lowHpTargetData = new AISlectTargetWithSkill();

	protected Character owner;

	protected CharactersAI ai;

	protected Skill executeSkill;

	/// <summary>
	/// Aggro threshold in percent; see IsPowerfulAgroCharacter.
	/// </summary>
	protected int randAgrorate;

	protected int skillIdx;

	protected int lastDepth;

	protected Camp targetCamp;

	protected bool IsUsePortal;

	protected GameMapTile orgCharacterTile;

	protected JobType monsterJobType;

	public AIStatePhaseFindAttack(int skillid, int agroval, Camp OpponentCamp, bool useportal)
	{
		this.randAgrorate = agroval;
		this.skillIdx = skillid;
		this.targetCamp = OpponentCamp;
		this.IsUsePortal = useportal;
	}

	public override void InitController(AIStatePhaseController ctrl)
	{
		base.InitController(ctrl);
	}

	public override void SetState(AIStatePhaseInterface state)
	{
	}

	public override bool IsExecuted()
	{
		return base.IsExecuted();
	}

	/// <summary>
	/// executeSkill is whatever skill is currently selected, since skillIdx is not selected here,
	/// unlike the boss variant. Both branches of the conditional give a tile equal to the owner's
	/// current tile.
	/// </summary>
	private void InitData()
	{
		this.owner = this.ai.owner;
		this.executeSkill = this.owner.skills.currentSkill;
		this.orgCharacterTile = ((!this.owner.orgPositionTile.IsEqualTile(this.owner.assets.tile)) ? this.owner.assets.tile : this.owner.orgPositionTile);
	}

	public override void Execute(CharactersAI getAi)
	{
		this.IsActed = false;
		this.ai = getAi;
		this.InitData();
		GameMap currentMap = GameStage.currentMap;
		BetterList<TilePoint> enableTileBuffer = AIManager.instance.enableTileBuffer;
		if (this.AttackFindTarget(this.targetCamp, currentMap, enableTileBuffer))
		{
			this.IsActed = true;
		}
	}

	/// <summary>
	/// Only tiles on the owner's current layer are tried, from the end of the buffer. The origin
	/// tile skips the IsEnableToMove check; every other tile must pass it. After the asset tile is
	/// restored, the aggro record wins over the near record and that over the low-HP one, each
	/// counting only when its lockOnCount is above zero.
	/// </summary>
	protected virtual bool AttackFindTarget(Camp opponentteam, GameMap map, BetterList<TilePoint> tilelist)
	{
		int indexY = this.owner.assets.tile.indexY;
		this.SetGatherTargetsInCamp(opponentteam, this.orgCharacterTile);
		this.ai.BackUpAssetTile();
		for (int i = tilelist.size - 1; i >= 0; i--)
		{
			GameMapTile mapTileOnTheMap = map.GetMapTileOnTheMap(indexY, tilelist[i].ptA, tilelist[i].ptB);
			if (this.ai.IsSkipTile(mapTileOnTheMap))
			{
				continue;
			}
			if (this.orgCharacterTile.IsEqualTile(mapTileOnTheMap))
			{
				if (!this.EnableMoveAttack(mapTileOnTheMap, this.IsUsePortal))
				{
					continue;
				}
			}
			else
			{
				if (!mapTileOnTheMap.IsEnableToMove())
				{
					continue;
				}
				if (!this.EnableMoveAttack(mapTileOnTheMap, this.IsUsePortal))
				{
					continue;
				}
			}
		}
		this.ai.RollBackAssetTile();
		if (this.agroTargetData.lockOnCount > 0)
		{
			this.ai.SetMoveTileSkillAIState(this.agroTargetData.toTile, this.agroTargetData.target, this.agroTargetData.useSkillIdx);
			return true;
		}
		if (this.nearTargetData.lockOnCount > 0)
		{
			this.ai.SetMoveTileSkillAIState(this.nearTargetData.toTile, this.nearTargetData.target, this.nearTargetData.useSkillIdx);
			return true;
		}
		if (this.lowHpTargetData.lockOnCount > 0)
		{
			this.ai.SetMoveTileSkillAIState(this.lowHpTargetData.toTile, this.lowHpTargetData.target, this.lowHpTargetData.useSkillIdx);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rebuilds the shared target lists from currentTile. Path distances come from
	/// FindPathPortalWithDistance and may be null; such opponents can still join the aggro and
	/// low-HP lists but not the near list in this first pass.
	/// </summary>
	protected virtual void SetGatherTargetsInCamp(Camp opponentCamp, GameMapTile currentTile)
	{
		BetterList<Character> targetAgroMembers = AIManager.instance.targetAgroMembers;
		BetterList<Character> targetLowHpMembers = AIManager.instance.targetLowHpMembers;
		BetterList<Character> targetNearDisMembers = AIManager.instance.targetNearDisMembers;
		targetAgroMembers.Clear();
		targetLowHpMembers.Clear();
		targetNearDisMembers.Clear();
		int num = int.MaxValue;
		int num2 = int.MaxValue;
		int num3 = int.MaxValue;
		GameMapTile toTile = currentTile;
		foreach (Character current in opponentCamp)
		{
			if (this.ai.IsSkipOpponent(current))
			{
				continue;
			}
			GameMapTileWithDistance gameMapTileWithDistance = AIManager.instance.FindPathPortalWithDistance(toTile, current.assets.tile, this.owner, false, this.IsUsePortal);
			// A strictly shorter path empties the aggro list so the new nearest starts it, and an
			// equal path empties it too when this member's HP is at or below the lowest HP among
			// earlier opponents. The list takes at most six members.
			if (this.IsPowerfulAgroCharacter(current, this.randAgrorate))
			{
				if (gameMapTileWithDistance != null)
				{
					if (num3 > gameMapTileWithDistance.totalDistance)
					{
						num3 = gameMapTileWithDistance.totalDistance;
						targetAgroMembers.Clear();
					}
					else if (num3 == gameMapTileWithDistance.totalDistance && num >= current.stats.hp)
					{
						targetAgroMembers.Clear();
					}
				}
				if (targetAgroMembers.size < 6)
				{
					targetAgroMembers.Add(current);
				}
			}
			// The low-HP list is emptied at each new lowest, ties included so the later one wins,
			// but is refilled only while the near and aggro lists are both empty; once a reachable
			// opponent has entered the near list, a later lower-HP opponent leaves this list
			// empty.
			if (num >= current.stats.hp)
			{
				num = current.stats.hp;
				targetLowHpMembers.Clear();
				if (targetNearDisMembers.size == 0 && targetAgroMembers.size == 0)
				{
					targetLowHpMembers.Add(current);
				}
			}
			// Opponents at or under the best path distance are always added, and others while
			// there is room; beyond six entries the list is sorted by grid distance from
			// currentTile, not path length, and the farthest is dropped.
			if (gameMapTileWithDistance != null)
			{
				if (num2 >= gameMapTileWithDistance.totalDistance)
				{
					num2 = gameMapTileWithDistance.totalDistance;
					targetNearDisMembers.Add(current);
					if (targetNearDisMembers.size > 6)
					{
						this.SortNearDistanceCamp(currentTile, ref targetNearDisMembers);
						targetNearDisMembers.RemoveAt(targetNearDisMembers.size - 1);
					}
				}
				else if (targetNearDisMembers.size < 6)
				{
					targetNearDisMembers.Add(current);
				}
				else
				{
					targetNearDisMembers.Add(current);
					this.SortNearDistanceCamp(currentTile, ref targetNearDisMembers);
					targetNearDisMembers.RemoveAt(targetNearDisMembers.size - 1);
				}
			}
		}
		// Fallback when no opponent had a path: num2 is reset but not lowered in this loop, so
		// every non-skipped opponent is added and the list is trimmed to the six nearest by grid
		// distance.
		if (targetNearDisMembers.size <= 0)
		{
			num2 = int.MaxValue;
			foreach (Character current2 in opponentCamp)
			{
				if (this.ai.IsSkipOpponent(current2))
				{
					continue;
				}
				int distance = toTile.GetDistance(current2.assets.tile, false);
				if (num2 <= distance)
				{
					continue;
				}
				targetNearDisMembers.Add(current2);
				if (targetNearDisMembers.size > 6)
				{
					this.SortNearDistanceCamp(currentTile, ref targetNearDisMembers);
					targetNearDisMembers.RemoveAt(targetNearDisMembers.size - 1);
				}
			}
		}
		// Final ascending order by grid distance, so the near list is tried from its closest
		// opponent.
		this.SortNearDistanceCamp(currentTile, ref targetNearDisMembers);
	}

	protected void SortNearDistanceCamp(GameMapTile currentOrgTile, ref BetterList<Character> camp)
	{
		if (camp.size <= 0)
		{
			return;
		}
		camp.Sort((Character tA, Character tB) => currentOrgTile.GetDistance(tA.assets.tile, false).CompareTo(currentOrgTile.GetDistance(tB.assets.tile, false)));
	}

	protected bool IsEnableAttackSkill()
	{
		return this.executeSkill.IsActive() && this.executeSkill.IsCastable(true, true, null) && !this.executeSkill.IsTargetTypeAlly();
	}

	/// <summary>
	/// Places the AI on casterTile (the caller restores it after its loop) and tries the aggro
	/// list, then the near list, then the low-HP list, stopping at the first list with a castable
	/// target, so for one tile only one record can change.
	/// </summary>
	protected virtual bool EnableMoveAttack(GameMapTile casterTile, bool IsUsePortal)
	{
		if (!this.IsEnableAttackSkill())
		{
			return false;
		}
		this.ai.ChangeAssetTile(casterTile);
		AIManager instance = AIManager.instance;
		BetterList<Character> targetAgroMembers = instance.targetAgroMembers;
		if (this.FindTargetInCamp(targetAgroMembers, casterTile, IsUsePortal, true, AttackPrioritySelect.Agro))
		{
			return true;
		}
		BetterList<Character> targetNearDisMembers = instance.targetNearDisMembers;
		if (this.FindTargetInCamp(targetNearDisMembers, casterTile, IsUsePortal, true, AttackPrioritySelect.Near))
		{
			return true;
		}
		BetterList<Character> targetLowHpMembers = instance.targetLowHpMembers;
		return this.FindTargetInCamp(targetLowHpMembers, casterTile, IsUsePortal, true, AttackPrioritySelect.Hp);
	}

	/// <summary>
	/// Every member is checked so the record can keep the best one, but the nearest-tile search for
	/// moving runs only for members before the first castable one.
	/// </summary>
	protected virtual bool FindTargetInCamp(BetterList<Character> camplist, GameMapTile casterTile, bool IsUsePortal, bool IsFindNearTile, AttackPrioritySelect findTargetType)
	{
		int maxMoveRange = this.owner.stats.movingRange;
		bool flag = false;
		foreach (Character current in camplist)
		{
			if (this.FindEnableTargetInCampAtSkill(current, casterTile, maxMoveRange, false, findTargetType))
			{
				flag = true;
			}
			if (!flag && IsFindNearTile)
			{
				this.ai.FindNearestTileNoMoreMoveTile(casterTile, current.assets.tile, IsUsePortal);
			}
		}
		return flag;
	}

	/// <summary>
	/// The AI faces the target tile before the range check. A target castable from casterTile is
	/// scored by the AI's count of castable tiles for it, which becomes the record's lockOnCount.
	/// isEqualTeam true would skip scoring; FindTargetInCamp passes false.
	/// </summary>
	protected virtual bool FindEnableTargetInCampAtSkill(Character target, GameMapTile casterTile, int maxMoveRange, bool isEqualTeam, AttackPrioritySelect findTargetType)
	{
		GameMapTile tile = target.assets.tile;
		this.ai.LookAssetTarget(tile);
		if (!this.executeSkill.IsCastableTo(this.owner, casterTile, tile))
		{
			return false;
		}
		if (isEqualTeam)
		{
			return true;
		}
		int cmpCount = this.ai.CollectCastableTilesBySkillTarget(casterTile, target, this.executeSkill, this.owner.camp.campType, false);
		switch (findTargetType)
		{
		case AttackPrioritySelect.Agro:
			this.FindTargetPriority(ref this.agroTargetData, target, casterTile, cmpCount, AttackPrioritySelect.Agro);
			break;
		case AttackPrioritySelect.Near:
			this.FindTargetPriority(ref this.nearTargetData, target, casterTile, cmpCount, AttackPrioritySelect.Near);
			break;
		case AttackPrioritySelect.Hp:
			this.FindTargetPriority(ref this.lowHpTargetData, target, casterTile, cmpCount, AttackPrioritySelect.Hp);
			break;
		}
		return true;
	}

	/// <summary>
	/// Replacement order: an empty record takes any candidate; otherwise a target nearer the origin
	/// wins, then at equal distance a higher cmpCount, then at equal count a shorter detour (origin
	/// to cast tile plus cast tile to target). With a stored distance 4, count 2 and detour 5, a
	/// candidate with distance 4, count 2 and detour 3 replaces it. Job type and back-attack flag
	/// are always None and false.
	/// </summary>
	protected virtual void FindTargetPriority(ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount, AttackPrioritySelect findTargetType)
	{
		GameMapTile tile = target.assets.tile;
		int distance = this.orgCharacterTile.GetDistance(tile, false);
		int distance2 = casterTile.GetDistance(this.orgCharacterTile, false) + casterTile.GetDistance(tile, false);
		CompareJobType cmpJobType = CompareJobType.None;
		bool isBackAttack = false;
		if (AiTargetData.lockOnCount == 0)
		{
			AiTargetData.SetupTargetAttackDataInfo(target, casterTile, findTargetType, cmpJobType, cmpCount, distance, distance2, isBackAttack, this.skillIdx);
		}
		else if (distance < AiTargetData.nearTargetDis)
		{
			AiTargetData.SetupTargetAttackDataInfo(target, casterTile, findTargetType, cmpJobType, cmpCount, distance, distance2, isBackAttack, this.skillIdx);
		}
		else if (distance == AiTargetData.nearTargetDis)
		{
			if (cmpCount > AiTargetData.lockOnCount)
			{
				AiTargetData.SetupTargetAttackDataInfo(target, casterTile, findTargetType, cmpJobType, cmpCount, distance, distance2, isBackAttack, this.skillIdx);
			}
			else if (cmpCount == AiTargetData.lockOnCount && distance2 < AiTargetData.orgTileToCastTileDis)
			{
				AiTargetData.SetupTargetAttackDataInfo(target, casterTile, findTargetType, cmpJobType, cmpCount, distance, distance2, isBackAttack, this.skillIdx);
			}
		}
	}

	/// <summary>
	/// randAgrorate is a percentage compared with the target's aggro: 40 gives 0.4, so aggro 0.5
	/// qualifies and 0.3 does not. A non-positive rate or aggro never qualifies.
	/// </summary>
	protected bool IsPowerfulAgroCharacter(Character target, int randAgrorate)
	{
		if (randAgrorate <= 0)
		{
			return false;
		}
		if (target.stats.aggro <= 0f)
		{
			return false;
		}
		float num = randAgrorate * 0.01f;
		return target.stats.aggro >= num;
	}
}

/// <summary>
/// Boss attack search: the skill comes from the boss's pattern instead of the constructor index,
/// and when no record is filled after all tiles the search repeats with the next phase's skill.
/// </summary>
public class AIStatePhaseFindAttackBoss : AIStatePhaseFindAttack
{
	private MonsterBossAI bossAi;

	public AIStatePhaseFindAttackBoss(int skillid, int agroval, Camp OpponetCamp, bool isUsePortal) : base(skillid, agroval, OpponetCamp, isUsePortal)
	{
	}

	public override void InitController(AIStatePhaseController ctrl)
	{
		base.InitController(ctrl);
	}

	public override void SetState(AIStatePhaseInterface state)
	{
	}

	public override bool IsExecuted()
	{
		return base.IsExecuted();
	}

	/// <summary>
	/// Selects skillIdx before reading the current skill; AttackFindTarget then replaces both with
	/// the pattern's choice.
	/// </summary>
	private void InitData()
	{
		this.owner = this.bossAi.owner;
		this.owner.skills.SelectSkill(this.skillIdx);
		this.executeSkill = this.owner.skills.currentSkill;
		this.orgCharacterTile = ((!this.owner.orgPositionTile.IsEqualTile(this.owner.assets.tile)) ? this.owner.assets.tile : this.owner.orgPositionTile);
	}

	public override void Execute(CharactersAI getAi)
	{
		this.IsActed = false;
		this.ai = getAi;
		this.bossAi = (this.ai as MonsterBossAI);
		this.InitData();
		GameMap currentMap = GameStage.currentMap;
		BetterList<TilePoint> enableTileBuffer = AIManager.instance.enableTileBuffer;
		if (this.AttackFindTarget(this.targetCamp, currentMap, enableTileBuffer))
		{
			this.IsActed = true;
		}
	}

	protected override bool AttackFindTarget(Camp opponentteam, GameMap map, BetterList<TilePoint> tilelist)
	{
		int indexY = this.owner.assets.tile.indexY;
		this.SetGatherTargetsInCamp(opponentteam, this.orgCharacterTile);
		this.bossAi.BackUpAssetTile();
		this.bossAi.DecisionUsingSkillFromPattern();
		this.skillIdx = this.owner.skills.currentSkillIndex;
		this.executeSkill = this.bossAi.takeSkill;
		// The loop runs one step past the last tile, to i = -1. There, if all three records are
		// still empty, i returns to the last tile, the boss moves to its next phase skill and that
		// tile is processed in the same step; when no next phase skill is enabled the pattern
		// index is reset and the search stops. With any record filled, -1 just ends the loop.
		// Records are not cleared between phases.
		for (int i = tilelist.size - 1; i >= -1; i--)
		{
			if (i < 0 && this.agroTargetData.lockOnCount <= 0 && this.nearTargetData.lockOnCount <= 0 && this.lowHpTargetData.lockOnCount <= 0)
			{
				i = tilelist.size - 1;
				this.bossAi.NextPhaseSetSkillIdx();
				if (!this.bossAi.IsEnableNextPhaseSkillIndex())
				{
					this.bossAi.SetSkillIndexPattern();
					break;
				}
				this.bossAi.DecisionUsingSkillFromPattern();
				this.skillIdx = this.owner.skills.currentSkillIndex;
				this.executeSkill = this.bossAi.takeSkill;
			}
			else if (i < 0)
			{
				break;
			}
			GameMapTile mapTileOnTheMap = map.GetMapTileOnTheMap(indexY, tilelist[i].ptA, tilelist[i].ptB);
			if (this.bossAi.IsSkipTile(mapTileOnTheMap))
			{
				continue;
			}
			if (this.orgCharacterTile.IsEqualTile(mapTileOnTheMap))
			{
				if (!this.EnableMoveAttack(mapTileOnTheMap, this.IsUsePortal))
				{
					continue;
				}
			}
			else
			{
				if (!mapTileOnTheMap.IsEnableToMove())
				{
					continue;
				}
				if (!this.EnableMoveAttack(mapTileOnTheMap, this.IsUsePortal))
				{
					continue;
				}
			}
		}
		this.bossAi.RollBackAssetTile();
		if (this.agroTargetData.lockOnCount > 0)
		{
			this.ai.SetMoveTileSkillAIState(this.agroTargetData.toTile, this.agroTargetData.target, this.agroTargetData.useSkillIdx);
			return true;
		}
		if (this.nearTargetData.lockOnCount > 0)
		{
			this.ai.SetMoveTileSkillAIState(this.nearTargetData.toTile, this.nearTargetData.target, this.nearTargetData.useSkillIdx);
			return true;
		}
		if (this.lowHpTargetData.lockOnCount > 0)
		{
			this.ai.SetMoveTileSkillAIState(this.lowHpTargetData.toTile, this.lowHpTargetData.target, this.lowHpTargetData.useSkillIdx);
			return true;
		}
		GameMapTile gameMapTile = this.owner.assets.tile;
		// Last resort when no record was filled: the boss searches its own pattern across
		// skillFirstIndex to skillLastIndex.
		if (this.bossAi.FindUsingSkillNextPattern(this.bossAi.skillFirstIndex, this.bossAi.skillLastIndex))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A target counts only when the boss's skill at patternExcuteSkillIdx is enabled; this check
	/// runs first, so a disabled pattern skill also skips the base facing and scoring.
	/// </summary>
	protected override bool FindEnableTargetInCampAtSkill(Character target, GameMapTile casterTile, int maxMoveRange, bool isEqualTeam, AttackPrioritySelect findTargetType)
	{
		GameMapTile tile = target.assets.tile;
		return this.bossAi.IsEnableSkillIdx(this.bossAi.patternExcuteSkillIdx) && base.FindEnableTargetInCampAtSkill(target, casterTile, maxMoveRange, isEqualTeam, findTargetType);
	}
}

/// <summary>
/// Boss search against map objects: the same phase-by-phase retry as AIStatePhaseFindAttackBoss,
/// but each tile is checked with EnableMovAttFindTile and only mapObjTargetData decides the result.
/// </summary>
public class AIStatePhaseFindAttackBossTagMapObject : AIStatePhaseFindAttackTagMapObject
{
	private MonsterBossAI bossAi;

	public AIStatePhaseFindAttackBossTagMapObject(int skillid, int agroval, Camp OpponentCamp, bool useportal) : base(skillid, agroval, OpponentCamp, useportal)
	{
	}

	public override void InitController(AIStatePhaseController ctrl)
	{
		base.InitController(ctrl);
	}

	public override void SetState(AIStatePhaseInterface state)
	{
	}

	public override bool IsExecuted()
	{
		return base.IsExecuted();
	}

	private void InitData()
	{
		this.owner = this.bossAi.owner;
		this.owner.skills.SelectSkill(this.skillIdx);
		this.executeSkill = this.owner.skills.currentSkill;
		this.orgCharacterTile = ((!this.owner.orgPositionTile.IsEqualTile(this.owner.assets.tile)) ? this.owner.assets.tile : this.owner.orgPositionTile);
	}

	public override void Execute(CharactersAI getAi)
	{
		this.IsActed = false;
		this.ai = getAi;
		this.bossAi = (this.ai as MonsterBossAI);
		this.InitData();
		GameMap currentMap = GameStage.currentMap;
		BetterList<TilePoint> enableTileBuffer = AIManager.instance.enableTileBuffer;
		if (this.AttackFindTarget(this.targetCamp, currentMap, enableTileBuffer))
		{
			this.IsActed = true;
		}
	}

	protected override bool AttackFindTarget(Camp opponentteam, GameMap map, BetterList<TilePoint> tilelist)
	{
		int indexY = this.owner.assets.tile.indexY;
		// A new record per run, so the retry condition and the final result see only this run's
		// finds.
		this.mapObjTargetData = new AISlectTargetWithSkill();
		this.SetGatherTargetsInCamp(opponentteam, this.orgCharacterTile);
		this.bossAi.BackUpAssetTile();
		this.bossAi.DecisionUsingSkillFromPattern();
		this.skillIdx = this.owner.skills.currentSkillIndex;
		this.executeSkill = this.bossAi.takeSkill;
		for (int i = tilelist.size - 1; i >= -1; i--)
		{
			if (i < 0 && this.mapObjTargetData.lockOnCount <= 0)
			{
				i = tilelist.size - 1;
				this.bossAi.NextPhaseSetSkillIdx();
				if (!this.bossAi.IsEnableNextPhaseSkillIndex())
				{
					this.bossAi.SetSkillIndexPattern();
					break;
				}
				this.bossAi.DecisionUsingSkillFromPattern();
				this.skillIdx = this.owner.skills.currentSkillIndex;
				this.executeSkill = this.bossAi.takeSkill;
			}
			else if (i < 0)
			{
				break;
			}
			GameMapTile mapTileOnTheMap = map.GetMapTileOnTheMap(indexY, tilelist[i].ptA, tilelist[i].ptB);
			if (this.bossAi.IsSkipTile(mapTileOnTheMap))
			{
				continue;
			}
			if (this.orgCharacterTile.IsEqualTile(mapTileOnTheMap))
			{
				if (!this.EnableMovAttFindTile(mapTileOnTheMap, this.IsUsePortal))
				{
					continue;
				}
			}
			else
			{
				if (!mapTileOnTheMap.IsEnableToMove())
				{
					continue;
				}
				if (!this.EnableMovAttFindTile(mapTileOnTheMap, this.IsUsePortal))
				{
					continue;
				}
			}
		}
		this.bossAi.RollBackAssetTile();
		// Unlike AIStatePhaseFindAttackBoss there is no aggro, near or low-HP fallback and no
		// pattern search after this record.
		if (this.mapObjTargetData.lockOnCount > 0)
		{
			this.bossAi.SetMoveTileSkillAIState(this.mapObjTargetData.toTile, this.mapObjTargetData.target, this.mapObjTargetData.useSkillIdx);
			return true;
		}
		return false;
	}
}
