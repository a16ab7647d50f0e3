/*
 * Builds fake server response objects (mercenaries, monsters, expeditions, costumes and equipment)
 * from local table data, and sets every dummy response's result to success. Each generated object
 * takes its ID from a static negative counter that is decremented on use, so IDs stay distinct
 * across all instances of the class. CreatureDataFromTable gets its potentials from
 * GeneratePotential, which walks the potential table in a shared cyclic order.
 * CreateDungeonRecommendData wraps a generated mercenary in a friend entry.
 */
using System.Collections.Generic;
using UnityEngine;

//	유닛 인스턴스 ID를 음수값으로 대체하여 용병 갯수만큼 자동 증가
public class DummyPacketWidget
{
	/// <summary>
	/// Counters start at -2. Some creators read the counter and then decrement it, so the first
	/// creature gets -2. Others decrement first, so the first monster or equipment gets -3.
	/// </summary>
	protected static long creatureInstanceID = -2;
	protected static long PotentialInstanceID = -2;
	protected static int potentialIndex = 0;
	protected static long monsterInstanceID = -2;
	protected static long expeditionInstanceID = -2;	
	/// <summary>
	/// Advances to the next artifact type on every CreateExpedition call.
	/// </summary>
	protected static ExpeditionArtifactType expeditionArtifactType = ExpeditionArtifactType.GiantGemstone;
	protected static long costumeInstanceID = -2;
	protected static long equipmentInstanceID = -2;
	protected static long friendInstanceID = -3;

	private int potentialCount = UtilFunc.GetEnumCount(typeof(PotentialType));

	//---------------------------------------------------
	// 용병 
	//---------------------------------------------------
	//	테이블 데이터에 있는 데이터를 적당히 바꾸어 가상의 용병을 생성 
	public HiredInfo CreatureDataFromTable( int code, int level = 1 )
	{
		// Returns null when the code has no table entry, and no counter is touched in that case.
		CreatureData data = CreatureDataManager.GetData(code);
		//	엔티티를 만들지 않는 요청 등에서 level을 생략할 수 있기에 기본 레벨값을 1로 대체

		if ( data == null ) return null;

		GameRule.CreatureNumberingInfo numberInfo = GameRule.GetCreatureNumbering( code );

		HiredInfo hiredInfo = new HiredInfo();
		hiredInfo.crs_idx		= creatureInstanceID;
		hiredInfo.crs_code		= code.ToString("X");
		// Level is cast to byte, so only values 0 to 255 are kept unchanged.
		hiredInfo.crs_level		= (byte)level;	//	초기 레벨값
		int dummy;
		// Job level and level are both passed minus one, so the default level 1 becomes 0. The out
		// value is discarded.
		hiredInfo.experience = LevelTableManager.GetMaxExpAtLevel( numberInfo.jobLevel-1, level-1, (GrowthType)data.levelType, out dummy );
		hiredInfo.grade			= numberInfo.jobLevel;	//	현재 획득한 포텐셜 갯수
		hiredInfo.passive_level = 		1;
		hiredInfo.mastery		=		0f;
		hiredInfo.costume_code = "-1";

		hiredInfo.potentials	= new List<PotentialInfo>();

		// Adds one potential per job level, numbered from 1. For example, jobLevel 3 on the first
		// call gives pt_no 1, 2, 3 with idx -2, -3, -4.
		for ( int i = 0; i < numberInfo.jobLevel; i++ )
		{
			PotentialInfo potentialInfo = new PotentialInfo();
			potentialInfo.idx			= PotentialInstanceID;
			potentialInfo.pt_no			= i+1;
			potentialInfo.pt_code		= GeneratePotential().potentialId;
			potentialInfo.pt_phase		= 1;
			potentialInfo.pt_level		= 1;

			hiredInfo.potentials.Add(potentialInfo);
			PotentialInstanceID--;
		}
	
		creatureInstanceID--;
		return hiredInfo;
	}
	//---------------------------------------------------
	//	포텐셜 테이블을 순서대로 선택
	//---------------------------------------------------
	public PotentialTable GeneratePotential()
	{
		// Starts at the shared index and advances, wrapping to 0 at the table end, until it
		// reaches an entry whose potential type differs from the starting one. It returns that
		// entry and leaves the index on it, so the next call starts from there. The table must
		// hold at least two distinct types for the loop to end.
		PotentialTable firstPtTable = PotentialTableManager.GetDataAtIndex(potentialIndex);

		while( true )
		{
			potentialIndex++;
			if( potentialIndex>= PotentialTableManager.instance.data.Length ) potentialIndex = 0;

			PotentialTable ptTable = PotentialTableManager.GetDataAtIndex(potentialIndex);
			
			//	포텐셜 타입이 다를 경우 선택 
			if(firstPtTable.potentialtype != ptTable.potentialtype)
			{
				firstPtTable = ptTable;
				break;
			}
		}

		return firstPtTable;
	}

