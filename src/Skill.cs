using System;
using UnityEngine;

public class Skill : SkillBase
{
    public Skill(Character owner, SkillData skilldata, int rootSkillId = Global.InvalidValue, SkillFromType skillFromType = SkillFromType.Character)
        :base(owner, skilldata, rootSkillId, skillFromType)
    {
        if(Global.IsInvalidValue(data.cooltime))
        {
#if UNITY_EDITOR
        if(rootSkillId == -1)
        {
            GameLogicUtil.ShowConfirm("Invalid cool time in skill. skillId=" + data.skillId);                    
        }
#endif
            data.cooltime = 0;
        }
    }
    
    private byte remainCooltime { get; set; }
    
    public int neededHp
    {
        get
        {
            float needCost = (IsEqualNeededPointType(SkillNeededPointType.HP) || IsEqualNeededPointType(SkillNeededPointType.Both)) ? data.useParameter : 0;
            // 코스트 감소 포텐셜에 영향을 받는 코스트 
            float stepPathCost = owner.stats.castPointRate;
            return (int)(needCost * stepPathCost);
        }
    }
    
    public int neededMp
    {
        get
        {
            float needCost = (IsEqualNeededPointType(SkillNeededPointType.MP) || IsEqualNeededPointType(SkillNeededPointType.Both)) ? data.useParameter : 0;
            needCost += SkillLevelTableManager.instance.GetSkillCastExtraCost(triggerSkillId, level, (SkillNeededPointType)data.useParameterKind);
            
            // 코스트 감소 포텐셜에 영향을 받는 코스트 
            float stepPathCost = owner.stats.castPointRate;
            int needCostLast = (int)(needCost * stepPathCost);
            int reduceSkillMPConst = (int)owner.data.GetPotentialValue(PotentialType.ReduceSkillMPConst);

            int reduceSkillMPRate = Mathf.FloorToInt(needCostLast * owner.data.GetPotentialValue(PotentialType.ReduceSkillMPRate));
            int reduceEquipSkillMPConst = (int)owner.data.GetEquipmentPotentialValue(PotentialType.ReduceSkillMPConst);
            int reduceEquipSkillMPRate = Mathf.FloorToInt(needCostLast * owner.data.GetEquipmentPotentialValue(PotentialType.ReduceSkillMPRate));

            needCostLast -= (reduceSkillMPConst + reduceSkillMPRate);
            needCostLast -= (reduceEquipSkillMPConst + reduceEquipSkillMPRate);
            
            return needCostLast;
        }
    }
    
    public bool IsNotEnoughMp
    {
        get
        {
            // 캐스팅 mp코스트 검사
            if(owner.stats.mp < neededMp)
            {
                return true;
            }
            
            return false;
        }
    }
    
    public bool IsNotEnoughHp
    {
        get
        {
            // 캐스팅 hp코스트 검사
            if(owner.stats.hp < neededHp)
            {
                return true;
            }
            
            return false;
        }
    }

    public bool IsEqualNeededPointType(SkillNeededPointType pointType)
    {
        return data.useParameterKind == (byte)pointType;
    }
    
    public bool IsCastable(bool isCheckCastCosts = true, bool isCheckActableState = true, GameLogObject log = null)
    {
        bool isWarmUp = isCheckCastCosts ? remainCooltime <= 0 : true;
        
        bool isEnoughPoint = (owner != default(Character) && isCheckCastCosts) 
            ? owner.stats.hp >= neededHp && owner.stats.mp >= neededMp
            : true;
        
        bool isActableState = (owner != default(Character) && isCheckActableState) 
            ? !(owner.effects.HasTakableEffect(SkillEffectType.Stun, StatusEffectContainerType.All)
                || owner.effects.HasTakableEffect(SkillEffectType.Freeze, StatusEffectContainerType.All)
                || owner.effects.HasTakableEffect(SkillEffectType.StopActive, StatusEffectContainerType.All)
                || owner.effects.HasTakableEffect(SkillEffectType.Hypnosis, StatusEffectContainerType.All)
               )
            : true;
            
        if(log != null)
        {
            GameLogObject.Log
            (
                log,
                string.Format(
                    "isWarmUp : {0}, isEnoughPoint : {1}, isActableState : {2}, owner : {3}, skill : {4}",
                    isWarmUp, isEnoughPoint, isActableState, (owner != null && !owner.Destroyed ? owner.name : "null"), data.skillName
                )
            );
        }
        
        return isWarmUp && isEnoughPoint && isActableState;
    }
    
