/*
 * Keeps one side's ordered list of Characters and runs its turns. StartTurn or ResumeTurn picks a
 * start index and a count of member turns, numbers the members' turnNo, then starts the current
 * member. Each member's end-turn event comes back through OnEndTurnOfMember, which waits,
 * decrements the count and advances the index until the count runs out and the camp turn ends.
 * Adding, removing, dying and tagging members adjust currentMemberIndex, memberTurnCount and
 * lastRemovedMemberIndex so the running order stays consistent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Camp : MonoBehaviour, IEnumerable
{
	/// <summary>
	/// List order is the turn order: the index math in CoFirstMemberTurnInOrder,
	/// NextMemberTurnInOrder and OnDieMember walks this list by position.
	/// </summary>
	private List<Character> members = new List<Character>();

	public int lastRemovedMemberIndex = -1; // 순서대로 넣으면, 큰 인덱스가 마지막으로 저장됨.

	/// <summary>
	/// -1 means no member is acting; StartTurn begins at this value plus one, so -1 makes the next
	/// camp turn start at index 0.
	/// </summary>
	public int currentMemberIndex = -1;
	/// <summary>
	/// Member turns left in the current camp turn; set to -1 by StartGame, GameOver, InitializeTurn
	/// and at camp-turn end.
	/// </summary>
	public int memberTurnCount = -1;
	
	private GameCampTurnType _turnType;
	/// <summary>
	/// Start-type counters are filled once by CountStartType and read through the matching
	/// properties.
	/// </summary>
	private int startDefenseTypeCount;
	private int startOffenseTypeCount;
	private int startBalanceTypeCount;
	private int startScopeTypeCount;
	private int startSupportTypeCount;
	private bool allyTypeCounted;

	/// <summary>
	/// Cached on first use in ShowCoopIconInCamp so the window lookup runs once.
	/// </summary>
	private CoopPlayDirectionGUI coopPlayGUI;


	// use below for IEnumerable implementation
	#region IEnumerable
	public CharacterEnumerator GetEnumerator()
	{
		// The enumerator is built over the live member list.
		return new CharacterEnumerator(members);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}		
	#endregion
	
	
	public delegate void OnDeadMemberHandler(Camp camp, Character deadMember);
	public delegate void OnDieMemberHandler(Camp camp, Character dieMember);
	public delegate void OnEndTurnHandler();
	public delegate void OnGuildRaidScoresUIDirectingHandler();
	public delegate void OnStartTurnOfMemberHandler();
	/// <summary>
	/// OnDieMemberEvent fires after the member has been taken out of the list; OnDeadMemberEvent
	/// fires one second before the dead member's object is destroyed.
	/// </summary>
	public event OnDieMemberHandler OnDieMemberEvent;
	public event OnDeadMemberHandler OnDeadMemberEvent;
	public event OnEndTurnHandler OnEndCampTurnEvent;
	public event OnStartTurnOfMemberHandler OnStartTurnOfMemberEvent; // 턴 시작시 콤보 UI 초기화위해 사용함
	public event OnGuildRaidScoresUIDirectingHandler OnGuildRaidScoreDirectingUIEvent;


	public GameCampType campType
	{
		get;
		set;
	}

	public GameCampTurnType turnType
	{
		get { return _turnType; }
		set { _turnType = value; }
	}

	/// <summary>
	/// An out-of-range read returns null and an out-of-range write is silently ignored, so callers
	/// get no exception for a bad index.
	/// </summary>
	public Character this[int index]
	{
		get
		{
			if (index < 0 || index >= members.Count)
				return null;
			
			return members[index];
		}

		set
		{
			if (index < 0 || index >= members.Count)
			{
				return;
			}
			
			members[index] = value;
		}
	}

	public int Count
	{
		get { return members.Count; }
	}

	public Character currentMember
	{
		get
		{
			if (currentMemberIndex < 0 || currentMemberIndex >= members.Count)
				return null;
			return members[currentMemberIndex];
		}
	}

	public Character nextMember
	{
		get
		{
			// The candidate index is currentMemberIndex + 1 passed through UtilFunc.Wrap with
			// bounds 0 and Count - 1; the range check after it still returns null on a bad result.
			int index = UtilFunc.Wrap(0, this.currentMemberIndex + 1, this.members.Count - 1);
			if (index < 0 || index >= members.Count)
				return null;
			return members[index];
		}
	}

	public bool IsAnnihilated
	{
		// True for an empty camp, including one that never received members.
		get { return members.Count <= 0; }
	}

	public bool IsCoopPlay
	{
		get;
		set;
	}

	public bool IsIntimacyCoopPlay
	{
		get;
		set;
	}

	public int StartDefenseTypeCount
	{
		get { return startDefenseTypeCount; }
	}

	public int StartOffenseTypeCount
	{
		get { return startOffenseTypeCount; }
	}

	public int StartBalanceTypeCount
	{
		get { return startBalanceTypeCount; }
	}

	public int StartScopeTypeCount
	{
		get { return startScopeTypeCount; }
	}

	public int StartSupportTypeCount
	{
		get { return startSupportTypeCount; }
	}

	public bool AllyTypeCounted
	{
		get { return allyTypeCounted; }
	}


	/// <summary>
	/// Null is ignored. The member's end-turn, die and dead events are hooked to this camp before
	/// it joins the list. memberTurnCount grows only when Global.IsValidValue accepts it. Adding a
	/// monster usually resets currentMemberIndex to -1, so the next StartTurn starts from index 0.
	/// A daily dungeon with round-robin turns keeps the index. A player instead gets
	/// SetSpawnSequence.
	/// </summary>
	public void AddMember(Character member)
	{
		if (member == null)
			return;
		
		RegisterMemeberEvent(member);
		
		member.camp = this;
		members.Add(member);

		if (Global.IsValidValue (this.memberTurnCount))
		{
			this.memberTurnCount++;
		}

		if (member.characterType == CharacterType.Monster)
		{
			if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
			{
				try
				{

					if (member.data is CreatureDataContainer)
					{
						var data = (CreatureDataContainer)member.data;

						// '던전 입장시' GameStage.UpdatePassiveEffectInvocations(UpdatingInvocationTiming.GameStart); 에서 
						// 기존의 player.skills.ApplyPassiveSkill() <- 자기 하나에게 해주던 방식 대신,
						// 전체 향해서 호출 해줘서 garm 에게 AddMember 에 실패하는 경우가 발생해서, 여기서 예외처리.
						if (data.mdata.boss == 100)  
						{
							this.currentMemberIndex = -1;
							this.memberTurnCount = -1;
						}
						else
						{
							if (Global.IsValidValue (this.currentMemberIndex))
							{
								this.currentMemberIndex = -1;
							}
						}

					}
					else
					{
						if (Global.IsValidValue (this.currentMemberIndex))
						{
							this.currentMemberIndex = -1;
						}
					}
				}
				// Fenrir 인 경우의 예외처리.
				catch (System.Exception)
				{
					if (Global.IsValidValue (this.currentMemberIndex))
					{
						this.currentMemberIndex = -1;
					}
				}
			}
			else if (GameStage.instance.stageType == GameStageType.DailyDungeon && this.turnType == GameCampTurnType.RoundRobbin)
			{
			}
			else
			{
				if (Global.IsValidValue (this.currentMemberIndex))
				{
					this.currentMemberIndex = -1;
				}
			}
		}

		else if (member.characterType == CharacterType.Player)
		{
			member.SetSpawnSequence ();
		}
	}

	/// <summary>
	/// Keeps the largest index ever removed since the last reset, so several removals leave the
	/// highest one. It must run before the list removal, because IndexOf returns -1 afterwards; a
	/// non-member's -1 never raises the value. Example: three members, the one at index 2 is
	/// removed, and the value becomes 2 while Count drops to 2. CoFirstMemberTurnInOrder then sees
	/// lastRemovedMemberIndex &gt;= Count.
	/// </summary>
	public void SetLastRemovedMemberIndex(Character member)
	{
		int removedMemberIndex = members.IndexOf (member);

		if (this.lastRemovedMemberIndex < removedMemberIndex) {
			this.lastRemovedMemberIndex = removedMemberIndex;
		}
	}
	
	/// <summary>
	/// Unlike the death path, this also destroys the member's GameObject and decrements
	/// memberTurnCount when it is valid. The index is recorded before Remove so IndexOf still finds
	/// the member.
	/// </summary>
	public void RemoveMember(Character member)
	{
		if (member == null)
			return;

		UnregisterMemeberEvent(member);

		member.camp = null; // <- RemoveMember 의 지연시간이 고려되어, 부대원들이 죽은 Garm 을 나의 적이라고 생각하게 되는 경우가 발생(약점을 발사하는 공격스킬에서 Garm 이 빠졌었음)

		SetLastRemovedMemberIndex (member);
		members.Remove(member);

		UtilFunc.Destroy(member.gameObject);
		if (Global.IsValidValue (this.memberTurnCount))
		{
			this.memberTurnCount--;
		}
	}
	
	/// <summary>
	/// Returns the live list itself, not a copy, so adding or removing through it bypasses event
	/// registration and index bookkeeping.
	/// </summary>
	public List<Character> GetMembers()
	{
		return members;
	}

	
	private void RegisterMemeberEvent(Character member)
	{
		// Each subscription is a new delegate over the same method; the matching -= calls remove
		// them by equality.
		member.OnEndTurnEvent += new Character.OnEndTurnHandler(OnEndTurnOfMember);
		member.OnDieEvent += new Character.OnDieHandler(OnDieMember);
		member.OnDeadEvent += new Character.OnDeadHandler(OnDeadMember);
	}

	private void UnregisterMemeberEvent(Character member)
	{
		member.OnEndTurnEvent -= new Character.OnEndTurnHandler(OnEndTurnOfMember);
		member.OnDieEvent -= new Character.OnDieHandler(OnDieMember);
		member.OnDeadEvent -= new Character.OnDeadHandler(OnDeadMember);
	}
	
	public Character GetMemberWithDataId(int dataId)
	{
		foreach (Character member in members)
		{
			if (member.data.id == dataId)
			{
				return member;
			}
		}
		return null;
	}

	/// <summary>
	/// Matches by GameRule.IsSameCreature rather than exact id, and returns the first match in turn
	/// order.
	/// </summary>
	public Character GetSameCreatureWithDataId(int dataId)
	{
		foreach (Character member in members)
		{
			if (GameRule.IsSameCreature(member.data.id, dataId))
			{
				return member;
			}
		}
		return null;
	}

	public Character GetMemberWithCreatureInstanceId(long instanceId)
	{
		foreach (Character member in members)
		{
			if (member.instanceID == instanceId) // := GetInstanceID() <- CreatureManager에서 부여한 instance ID. Data ID와 별개로 호출 순서대로 member들에게 부여됨.
			{
				return member;
			}
		}
		return null;
	}

	public int CountOf(JobType jobType)
	{
		int sum = 0;
		for (int i = 0; i < members.Count; ++i)
		{
			Character member = members[i];
			if (member.data.jobType == jobType)
				++sum;
		}
		return sum;
	}

	public int CountOf(MovingType movingType)
	{
		int sum = 0;
		for (int i = 0; i < members.Count; ++i)
		{
			Character member = members[i];
			if (member.stats.HasMovingType(movingType))
				++sum;
		}
		return sum;
	}

	public bool IsMember(Character character)
	{
		foreach (Character member in members)
		{
			if (member == character)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Static so it can read another camp's private list. It returns null both for a null camp and
	/// when no member has the effect; the result list is created only at the first hit. A non-null
	/// target is skipped.
	/// </summary>
	public static List<StatusEffect> FindStatusEffectsOfMember(Camp camp, SkillEffectType effectType, Character target = null)
	{
		if (camp == null)
			return null;

		List<StatusEffect> findedEffects = null;
		foreach (Character member in camp.members)
		{
			if (member == target) // races 속성 역할에서는 target 포함해서 체크해야 하므로, src 스킬 시전자가 시전 타겟을 지정해줌.
				continue;

			StatusEffect skillAffectedEffect = member.effects.GetTakableEffect(effectType, StatusEffectContainerType.All);
			if (skillAffectedEffect != null)
			{
				if (findedEffects == null)
					findedEffects = new List<StatusEffect>();
				
				findedEffects.Add(skillAffectedEffect);
			}
		}
		return findedEffects;
	}

	public int FindIndexOfMember(Character findMember)
	{
		// -1 both for a null argument and for a character not in the list.
		return (findMember == null)
			? -1
			: members.FindIndex((o) => o == findMember);
	}

	/// <summary>
	/// True as soon as any member other than the caster stands on a tile with one of the three
	/// affected attributes.
	/// </summary>
	public bool IsMemberInEffectRangeWithTileAttribute(Character caster)
	{
		for (int i = 0; i < members.Count; i ++) 
		{
			if(caster == members[i]) continue;

			if (members [i].assets.tile.attribute == TileAttribute.AffectedTile
				|| members [i].assets.tile.attribute == TileAttribute.AffectedTileWithAlly
				|| members [i].assets.tile.attribute == TileAttribute.AffectedTileWithEnemy)
			{
				return true;
			}
		}
		
		return false;
	}

	
	#region MonoBehaviour Implementation
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start()
	{
		// Each resource template under the current map is matched to creature data by its object
		// name. A Player is spawned for the Player0 camp when no monster data exists, and a
		// Monster for the Opponent0 camp when it does. Otherwise character stays null and
		// AddMember ignores it.
		ResourceTemplate[] templates = GameStage.currentMap.GetComponentsInChildren<ResourceTemplate>();
		if (templates != null)
		{
			foreach (ResourceTemplate template in templates)
			{
				CreatureData creatureData = CreatureDataManager.GetDataWithValue(36, template.name);
				if (creatureData == null)
					continue;
				
				MonsterData monsterData = MonsterDataManager.GetDataWithValue(1, creatureData.creatureId);
				Character character = null;
				if (monsterData == null && this.campType == GameCampType.Player0)
				{
					CreatureOption creatureOption = CreatureOptionManager.instance.GetCreatureOption(creatureData.creatureId);
					character = ResourceManager.CreateCharacter(typeof(Player), creatureData.creatureId, null, creatureOption.isShowSoulGear
					                                                     , null, template.gameObject);
					character.assets.ResetPositionOnTile();
					// Player pieces face BackLeft and monsters face FrontRight, the same facings
					// OnCompleteSpawningInMap applies.
					character.assets.ResetRotationOnTile(DirectionType.BackLeft);
				}
				else if (monsterData != null && this.campType == GameCampType.Opponent0)
				{	
					character = ResourceManager.CreateCharacter(typeof(Monster), monsterData.monsterId, null, null, null, template.gameObject);
					character.assets.ResetPositionOnTile();
					character.assets.ResetRotationOnTile(DirectionType.FrontRight);
				}
				
				this.AddMember(character);
			}
		}

		if (campType == GameCampType.System0)
		{
			// The System0 camp gets one Ruler built with id -1 and parented to the stage root
			// instead of a map tile.
			Character character = ResourceManager.CreateCharacter(typeof(Ruler), -1, null, null, null, null);
			character.transform.parent = GameStage.rootGo.transform;
			AddMember(character);
		}
	}

	// private Callback
	void OnCompleteSpawningInMap(Character member, List<System.Object> parameters)
	{
		member.assets.ResetPositionOnTile();
		member.assets.ResetRotationOnTile(this.campType == GameCampType.Player0 ? DirectionType.BackLeft : DirectionType.FrontRight);

        if (campType == GameCampType.System0)
        {
            member.transform.parent = GameStage.rootGo.transform;
        }
		AddMember(member);
	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void OnDestroy()
	{
		// Only the System0 camp destroys its members' objects when the camp goes away.
		if (campType == GameCampType.System0)
		{
			foreach (Character member in members)
			{
				if (member != null)
				{
					UtilFunc.Destroy(member.gameObject);
				}
			}
		}
	}
	
	void Update ()
	{
	}
	#endregion

	
	#region Game logic
	/// <summary>
	/// Clears the turn cursor before members start so the first StartTurn begins at index 0.
	/// </summary>
	public void StartGame()
	{
		this.currentMemberIndex = -1;
		this.memberTurnCount = -1;

		foreach (Character member in members)
		{
			member.StartGame();
		}
	}

	public void LateStartGame()
	{
		foreach (Character member in members)
		{
			member.LateStartGame();
		}
	}

	public void PostStartGame()
	{
		foreach (Character member in members)
		{
			member.PostStartGame();
		}
	}

	/// <summary>
	/// Existing members apply passives only to the newcomers, so the newcomers don't double up on
	/// effects they already have. Each newcomer then applies its own dungeon passive.
	/// </summary>
	public void IntrudeGame(List<Character> intrudedMembers)
	{
		foreach (Character member in members)
		{
			if (!intrudedMembers.Contains(member))
				// member is a existed character not a intruded character
				// 기존 유닛은 -> 방금 난입한 members.Count 만큼만 pssive skill 을 받아야 함.
				member.skills.ApplyPassiveSkillToTargetsOnly(intrudedMembers);
		}

		foreach (Character intrudedMember in intrudedMembers)
		{
			// intruded character, 무조건 skill targets 가 정해지지 않는 패시브의 경우 skilldata.invocationTimingType == Awake.
			intrudedMember.ApplyDungeonPassiveSkill(intrudedMember.characterType);
		}
	}

	public void GameOver()
	{
		this.currentMemberIndex = -1;
		this.memberTurnCount = -1;
		
		foreach (Character member in members)
		{
			member.GameOver();
		}
	}
	
	/// <summary>
	/// An empty camp ends its turn at once; otherwise the turn starts at the member after the
	/// current one.
	/// </summary>
	public void StartTurn()
	{
		if (members.Count <= 0)
		{
			EndTurnOfCamp();
			return;
		}

		StartCoroutine(CoFirstMemberTurnInOrder(this.currentMemberIndex + 1));
	}
	
	/// <summary>
	/// The start index is wrapped into the list, then memberTurnCount decides how many members act
	/// this camp turn. Round-robin lets every member from the start index to the end act. Example:
	/// 4 members and index 1 give a count of 3.
	/// </summary>
	IEnumerator CoFirstMemberTurnInOrder(int startTurnMemberIndex, bool isCreateSnapShot = true)
	{
		this.currentMemberIndex = UtilFunc.Wrap(0, startTurnMemberIndex, members.Count - 1);
        if (turnType == GameCampTurnType.RoundRobbin)
		{
			memberTurnCount = members.Count - currentMemberIndex;
		}
		else if (this.campType == GameCampType.Player0 || this.campType == GameCampType.Opponent0)
		{
			// Player0 and Opponent0 camps give either one turn or Count - currentMemberIndex
			// turns. The choice depends on where the opponent's next index falls, which camp
			// GameStage marks as first, and whether a tail member was just removed. Any other camp
			// type gets one turn.
			Camp oppCamp = this.currentMember.opponentCamp;
			if (UtilFunc.Wrap(0, oppCamp.currentMemberIndex + 1, oppCamp.Count - 1) == oppCamp.Count - 1)
			{
				// Both equalities hold only when the opponent's Count - 1 equals 0, that is, a
				// single-member opponent.
				if (UtilFunc.Wrap(0, oppCamp.currentMemberIndex + 1, oppCamp.Count - 1) == 0)
				{
					// lastRemovedMemberIndex >= Count means a member at the end of the list was
					// removed since the last member turn began. Example: 3 members, index 2
					// removed, Count 2. That case gives only one turn.
					if (this.lastRemovedMemberIndex >= members.Count)
					{
						this.memberTurnCount = 1;
					}
					else
					{
						memberTurnCount = members.Count - this.currentMemberIndex;
					}
				}
				else if (oppCamp.campType == GameStage.instance.firstTurnCamp)
				{
					this.memberTurnCount = 1;
				}
				else if (this.lastRemovedMemberIndex >= members.Count)
				{
					this.memberTurnCount = 1;
				}
				else
				{
					memberTurnCount = members.Count - this.currentMemberIndex;
				}
			}
			else
			{
				if (UtilFunc.Wrap(0, oppCamp.currentMemberIndex + 1, oppCamp.Count - 1) == 0)
				{
					if (oppCamp.campType == GameStage.instance.firstTurnCamp)
					{
						if (this.lastRemovedMemberIndex >= members.Count)
						{
							this.memberTurnCount = 1;
						}
						else
						{
							this.memberTurnCount = members.Count - this.currentMemberIndex;
						}
					}
					else
					{
						this.memberTurnCount = 1;
					}
				}
				else
				{
					this.memberTurnCount = 1;
				}
			}
		}
		else
		{
			this.memberTurnCount = 1;
		}

		// Starting from the current member, turnNo is 0, 1, 2 up to the turn count and -1 after
		// it. Example: Count 4, index 1, count 3 set members 1, 2, 3 to 0, 1, 2 and member 0 to
		// -1. MapObject camps skip the numbering.
		if (campType != GameCampType.MapObject)
		{
			for(int i = 0; i < members.Count; i++)
			{
				this.members[i].ResetMemberTurn();
				this.members[(this.currentMemberIndex + i) % members.Count].turnNo = i < this.memberTurnCount? i : -1;
			}
		}

		if (this.campType == GameCampType.Player0 || this.campType == GameCampType.Opponent0)
		{
			GUIManager.instance.uiGameGUI.StartCampTurn(campType);
			// Only the two fighting camps show the camp-turn banner and wait 0.33 s before the
			// first member acts.
			yield return new WaitForSeconds(0.33f);
		}

		StartTurnOfMember(isCreateSnapShot);
	}
	
	/// <summary>
	/// Runs for the first member of the camp turn and again after each member turn ends. It
	/// continues while turns remain and the current member exists; otherwise the camp turn ends.
	/// ResumeTurn passes false so no new snapshot is taken.
	/// </summary>
	void StartTurnOfMember(bool isCreateSnapShot = true)
	{
		IsCoopPlay = false;
		IsIntimacyCoopPlay = false;

		ExecuteDirectingScoreUIEvent();

		bool isMembersTurnRemain = (memberTurnCount > 0 && members.Count > 0 && currentMember != null); 
		if (isMembersTurnRemain)
		{
			if (isCreateSnapShot) {
				GameStage.instance.CreateSnapShot ();
			}
			
			// Reset here because a member turn has begun, so only removals after this point affect
			// the next turn count.
			lastRemovedMemberIndex = -1;

			GameRule.instance.actualTurnChangingDelay = GameRule.instance.turnChangingDelay;
			GameRule.instance.coocooBoxTurnChangingAdditionalTime = 0f;

			// A MapObject flagged isNotControllObject uses up its turn at once, and control moves
			// straight to the next member.
			if (this.EnableSkipMapObjTurn())
			{
				EndTurnOfMember();
				return;
			}
			
			if (currentMember.IsStartTurn())
			{
                StartMemberTurn(currentMember);
			}
			else
			{
				// A member that cannot start still gets its battle and score turn ended, so those
				// managers stay paired with StartTurn calls.
				BattleManager.instance.EndTurn();
				ScoreManager.instance.EndTurn();
				EndTurnOfMember();
			}
		}
		else
		{
			EndTurnOfCamp();
		}
	}

    /// <summary>
    /// The score and battle managers start before the start-of-turn event and before the
    /// character's own StartTurn, so listeners see the new turn already open.
    /// </summary>
    public void StartMemberTurn(Character character)
    {
        ScoreManager.instance.StartTurn();
        BattleManager.instance.StartTurn(character);
        if (OnStartTurnOfMemberEvent != null)
        {
            OnStartTurnOfMemberEvent();
        }
        character.StartTurn();
    }

	public void SetStartTurnOtherMemeber()
	{
		for(int i = 0 ; i < members.Count ; i++)
		{
			members[i].SetStartTurnCharacter();
		}
	}
	
	void OnEndTurnOfMember()
	{
		// currentMember is captured when the event fires, so a later change of index does not
		// change which member's delay is used.
		StartCoroutine(CoEndTurnOfMemberWhenEventsEnd(currentMember));
	}
	
	IEnumerator CoEndTurnOfMemberWhenEventsEnd(Character member)
	{
		if (member == null)
		{
			yield return new WaitForSeconds(GameRule.instance.actualTurnChangingDelay);

			EndTurnOfMember();
		}
		else
		{
			// A skip-turn character waits one frame; any other member waits the longer of
			// Character.endTurnDelay and the current turn-changing delay.
			yield return member.IsSkipTurnCharacter() ? null : new WaitForSeconds(Mathf.Max(Character.endTurnDelay, GameRule.instance.actualTurnChangingDelay));

			EndTurnOfMember();
		}
	}
	
	public void EndTurnOfMember()
	{
		// The stage can veto the hand-off, which leaves the cursor and turn count unchanged.
		if (!GameStage.instance.ProcessEnableMemeberTurn())
			return;

		NextMemberTurnInOrder();
	}
	
	/// <summary>
	/// The count is decremented first and the index advances only while turns remain. On the last
	/// turn the index stays on that member, so the next StartTurn continues after it. Example:
	/// count 1 becomes 0 and StartTurnOfMember ends the camp turn.
	/// </summary>
	void NextMemberTurnInOrder()
	{
		this.memberTurnCount--;
		if (memberTurnCount > 0)
		{
			currentMemberIndex++;
		}
		
		StartTurnOfMember();
	}

	bool EnableSkipMapObjTurn()
	{
		MapObject mapObject = this.currentMember as MapObject;
		if (mapObject == null)
			return false;

		if (mapObject.isNotControllObject == false)
			return false;

		return true;
	}

	void EndTurnOfCamp()
	{
		// A daily dungeon with round-robin turns restarts from index 0 next camp turn; this runs
		// even when the stage then blocks the end.
		if (GameStage.instance.stageType == GameStageType.DailyDungeon && turnType == GameCampTurnType.RoundRobbin)
		{
			this.currentMemberIndex = -1;
		}
		if (!GameStage.instance.ProcessEnableMemeberTurn())
			return;

		StartCoroutine(IEEndTurnOfCamp());
	}

	/// <summary>
	/// After a 0.1 s wait, members end their camp turn, the count goes to -1, listeners are told,
	/// then the GUI is updated.
	/// </summary>
	IEnumerator IEEndTurnOfCamp()
	{
		yield return new WaitForSeconds(0.1f);
		
		foreach (Character member in members)
		{
			member.EndCampTurn();
		}
		
		this.memberTurnCount = -1;
		
		if (OnEndCampTurnEvent != null)
		{
			OnEndCampTurnEvent();
		}

		GUIManager.instance.uiGameGUI.EndCampTurn(this.campType);
	}
	
	/// <summary>
	/// Same member wind-down as IEEndTurnOfCamp, but immediate and without the event or GUI update.
	/// </summary>
	public void CampMemberEndTurn()
	{
		memberTurnCount = -1;
		
		foreach (Character member in members)
		{
			member.EndCampTurn();
		}
	}
	
	public void StartSystemTurn()
	{
		foreach (Character member in members)
		{
			member.StartSystemTurn();
		}
		BattleManager.instance.StartSystemTurn();
		ScoreManager.instance.StartSystemTurn();
	}
	
	/// <summary>
	/// Only the end-turn and die handlers are removed, so OnDeadMember can still fire later. The
	/// cursor is corrected before the removal. A death at or before the cursor shifts
	/// currentMemberIndex back one, so the next increment lands on the member that moved into the
	/// freed slot. A death after the cursor drops memberTurnCount by one. Example: members A B C D
	/// with the cursor on C at 2: if B dies, the cursor goes to 1, still C; if D dies, one turn is
	/// removed.
	/// </summary>
	void OnDieMember(Character diedMember)
	{
		diedMember.OnEndTurnEvent -= new Character.OnEndTurnHandler(OnEndTurnOfMember);
		diedMember.OnDieEvent -= new Character.OnDieHandler(OnDieMember);

		int diedMemberIndex = members.IndexOf (diedMember);
		bool isNeedMemberIndexCorrection = true;
		bool isLeadCasterDie = diedMember == BattleManager.instance.leadCaster;

		// tag 난투전일 때 대타 출격.
		if (BattleManager.instance.tagManager.isUsingMercenaryCharacter)
		{
			// In tag mode the manager's return value shifts the index used for the comparison, and
			// a dying mercenary skips the correction entirely.
			diedMemberIndex += BattleManager.instance.tagManager.HandleMercenaryCharacterDie (diedMember);
			if (BattleManager.instance.tagManager.IsMercenaryCharacter (diedMember))
			{
				isNeedMemberIndexCorrection = false;
			}
		}

		if (diedMemberIndex <= currentMemberIndex)
		{
			if (isNeedMemberIndexCorrection)
			{
				currentMemberIndex -= 1;
			}
		}
		else
		{
			if (isNeedMemberIndexCorrection)
			{
				memberTurnCount -= 1;
			}
		}
		
		diedMember.skills.UnapplyPassiveSkill();

		SetLastRemovedMemberIndex (diedMember);
		members.Remove(diedMember);
		
		if (OnDieMemberEvent != null)
		{
			OnDieMemberEvent(this, diedMember);
		}
		
		// Only the lead caster's death moves the turn on from here; other deaths wait for the
		// normal end-turn path.
		if (isLeadCasterDie)
		{
			diedMember.UnsetGameObjectMarks(true);
			BattleManager.instance.ClearReconizeTarget();
			StartCoroutine(CoNextMemberTurnInOrderWhenEventsEnd());
		}
	}
	
	/// <summary>
	/// Waits for the battle state to finish and the turn delay. It stops without advancing if the
	/// mission check has completed, or if a defense stage is preparing its next wave.
	/// </summary>
	IEnumerator CoNextMemberTurnInOrderWhenEventsEnd()
	{
		yield return StartCoroutine(BattleManager.instance.CoWaitUntilBattleStateEnds());
		
		yield return new WaitForSeconds(GameRule.instance.actualTurnChangingDelay);

		if (GameStage.instance.missionMgr.isCheckMssionCompleted)
			yield break;

		if (GameStage.instance.stageType == GameStageType.Defense && DungeonDefenseManager.instance.isPreparingNextWave)
			yield break;
		
		NextMemberTurnInOrder();
	}

	/// <summary>
	/// Unhooks the last remaining member handler, tells listeners, then starts the delayed tag
	/// handling and destroy.
	/// </summary>
	void OnDeadMember(Character deadMember)
	{
		deadMember.OnDeadEvent -= new Character.OnDeadHandler(OnDeadMember);

		if (OnDeadMemberEvent != null)
		{
			OnDeadMemberEvent(this, deadMember);
		}

		StartCoroutine(CoDeadMemberDirection(deadMember)); // 연출용 Coroutine.
	}

	IEnumerator CoDeadMemberDirection(Character deadMember)
	{
		// The one-second wait lets the death play out; the null check covers an object destroyed
		// meanwhile.
		yield return new WaitForSeconds(1f);

		if (deadMember != null)
		{
			BattleManager.instance.tagManager.DoDieTagExecution (deadMember);
			UtilFunc.Destroy(deadMember.gameObject);
		}
	}
	
	/// <summary>
	/// True when the current skill allows cooperative play and any other member reports Success for
	/// this caster and target.
	/// </summary>
	public bool CanCoopPlayInCamp(Character caster, Character casterTarget)
	{
		if (!GameRule.instance.IsCastableSkillWithCoopPlay(caster.skills.currentSkill))
		{
			return false;
		}
		
		for(int i = 0 ; i < Count ; i++)
		{
			Character member = members[i];

			if (member == caster)
				continue;
			
			if (member.GetCooperativePlayType(caster, casterTarget) == CooperativePlayResultType.Success)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Like CanCoopPlayInCamp, except in a guild raid the first member that reports Success decides
	/// the result: true only if that member and the caster are in an intimacy relationship.
	/// </summary>
	public bool CanGetCoopPlayAdvantage(Character caster, Character casterTarget)
	{
		if (!GameRule.instance.IsCastableSkillWithCoopPlay(caster.skills.currentSkill))
		{
			return false;
		}
		
		for(int i = 0 ; i < Count ; i++)
		{
			Character member = members[i];

			if (member == caster)
				continue;
			
			if (member.GetCooperativePlayType(caster, casterTarget) == CooperativePlayResultType.Success)
			{
				if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
				{
					if (IntimacyDataManager.AreTheyIntimacyRelationship (member, caster))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return true;
				}
			}
		}
		return false;
	}

	public void ShowCoopIconInCamp(Character caster, Character casterTarget)
	{
		if (GameStage.instance.IsBattleExitState)
			return;

		if (!GameRule.instance.IsCastableSkillWithCoopPlay(caster.skills.currentSkill))
			return;

		// This local list shadows the field; the loop reads the real members through this.members.
		List<Character> members = new List<Character>();

		for (int i = 0; i < Count; i++)
		{
			Character member = this.members[i];

			if (member == caster)
				continue;

			if (member.GetCooperativePlayType(caster, casterTarget) == CooperativePlayResultType.Success)
			{
				members.Add(member);
				member.assets.hud.ShowCoopIcon(isActive: true);
			}
		}

		if (coopPlayGUI == null)
			coopPlayGUI = GUIManager.instance.GetWindow(WindowType.CoopPlayDirectionGUI) as CoopPlayDirectionGUI;

		coopPlayGUI.StartDirection(members);
		coopPlayGUI.StartCoopAnimaition();

		members.Clear();
	}


	public void InitializeTurn()
	{
		this.currentMemberIndex = -1;
		this.memberTurnCount = -1;
	}
	
	public void ResumeGame()
	{
		foreach (Character member in members)
		{
			member.ResumeGame();
		}
	}

	public void ResumeTurn()
	{
		if (members.Count <= 0)
		{
			EndTurnOfCamp();
			return;
		}

		StartCoroutine(CoFirstMemberTurnInOrder(this.currentMemberIndex, false));
	}
	
	/// <summary>
	/// Every other member is tried, with no early exit, so several can join the attack.
	/// IsIntimacyCoopPlay stays true once any joining member is intimate with the caster. The flags
	/// are cleared first so a refused skill leaves them false.
	/// </summary>
	public bool CooperativeOffensePlay(Character caster, Character castee)
	{
		IsCoopPlay = false;
		IsIntimacyCoopPlay = false;

		if (!GameRule.instance.IsCastableSkillWithCoopPlay(caster.skills.currentSkill)) 
		{
			return false;
		}

		foreach (Character member in members)
		{
			if (member != caster && member.CooperativeOffensePlayWith(caster, castee, null))
			{
				IsCoopPlay = true;
				IsIntimacyCoopPlay = (IsIntimacyCoopPlay || IntimacyDataManager.AreTheyIntimacyRelationship (member, caster));
			}
		}
		
		return IsCoopPlay;
	}
	
	/// <summary>
	/// Unlike the offense version there is no skill castability check, and the defender is passed
	/// as castee first, then caster.
	/// </summary>
	public bool CooperativeDefencePlay(Character caster, Character castee)
	{
		IsCoopPlay = false;
		IsIntimacyCoopPlay = false;

		foreach (Character member in members)
		{
			if (member != caster && member.CooperativeDefensePlayWith(castee, caster, null))
			{
				IsCoopPlay = true;
				IsIntimacyCoopPlay = (IsIntimacyCoopPlay || IntimacyDataManager.AreTheyIntimacyRelationship (member, caster));
			}
		}
		
		return IsCoopPlay;
	}
	
	public List<Character> GetCooperativePlayingMembers()
	{
		List<Character> playingMembers = new List<Character>();
		
		foreach (Character member in members)
		{
			// Members count as playing while they hold either cooperative state, whichever of the
			// two calls put them there.
			if (member.states.HasState<CoopOffenseState>() || member.states.HasState<CoopDefenseState>())
			{
				playingMembers.Add(member);
			}
		}
		
		return playingMembers;
	}
	
	/// <summary>
	/// Adds each member's takable effect total; an empty camp gives 0.
	/// </summary>
	public float GetSumOfAllEffectValue(SkillEffectType effectType, StatusEffectContainerType containerType)
	{
		float sum = 0.0f;
		foreach (Character member in members)
		{
			sum += member.effects.GetSumOfAllTakableEffectValues(effectType, containerType);
		}
		return sum;
	}
	
	public void ShowOtherJobTypeToOpponentMembers(Character caster, bool isActive)
	{
		if (caster.opponentCamp == null)
			return;

	}
	
	
	#region Tag Implementation
	
	/// <summary>
	/// Takes the member out of play without destroying it. Passives and effects are removed while
	/// it still belongs to the camp, then the turn is cleared and the handlers unhooked. The index
	/// is recorded before the removal. memberTurnCount is not changed here.
	/// </summary>
	public void TagOutMember(Character member)
	{
		if (member == null)
		{
			return;
		}
		
		member.skills.UnapplyPassiveSkill();

		member.effects.RemoveAllEffects(StatusEffectContainerType.All, false);
		
		member.ClearTurn();
		
		UnregisterMemeberEvent(member);
		
		member.camp = null;

		SetLastRemovedMemberIndex (member);
		members.Remove(member);
		
		member.transform.parent = null;
		member.TagOut();
	}
	
	/// <summary>
	/// Puts the member back at a given list position and sets its turnNo to that position.
	/// List.Insert throws when index is greater than Count.
	/// </summary>
	public void TagInMember(int index, Character member, GameMapTile tagInTile)
	{
		if (member == null)
		{
			return;
		}

		member.turnNo = index;
		// member가 tagInTile에 있는 상태로 난입하는 것이므로 orgPosition을 변경한다.
		
		RegisterMemeberEvent(member);
		
		member.camp = this;
		members.Insert(index, member);

		// The origin is reset before the tile is assigned and the position snapped, so later
		// returns go to the tag-in tile.
		member.ResetOrgPosition(tagInTile);

		member.assets.tile = tagInTile;
		member.transform.localPosition = Vector3.zero;
		member.assets.ResetPositionOnTile();

		member.TagIn();
		
		if (this.campType == GameCampType.Player0 || this.campType == GameCampType.Opponent0)
		{
			List<Character> intrudedMembers = new List<Character>();
			intrudedMembers.Add(member);
			
			// Both fighting camps give their passives to the newcomer, then its own passives apply
			// and the stage refreshes effects that depend on the environment and on allies' tiles.
			GameStage.instance.playerCamp.IntrudeGame(intrudedMembers);
			GameStage.instance.opponentCamp.IntrudeGame(intrudedMembers);
		}

		member.skills.ApplyPassiveSkill();
		GameStage.instance.UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
		GameStage.instance.UpdatePerAllyStandOnTilePrecondition(this);

		// Player 난입(tag in) 또는 후면 배치 시 임시 auto 무시로 고정되는 현상 수정.
		Player player = member as Player;
		if (player != null)
		{
			// Restores the global auto-play setting on the returning player.
			player.isAutoPlay = GameConfig.instance.isAutoPlay;
		}
	}
	#endregion Tag Implementation
	
	private void ExecuteDirectingScoreUIEvent()
	{
		if (OnGuildRaidScoreDirectingUIEvent != null)
		{
			OnGuildRaidScoreDirectingUIEvent();
		}
	}
	
	/// <summary>
	/// Drops every external subscriber at once; member handlers wired by RegisterMemeberEvent are
	/// not touched.
	/// </summary>
	public void RemoveEvent()
	{
		OnDieMemberEvent = null;
		OnDeadMemberEvent = null;
		OnEndCampTurnEvent = null;
		OnStartTurnOfMemberEvent = null;
		OnGuildRaidScoreDirectingUIEvent = null;
	}
	
	/// <summary>
	/// Counts members by combat type only on the first call; later calls do nothing, so the numbers
	/// reflect the roster at that moment. Combat types outside the five cases are not counted.
	/// </summary>
	public void CountStartType()
	{
		if (!allyTypeCounted)
		{
			foreach (Character member in members)
			{
				switch(member.data.combatType)
				{
				case CombatType.Defense:
					startDefenseTypeCount++;
					break;
				case CombatType.Offense:
					startOffenseTypeCount++;
					break;
				case CombatType.Balance:
					startBalanceTypeCount++;
					break;
				case CombatType.Scope:
					startScopeTypeCount++;
					break;
				case CombatType.Support:
					startSupportTypeCount++;
					break;
				}
			}
			
			allyTypeCounted = true;
		}
	}
	#endregion

}
