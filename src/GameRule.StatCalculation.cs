/*
 * Computes and formats derived game values: a unit's combat power, skill levels, terrain effects
 * and the table IDs built from hex digits. GetCombatPower adds up twelve base stats plus costume
 * and soul-gear bonuses, divides each by a weight from the combat power table, and scales the sum.
 * It then adds flat amounts for skills, potentials, equipment and random options, and applies the
 * collection-set bonus last. The two FetchSimulatedCombatPower overloads change a creature for a
 * moment, call GetCombatPower and put the old state back. The tile helpers are layered: the Is*
 * checks test a MovingType, the Can* checks add the character's own moving types, and
 * HandleMovingType and GetAdvantageTypeAsTileType use the Can* results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameRule : MonoBehaviour
{
#region Power
    /// <summary>
    /// A null container returns 0. The stat part only needs ICharDataContainer, but the skill and
    /// collection-set parts run only when the container is an InventoryCreatureData, so other
    /// container types get a lower figure for the same gear.
    /// </summary>
    static public int GetCombatPower( ICharDataContainer creatureData )
    {
        if( creatureData == null )
            return 0;

        int power = 0;

        // Row 0 of the combat power table holds a divisor for each stat and the multipliers
        // statCombatpower and skillCombatpower. The whole calculation reads from this one row.
        CombatPowerTable tableData = CombatPowerTableManager.GetDataAtIndex(0);
        float combatPoint = 0;

        // Stays null for any container that is not an inventory creature. That null is what turns
        // off the skill and collection-set sections further down.
        InventoryCreatureData invenCreature = creatureData as InventoryCreatureData;
        // GetProperLordData is reached through instance, so this static method needs that field to
        // be set. A null result simply drops the lord costume bonuses from every stat.
        LordData lordData = instance.GetProperLordData(creatureData);
        
#region HP
        // Each stat section runs the same way: take the level-based base value, add the creature's
        // own costumes, then the lord's costumes if there is a lord, then the soul gear, and add
        // value divided by the table weight to combatPoint.
        float hp = StatContainer.GetBaseMaxHPAtLevel(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            int value = costume.data.costumeHp;
            // Values that Global.IsValidValue rejects are skipped rather than added, so a
            // placeholder entry on a costume or gear piece adds nothing.
            if(Global.IsValidValue(value) == false)
                continue;

            hp += value;
        }

        // Lord costumes are plain CostumeData and carry the bonus fields directly, while the
        // creature's own costumes go through the .data of InventoryCostumeData.
        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                int value = costume.costumeHp;
                if(Global.IsValidValue(value) == false)
                    continue;

                hp += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            int value = soulGear.data.hp;
            if(Global.IsValidValue(value) == false)
                continue;

            hp += value;
        }

        // Each stat becomes a unitless ratio before it is added. For example, an HP of 12,000 with
        // table hp 1,000 adds 12.0, so stats on very different scales can be summed.
        combatPoint += (hp / tableData.hp);
#endregion

#region MP
        float mp = StatContainer.GetBaseMaxMPAtLevel(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            int value = costume.data.costumeMp;
            if(Global.IsValidValue(value) == false)
                continue;

            mp += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                int value = costume.costumeMp;
                if(Global.IsValidValue(value) == false)
                    continue;

                mp += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            int value = soulGear.data.mp;
            if(Global.IsValidValue(value) == false)
                continue;

            mp += value;
        }

        combatPoint += (mp / tableData.mp);
#endregion

#region MPR
        // MP regen, DR, CR, DGR, HR, CAR, CADR and mastery read float bonus fields. HP, MP and
        // attack read int fields, and move points read byte fields. All of them are added into
        // float totals.
        float mpr = StatContainer.GetBaseMPRAtLevel(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            float value = costume.data.costumeMpRegen;
            if(Global.IsValidValue(value) == false)
                continue;

            mpr += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                float value = costume.costumeMpRegen;
                if(Global.IsValidValue(value) == false)
                    continue;

                mpr += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            float value = soulGear.data.mpRegen;
            if(Global.IsValidValue(value) == false)
                continue;

            mpr += value;
        }

        combatPoint += (mpr / tableData.mpRegen);
#endregion

#region AP
        float ap = StatContainer.GetBaseAPAtLevel(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            int value = costume.data.costumeAttack;
            if(Global.IsValidValue(value) == false)
                continue;

            ap += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                int value = costume.costumeAttack;
                if(Global.IsValidValue(value) == false)
                    continue;

                ap += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            int value = soulGear.data.attack;
            if(Global.IsValidValue(value) == false)
                continue;

            ap += value;
        }

        combatPoint += (ap / tableData.attackPoint);
#endregion

#region MOV
        // Move point bonuses are bytes, and Global.IsValidValue is called with a byte here.
        float movingRange = StatContainer.GetBaseMovingRange(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            byte value = costume.data.costumeMovePoint;
            if(Global.IsValidValue(value) == false)
                continue;

            movingRange += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                byte value = costume.costumeMovePoint;
                if(Global.IsValidValue(value) == false)
                    continue;

                movingRange += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            byte value = soulGear.data.movePoint;
            if(Global.IsValidValue(value) == false)
                continue;

            movingRange += value;
        }

        combatPoint += (movingRange / tableData.movePoint);
#endregion

#region DR
        float dr = StatContainer.GetBaseDRAtLevel(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            float value = costume.data.costumeDr;
            if(Global.IsValidValue(value) == false)
                continue;

            dr += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                float value = costume.costumeDr;
                if(Global.IsValidValue(value) == false)
                    continue;

                dr += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            float value = soulGear.data.dr;
            if(Global.IsValidValue(value) == false)
                continue;

            dr += value;
        }

        combatPoint += (dr / tableData.dr);
#endregion

#region CR
        float cr = StatContainer.GetBaseCRAtLevel(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            float value = costume.data.costumeCr;
            if(Global.IsValidValue(value) == false)
                continue;

            cr += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                float value = costume.costumeCr;
                if(Global.IsValidValue(value) == false)
                    continue;

                cr += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            float value = soulGear.data.cr;
            if(Global.IsValidValue(value) == false)
                continue;

            cr += value;
        }

        combatPoint += (cr / tableData.cr);
#endregion

#region DGR
        float dgr = StatContainer.GetBaseDGRAtLevel(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            float value = costume.data.costumeDgr;
            if(Global.IsValidValue(value) == false)
                continue;

            dgr += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                float value = costume.costumeDgr;
                if(Global.IsValidValue(value) == false)
                    continue;

                dgr += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            float value = soulGear.data.dgr;
            if(Global.IsValidValue(value) == false)
                continue;

            dgr += value;
        }

        // The DGR divisor comes from the field named dgrf in the table row.
        combatPoint += (dgr / tableData.dgrf);
#endregion

#region HR
        float hr = StatContainer.GetBaseHRAtLevel(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            float value = costume.data.costumeHr;
            if(Global.IsValidValue(value) == false)
                continue;

            hr += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                float value = costume.costumeHr;
                if(Global.IsValidValue(value) == false)
                    continue;

                hr += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            float value = soulGear.data.hr;
            if(Global.IsValidValue(value) == false)
                continue;

            hr += value;
        }

        combatPoint += (hr / tableData.hr);
#endregion

#region CAR
        float car = StatContainer.GetBaseCARAtLevel(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            float value = costume.data.costumeCar;
            if(Global.IsValidValue(value) == false)
                continue;

            car += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                float value = costume.costumeCar;
                if(Global.IsValidValue(value) == false)
                    continue;

                car += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            float value = soulGear.data.car;
            if(Global.IsValidValue(value) == false)
                continue;

            car += value;
        }

        combatPoint += (car / tableData.car);
#endregion

#region CADR
        float cadr = StatContainer.GetBaseCADRAtLevel(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            float value = costume.data.costumeCadr;
            if(Global.IsValidValue(value) == false)
                continue;

            cadr += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                float value = costume.costumeCadr;
                if(Global.IsValidValue(value) == false)
                    continue;

                cadr += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            float value = soulGear.data.cadr;
            if(Global.IsValidValue(value) == false)
                continue;

            cadr += value;
        }

        combatPoint += (cadr / tableData.cadr);
#endregion

#region Mastery
        float masteryPoint = StatContainer.GetBaseMastery(creatureData, (global::Character)null);

        for(int i = 0; i < creatureData.retentionCostumes.Count; ++i)
        {
            InventoryCostumeData costume = creatureData.retentionCostumes[i] as InventoryCostumeData;
            float value = costume.data.costumeMastery;
            if(Global.IsValidValue(value) == false)
                continue;

            masteryPoint += value;
        }

        if(lordData != null)
        {
            List<CostumeData> costumes = lordData.retentionCostumes;
            for(int i = 0; i < costumes.Count; ++i)
            {
                CostumeData costume = costumes[i] as CostumeData;
                float value = costume.costumeMastery;
                if(Global.IsValidValue(value) == false)
                    continue;

                masteryPoint += value;
            }
        }

        for(int i = 0; i < creatureData.retentionSoulGear.Count; ++i)
        {
            InventorySoulGearData soulGear = creatureData.retentionSoulGear[i] as InventorySoulGearData;
            float value = soulGear.data.mastery;
            if(Global.IsValidValue(value) == false)
                continue;

            masteryPoint += value;
        }

        combatPoint += (masteryPoint / tableData.mastery);
#endregion

        // The summed ratios are turned into integer power once, after all twelve stats. For
        // example, a combatPoint of 25.4 and a statCombatpower of 40 give RoundToInt(1016.0) =
        // 1016.
        power += Mathf.RoundToInt(combatPoint * tableData.statCombatpower);

#region Skill
        int skillCP = 0;

        if(invenCreature != null)
        { 
            SkillData skillData = null;
            int skillLevel = -1;
            // Four skill slots are checked. The level is looked up before the castable check, and
            // an empty slot is given level 0, which the level test below then skips.
            for(int slotIndex = 0; slotIndex < 4; ++slotIndex)
            {
                skillData = SkillDataOverlappedManager.GetDataAtIndexInCreatureData(invenCreature, slotIndex);
                if(skillData == null)
                    skillLevel = 0;
                else
                    skillLevel = invenCreature.skillLevel(skillData.skillId);

                // Slots the creature cannot cast at its current job level add nothing, whatever
                // level they have been raised to.
                if(IsCastableSkillAtJobLevel(invenCreature, slotIndex) == false )
                    continue;

                if(skillLevel <= 1)
                    continue;

                // Only levels above 1 count. A level 5 skill with skillCombatpower 30 adds (5 - 1)
                // * 30 = 120, and a level 1 skill adds nothing.
                skillCP += (skillLevel - 1) * tableData.skillCombatpower;
            }
        }

        power += skillCP;
#endregion

#region Potential
        int potentialCP = 0;

        // Five potential slots are read. GetCombatPowerOfPotential turns empty or unknown slots
        // into 0, so no null check is needed here.
        for(int i = 0; i < 5; ++i)
        {
            PotentialData data = creatureData.GetPotential(i);
            potentialCP += GetCombatPowerOfPotential(data);
        }

        power += potentialCP;
#endregion

#region Equipment
        int equipmentCP = 0;

        // Fifteen equipment slots are read, and empty slots are skipped.
        for(int i = 0; i < 15; ++i)
        {
            InventoryEquipmentData equipment = creatureData.GetEquipment(i);
            if(equipment == null)
                continue;

            // Picks the first CombatPower2 row whose grade and quality match the item. If no row
            // matches, the item adds no base power, but its random options still count in the next
            // section.
            CombatPowerTable2 tableItem = Array.Find(CombatPowerTable2Manager.instance.data, (CombatPowerTable2 e) => {
                return e.grade == equipment.data.equipGrade && e.quality == equipment.data.quality;
            } );

            if(tableItem == null)
                continue;

            // The column index is 2 plus the enchant count, capped at 10, so columns 2 to 12 are
            // used. An item at +14 reads column 12, the same as +10. The cell value goes through
            // ToString and float.Parse, so it must hold a number.
            float SlotCombatPoint = float.Parse(tableItem.GetValueAtIndex(2 + Mathf.Min(equipment.enchantCount, 10)).ToString());

          	// Transcended items add the cp of the matching TranscendEnchant entry. If no entry is
          	// found for that enchant count, the table value is used on its own.
          	if(equipment.IsTranscend()) {
            	TranscendEnchant transcend = TranscendEnchantManager.instance.GetEnchant(equipment.data, equipment.enchantCount);
            	if(transcend != null) {
            		 SlotCombatPoint += transcend.cp;
            	}
            }
            
            // The slot value is cut to an int, and items with set power add the set share rounded.
            // For example, 250.7 with set 0.1 gives 250 + RoundToInt(25.07) = 275.
            equipmentCP += (int)SlotCombatPoint + (equipment.isHaveSetPower() ? Mathf.RoundToInt(SlotCombatPoint * tableItem.set) : 0);
        }

        power += equipmentCP;
#endregion

#region Equipment Random Option
        int randomOptionCP = 0;

        for(int i = 0; i < 15; ++i)
        {
            InventoryEquipmentData equipment = creatureData.GetEquipment(i);
            if(equipment == null)
                continue;

            // Each item has up to four random option slots, and each present option adds its table
            // combatpower as a flat amount.
            for(int j = 0; j < 4; ++j)
            {
                RandOptionTable randOptionTable = equipment.GetRandOptionTable(j);
                if(randOptionTable == null)
                    continue;

                randomOptionCP += randOptionTable.combatpower;
            }

        }

        power += randomOptionCP;
#endregion
        
#region Equipment Collection Set
        // This step must stay last. It scales everything added so far, so any section placed after
        // it would escape the multiplier.
        if(invenCreature != null)
        { 
            float anotherWeapon = 0f, anotherArmor = 0f;
            invenCreature.GetEquipmentSetEffectCombatPower(out anotherWeapon, out anotherArmor);

            // The weapon value is added and the armor value is used as a multiplier. For example,
            // power 8,000, anotherWeapon 200 and anotherArmor 0.05 give FloorToInt(8200 * 1.05) =
            // 8610.
            power = Mathf.FloorToInt((power + anotherWeapon) * (1f + anotherArmor));
        }
#endregion

        return power;
    }

    /// <summary>
    /// Gives the flat power of one potential. A null potential, type None, or an ID missing from
    /// PotentialTable all give 0.
    /// </summary>
    static public int GetCombatPowerOfPotential( PotentialData potentialData )
    {
        if(potentialData == null) 
            return 0;

        if(potentialData.type == PotentialType.None) 
            return 0;

        PotentialTable tableData = PotentialTableManager.GetData( potentialData.dataID );
        if(tableData == null) 
            return 0;

        return tableData.combatpower;
    }

    /// <summary>
    /// Returns the combat power the creature would have if the potential in slot index were
    /// replaced by afterPotentialData. It returns 0 when the slot is empty, has an invalid instance
    /// ID, or is of type None.
    /// </summary>
    static public int FetchSimulatedCombatPower( InventoryCreatureData invenCreatureData, PotentialData afterPotentialData, int index )
    {
        if(invenCreatureData == null )
            return 0;

        PotentialData data = invenCreatureData.GetPotential( index );
        if(data == null || Global.IsInvalidValue(data.instanceID)) 
            return 0;

        if(data.type == PotentialType.None) 
            return 0;

        // The current potential is captured as PotentialInfo before anything changes, so it can be
        // written back afterwards.
        PotentialInfo beforeData = data.ConvertToPotentialInfo();
        PotentialInfo afterData = afterPotentialData.ConvertToPotentialInfo();

        int estimatedCombatPower = 0;
        // The finally block puts the original potential back even if GetCombatPower throws, so the
        // live creature data is never left with the simulated potential.
        try
        {
            invenCreatureData.UpdatePotential( afterData );

            estimatedCombatPower = GameRule.GetCombatPower( invenCreatureData );
        }
        finally
        {
            invenCreatureData.UpdatePotential( beforeData );
        }

        return estimatedCombatPower;
    }

    /// <summary>
    /// Returns the power the creature would have with invenEquipData in the slot for its category
    /// and grade. Whatever item sits in that slot now is taken off and put back again afterwards.
    /// </summary>
    static public int FetchSimulatedCombatPower( InventoryCreatureData invenCreatureData, InventoryEquipmentData invenEquipData )
    {
        if(invenCreatureData == null || invenEquipData == null)
            return 0;
        
        // The slot index comes from the item's category and grade, so the item being tested only
        // replaces the item in that same slot.
        int index = EnumFunctions.instance.GetIndex((EquipCategory)invenEquipData.data.equipCategory, (int)invenEquipData.data.equipGrade);
        InventoryEquipmentData invenEquip = invenCreatureData.GetEquipment( index );

        int estimatedCombatPower = 0;
        // The order matters. The current occupant is removed before the candidate is set, and the
        // finally block removes the candidate before restoring the occupant, so the slot never
        // holds two items.
        try
        {
            if(invenEquip != null)
                invenCreatureData.UnSetEquipment(invenEquip.instanceId);

            invenCreatureData.SetEquipment(invenEquipData, false);

            estimatedCombatPower = GameRule.GetCombatPower( invenCreatureData );
        }
        finally
        {
            invenCreatureData.UnSetEquipment(invenEquipData.instanceId);
            if(invenEquip != null)
                invenCreatureData.SetEquipment(invenEquip, false);
        }

        return estimatedCombatPower;
    }

    /// <summary>
    /// Builds a label of the form "type [color]value[-]suffix". isHigher chooses the color and the
    /// CombatPowerSignType parameter chooses the comparison suffix. The two are read separately, so
    /// they can differ.
    /// </summary>
    public string GetCombatString(HeroStatType type, int power, bool mark = false, bool isColor = false, CombatPowerSignType isHigher = default(global::CombatPowerSignType), bool compare = false, CombatPowerSignType CombatPowerSignType = default(global::CombatPowerSignType))
    {

        Color color = Color.white;
        // The color stays white unless isColor is set. With isColor set, Equal and Win both use
        // the positive combat color, Lose uses the negative one, and any other value stays white.
        if (isColor)
        {
            switch (isHigher)
            {
                case global::CombatPowerSignType.Equal:
                    color = ResourceManager.GetCombatColor(true);
                    break;
                case global::CombatPowerSignType.Win:
                    color = ResourceManager.GetCombatColor(true);
                    break;
                case global::CombatPowerSignType.Lose:
                    color = ResourceManager.GetCombatColor(false);
                    break;

            
            }
        }
        string colorCode = UtilFunc.ColorToHexString(color);

        string powerString = string.Empty;
        // In marked mode a positive value gets a leading "+", while zero and negative values are
        // formatted as they are. Unmarked mode shows the absolute value, so the sign then comes
        // only from the color and the suffix.
        if (mark)
        {
            powerString = string.Format(StringTableManager.GetString(UIText.StatInteger), power);
            if (power > 0)
                powerString = string.Format("+{0}", powerString);
        }
        else
        {
            powerString = string.Format(StringTableManager.GetString(UIText.StatInteger), Mathf.Abs(power));
        }
        string sParameter = string.Empty;

        // Equal gives " -", Win " <" and Lose " >". Any other value leaves the suffix empty.
        switch (CombatPowerSignType)
        {
            case global::CombatPowerSignType.Equal:
                sParameter = " -";
                break;
            case global::CombatPowerSignType.Win:
                sParameter = " <";
                break;
            case global::CombatPowerSignType.Lose:
                sParameter = " >";
                break;

        }

        string sType = string.Empty;
        // The combat power stat is labeled with the literal "W". Every other stat type takes its
        // label from the string table.
        if (type == HeroStatType.CombatPower)
            sType = "W";
        else
            sType = StringTableManager.GetString(type);

        // The color code is wrapped in square brackets and closed with [-], so the value between
        // them is drawn in that color. For example, a marked combat power of 120 with a Win suffix
        // gives "W [color]+value[-] <".
        string totalString = string.Format("{0} [{1}]{2}[-]{3}", sType, colorCode, powerString, sParameter );

        return totalString;
    }
#endregion

#region Skill
    /// <summary>
    /// Finds the level of skillData for a character in battle, starting from a default of 1.
    /// Nothing returns 1 early for a null skillData, so on the lord and monster paths skillData
    /// must not be null.
    /// </summary>
    public byte GetSkillLevel(SkillData skillData, Character owner) {
        if(owner == null) 
            return 1;

        CreatureDataContainer creatureData = null;
        byte skillLevel = 1;

        GameStageType gameStageType = GameStage.instance.stageType;
        if(owner.characterType == CharacterType.Lord)
        {
            if(owner is Player) 
            {
                // A player lord reads its skills from the mercenary data when tag play is using a
                // mercenary and this character is that mercenary. Otherwise it uses the inventory
                // entry with the same instance ID.
                if(BattleManager.instance.tagManager.isUsingMercenaryCharacter && BattleManager.instance.tagManager.IsMercenaryCharacter(owner)) {
                    creatureData = BattleManager.instance.tagManager.mercenaryCreatureData;
                } else if(gameStageType == GameStageType.GuildRaidDungeon && BattleManager.instance.tagManager.mercenaryCreatureData != null && BattleManager.instance.tagManager.mercenaryCreatureData.instanceId == owner.instanceID) {
                    creatureData = BattleManager.instance.tagManager.mercenaryCreatureData;
                } else {
                    creatureData = InventoryCreatureManager.instance.GetItem( owner.instanceID );
                }
            }
            else if(owner is PVPMonster) 
            {
                // Opponent lords read their skills from the opposing team data of the current
                // mode. That is the PVP team in PVP and the current dimension stage's opposing
                // team in DimensionBreak.
                if(gameStageType == GameStageType.PVP) {
                    creatureData = PVPManager.instance.oppPVPTeam.GetCreatureDataByCreatureId( owner.instanceID );
                } else if(gameStageType == GameStageType.DimensionBreak) {
                    creatureData = DimensionBreakManager.instance.currentDimensionStageInfo.oppDimensionTeam.GetCreatureDataByCreatureId( owner.instanceID );
                } else {
                    // An opponent lord outside PVP and DimensionBreak keeps the default level 1,
                    // as does a lord that is neither Player nor PVPMonster.
                    return skillLevel;
                }
            } 
            else
            {
                return skillLevel;
            }

            skillLevel = creatureData.skillLevel( skillData.skillId );
        }
        else if(owner.characterType == CharacterType.Monster) 
        {
            // Monsters have no inventory entry, so a temporary container is built on each call
            // from the monster table and its creature table. The monster table must have an entry
            // for owner.data.id.
            MonsterData monsterGroupData = MonsterDataManager.GetData( owner.data.id );
            CreatureData tableCreatureData = CreatureDataManager.GetData( monsterGroupData.creatureid );
            creatureData = new CreatureDataContainer(owner, tableCreatureData, LordType.Monster, monsterGroupData);

            skillLevel = creatureData.skillLevel( skillData.skillId );
        }
        else if(owner.characterType == CharacterType.MapObject) 
        {
        }
            
        return skillLevel;
    }

    /// <summary>
    /// A null creature or skill gives 1. Otherwise the level is the creature's current skill level.
    /// </summary>
    public byte GetSkillLevel(SkillData skillData, InventoryCreatureData invenCreatureData = null) {
        if(invenCreatureData == null || skillData == null)
            return 1;
        
        return invenCreatureData.skillLevel(skillData.skillId);
    }

    /// <summary>
    /// Works like GetSkillLevel but returns the creature's SkillBaseLevel for the skill.
    /// </summary>
    public byte GetSkillBaseLevel(SkillData skillData, InventoryCreatureData invenCreatureData = null) {
        if(invenCreatureData == null || skillData == null)
            return 1;
        
        return invenCreatureData.SkillBaseLevel(skillData.skillId);
    }

    /// <summary>
    /// Builds a container with no character, only table data, so monster skill levels can be read
    /// outside battle.
    /// </summary>
    public byte GetMonsterSkillLevel(CreatureData creatureData, MonsterData monsterData, int skillID) 
    {
        CreatureDataContainer creatureContainer = new CreatureDataContainer(null, creatureData, LordType.Monster, monsterData);
        return creatureContainer.skillLevel( skillID );
    }
#endregion

#region Tile
    /// <summary>
    /// True only for Water, Swamp and Sky.
    /// </summary>
    static public bool IsMovingTypeForMoving(MovingType movingType)
    {
        return movingType == MovingType.Water || movingType == MovingType.Swamp || movingType == MovingType.Sky;
    }
    
    /// <summary>
    /// Returns false for every moving type, so CanMovingTypeForMovingBonus is always false and
    /// GetMovingRangeBonusWithMovingType always gives 0.
    /// </summary>
    static public bool IsMovingTypeForMovingBonus(MovingType movingType)
    {
        // 수중/늪지 모두 보너스가 없다
        return false;
    }

    /// <summary>
    /// True for every type except None and Sky, including the damaging tiles listed in
    /// IsMovingTypeForDamage.
    /// </summary>
    static public bool IsMovingTypeForDamageRateBonus(MovingType movingType)
    {
        return movingType != MovingType.None && movingType != MovingType.Sky;
    }

    /// <summary>
    /// These five tile types hurt a character who does not have the matching moving type.
    /// </summary>
    static public bool IsMovingTypeForDamage(MovingType movingType)
    {
        return movingType == MovingType.Glacier || 
               movingType == MovingType.Thornbush || 
               movingType == MovingType.Lava ||
               movingType == MovingType.Poison ||
               movingType == MovingType.SuddenDeath;
    }

    /// <summary>
    /// Gives 1 extra move point when the character stands on a bonus tile of a type it has, and 0
    /// otherwise. A null character or a character with no tile also gives 0.
    /// </summary>
    static public byte GetMovingRangeBonusWithMovingType(Character character)
    {
        if(character == null || character.assets.tile == null)
        {
            return 0;
        }

        bool isMovingTypeForMovingBonus = IsMovingTypeForMovingBonus(character.assets.tile.movingType) && character.stats.HasMovingType(character.assets.tile.movingType);

        return isMovingTypeForMovingBonus ? (byte)1 : (byte)0;
    }
    
    /// <summary>
    /// The Can* checks read character.assets.tile without a null check, so callers must be sure the
    /// character stands on a tile.
    /// </summary>
    static public bool CanMovingTypeForMovingBonus(Character character)
    {
        if( IsMovingTypeForMovingBonus(character.assets.tile.movingType) && 
            character.stats.HasMovingType(character.assets.tile.movingType))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The character gets the damage-rate bonus only when it has the moving type of the tile under
    /// it.
    /// </summary>
    static public bool CanMovingTypeForDamageRateBonus(Character character)
    {
        if(IsMovingTypeForDamageRateBonus(character.assets.tile.movingType) && 
           character.stats.HasMovingType(character.assets.tile.movingType))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A damaging tile hurts only characters without that moving type. On any other tile this
    /// returns false.
    /// </summary>
    static public bool CanMovingTypeForDamage(Character character)
    {
        // 데미지 받는 지역은 이동 타입효과가 없으면 데임지를 받는다.
        if(IsMovingTypeForDamage(character.assets.tile.movingType))
        {
            if(character.stats.HasMovingType(character.assets.tile.movingType))
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Applies tile damage for the character's current tile. It does nothing for a null character
    /// or a character with no tile.
    /// </summary>
    static public void HandleMovingType(Character character)
    {
        if(character == null || character.assets.tile == null)
        {
            return;
        }

        MovingType movingType = character.assets.tile.movingType;

        // The bonus case is tested first and, when it holds, the damage check is skipped.
        if(CanMovingTypeForMovingBonus(character))
        {
        }
        // 데미지 받는 지역
        else if(CanMovingTypeForDamage(character))
        {
            // Any positive sum of IgnoreDamageOfMovingType effects cancels the damage completely
            // and shows a dodge-style HUD text instead.
            float hasIgnoreMovingEffect = character.effects.GetSumOfAllTakableEffectValues(SkillEffectType.IgnoreDamageOfMovingType, StatusEffectContainerType.All);
            if(hasIgnoreMovingEffect > 0)
            {
                GUIManager.instance.uiGameGUI.ShowHUDTextForEffectPhysical(
                                                                character, 
                                                                StringTableManager.GetString(SkillEffectType.IgnoreDamageOfMovingType), 
                                                                HudTextType.Dodge,
                                                                false);
                return;
            }

            // SuddenDeath deals the full max HP, and every other damaging tile deals 10% of it.
            // For example, maxHp 4,000 on lava deals 400. The check for a value above 0 skips
            // units with 0 max HP.
            float hpRate = movingType == MovingType.SuddenDeath ? 1 : 0.1f;
            float Damage = character.stats.maxHp * hpRate;
            if(Damage > 0) {
                character.stats.DamagedWithMovingType(movingType, Damage);
            }
        }
    }
#endregion
    
    /// <summary>
    /// Tries each enum value from 0 to count - 1 and returns the first whose name appears anywhere
    /// in the string, case-sensitive. It assumes the MovingType values run from 0 without gaps.
    /// </summary>
    static public MovingType GetMovingTypeFromString(string stringMovingType)
    {
        int movingtypecount = UtilFunc.GetEnumCount(typeof(MovingType));
        for( int i = 0; i < movingtypecount; i++)
        {
            // Matching is by substring in enum order. A string that contains more than one type
            // name resolves to the lowest-valued one.
            string type = ((MovingType)(byte)i).ToString();
            if (stringMovingType.Contains(type))
                return (MovingType)(byte)i;
        }

        // A string that matches no type name falls back to Land.
        return MovingType.Land;
    }
    /// <summary>
    /// Classifies a hit against the target's HP. For example, with maxHp 1,000: hp 1,000 and damage
    /// 1,200 gives OneKill, hp 500 and damage 400 gives OverKill, and hp 200 and damage 500 gives
    /// NormalKill because hp is below the 300 threshold.
    /// </summary>
    static public DamageAmountType GetDamageAmountType(int hp, int maxHp, int damage)
    {
        if(hp >= maxHp && damage >= maxHp)
            return DamageAmountType.OneKill;

        // The OverKill threshold is 30% of max HP, and both the current HP and the damage must
        // reach it.
        float standardDamage = maxHp * 0.3f;
        if(hp >= standardDamage && damage >= standardDamage)
            return DamageAmountType.OverKill;

        return DamageAmountType.NormalKill;
    }

    /// <summary>
    /// The order decides the result. A character on a damaging tile that has the matching moving
    /// type meets the damage-rate test first and gets DamageRateBonus, while one without that type
    /// falls through to Damaged.
    /// </summary>
    static public BattleAdvantageKind GetAdvantageTypeAsTileType(Character character)
    {
        //데미지 보너스 타입 및 지형 보너스를 처리한다.
        if(CanMovingTypeForMovingBonus(character))
        {
            return BattleAdvantageKind.MovingBonus;
        }
        else if(CanMovingTypeForDamageRateBonus(character))
        {
            return BattleAdvantageKind.DamageRateBonus;
        }
        else if(CanMovingTypeForDamage(character))
        {
            return BattleAdvantageKind.Damaged;
        }

        return BattleAdvantageKind.Normal;
    }

#region Fundamental
    /// <summary>
    /// Splits an ID into fields by the digits of its uppercase hex form. Any ID that is not valid,
    /// or whose hex form is not exactly six characters, gives None/None/-1/0.
    /// </summary>
    static public CreatureNumberingInfo GetCreatureNumbering(int creatureDataID)
    {
        CreatureNumberingInfo result = new CreatureNumberingInfo();

        // For example, an ID whose hex form is "120051" gives group 1, job 2, numbering 5 and job
        // level 1.
        string stringDataID = creatureDataID.ToString("X");
        if(Global.IsInvalidValue(creatureDataID) || stringDataID.Length != 6)
        {
            result.creatureGroupType = CreatureGroupType.None;
            result.jobType = JobType.None;
            result.numbering = -1;
            result.jobLevel = 0;

            return result;
        }

        try
        {
            result.creatureGroupType = (CreatureGroupType)(byte)int.Parse(stringDataID.Substring(0, 1));
            result.jobType = (JobType)(byte)int.Parse(stringDataID.Substring(1, 1));
            // Each hex character is read with decimal parsing. A letter A to F in any field throws
            // here, and the catch turns it into the same result as an invalid ID.
            result.numbering = int.Parse(stringDataID.Substring(2, 3));
            result.jobLevel = byte.Parse(stringDataID.Substring(5, 1));
        }
        catch(Exception)
        {
            // A new result is made so that fields already parsed before the failure are thrown
            // away.
            result = new CreatureNumberingInfo();

            result.creatureGroupType = CreatureGroupType.None;
            result.jobType = JobType.None;
            result.numbering = -1;
            result.jobLevel = 0;


            return result;
        }

        return result;
    }

    /// <summary>
    /// The job level read from dataID is ignored. The rebuilt ID always uses the jobLevel argument,
    /// which defaults to 1.
    /// </summary>
    static public int GetCreatureID(int dataID, int jobLevel = 1)
    {
        CreatureNumberingInfo numberingInfo = GetCreatureNumbering(dataID);
        return GetCreatureID(numberingInfo, jobLevel);
    }

    /// <summary>
    /// The reverse of GetCreatureNumbering. It joins group type, job type, numbering padded to
    /// three digits and rebirthLevel, then converts the string with ConvertHexU32. Each part must
    /// fit its digit width to keep the six-character layout.
    /// </summary>
    static public int GetCreatureID(CreatureNumberingInfo numberingInfo, int rebirthLevel = 1)
    {
        // Player group, JobType.Max and numbering 0 do not go through the string layout and return
        // this fixed ID.
        if(numberingInfo.creatureGroupType == CreatureGroupType.Player && numberingInfo.jobType == JobType.Max && numberingInfo.numbering == 0)
            return 1310721;

        // For example, group 1, job 2, numbering 5 and rebirthLevel 3 give the string "120053".
        string stringHex = string.Format("{0}{1}{2:D3}{3}", ((int)numberingInfo.creatureGroupType).ToString(), ((int)numberingInfo.jobType).ToString(), numberingInfo.numbering, rebirthLevel.ToString());
        int dataID = DataFunc.ConvertHexU32(stringHex);
        return dataID;
    }

    /// <summary>
    /// Only three table IDs have a mapping to another base ID. Every other ID gives -1.
    /// </summary>
    public int GetOriginalCreatureBaseTableID(int creatureTableID)
    {
        if(creatureTableID == 2230641)
            return 1245201;

        if(creatureTableID == 2230657)
            return 1179921;

        if(creatureTableID == 2230673)
            return 1180177;

         return -1;
    }

    /// <summary>
    /// Both IDs go through GetCreatureNumbering, so two IDs that fail to parse both reach the
    /// comparison as the same default fields.
    /// </summary>
    static public bool IsSameCreature(int creatureDataID1, int creatureDataID2)
    {
        GameRule.CreatureNumberingInfo numberID1 = GameRule.GetCreatureNumbering(creatureDataID1);
        GameRule.CreatureNumberingInfo numberID2 = GameRule.GetCreatureNumbering(creatureDataID2);

        return numberID1.IsSameCreature(numberID2);
    }
    /// <summary>
    /// The input -1 gives -1 for both fields. Any other ID must have a monster table entry and at
    /// least eight hex characters.
    /// </summary>
    static public MonsterNumberingInfo GetMonsterNumbering(int monsterID)
    {
        MonsterNumberingInfo result = new MonsterNumberingInfo();

        if(monsterID == -1)
        {
            result.dungeonID = -1;
            result.numbering = -1;

            return result;
        }


        MonsterData monsterData = MonsterDataManager.GetData( monsterID );
        CreatureData creatureData = CreatureDataManager.GetData( monsterData.creatureid );
        string stringMonsterID = monsterID.ToString("X");

        // The first six hex characters, converted with ConvertHexU32, become the dungeon ID.
        result.dungeonID = DataFunc.ConvertHexU32(stringMonsterID.Substring(0, 6));
        // The last two hex characters are read with decimal parsing, so a letter there throws.
        result.numbering = int.Parse(stringMonsterID.Substring(6, 2));

        return result;
    }

    /// <summary>
    /// A fixed set of seven creature IDs counts as directional.
    /// </summary>
    static public bool IsDirectionalCreature( int creatureID )
    {
        if( creatureID == 1114897 ) //kyme
            return true;

        if( creatureID == 1114913 ) //kylise
            return true;

        if( creatureID == 1246001 ) //kysol
            return true;

        if( creatureID == 1246017 ) //kydura
            return true;

        if( creatureID == 1310721 ) //k3kyme
            return true;

        if( creatureID == 1310722 ) //k3kylise
            return true;

        if( creatureID == 1310723 ) //k3kydura
            return true;

        return false;
    }

    /// <summary>
    /// A creature is hidden from the hero list only when its hide table row has herolist equal to
    /// 1. A missing row means the creature is shown.
    /// </summary>
    static public bool isHideCreature( int creatureId ) {
        CreatureHideTable creatureHideTable = CreatureHideTableManager.GetDataWithValue(TableKey.TableId, creatureId);
        if(creatureHideTable != null && creatureHideTable.herolist == 1) {
            return true;
        }

        return false;
    }

    static public bool isLoadingHideCreature( int creatureId ) {
        CreatureHideTable creatureHideTable = CreatureHideTableManager.GetDataWithValue(TableKey.TableId, creatureId);
        if(creatureHideTable != null && creatureHideTable.loading == 1) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Single equipment is hidden from the collection only when the row is of type ESingle and has
    /// collection equal to 1.
    /// </summary>
    static public bool isHideEquipment( int equipId ) {
        EquipHideTable equipHideTable = EquipHideTableManager.GetDataWithValue(TableKey.TableId, equipId);
        if(equipHideTable != null && equipHideTable.type == (int)EquipHideTableKey.HideView.ESingle && equipHideTable.collection == 1) {
            return true;
        }

        return false;
    }
    /// <summary>
    /// The group ID is passed through ConverHexToDec before the lookup, unlike the single-item
    /// check. The row must be of type ESet.
    /// </summary>
    static public bool isHideEquipmentSet( int groupId ) {
        EquipHideTable equipHideTable = EquipHideTableManager.GetDataWithValue(TableKey.TableId, DataFunc.ConverHexToDec(groupId));
        if(equipHideTable != null && equipHideTable.type == (int)EquipHideTableKey.HideView.ESet && equipHideTable.collection == 1) {
            return true;
        }

        return false;
    }

    static public bool isLoadingHideEquipmentSet( int groupId ) {
        EquipHideTable equipHideTable = EquipHideTableManager.GetDataWithValue(TableKey.TableId, DataFunc.ConverHexToDec(groupId));
        if(equipHideTable != null && equipHideTable.type == (int)EquipHideTableKey.HideView.ESet && equipHideTable.loading == 1) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only these three table IDs count as lord IDs.
    /// </summary>
    public bool IsLordTableID( int tableID )
    {
        if( tableID == 1310721 ) //kyme
            return true;

        if( tableID == 1310722 ) //kylise
            return true;

        if( tableID == 1310723 ) //kydura
            return true;

        return false;
    }
    /// <summary>
    /// The codes are compared as exact, case-sensitive strings.
    /// </summary>
    public bool IsLordTableCode( string tableCode )
    {
        if(tableCode == "140001") //k3Kyme
            return true;

        if(tableCode == "140002") //k3Kylise
            return true;

        if(tableCode == "140003") //k3Kydura
            return true;

        return false;
    }

    /// <summary>
    /// Returns the ID of the same equipment one quality step higher, or -1 if it is already Legend.
    /// </summary>
    public int GetNextQualtyEquipment( int equipDataID )
    {
        string stringDataID = equipDataID.ToString("X");
        // The fifth hex character holds the quality and must be a decimal digit, because a letter
        // would make int.Parse throw.
        EquipQuality quality = (EquipQuality)(int.Parse(stringDataID.Substring(4, 1)));
        if( quality == EquipQuality.Legend )
            return -1;
        
        // Only that one character is swapped. For example, a hex form of "ABCD2F" becomes "ABCD3F"
        // before it is converted back.
        int nextQualityInt = (int)quality + 1;
        stringDataID = stringDataID.Remove(4, 1);
        stringDataID = stringDataID.Insert(4, nextQualityInt.ToString());
        int dataID = DataFunc.ConvertHexU32(stringDataID);

        return dataID;
    }
#endregion
}
