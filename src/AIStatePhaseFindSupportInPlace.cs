/*
 * Picks an ally to receive a support skill that can be cast from where the caster stands now,
 * without moving first. Execute resets the per-run state, then SupportFindTarget fills two shared
 * AIManager lists: boss-tagged members and the members nearest by path. It then walks the skill
 * slots from firstDepth down to lastDepth and scores every candidate that needs the current skill
 * into findBossTargetData or findTargetData. The caster's asset tile is backed up before the scan
 * and rolled back after it. A boss pick beats a near pick, and the winner is widened toward the
 * aim point that covers the most allies before being handed to the AI as a move-and-skill order.
 */
using UnityEngine;

/// --------------------------------------------------
/// <summary>
/// AI 상태 최종 단계 
/// 지형 내에서 보조스킬 대상찾기. 
/// 쿨타임 있는 상태만. 디버프 리무브 처럼 당장 명시적으로 사용해야하는 상황
/// </summary>
/// --------------------------------------------------

public class AIStatePhaseFindSupportInPlace : AIStatePhaseState {

        /// <summary>
        /// owner and ai are set at the start of each Execute; every other method reads them, so
        /// none of them can be called before Execute.
        /// </summary>
        protected Character owner;
        protected CharactersAI ai;


        /// <summary>
        /// Skill slot under test in the depth loop; CompareFindTargetStep stores it with a pick so
        /// the winning slot can be reselected later.
        /// </summary>
        protected int supportskillIdx;
        protected Skill executeSkill;
        private SupportType supportType;

        /// <summary>
        /// The depth loop counts down from firstDepth to lastDepth inclusive, so firstDepth must be
        /// at least lastDepth or no skill is tried.
        /// </summary>
        protected int firstDepth;
        protected int lastDepth;

        /// <summary>
        /// Stays MaxNum until InitData copies the owner's camp type.
        /// </summary>
        protected GameCampType campType = GameCampType.MaxNum;
        protected Camp ourCamp;

        /// <summary>
        /// Two result holders: one for boss-list picks and one for near-list picks. A lockOnCount
        /// of 0 is treated as empty, both when scoring and when choosing the final order.
        /// </summary>
        protected AISlectTargetWithSkill findTargetData = new AISlectTargetWithSkill();
        protected AISlectTargetWithSkill findBossTargetData = new AISlectTargetWithSkill();

        /// <summary>
        /// Origin tile; CompareFindTargetStep measures the target's distance from it.
        /// </summary>
        protected GameMapTile orgCharacterTile;

        public AIStatePhaseFindSupportInPlace(int firstDp, int lastDp,  Camp ourcamp) {
            firstDepth = firstDp;
            lastDepth = lastDp;
            ourCamp = ourcamp;
        }

        public override void InitController(AIStatePhaseController ctrl) {
            base.InitController(ctrl);
        }

        public override void SetState(AIStatePhaseInterface state) {
        }

        public override bool IsExecuted() {
            return base.IsExecuted();
        }

        private void InitData() {
            owner = ai.owner;
            campType = owner.camp.campType;
            // Uses orgPositionTile when it matches the tile the owner stands on, otherwise the
            // current tile, so the result always sits at the owner's present position.
            orgCharacterTile = (owner.orgPositionTile.IsEqualTile(owner.assets.tile)) ? owner.orgPositionTile : owner.assets.tile;
            // Fresh holders each run keep the previous turn's pick from winning again.
            findTargetData = new AISlectTargetWithSkill();
            findBossTargetData = new AISlectTargetWithSkill();
        }

        public override void Execute(CharactersAI getAi) {
            ai = getAi;
            // ai must be assigned first because InitData reads ai.owner.
            InitData();

            //max depth 스킬이 발동되지 않아도, 이동 및 스킬 발동 시도 시도 
            GameMapTile enablTile = owner.assets.tile;
            // Only sets IsActed to true; a failed search leaves it at whatever it held before.
            if (SupportFindTarget(enablTile, ourCamp)) {
                IsActed = true;
            }
        }

        protected void SortNearDistanceCamp(GameMapTile currentOrgTile, ref BetterList<Character> camp) {
            if (camp.size > 0) {
                // Sorts in place, nearest first, by GetDistance from currentOrgTile. Lists holding
                // one member or none are left as they are.
                camp.Sort((tA, tB) => currentOrgTile.GetDistance(tA.assets.tile).CompareTo(currentOrgTile.GetDistance(tB.assets.tile)));
            }
        }

