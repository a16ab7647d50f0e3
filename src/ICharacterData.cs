/// <summary>
/// Defines the kinds of floating HUD text and how each is queued, along with ICharDataContainer,
/// which exposes one character's data. That data covers identity and class, base combat stats each
/// paired with a float ending in f, skills read by slot, potentials, stat-to-stat constants, grade
/// bonuses, phase values, costumes, soul gear and equipment.
/// </summary>
public enum HudTextType 
{ 
    Damage,                     // 피해(알파)
    CriticalDamage,             // 크리티컬 피해(알파)
    CoopDamage,                 // 협력 공격(알파)
    CoopCriticalDamage,         // 협력 크리티컬(알파)
    Heal,                       // 회복(알파)
    LoseMana,                   // 마나소모(알파)
    RecoverMana,                // 마나재생(알파)
    Exp,                        // 경험치(정적이지 풀리플레이어)
    ReportBuff,                 // 버프보고(알파)
    ReportDebuff,               // 디버프보고(알파)
    Dodge,                      // 회피(알파)
    SystemMessage,              // 시스템 메시지(알파),
    FriendlyCoopDamage,         // 협력 공격(알파)
    FriendlyCoopCriticalDamage, // 협력 크리티컬(알파)
    
    /// <summary>
    /// Equals 14, the number of members above it, since the values count up from 0.
    /// </summary>
    MaxNum,                     // 갯수
}

public enum HUDTextOrderType 
{  
    Directly,                   // 즉시실행
    Delay,                      // 지연실행 - 실행이 완료 될때까지 대기
    None,                       // 대기 하지 마라
}

/// <summary>
/// Extending IBasicDataContainer means every implementer must also supply the game, camp-turn, turn
/// and update hooks.
/// </summary>
public interface ICharDataContainer : IBasicDataContainer, IDataContainer
{
    int id { get; set; }
    LordType lordBelongType { get; set; }
    CharacterType characterType {get; set; }
    JobType jobType { get; set; }
    int numbering { get; set; }
    byte jobLevel { get; set; }
    int level { get; set; }
    byte grade { get; set; }
    /// <summary>
    /// Read-only here, because the interface gives no way to set the rebirth count.
    /// </summary>
    int rebirthCount { get; }
    
    CombatType combatType {get; set;}
    GrowthType growthType {get; set;}
    // 전투
    int baseHp { get; set; }
    /// <summary>
    /// Each base stat is followed by a float with its stem plus f: baseHp and hpf, attackPoint and
    /// apf, and so on down to cadrf.
    /// </summary>
    float hpf{ get; set; }
    int baseMp { get; set; }
    float mpf { get; set; }
    float baseRegenMp { get; set; }
    float mprf { get; set; }
    int attackPoint { get; set; }
    float apf { get; set; }
    float defenceRate { get; set; }
    float drf { get; set; }
    float dodgeRate { get; set; }
    float dgrf { get; set; }
    
    float hitRate { get; set; }
    float hrf { get; set; }
    float criticalRate { get; set; }
    float crf { get; set; }
    float mastery { get; set; }
    /// <summary>
    /// Stored as a byte, so the range stays within 0 to 255.
    /// </summary>
    byte movingRange { get; set; }
    float counterAttackRate { get; set; }
    float carf { get; set; }
    float counterAttackDamageRate { get; set; }
    float cadrf { get; set; }
	
    //-------------------------------
    int skillId( int index );
    /// <summary>
    /// changeSkillId overwrites the id held in a slot, and skillLevel takes that id rather than the
    /// slot index, so read skillId(index) first.
    /// </summary>
    void changeSkillId(int index, int skillId);
    byte skillLevel( int skillId );

    // 협력 공격
    CoopPlayType coopPlayType { get; set; }
    byte coopPlayGrade { get; set; }
    
    // 이동
    float moveSpeed { get; set; }
    MovingType movingType(int index);

    // 사망 전 액션 스킬
    bool hasSkillBeforeDie { get; }
    
    // 프리팹 이름
    string prefabName { get; set; }



    // Potential
    bool HasPotential(PotentialType type);
    /// <summary>
    /// Potentials are read here by slot index, but the calls around it look them up by
    /// PotentialType.
    /// </summary>
    PotentialData GetPotential(int index);
    float GetPotentialValue(PotentialType type);    
    bool HasEquipmentPotential(PotentialType type);
    float GetEquipmentPotentialValue(PotentialType type);


	// MP는 HP에서 상승한다.
	int			mpConstUpFromHP 	{ get; set; }
	float		apConstUpFromHP		{ get; set; }
	int			hpConstUpFromMP		{ get; set; }	
	float		apConstUpFromMP		{ get; set; }
	float 		crConstUpFromDR 	{ get; set; }
	float 		dgrConstUpFromDR 	{ get; set; }
	float 		hrConstUpFromCR 	{ get; set; }
	float 		carConstUpFromHR 	{ get; set; }
	float 		cadrConstUpFromCAR 	{ get; set; }	
	// 등급별 테이블 페널티. 성장 방향과 일치할 경우 증가된 기본값.
	float		hpGradeBonus	{ get; set; }
	float		mpGradeBonus	{ get; set; }
	float		apGradeBonus	{ get; set; }
	float		drGradeBonus	{ get; set; }
	float		crGradeBonus	{ get; set; }
	float		dgrGradeBonus	{ get; set; }
	float		hrGradeBonus	{ get; set; }
	
	// AP
	float		phaseAP 		{ get; set; }
	// DR
	float		phaseDR 		{ get; set; }
	// DGR
	float		phaseDGR		{ get; set; }
	// CR
	float		phaseCR 		{ get; set; }
	// 마나 회복력
	float		phaseMPRegen	{ get; set; }
	float		phaseMovePoint	{ get; set; }
	// 마스터리
	float		phaseMastery	{ get; set; }
	// Hit ratio.
	float		phaseHR	{ get; set; }
	// CounterAttck.
	float		phaseCAR	{ get; set; }
	// CounterAttck.
	float		phaseCADR	{ get; set; }

	// 전설유닛 코스튬 관련.
	InventoryCostumeData		costume { get;set; }
	
	/// <summary>
	/// The list is get-only, and AddRetentionCostumes is the call given for adding to it.
	/// </summary>
	System.Collections.Generic.List<InventoryCostumeData>		retentionCostumes { get; }
	void AddRetentionCostumes(InventoryCostumeData invenCostume);
	
	// Soul reins.
	System.Collections.Generic.List<InventorySoulGearData> retentionSoulGear { get; }
	void AddRetentionSoulGear(InventorySoulGearData invenSoulGear);
	/// <summary>
	/// Soul gear is held as a list, but the active piece is picked per SoulGearParts value.
	/// </summary>
	InventorySoulGearData GetActiveSoulGear( SoulGearParts soulGearParts );
	
	// 장비
	InventoryEquipmentData GetEquipment(int index);
	/// <summary>
	/// GetEquipment reads one slot by index, while GetAllEquipment returns the whole array.
	/// </summary>
	InventoryEquipmentData[] GetAllEquipment();
}
