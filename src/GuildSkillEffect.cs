/*
 * Implements one guild skill effect in two phases. Action builds a MultiTarget list for the
 * configured side and stores each target's full amount in excuteSkillValue. TakeSkill runs once
 * per animation hit: it splits damage and recovery evenly across hits, and applies buff, debuff
 * and debuff-removal effects on the final hit. Turn-based fields (startTurnNo, remainTurn,
 * affectTurnCount, isRemainTurnInfluence) track how long a buff or debuff lasts. OnEndTurnCamp
 * advances them, and RestoreEffect rebuilds them from a snapshot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuildSkillEffect
{
    /// <summary>
    /// Name of the status visual added to or removed from targets for ReduceDamageOnce.
    /// </summary>
    public const string EffectNameReduceDamageOnce = "ETC_Buff_Immune_00";
    /// <summary>
    /// Name of the status visual added to or removed from targets for DownMoveRange.
    /// </summary>
    public const string EffectNameDownMoveRange = "ETC_DeBuff_NotMove_01";

    public GuildSkillTargetType effectTarget;
    public GuildSkillData data;
    public GuildSkillInfo dataInfo;

    //効果時間関連
    bool _isRemainTurnInflunce = false;
    /// <summary>
    /// Set to affectTurnCount - 1 whenever a hit is applied, and lowered by one on every
    /// OnEndTurnCamp call, so it can go below zero.
    /// </summary>
    int _remainTurn = 0;
    /// <summary>
    /// Turn number when the last hit was applied. IsFinishRemainTurnInflunce measures the effect's
    /// duration from this turn.
    /// </summary>
    byte _startTurnNo = 0;

    /// <summary>
    /// Action replaces this with a newly built list. A reference taken from multiTargetList before
    /// Action no longer reflects the current targets.
    /// </summary>
    protected List<MultiTarget> _multiTargetList = new List<MultiTarget>();
    /// <summary>
    /// Defaults to 1, so remainTurn becomes 0 after a hit unless a caller sets a longer duration.
    /// </summary>
    int _affectTurnCount = 1;

    private GuildSkillEffect() { }	//外部からのコンストラクタ呼び出し防止

    public GuildSkillEffect(GuildSkillTargetType effectTarget, GuildSkillData data, GuildSkillInfo dataInfo)
    {
        this.effectTarget = effectTarget;
        this.data = data;
        this.dataInfo = dataInfo;
    }

    public List<MultiTarget> multiTargetList
    {
        get
        {
            return _multiTargetList;
        }
    }

    // 残りターン影響を与えるかどうか
    public bool isRemainTurnInfluence
    {
        get
        {
            return _isRemainTurnInflunce;
        }
        set
        {
            _isRemainTurnInflunce = value;
        }
    }

    public int affectTurnCount
    {
        get
        {
            return _affectTurnCount;
        }
        set
        {
            _affectTurnCount = value;
        }
    }

    public int remainTurn
    {
        get
        {
            return _remainTurn;
        }
        protected set
        {
            _remainTurn = value;
        }
    }

    public byte startTurnNo
    {
        get
        {
            return _startTurnNo;
        }
        set
        {
            _startTurnNo = value;
        }
    }

    /// <summary>
    /// 指定したTargetが対象になっているMultiTargetDataを取得する.
    /// </summary>
    public MultiTarget GetMultiTarget(Character target)
    {
        // Matches by reference and returns the first entry for that character, or null if there is
        // none.
        for (int index = 0; index < _multiTargetList.Count; index++)
        {
            if (_multiTargetList[index].target == target)
            {
                return _multiTargetList[index];
            }
        }
        return null;
    }
    /// <summary>
    /// 指定したTargetが対象になっているMultiTargetDataをリストから削除して返す.
    /// </summary>
    public MultiTarget RemoveMultiTarget(Character target)
    {
        // Scans from the end and removes only the last entry matching the character; any earlier
        // duplicates stay.
        for (int index = _multiTargetList.Count - 1; index >= 0; index--)
        {
            var multiTargetData = _multiTargetList[index];
            if (multiTargetData.target == target)
            {
                _multiTargetList.RemoveAt(index);
                return multiTargetData;
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the target list, then computes excuteSkillValue for each target. It changes no
    /// stats; that happens in TakeSkill.
    /// </summary>
    internal void Action()
    {
        // A target type outside the three cases leaves the list empty, so every later step for
        // this effect touches nobody.
        _multiTargetList.Clear();
        switch ((GuildSkillTargetType)this.effectTarget)
        {
            case GuildSkillTargetType.MonsterWithoutBoss:	//ボス以外のモンスター
                this._multiTargetList = GetEnemyWithoutBossMultiTargets();
                break;
            case GuildSkillTargetType.Party:	//パーティ
                this._multiTargetList = GetAllyMultiTargets();
                break;
            case GuildSkillTargetType.Boss:		//ボスモンスター
                this._multiTargetList = GetBossMultiTargets();
                break;
        }

        // RemoveDebuff has no case here because its amount is computed in RemoveDebuff at the
        // final hit.
        GuildRaidSkillEffectId nowId = (GuildRaidSkillEffectId)(data.guildSkillEffectId);
        switch (nowId)
        {
            case GuildRaidSkillEffectId.ConstantDamage:	//定数ダメージ
                this.CalculateConstantDamage();
                break;
            case GuildRaidSkillEffectId.RateDamage:	//割合ダメージ
                this.CalculateRateDamage();
                break;
            case GuildRaidSkillEffectId.DownMoveRange:		//移動力低下
                this.CalculateDownMoveRange();
                break;
            case GuildRaidSkillEffectId.RecoverHP:	//HP回復
                this.CalculateRecoverHP();
                break;
            case GuildRaidSkillEffectId.RecoverMP:	//MP回復
                this.CalculateRecoverMP();
                break;
            case GuildRaidSkillEffectId.ReduceDamageOnce:	//被ダメージ減少
                this.CalculateReduceDamageOnce();
                break;
            case GuildRaidSkillEffectId.RemoveDebuff:	//状態異常回復
                //大部分を処理しているのでここで何もしない
                break;
        }
    }

    /// <summary>
    /// 被ダメージ減少の効果計算を行う
    /// </summary>
    private void CalculateReduceDamageOnce()
    {
        // Every target gets the same amount, value01 + value02.
        float powerValue = data.value01 + data.value02;

        foreach (var multiTarget in this._multiTargetList)
        {
            multiTarget.excuteSkillValue = powerValue;
        }
    }

    /// <summary>
    /// 移動力低下の効果量計算を行う
    /// </summary>
    private void CalculateDownMoveRange()
    {
        //効果量を割合計算に変更
        float powerValue = data.value01 + data.value02;
        // Example: value01 10 and value02 5 give 15 / 5 = 3.0 for each target.
        powerValue /= 5f;	//5倍の値の指定になっているので変換する

        foreach (var multiTarget in this._multiTargetList)
        {
            multiTarget.excuteSkillValue = powerValue;
        }
    }

    /// <summary>
    /// MP回復の効果量計算を行う
    /// </summary>
    private void CalculateRecoverMP()
    {
        // The amount depends on each target's own maximum MP.
        foreach (var multiTarget in this._multiTargetList)
        {
            multiTarget.excuteSkillValue = this.GetSkillPowerRecoverMP(multiTarget.target);
        }
    }

    /// <summary>
    /// MP回復量を計算する
    /// </summary>
    private float GetSkillPowerRecoverMP(Character target)
    {
        // value01 + value02 acts as a fraction of maximum MP. For example, 0.2 + 0.1 on a target
        // with 200 max MP gives 60.
        float powerRate = data.value01 + data.value02;
        powerRate = target.stats.maxMp * powerRate;
        return powerRate;
    }

    /// <summary>
    /// HP回復の効果量計算を行う
    /// </summary>
    private void CalculateRecoverHP()
    {
        // The amount depends on each target's own maximum HP.
        foreach (var multiTarget in this._multiTargetList)
        {
            multiTarget.excuteSkillValue = this.GetSkillPowerRecoverHP(multiTarget.target);
        }
    }

    /// <summary>
    /// HP回復量を計算する
    /// </summary>
    private float GetSkillPowerRecoverHP(Character target)
    {
        // value01 + value02 acts as a fraction of maximum HP. For example, 0.25 on a target with
        // 4000 max HP gives 1000.
        float powerRate = data.value01 + data.value02;
        powerRate = target.stats.maxHp * powerRate;
        return powerRate;
    }

    // 割合ダメージ.
    private void CalculateRateDamage()
    {
        // Uses the multiTargetList property, which returns the list Action just built.
        foreach (var multiTarget in multiTargetList)
        {
            multiTarget.excuteSkillValue = GetSkillPowerRate(multiTarget.target);

			// Runs at Action time, before any hit has landed, so such targets switch to battle
			// mode as soon as the skill is cast.
			if (multiTarget.target.specialspawn != null
			&& multiTarget.target.specialspawn.HasActivationDamage)
			{
            	// ダメージ受けた時点で攻撃を開始する
            	multiTarget.target.ai.aistatemode = AIStateMode.Battle;
			}
        }
    }

    // 割合ダメージ値を取得する(直接ダメージを受けた場合はその時点でダメージ量算出)
    private float GetSkillPowerRate(Character target)
    {
        // Damage = floor(maxHp × value01 + value02 × (1 − DR)). Example: 10000 max HP, value01
        // 0.05, value02 200 and DR 0.25 give 500 + 150 = 650.
        float damageRate = 1 - target.stats.CalculateDR(0, null);
        float powerRate = data.value02 * damageRate;
        float maxHpDamagingValue = target.stats.maxHp * data.value01 + powerRate;
        maxHpDamagingValue = UnityEngine.Mathf.Floor(maxHpDamagingValue);
        return maxHpDamagingValue;
    }

    // 定数ダメージ
    private void CalculateConstantDamage()
    {
        // Every target gets the same flat amount, before any split across hits.
        float powerValue = this.GetSkillPowerConstDamage();

        foreach (var multiTarget in multiTargetList)
        {
            multiTarget.excuteSkillValue = powerValue;

			if (multiTarget.target.specialspawn != null
			&& multiTarget.target.specialspawn.HasActivationDamage)
			{
            	// ダメージ受けた時点で攻撃を開始する
            	multiTarget.target.ai.aistatemode = AIStateMode.Battle;
			}
        }
    }

    /// <summary>
    /// スキルによるバフ・デバフを解除し、適用効果を解除する
    /// </summary>
    public void RemoveEffect()
    {
        // Only ReduceDamageOnce and DownMoveRange select a named visual. It removes that visual
        // and refreshes the HUD for each non-null target; it does not clear the list or the turn
        // fields.
        string vfxName = string.Empty;
        // 強制的に解除する
        switch ((GuildRaidSkillEffectId)this.data.guildSkillEffectId)
        {
            case GuildRaidSkillEffectId.ReduceDamageOnce:
                vfxName = GuildSkillEffect.EffectNameReduceDamageOnce;
                break;
            case GuildRaidSkillEffectId.DownMoveRange:
                vfxName = GuildSkillEffect.EffectNameDownMoveRange;
                break;
        }

        foreach (var multiTarget in this.multiTargetList)
        {
            if (multiTarget.target != null)
            {
                // エフェクトを解除
                multiTarget.target.RemoveSkillEffectVFX(vfxName);
                multiTarget.target.assets.hud.UpdateStatusEffect();
            }
        }
    }

    // 定数ダメージ値を取得する
    private float GetSkillPowerConstDamage()
    {
        // Flat amount: the sum of both configured values.
        float powerValue = data.value01 + data.value02;
        return powerValue;
    }

    //ボスモンスターを省いたMultiTargetリストを作成する
    protected List<MultiTarget> GetEnemyWithoutBossMultiTargets()
    {
        // Opponents whose data is not a CreatureDataContainer are excluded, and so are those whose
        // mdata.boss is 100. Dead opponents are not filtered out here.
        List<MultiTarget> multiTargets = new List<MultiTarget>();

        for (int index = 0, indexMax = GameStage.instance.opponentCamp.Count; index < indexMax; index++)
        {
            var opponent = GameStage.instance.opponentCamp[index];
            if (opponent == null)
            {
                continue;
            }

            // This local data shadows the effect's data field inside the loop.
            var data = opponent.data as CreatureDataContainer;
            if (data == null || data.mdata.boss == 100)
            {
                continue;
            }

            //MultiTargetの作成と登録
            var newMultiTarget = new MultiTarget();
            newMultiTarget.target = opponent;
            newMultiTarget.accruedValue = 0f;
            multiTargets.Add(newMultiTarget);
        }

        return multiTargets;
    }

    //ボスモンスターだけのMultiTargetリストを作成する
    protected List<MultiTarget> GetBossMultiTargets()
    {
        // The complement of GetEnemyWithoutBossMultiTargets: only CreatureDataContainer opponents
        // with mdata.boss equal to 100.
        List<MultiTarget> multiTargets = new List<MultiTarget>();

        for (int index = 0, indexMax = GameStage.instance.opponentCamp.Count; index < indexMax; index++)
        {
            var opponent = GameStage.instance.opponentCamp[index];
            if (opponent == null)
            {
                continue;
            }

            var data = opponent.data as CreatureDataContainer;
            if (data == null || data.mdata.boss != 100)
            {
                continue;
            }

            //MultiTargetの作成と登録
            var newMultiTarget = new MultiTarget();
            newMultiTarget.target = opponent;
            newMultiTarget.accruedValue = 0f;
            multiTargets.Add(newMultiTarget);
        }

        return multiTargets;
    }


    /// <summary>
    /// Rebuilds an active effect from a snapshot. It sets the turn fields, looks up each saved
    /// target by data id in the camp matching the saved target type, and re-adds that target's
    /// status visual and HUD update. New entries get only target set, and entries are appended to
    /// the current list.
    /// </summary>
    internal void RestoreEffect(GameSnapShotSystem.InGameSnapInfo.GuildSkillEffectSnapInfo guildSkillIEffectSnapInfo)
    {
        this.isRemainTurnInfluence = true;
        this.affectTurnCount = guildSkillIEffectSnapInfo.affectTurnCount;
        this.remainTurn = guildSkillIEffectSnapInfo.remainTurn;
        this.startTurnNo = guildSkillIEffectSnapInfo.startTurnNo;

        foreach (var multiTargetInfo in guildSkillIEffectSnapInfo.effectTargetList)
        {
            //MultiTarget作成
            MultiTarget newMultiTarget = new MultiTarget();

            //スナップショット用に保持しておいたデータからCharacterを検索する
            Character memberData = null;
            // The camp is chosen from the snapshot's effectTarget, not from this effect's own
            // effectTarget.
            switch ((GuildSkillTargetType)guildSkillIEffectSnapInfo.effectTarget)
            {
                case GuildSkillTargetType.MonsterWithoutBoss:	//ボス以外のモンスター
                case GuildSkillTargetType.Boss:		//ボスモンスター
                    memberData = GameStage.instance.opponentCamp.GetMemberWithDataId(multiTargetInfo.dataId);
                    break;
                case GuildSkillTargetType.Party:	//パーティ
                    memberData = GameStage.instance.playerCamp.GetMemberWithDataId(multiTargetInfo.dataId);
                    break;
            }

            // Saved targets no longer on stage are dropped silently.
            if (memberData != null)
            {
                newMultiTarget.target = memberData;
                string vfxName = string.Empty;
                switch ((GuildRaidSkillEffectId)this.data.guildSkillEffectId)
                {
                    case GuildRaidSkillEffectId.ReduceDamageOnce:
                        vfxName = GuildSkillEffect.EffectNameReduceDamageOnce;
                        break;
                    case GuildRaidSkillEffectId.DownMoveRange:
                        vfxName = GuildSkillEffect.EffectNameDownMoveRange;
                        break;
                }

                memberData.AddSkillEffectVFX(vfxName);
                memberData.assets.hud.UpdateStatusEffect();
                this.multiTargetList.Add(newMultiTarget);
            }
        }

    }

    /// <summary>
    /// Every non-null player camp member becomes a target, with accruedValue reset to 0.
    /// </summary>
    protected List<MultiTarget> GetAllyMultiTargets()
    {
        List<MultiTarget> multiTargets = new List<MultiTarget>();

        for (int i = 0, max = GameStage.instance.playerCamp.Count; i < max; i++)
        {
            var member = GameStage.instance.playerCamp[i];
            if (member == null)
            {
                continue;
            }

            //MultiTargetの作成と登録
            var newMultiTarget = new MultiTarget();
            newMultiTarget.target = member;
            newMultiTarget.accruedValue = 0f;
            multiTargets.Add(newMultiTarget);
        }

        return multiTargets;
    }

    /// <summary>
    /// Dispatches one hit, where hitCount is 0-based and totalHitCount is the number of frame
    /// entries. Damage and recovery are applied on every hit; buffs, debuffs and debuff removal
    /// take effect on the final one.
    /// </summary>
    internal void TakeSkill(int hitCount, int totalHitCount)
    {
        GuildRaidSkillEffectId nowId = (GuildRaidSkillEffectId)(data.guildSkillEffectId);
        switch (nowId)
        {
            case GuildRaidSkillEffectId.ConstantDamage:	//定数ダメージ
            case GuildRaidSkillEffectId.RateDamage:	//割合ダメージ
                this.AddDamage(hitCount, totalHitCount);

                // ギルドレイドスコアアタック開始
                BattleManager.instance.GuildRaidScoreStartTurn();
                break;
            case GuildRaidSkillEffectId.RecoverHP:	//HP回復
                this.RecoverHP(hitCount, totalHitCount);
                break;
            case GuildRaidSkillEffectId.RecoverMP:	//MP回復
                this.RecoverMP(hitCount, totalHitCount);
                break;
            case GuildRaidSkillEffectId.DownMoveRange:		//移動力低下
                this.SetGuildSkillEffectBuffDebuff(hitCount, totalHitCount, GuildSkillEffect.EffectNameDownMoveRange);
                break;
            case GuildRaidSkillEffectId.ReduceDamageOnce:	//被ダメージ減少
                this.SetGuildSkillEffectBuffDebuff(hitCount, totalHitCount, GuildSkillEffect.EffectNameReduceDamageOnce);
                break;
            case GuildRaidSkillEffectId.RemoveDebuff:	//状態異常回復
                this.RemoveDebuff(hitCount, totalHitCount);
                break;
        }
    }

    /// <summary>
    /// ギルドスキルのバフ・デバフ効果の適用を行う
    /// </summary>
    private void SetGuildSkillEffectBuffDebuff(int hitCount, int totalHitCount, string vfxName)
    {
        // Turn fields are refreshed on every hit, so startTurnNo ends up as the turn of the final
        // hit.
        this.startTurnNo = GameStage.instance.currentTurnNo;	//影響を受けるスタートターンを保持

        this.remainTurn = this.affectTurnCount - 1;	//Rubyから値を取得してからセット
        this.isRemainTurnInfluence = true;

        //最終Hitを受けてからの処理(キャラクターのデータへの書き込みは最終HitのMultiTargetを参照しているのでここで全処理しない)
        if ((hitCount + 1) == totalHitCount)
        {
            //Managerへの登録
            GuildSkillManager.instance.PushLordSkillEffect(this);

            // This block runs only on the final hit. With 3 hits, hitCount runs 0, 1, 2, and
            // registration with GuildSkillManager plus the visuals happen at 2.
            foreach (var multiTargetData in this._multiTargetList)
            {
                if (multiTargetData.target == null)
                {
                    continue;
                }

                // Removing before adding keeps one copy of the visual per target even when the
                // effect is reapplied.
                multiTargetData.target.RemoveSkillEffectVFX(vfxName);
                multiTargetData.target.AddSkillEffectVFX(vfxName);
                multiTargetData.target.assets.hud.UpdateStatusEffect();
                GUIManager.instance.uibattleInfo.UpdateBuffDebuffIcon();
            }
        }

        this.ProcessEndLordSkill(hitCount, totalHitCount);
    }

    /// <summary>
    /// デバフ解除効果の適用を行う
    /// </summary>
    private void RemoveDebuff(int hitCount, int totalHitCount)
    {
        // Does nothing before the final hit. Then each target loses up to (int)((value01 +
        // value02) / 5) debuffs; for example, a sum of 12 gives 2.4, which truncates to 2.
        if (hitCount < (totalHitCount - 1))
        {	//最終Hitを受けてからの処理
            return;
        }

        this.startTurnNo = GameStage.instance.currentTurnNo;	//影響を受けるスタートターンを保持

        this.remainTurn = this.affectTurnCount - 1;	//Rubyから値を取得してからセット

        float powerValue = data.value01 + data.value02;
        powerValue /= 5f;	//5倍の値の指定になっているので変換する

        foreach (var multiTargetData in this._multiTargetList)
        {
            if (multiTargetData.target == null)
            {
                continue;
            }

            int removeRecordNum = multiTargetData.target.effects.RemoveEffectsWithNum(StatusEffectContainerType.Debuff, (int)powerValue, true);
        }

        this.ProcessEndLordSkill(hitCount, totalHitCount);
    }

    /// <summary>
    /// Each hit restores that hit's share of the MP amount computed in Action.
    /// </summary>
    private void RecoverMP(int hitCount, int totalHitCount)
    {
        this.startTurnNo = GameStage.instance.currentTurnNo;	//影響を受けるスタートターンを保持

        this.remainTurn = this.affectTurnCount - 1;	//Rubyから値を取得してからセット

        this.CalcMultiTargetHit(hitCount, totalHitCount);
        foreach (var multiTargetData in this._multiTargetList)
        {
            if (multiTargetData.target == null)
            {
                continue;
            }

            float value = multiTargetData.hitValue;

            multiTargetData.target.stats.RecoverMana(value);
        }

        this.ProcessEndLordSkill(hitCount, totalHitCount);
    }


    /// <summary>
    /// Each hit heals that hit's share, with the floored amount recorded in the change cause as a
    /// lord-skill heal.
    /// </summary>
    private void RecoverHP(int hitCount, int totalHitCount)
    {
        this.startTurnNo = GameStage.instance.currentTurnNo;	//影響を受けるスタートターンを保持

        this.remainTurn = this.affectTurnCount - 1;	//Rubyから値を取得してからセット

        this.CalcMultiTargetHit(hitCount, totalHitCount);
        foreach (var multiTargetData in this._multiTargetList)
        {
            if (multiTargetData.target == null)
            {
                continue;
            }

            float value = multiTargetData.hitValue;
            StatChangeSet.Change.Cause nextActionCause = StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, null, StatChangeCauseKind.TakeLordSkill, Mathf.FloorToInt(value), data.guildSkillEffectId);
            multiTargetData.target.stats.Healed(value, nextActionCause, StringTableManager.GetStringByLord(EffectStringVFXType.RecoveryHp));
        }

        this.ProcessEndLordSkill(hitCount, totalHitCount);
    }

    /// <summary>
    /// Each hit deals that hit's share of the damage computed in Action, tagged with the effect id.
    /// </summary>
    private void AddDamage(int hitCount, int totalHitCount)
    {
        this.startTurnNo = GameStage.instance.currentTurnNo;	//影響を受けるスタートターンを保持

        this.remainTurn = this.affectTurnCount - 1;	//Rubyから値を取得してからセット

        this.CalcMultiTargetHit(hitCount, totalHitCount);
        foreach (var multiTargetData in this._multiTargetList)
        {
            if (multiTargetData.target == null)
            {
                continue;
            }

            multiTargetData.target.stats.DamagedByLord(data.guildSkillEffectId, multiTargetData.hitValue, StringTableManager.GetStringByLord(EffectStringVFXType.DotDamage));
        }

        this.ProcessEndLordSkill(hitCount, totalHitCount);
    }

    protected void ProcessEndLordSkill(int hitCount, int totalHitCount)
    {
        if ((hitCount + 1) < totalHitCount)
        {	//最終Hitを受けてからの処理
            return;
        }

    }

    /// <summary>
    /// 各MultiTargetの各Hit時の効果量を計算し、MultiTargetDataに加算していく
    /// </summary>
    /// <param name="hitCount"></param>
    /// <param name="totalHitCount"></param>
    protected void CalcMultiTargetHit(int hitCount, int totalHitCount)
    {
        // Splits each target's excuteSkillValue into floored equal shares and tops up the final
        // hit with any remainder. Example: 100 over 3 hits gives 33, 33 and then 33 + (100 − 99) =
        // 34, a total of 100. It must run before the apply loop in each caller, which reads
        // hitValue.
        var isFinHit = false;
        if ((hitCount + 1) >= totalHitCount)
        {	//最終Hit
            isFinHit = true;
        }

        foreach (var multiTargetData in _multiTargetList)
        {
            multiTargetData.hitValue = UnityEngine.Mathf.Floor(multiTargetData.excuteSkillValue / totalHitCount);	//効果量を等分する
            // accruedValue must start at 0 (the target builders set that) for the final-hit top-up
            // to be correct.
            multiTargetData.accruedValue += multiTargetData.hitValue;	//適応済み効果量を加算

            if (isFinHit == false)
            {	//最終Hit以外
                continue;
            }

            // Only a shortfall is added. If flooring never loses anything, the final hit equals
            // the others.
            if (multiTargetData.excuteSkillValue > multiTargetData.accruedValue)
            {	//実行予定量 > 適応済み量の場合
                //正確な実行量を使用する
                multiTargetData.hitValue += (multiTargetData.excuteSkillValue - multiTargetData.accruedValue);
            }
        }
    }

    /// <summary>
    /// ターンを進めて残りターンを消化していく
    /// </summary>
    // 相手ターンの終わりに１回だけ呼ぶように注意！
    protected bool IsFinishRemainTurnInflunce(GameCampType campType, int turnNo)
    {
        // Reports whether a duration-based effect has run its course; it does so only on System0
        // turn ends.
        if (campType != GameCampType.System0)
        {	//味方側ターンでスキルにより残りターンが進むことはない
            return false;
        }

        // Ends once turnNo − startTurnNo reaches affectTurnCount. Example: start 4 and count 2
        // keep the effect at turn 5 (difference 1) and end it at turn 6 (difference 2). It then
        // clears isRemainTurnInfluence.
        if (this._affectTurnCount > (turnNo - this.startTurnNo))
        {	//指定ターン数に達していない
            return false;
        }

        this._isRemainTurnInflunce = false;
        return true;
    }

    /// <summary>
    /// Called by GuildSkill only for System0 turn ends.
    /// </summary>
    internal void OnEndTurnCamp(GameCampType campType, int turnNo)
    {
        //残りターンの効果が残っていなくても呼んでおく
        this.remainTurn = this.remainTurn - 1;

        // remainTurn has already been lowered for every effect type before this switch runs.
        GuildRaidSkillEffectId nowId = (GuildRaidSkillEffectId)(data.guildSkillEffectId);
        switch (nowId)
        {
            case GuildRaidSkillEffectId.ConstantDamage:	//定数ダメージ
            case GuildRaidSkillEffectId.RateDamage:	//割合ダメージ
            case GuildRaidSkillEffectId.ReduceDamageOnce:	//被ダメージ減少
            case GuildRaidSkillEffectId.RecoverHP:	//HP回復
            case GuildRaidSkillEffectId.RecoverMP:	//MP回復
            case GuildRaidSkillEffectId.RemoveDebuff:	//状態異常回復
                break;
            case GuildRaidSkillEffectId.DownMoveRange:		//移動力低下
                // Only DownMoveRange can clear isRemainTurnInfluence here, and the returned flag
                // is not used.
                this.IsFinishRemainTurnInflunce(campType, turnNo);
                break;
        }
    }
}