        /// <summary>
        /// Returns whether the target actually needs this kind of support. The rate thresholds are
        /// inclusive: hp 70/100 = 0.7 passes, 80/100 = 0.8 is rejected, and the MP check works the
        /// same way. RemoveDebuff requires a debuff to be present. Support types not listed always
        /// pass.
        /// </summary>
        protected virtual bool IsUseSupportSkillState(Character tergetmember, Skill ownerSkill) {
            switch (supportType) {
                case SupportType.Heal:
                    float hpRate = (float)tergetmember.stats.hp / (float)tergetmember.stats.maxHp;
                    if (hpRate > 0.7f) {
                        return false;
                    }
                    break;
                case SupportType.RecoveryMp:
                    float mpRate = (float)tergetmember.stats.mp / (float)tergetmember.stats.maxMp;
                    if (mpRate > 0.7f) {
                        return false;
                    }
                    break;
                case SupportType.RemoveDebuff:
                    if (!(tergetmember.effects.HasStatusEffect(StatusEffectType.Debuff)))
                        return false;
                    break;
                case SupportType.None:
                // None and Other pass only when the target does not already carry an effect with
                // the same buff id as this skill.
                case SupportType.Other:
                    if (tergetmember.effects.HasEqualBuffEffectId(ownerSkill))
                        return false;
                    break;
            }
            return true;
        }

        /// <summary>
        /// 같은 보조스킬중에서 캐스팅이 모두 빈 스킬은 남기고, 사용가능하면 쓴다. 
        /// </summary>
        protected bool IsEnableSupportSkill() {
            // The current skill must be castable now and must target allies; the depth loop relies
            // on this to skip attack skills in the same range.
            if (!executeSkill.IsCastable() || !executeSkill.IsTargetTypeAlly()) {
                return false;
            }
            return true;
        }

        //step 1  건내줄때 맵 전체를 돌면서 찾는경우도 있고, 단계별로 찾는 경우도 있다.
        protected virtual bool SupportFindTarget(GameMapTile casterTile, Camp ourTeam) {
            GameMapTile orgCharacterTile = (owner.orgPositionTile.IsEqualTile(owner.assets.tile)) ? owner.orgPositionTile : owner.assets.tile;
            //step 2  1차로 이동없이 할 수 있는지 조사. depth만큼은 직성에서 할당된 체크

            SetGatherTargetsInCamp(ourTeam, orgCharacterTile);

            // FindEnableTarget turns the caster's asset toward each candidate, so the asset tile
            // is saved here and restored after every skill has been tried.
            ai.BackUpAssetTile();
            //DepthStep
            for (int skillDepthCtrl = firstDepth; skillDepthCtrl >= lastDepth; --skillDepthCtrl) {
                supportskillIdx = skillDepthCtrl;
                owner.skills.SelectSkill(skillDepthCtrl);
                executeSkill = owner.skills.currentSkill;

                // IsUseSupportSkillState reads this value to decide what a target must lack.
                supportType = executeSkill.GetSupportSkill();


                // The result does not end the loop: every slot in range is tried, and the picks
                // build up across skills in the two holders.
                if (!EnableMovSupportFindTile(casterTile)) {
                    continue;
                }
            }

            ai.RollBackAssetTile();
 
            //힐 스킬과 같은 딜찬스를 위해 보스(앵그로)대상 우선 행
            if (findBossTargetData.lockOnCount > 0) {
                // May replace the target with another camp member whose aim covers more allies
                // from the same tile.
                SearchingManyTargetsCenterOfFindTarget(ref findBossTargetData, ourCamp);
                ai.SetMoveTileSkillAIState(findBossTargetData.toTile, findBossTargetData.target, findBossTargetData.useSkillIdx);
                return true;
            } 
            else {
                if (findTargetData.lockOnCount > 0) {
                    SearchingManyTargetsCenterOfFindTarget(ref findTargetData, ourCamp);
                    ai.SetMoveTileSkillAIState(findTargetData.toTile, findTargetData.target, findTargetData.useSkillIdx);
                    return true;
                }
            }
            return false;
        }

        protected virtual bool EnableMovSupportFindTile(GameMapTile casterTile) {
            if (!IsEnableSupportSkill()) {
                return false;
            }

            AIManager aiMgr = AIManager.instance;
            BetterList<Character> searchingTargets = aiMgr.targetAgroMembers;
            // The boss list is searched first. If any boss candidate qualifies, the near list is
            // not searched for this skill.
            if (FindTargetInCamp(searchingTargets, executeSkill, casterTile, SupportPrioritySelect.Boss)) {
                return true;
            }
            searchingTargets = aiMgr.targetNearDisMembers;
            if (FindTargetInCamp(searchingTargets, executeSkill, casterTile, SupportPrioritySelect.Near)) {
                return true;
            }

            return false;
        }