    public bool IsCastableRange(GameMapTile targetTile)
    {
        return IsInRange(owner, owner.assets.tile, targetTile, (RangeType)data.skillRangeType, data.range);
    }
    
    public bool IsAffectableRange(Character caster, GameMapTile castingTile, GameMapTile affectedTile)
    {
        //범위가 아니라 지정이면... 캐스팅 시전타겟과 이팩트 타겟이 다르다.
        return IsInRange(caster, castingTile, affectedTile, (RangeType)data.skillEffectRangeType, data.skillEffectRange);
    }

    static bool IsInRange(Character caster, GameMapTile castingTile, GameMapTile targetTile, RangeType rangeType, byte range)
    {
        if (null == castingTile || null == targetTile)
        {
            return false;
        }
        
        if( Global.IsInvalidValue(range))
        {
            return false;
        }
        
        switch(rangeType)
        {
        case RangeType.Normal:
        case RangeType.Normal_Self:
        // normal 인 경우, normal self는 스킬데이터에서 거의 사용되지 않기 때문에, 추후 풍성하게 사용하려면 캐릭터의 방향에 따라서 스킬을 사용할 수 있도록 하면됨.
            return castingTile.GetDistance(targetTile) <= range;
        case RangeType.Square:
        case RangeType.Square_Self:
            return IsInSqureRange(caster, castingTile, targetTile, rangeType, range);
        case RangeType.All:
            return true;
        case RangeType.Vertical:
            return castingTile.indexZ == targetTile.indexZ;
        case RangeType.Horizontal:
            return castingTile.indexX == targetTile.indexX;
        case RangeType.Cross:
        case RangeType.Cross_Self:
            return (castingTile.indexZ == targetTile.indexZ || castingTile.indexX == targetTile.indexX) && castingTile.GetDistance(targetTile) <= range;
        case RangeType.Sector:
            if(IsSector(caster.assets.direction, caster, castingTile, targetTile, range))
            {
                return true;
            }
            
            return false;
            
        case RangeType.Piercing1:
            if((int)caster.assets.angle % 90 == 0)
            {
                range *= 2;
            }
            
            return (targetTile.GetAngleFromFront(caster) == 0) && (targetTile.GetDistanceFromFront(caster) <= range);
            
        case RangeType.Piercing1_Self:
        {
            int angle = targetTile.GetAngleFromFront(caster);
            return ((angle == 0) || (angle == 180)) && (targetTile.GetDistanceFromFront(caster) <= range);
        }
        case RangeType.Piercing3:
            if(IsDiagonalDirection(caster.assets.direction))
            {
                range *= 2;
                
                GameMapTile tile = castingTile;
                while(null != tile)
                {
                    int distance = tile.indexZ == targetTile.indexZ ? (tile.indexX - targetTile.indexX) : tile.indexX == targetTile.indexX ? (tile.indexZ - targetTile.indexZ) : int.MaxValue;
                    if(Mathf.Abs(distance) <= 1
                        && targetTile.GetAngleFromFront(caster) <= 45 
                        && targetTile.GetDistanceFromFront(caster) <= range)
                    {
                        return true;
                    }

                    int indexZ = DirectionType.Front == caster.assets.direction || DirectionType.Right == caster.assets.direction ? tile.indexZ - 1 : tile.indexZ + 1;
                    int indexX = DirectionType.Front == caster.assets.direction || DirectionType.Left == caster.assets.direction ? tile.indexX - 1 : tile.indexX + 1;
                    tile = GameStage.currentMap[tile.indexY, indexZ, indexX];
                }
            }
            else
            {
                return IsPiercing3(caster, castingTile, targetTile, range);
            }
            break;
            
        case RangeType.Piercing3_Self:
        {
            if(castingTile.IsEqualTile(targetTile))
            {
                return true;
            }

            bool isReverse = true;
            if(caster.assets.direction == DirectionType.FrontRight || caster.assets.direction == DirectionType.BackLeft)
            {
                isReverse = false;
            }
            
            int indexZ = isReverse ? targetTile.indexZ : castingTile.indexZ;
            int indexX = isReverse ? castingTile.indexX : targetTile.indexX;
            int indexY = castingTile.indexY;
            
            int angle = Mathf.Abs(castingTile.GetAngleFromFront(indexX, indexZ, 45.0f));
            if((angle == 0) || (angle == 90) || (angle == 180)) // 90도
            {
                int distance = castingTile.GetDistance(indexY, indexZ, indexX);
                if(distance > 1)
                {
                    return false;
                }
            }
            
            if(isReverse)
            {
                if(castingTile.indexX == targetTile.indexX)
                {
                    return false;
                }
            }
            else
            {
                if(castingTile.indexZ == targetTile.indexZ)
                {
                    return false;
                }
            }           
            
            if(targetTile.GetDistanceFromFront(caster) > range)
            {
                return false;
            }
            return true;
        }
        
        case RangeType.Piercing5:   
            int horizontalAngle = targetTile.GetAngleFromFront(caster);
            if(horizontalAngle > 75)
            {
                return false;
            }
            
            int frontDistance = targetTile.GetDistanceFromFront(caster);
            int sideDistance = targetTile.GetDistanceFromSide(caster);
            int sideRange = 2;
            if(frontDistance > range || sideDistance > sideRange)
            {
                return false;
            }           
            return true;
        
        case RangeType.Bearing:
        case RangeType.Bearing_Self:
        {
            if(IsInSqureRange(caster, castingTile, targetTile, rangeType, range) == false)
            {
                return false;
            }
            
            int angle = castingTile.GetAngleFromFront(targetTile.indexX, targetTile.indexZ, 45.0f);
            if((angle == 0) || (angle == 45) || (angle == 90) || (angle == 135) || (angle == 180)) // 직선
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        case RangeType.XCross:
        case RangeType.XCross_Self:
        {
            if(IsInSqureRange(caster, castingTile, targetTile, rangeType, range) == false)
            {
                return false;
            }
            
            if(targetTile.IsEqualTile(castingTile))
            {
                return true;
            }
            
            int angle = targetTile.GetAngleFromFront(castingTile.indexX, castingTile.indexZ, 45);
            if((angle == 135) || (angle == 45)) // 직선
            {
                if((angle != 0) && (angle != 90)) 
                {
                    return true;
                }
            }
            break;
        }
        
        case RangeType.Piercing1_Cross_Self:
            if(IsDiagonalDirection(caster.assets.direction))
            {
                range *= 2;
            }
            if(targetTile.GetDistanceFromFront(caster) > range)
            {
                return false;
            }
            
            if(targetTile.IsTileFromFront(castingTile, caster.assets.direction))
            {
                return true;
            }
            
            return false;
        }            
        return false;
    }
    
    static bool IsDiagonalDirection(DirectionType type)
    {
        if( DirectionType.Front == type || DirectionType.Right == type || DirectionType.Left == type || DirectionType.Back == type)
        {
            return true;
        }
        return false;
    }
    
    static bool IsStraightDirection(DirectionType type)
    {
        if( DirectionType.FrontRight == type || DirectionType.FrontLeft == type || DirectionType.BackLeft == type || DirectionType.BackRight == type)
        {
            return true;
        }
        return false;
    }
    
    static bool IsSector(DirectionType type, Character caster, GameMapTile castingTile, GameMapTile targetTile, int range)
    {
        if(castingTile.IsEqualTile(targetTile))
        {
            return true;
        }
        
        // 대각선형
        if(IsDiagonalDirection(type))
        {
            range += 2;
            int distance = targetTile.GetDistanceFromFront(caster);
            if(distance > range)
            {
                return false;
            }
            switch(type)
            {
                case DirectionType.Left:
                    if((castingTile.indexZ >= targetTile.indexZ) || (targetTile.indexX >= castingTile.indexX))
                    {
                        return false;
                    }
                    break;
                
                case DirectionType.Back:
                    if(castingTile.indexZ >= targetTile.indexZ || targetTile.indexX <= castingTile.indexX)
                    {
                        return false;
                    }
                    break;
    
                case DirectionType.Front:
                    if(castingTile.indexZ <= targetTile.indexZ || castingTile.indexX <= targetTile.indexX)
                    {
                        return false;
                    }
                    break;
                
                case DirectionType.Right:
                    if(castingTile.indexZ <= targetTile.indexZ || targetTile.indexX <= castingTile.indexX)
                    {
                        return false;
                    }
                    break;
            }
        }
        else    // 직선형
        {
            int distance = targetTile.GetDistanceFromFront(caster);
            if(distance > range)
            {
                return false;
            }
            
            int angle = Mathf.Abs(castingTile.GetAngleFromFront(targetTile.indexX, targetTile.indexZ, 45.0f));

            switch(type)
            {
                case DirectionType.FrontLeft:
                    if(castingTile.indexX < targetTile.indexX)
                    {
                        return false;
                    }
                    if(angle <= 135)
                    {
                        return false;
                    }
                    break;
                
                case DirectionType.FrontRight:
                    if(castingTile.indexZ < targetTile.indexZ)
                    {
                        return false;
                    }
                    if(angle <= 45 || angle >= 135)
                    {
                        return false;
                    }
                    break;
    
                case DirectionType.BackRight:
                    if(castingTile.indexX > targetTile.indexX)
                    {
                        return false;
                    }
                    if(angle >= 45)
                    {
                        return false;
                    }
                    break;
                
                case DirectionType.BackLeft:
                    if(castingTile.indexZ > targetTile.indexZ)
                    {
                        return false;
                    }
                    if(angle <= 45 || angle >= 135)
                    {
                        return false;
                    }
                    break;
            }
        }
        return true;
    }
    
    static bool IsPiercing3(Character caster, GameMapTile castingTile, GameMapTile targetTile, int range)
    {
        if(castingTile.IsEqualTile(targetTile))
        {
            return true;
        }
        
        if(targetTile.GetDistanceFromFront(caster) > range || targetTile.GetDistanceFromSide(caster) > 1)
        {
            return false;
        }
        
        switch(caster.assets.direction)
        {
            case DirectionType.FrontLeft:
                if(castingTile.indexX <= targetTile.indexX)
                {
                    return false;
                }
                break;
            
            case DirectionType.FrontRight:
                if(castingTile.indexZ <= targetTile.indexZ)
                {
                    return false;
                }
                break;

            case DirectionType.BackRight:
                if(castingTile.indexX >= targetTile.indexX)
                {
                    return false;
                }
                break;
            
            case DirectionType.BackLeft:
                if(castingTile.indexZ >= targetTile.indexZ)
                {
                    return false;
                }
                break;  
        }
        return true;
    }
    
    static bool IsInSqureRange(Character caster, GameMapTile castingTile, GameMapTile targetTile, RangeType rangeType, byte range)
    {
        int castingIndexZ = castingTile.indexZ;
        int castingIndexX = castingTile.indexX;
        
        return (targetTile.indexZ >= castingIndexZ - range) && (targetTile.indexZ <= castingIndexZ + range)
            && (targetTile.indexX >= castingIndexX - range) && (targetTile.indexX <= castingIndexX + range);
    }
    
    public bool IsCastableWithTakenAbnormal(Character caster, GameMapTile casterTile, GameMapTile targetTile)
    {
        if(false == IsCastable())
        {
            return false;
        }

        if(false == IsCastableRange(targetTile))
        {
            return false;
        }
        
        Character target = targetTile.character;
        if(null == target)
        {
            return false;
        }

        if(target.stats.IsDead())   // 땜 제외해라. 몬스터에서 사용시엔 살아있자나.
        {
            return false;
        }

        return true;
    }
    
    public bool IsCastableTo(Character caster, GameMapTile casterTile, GameMapTile targetTile)
    {
        if(false == IsCastable())
        {
            return false;
        }

        if(false == IsCastableRange(targetTile))
        {
            return false;
        }
        
        Character target = targetTile.character;
        if(null == target)
        {
            return false;
        }
        
        if(target.stats.IsDead())   // 땜 제외해라. 몬스터에서 사용시엔 살아있자나.
        {
            return false;
        }

        return IsProperSkillTargetType(caster, target);
    }
    
    public bool IsProperSkillTargetType(Character caster, Character castee)
    {
        if(castee == null)
            return false;

        SkillTargetType skillTarget = (SkillTargetType)data.skillTarget;
        bool isConsiderAbnormalState = true;
        if(HasEffect(SkillEffectType.IgnoreAbnormalStateWithProperSkillTargetType) || HasEffect(SkillEffectType.IgnoreAbnormalState))
        {
            isConsiderAbnormalState = false;
        }

        if(caster == null)
        {
            return skillTarget == SkillTargetType.All ? true : false;
        }
        
        switch (skillTarget)
        {
            case SkillTargetType.Caster:
                if(castee != caster)
                {
                    return false;
                }
                break;

            case SkillTargetType.Oppoenent:
                if(castee == caster)
                {
                    return false;
                }

                if(isConsiderAbnormalState && caster.effects.IsAbnormalState)
                {
                    if(caster.effects.IsCharmed)
                    {
                        if(castee.IsAlly(caster))
                        {
                            return false;
                        }
                    }
                    else if(caster.effects.IsProvoked)
                    {
                        if(castee.IsOpponent(caster) == false)
                        {
                            return false;
                        }
                    }
                }
                else if(castee.IsOpponent(caster) == false)
                {
                    return false;
                }
                break;

            case SkillTargetType.Party:
                if(castee != caster)
                {
                    if(isConsiderAbnormalState && caster.effects.IsAbnormalState)
                    {
                        if(caster.effects.IsCharmed)
                        {
                            if(castee.IsOpponent(caster) == false)
                            {
                                return false;
                            }
                        }
                        else if(caster.effects.IsProvoked)
                        {
                            if(castee.IsAlly(caster) == false)
                            {
                                return false;
                            }
                        }
                    }
                    else if(castee.IsAlly(caster) == false)
                    {
                        return false;
                    }
                }
                break;

            case SkillTargetType.PartyWithoutCaster:
                if(castee == caster)
                {
                    return false;
                }

                if(isConsiderAbnormalState && caster.effects.IsAbnormalState)
                {
                    if(caster.effects.IsCharmed)
                    {
                        if(castee.IsOpponent(caster) == false)
                        {
                            return false;
                        }
                    }
                    else if(caster.effects.IsProvoked)
                    {
                        if(castee.IsAlly(caster) == false)
                        {
                            return false;
                        }
                    }
                }
                else if(castee.IsAlly(caster) == false)
                {
                    return false;
                }
                break;

            case SkillTargetType.AllWithoutCaster:
            {
                if(castee == caster)
                {
                    return false;
                }
                
                if((castee is MapObject) && castee.IsOpponent(caster) == false)
                {
                    return false;
                }
                break;
            }

            case SkillTargetType.All:
            {
                if(castee != caster)
                {
                    if( (castee is MapObject) && (castee.IsOpponent(caster) == false) )
                    {
                        return false;
                    }
                }
                break;
            }
            
            default:
            {
                return false;
            }
        }
        
        return true;
    }

    public bool IsCastFromOwner()
    {
        RangeType rangeType = (RangeType)data.skillEffectRangeType;
        CenterAttackType castType = AIManager.instance.GetCenterAttackType(rangeType);
        switch (castType)
        {
            case CenterAttackType.NoCaster:
                return false;
            case CenterAttackType.Caster:
                return true;
            case CenterAttackType.Target:
                return false;
            case CenterAttackType.WithTarget:
                return false;
            default:
                return false;
        }
    }
    
    public bool CouldCasterBeAffectableTargetByEffect(Character caster)
    {
        foreach(var effectData in this.effectData)
        {
            if(effectData == null)
                continue;

            if(effectData.IsSelfAffectable(caster))
                return true;
        }
        return false;
    }
    
    // override
    public override void StartGame()
    {
        base.StartGame();
        
        remainCooltime = data.cooltime;
        float reduceCoolTime = owner.data.GetPotentialValue(PotentialType.ReduceSkillCoolTime);
		if(reduceCoolTime > 0)
		{
			remainCooltime = (byte)Math.Max(0, remainCooltime - (int)reduceCoolTime);
		}
    }
    
    public override void GameOver()
    {
        base.GameOver();
    }
    
    public override void StartTurn()
    {
        base.StartTurn();
    }
    
    public override void EndTurn()
    {
        base.EndTurn();
        remainCooltime = (byte)Mathf.Max(0, remainCooltime - 1);
    }
    
    public override void StartSystemTurn() {
        base.StartSystemTurn();
    }
    
    public override void Update()
    {
        base.Update();
    }
    
    public void TakeCooldown()
    {
        remainCooltime = (byte)(data.cooltime + 1);
        float reduceCoolTime = owner.data.GetPotentialValue(PotentialType.ReduceSkillCoolTime);
		if(reduceCoolTime > 0)
		{
			remainCooltime = (byte)Math.Max(0, remainCooltime - (int)reduceCoolTime);
		}
    }

    public SupportType GetSupportSkill()
    {
        SupportType supportSkillType = SupportType.None;
        SupportType finalSkillType = SupportType.None;        
        int effectId = Global.InvalidValue;

        for(int nEffect = 0; nEffect < effectData.Length; nEffect++)
        {
            if(effectData[nEffect] == null)
            {
                continue;
            }

            if(effectData[nEffect].skillEffectId == Global.InvalidValue)
            {
                continue;
            }

            effectId = DataFunc.ConvertDecToHex(effectData[nEffect].skillEffectId) / 10000;

            switch (effectId)
            {
                case 102:
                case 131:
                case 139:
                case 151:
                    supportSkillType = SupportType.Heal;
                    break;

                case 140:
                case 142:
                    supportSkillType = SupportType.RemoveDebuff;
                    break;

                case 145:
                case 148:
                    supportSkillType = SupportType.RecoveryMp;
                    break;

                default:
                    continue;
            }

            if(supportSkillType > finalSkillType)
            {
                finalSkillType = supportSkillType;
            }
        }

        return finalSkillType;
    }
}