	//---------------------------------------------------
	//	그대로 리턴
	//---------------------------------------------------
	public PotentialInfo GeneratePotential( PotentialData potentialData )
	{
		return new PotentialInfo
		{
			idx			= potentialData.instanceID, 
			pt_no		= potentialData.number,
			pt_code		= potentialData.dataID,
			pt_phase	= potentialData.potentialPhase,
			pt_level	= potentialData.potentialLevel
		};
	}
	//---------------------------------------------------
	//	몬스터 
	//---------------------------------------------------
	//	테이블 데이터에 있는 데이터를 적당히 바꾸어 가상의 몬스터를 생성 
	public MonsterInfo MonsterDataFromTable( int code, int level = 1 )
	{
		CreatureData data = CreatureDataManager.GetData(code);
		if ( data == null ) return null;

		MonsterInfo monsterInfo = new MonsterInfo();
		// Decremented before use, unlike the creature counter.
		monsterInstanceID--;
		monsterInfo.mon_idx		= monsterInstanceID;
		monsterInfo.mon_code	= code.ToString("X");
		// Stored as int here, with no byte cast.
		monsterInfo.mon_level	= level;	//	초기 레벨값

		return monsterInfo;
	}

	//---------------------------------------------------
	//	모든 더미 패킷 응답의 에러코드는 성공이다.
	//---------------------------------------------------
	public void SetDefaultResultPacketInfo( PacketCmd sendPacket, ResultPacket resultPacket )
	{
		// Copying the command and packet number lets the caller match this response to the request
		// it sent.
		resultPacket.CMD		= sendPacket.CMD;
		resultPacket.packet_no	= sendPacket.packet_no;
		resultPacket.ERROR		= ErrorCodes.SUCCESS;
	}
	
	//---------------------------------------------------
	//	파견 
	//---------------------------------------------------
	public ExpeditionGroupInfo CreateExpedition( byte index, string regionCode, 
										long myMercenaryID, int myCreatureLevel, int myCreatureGrade, string myMercenayTableICode, 
										long friendID, int friendCreatureLevel, int friendCreatureGrade, string friendMercenayTableICode,
										long friendID2, int friendCreatureLevel2, int friendCreatureGrade2, string friendMercenayTableICode2, bool isTuturial )
	{
		// regionCode is parsed as hex for the lookup. The result is used without a null check, so
		// the region must exist in the reward table.
		ExpeditionReward data = ExpeditionRewardManager.GetData(DataFunc.ConvertHexU32(regionCode));

		ExpeditionGroupInfo expeditionInfo = new ExpeditionGroupInfo();
		expeditionInfo.ex_idx				= expeditionInstanceID;
		expeditionInfo.ex_slot				= index;
		expeditionInfo.region_code			= regionCode;
		expeditionInfo.ex_time				= data.time;
		if(isTuturial)
		{
			// Tutorial expeditions get -1 as their artifact, but the rotation below still
			// advances.
			expeditionInfo.artifact_type = -1;
		}
		else
		{
			expeditionInfo.artifact_type		= (int)expeditionArtifactType;
		}
		expeditionInfo.my_crs_idx			= myMercenaryID;
		expeditionInfo.my_crs_code			= myMercenayTableICode;
		expeditionInfo.my_crs_level			= myCreatureLevel;
		expeditionInfo.my_crs_grade			= myCreatureGrade;
		expeditionInfo.friend_idx_1			= friendID;
		expeditionInfo.crs_code_1			= friendMercenayTableICode;
		expeditionInfo.crs_level_1			= friendCreatureLevel;
		expeditionInfo.crs_grade_1			= friendCreatureGrade;
		expeditionInfo.friend_idx_2			= friendID2;
		expeditionInfo.crs_code_2			= friendMercenayTableICode2;
		expeditionInfo.crs_level_2			= friendCreatureLevel2;
		expeditionInfo.crs_grade_2			= friendCreatureGrade2;
		// Time is multiplied by 60, so 30 becomes 1800 seconds.
		expeditionInfo.left_seconds			= data.time * 60;

		expeditionInstanceID--;
		// Moves to the next artifact type, wrapping to GiantGemstone when the next value would be
		// RubyStone, so RubyStone itself is never assigned.
		if( (int)expeditionArtifactType +1 == (int)ExpeditionArtifactType.RubyStone ) expeditionArtifactType = ExpeditionArtifactType.GiantGemstone;
		else expeditionArtifactType = (ExpeditionArtifactType)((int)expeditionArtifactType +1);
		
		return expeditionInfo;
	}