        protected virtual bool FindTargetInCamp(BetterList<Character> camp, Skill ownerskill, GameMapTile casterTile, SupportPrioritySelect supportPriority) {
            bool searchingFind = false;
            // Does not stop at the first match; every member is scored, so the holder ends up with
            // the best one.
            foreach (Character target in camp) {
                if (!FindEnableTarget(target, casterTile, supportPriority)) {
                    continue;
                }
                searchingFind = true;
            }
            return searchingFind;
        }

        protected virtual bool FindEnableTarget(Character target, GameMapTile casterTile, SupportPrioritySelect findTargetType) {
            GameMapTile targetTile = target.assets.tile;
            // Faces the caster's asset toward the target before the range checks; the caller
            // restores the asset afterwards.
            ai.LookAssetTarget(targetTile);

            if (!IsUseSupportSkillState(target, executeSkill)) {
                return false;
            }

            if (!executeSkill.IsCastableTo(owner, casterTile, targetTile)) {
                return false;
            }

            // The count returned here is passed on as cmpCount; CompareFindTargetStep uses it as
            // the last tie-break against the stored lockOnCount.
            int sameCount = ai.CollectCastableTilesBySkillTarget(casterTile, target, executeSkill, owner.camp.campType);

            switch (findTargetType) {
                case SupportPrioritySelect.Boss: 
                    CompareFindTargetStep(ref findBossTargetData, target, casterTile, sameCount);      
                    break;
                case SupportPrioritySelect.Near: 
                    CompareFindTargetStep(ref findTargetData, target, casterTile, sameCount);      
                    break;
            }      

            return true;
        }

        /// <summary>
        /// Clears and refills the two shared AIManager lists. Boss-tagged members always go into
        /// the agro list. The near list keeps at most sameCampCountWithTootAgro members, ranked by
        /// distance from currentTile.
        /// </summary>
        protected virtual void SetGatherTargetsInCamp(Camp ourCamp, GameMapTile currentTile) {

            BetterList<Character> mids = AIManager.instance.targetNearDisMembers;
            BetterList<Character> supportagro = AIManager.instance.targetAgroMembers;
            mids.Clear();
            supportagro.Clear();

            int minDistance = int.MaxValue;

            GameMapTileWithDistance findPortalTiles;

            GameMapTile angrotileCamp = currentTile;

            // The default cap is 6. With a single support skill the cap becomes the camp size, so
            // every reachable member is kept.
            int sameCampCountWithTootAgro = 6;
            if (IsOnlyOneSupportSkill()) {
                sameCampCountWithTootAgro = ourCamp.Count;
            }
 
            foreach (Character member in ourCamp) {

                if (ai.IsSkipOpponent(member)) {
                    continue;
				}

                //TagName 처럼 자원을 별도로 선정해줘야할 경우?  유저입장에서 불편함이있을 수 있다. 
                //이경우 우선순위 처럼 rate로 줄 수 있게, 따로 제어해줄 준비해놓자.                

                if (member.gametag.IsEqualTagName("Boss")) {
 
                    supportagro.Add(member);
                }

                // Path distance through portals. A null result means the member is unreachable and
                // is left out of the near list, though a boss has already been added to the agro
                // list.
                findPortalTiles = AIManager.instance.FindPathPortalWithDistance(angrotileCamp, member.assets.tile, owner, false);

                if (findPortalTiles == null) {
                    continue;
                }

                // A member at or below the smallest path distance seen so far is always added;
                // when that pushes the list past the cap, it is sorted by straight distance and
                // the farthest is dropped. Other members fill the list until the cap is reached,
                // and after that each new one is added, sorted and possibly dropped again.
                if (minDistance >= findPortalTiles.totalDistance) {
                    minDistance = findPortalTiles.totalDistance;
                    mids.Add(member);               

                    if (mids.size > sameCampCountWithTootAgro) {
                        SortNearDistanceCamp(currentTile, ref mids);
                        mids.RemoveAt(mids.size - 1);
                    }
                }
                else if (mids.size < sameCampCountWithTootAgro) {
                    mids.Add(member);
                }
                else {
                    mids.Add(member);
                    SortNearDistanceCamp(currentTile, ref mids);
                    mids.RemoveAt(mids.size - 1);
                }
            }

            //find olny camp index
            if (mids.size <= 0) {//이 부분을 보고, 자원이 필요한 AI state를 만들면되겠다. 
                // Fallback when nobody was reachable by path. minDistance is not lowered inside
                // this loop, so every member that is not skipped is added and the list is trimmed
                // to the cap by sort-and-drop.
                minDistance = int.MaxValue;
                foreach (Character member in ourCamp) {
                    if (ai.IsSkipOpponent(member))
                        continue;
                    int tempManhanton = angrotileCamp.GetDistance(member.assets.tile);
                    if (minDistance <= tempManhanton) {
                        continue;
                    }
                    mids.Add(member);
                    if (mids.size > sameCampCountWithTootAgro) {
                        SortNearDistanceCamp(currentTile, ref mids);
                        mids.RemoveAt(mids.size - 1);
                    }
                }                
            }

            // Final nearest-first order, which is the order the near list is searched in.
            SortNearDistanceCamp(currentTile, ref mids);
        }
 