	//---------------------------------------------------
	//	친구 유닛 코스튬
	//---------------------------------------------------
	public CostumeInfo_forFriend friendCostumeDataFromTable( int code, int friendCreatureDataID )
	{
		CostumeInfo_forFriend costumeInfo = new CostumeInfo_forFriend();
		// SetCostumeData reads the counter before this method decrements it, so the first costume
		// gets -2.
		SetCostumeData(costumeInfo, code);
		// The creature code is written as hex, while costume_code is written as decimal.
		costumeInfo.crs_code = friendCreatureDataID.ToString("X");
		costumeInstanceID--;

		return costumeInfo;
	}

	//---------------------------------------------------
	//	코스튬
	//---------------------------------------------------
	private void SetCostumeData( CostumeInfo costumeInfo, int code )
	{
		costumeInfo.costume_idx		= costumeInstanceID;
		costumeInfo.crs_idx				= -1;
		costumeInfo.costume_code		= code.ToString();
	}

	//---------------------------------------------------
	//	장비 아이템
	//---------------------------------------------------
	public EquipmentInfo EquipmentDataFromTable( int code )
	{
		EquipmentInfo equipmentInfo = new EquipmentInfo();
		// If the equipment code is not in the table, the returned object keeps its default field
		// values.
		SetEquipmentData(code,equipmentInfo);
		return equipmentInfo;
	}

	//---------------------------------------------------
	//	장비 아이템
	//---------------------------------------------------
	private void SetEquipmentData( int code , EquipmentInfo equipmentInfo)
	{
		EquipTable equipTable = EquipTableManager.GetData(code);

		// Returning here leaves the equipment counter untouched.
		if( equipTable == null )
			return;

		equipmentInstanceID--;
		equipmentInfo.equip_idx		= equipmentInstanceID;
		equipmentInfo.crs_idx			= -1;
		equipmentInfo.equip_code		= code.ToString("X");
		equipmentInfo.max_enchant_cnt = 7;
		equipmentInfo.enchant_cnt		= 0;
		equipmentInfo.belong_count		= 0;
		equipmentInfo.options			= new List<string >();

		// Takes the first rows of the option table in order and stops once quality <= i+1. The
		// option count is therefore quality-1, capped at 4: quality 3 adds rows 0 and 1, then
		// breaks at i=2.
		for(int i = 0; i < 4; i += 1)
		{
			RandOptionTable option_table = RandOptionTableManager.GetDataAtIndex(i);

			//	옵션 갯수가 품질보다 높다면 넘어간다
			if( equipTable.quality <= (i+1))
				break;
			

			//	저장
			equipmentInfo.options.Add( option_table.randoptionId.ToString() );
		}

	}
	//---------------------------------------------------
	//	임시 용병 생성
	//---------------------------------------------------
	public LordFriend CreateDungeonRecommendData()
	{
		LordFriend lordFriend = new LordFriend();

		lordFriend.list_idx						= 1;
		lordFriend.friend_idx					= -9999999;
		lordFriend.friend_nick					= StringTableManager.GetString(UIText.Mercanery);
		lordFriend.lord_level					= 1;
		lordFriend.line							= "I want to go travel";
		lordFriend.last_play_date				= UtilFunc.GetUtcNow();
		// Uses up a creature ID and potential IDs like any other generated mercenary. The soldier
		// is null if this creature code is not in the table.
		lordFriend.hired_soldier				= CreatureDataFromTable(1180933, 30);

		return lordFriend;
	}
}