        /// <summary>
        /// Replaces the stored pick in priority order: lower hp rate first, then lower absolute hp,
        /// then shorter distance from the origin tile, then a higher cmpCount. Example: stored 0.5
        /// rate at 50 hp; a new 0.5 rate at 40 hp replaces it. An empty holder takes the first
        /// candidate. The summed distance is passed on but is not compared here.
        /// </summary>
        protected virtual void CompareFindTargetStep(ref AISlectTargetWithSkill AiTargetData, Character target, GameMapTile casterTile, int cmpCount) {
            GameMapTile targetTile = target.assets.tile;
            int cmpTargetOrgTileDis = orgCharacterTile.GetDistance(targetTile);
            int cmpSumTargetOrgTileDis = casterTile.GetDistance(orgCharacterTile) + casterTile.GetDistance(targetTile);
        
            int hpAbsolute = target.stats.hp;
			float hpRate = ((float)hpAbsolute) / ((float)target.stats.maxHp);


            if (AiTargetData.lockOnCount == 0) {
                AiTargetData.SetupTargetSupportDataInfo(target, casterTile, hpRate, hpAbsolute, cmpCount, cmpTargetOrgTileDis, cmpSumTargetOrgTileDis, supportskillIdx);
            }
            else {
                if (hpRate < AiTargetData.hpRate) {
                    AiTargetData.SetupTargetSupportDataInfo(target, casterTile, hpRate, hpAbsolute, cmpCount, cmpTargetOrgTileDis, cmpSumTargetOrgTileDis, supportskillIdx);
                }
                else if (hpRate == AiTargetData.hpRate) {
                    if (hpAbsolute < AiTargetData.absoulteHp) {
                        AiTargetData.SetupTargetSupportDataInfo(target, casterTile, hpRate, hpAbsolute, cmpCount, cmpTargetOrgTileDis, cmpSumTargetOrgTileDis, supportskillIdx);
                    }     
                    else if (hpAbsolute == AiTargetData.absoulteHp) {
                        if (cmpTargetOrgTileDis < AiTargetData.nearTargetDis) {
                            AiTargetData.SetupTargetSupportDataInfo(target, casterTile, hpRate, hpAbsolute, cmpCount, cmpTargetOrgTileDis, cmpSumTargetOrgTileDis, supportskillIdx);
                        }
                        else if (cmpTargetOrgTileDis == AiTargetData.nearTargetDis) {
                            if (cmpCount > AiTargetData.lockOnCount) {
                                AiTargetData.SetupTargetSupportDataInfo(target, casterTile, hpRate, hpAbsolute, cmpCount, cmpTargetOrgTileDis, cmpSumTargetOrgTileDis, supportskillIdx);
                            }
                        }
                    }
                }
            }
        }

        protected  virtual bool IsOnlyOneSupportSkill() {
            // Delegates the check to the owner's skill set.
            if (owner.skills.IsOnlyOneSupportSkill()) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// From the chosen toTile, tries every other camp member as an alternative aim point. Only
        /// a strictly higher count than the current lockOnCount replaces the target. Example:
        /// lockOnCount 2 and member X yields 3, so the target becomes X with a count of 3. If no
        /// member does better, the holder is left unchanged.
        /// </summary>
        protected void SearchingManyTargetsCenterOfFindTarget(ref AISlectTargetWithSkill selectAIInfo, Camp camp) {
            GameCampType campType = owner.camp.campType;
            int maxCount = selectAIInfo.lockOnCount;
            Character newTarget = null;

            int getCount = 0;

            // The winner's slot is reselected because the depth loop left a different slot
            // selected.
            owner.skills.SelectSkill(selectAIInfo.useSkillIdx);
            executeSkill = owner.skills.currentSkill;

            ai.BackUpAssetTile();
            // The asset is moved to the planned tile for the counts and restored afterwards.
            ai.ChangeAssetTile(selectAIInfo.toTile);
            foreach (Character character in camp) {
                if (character == selectAIInfo.target) {
                    continue;
                }
                getCount = ai.CollectCastableTilesBySkillTarget(selectAIInfo.toTile, character, selectAIInfo.target, executeSkill, campType);
                
                if (getCount > maxCount) {
                    maxCount = getCount;
                    newTarget = character;
                }
            }
            ai.RollBackAssetTile();

            if (selectAIInfo.lockOnCount == maxCount) {
                return;
            }
            selectAIInfo.lockOnCount = maxCount;
            selectAIInfo.target = newTarget;
        }
    }
