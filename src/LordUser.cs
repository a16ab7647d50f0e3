/*
 * Holds the signed-in player's client-side state: split currencies, profile fields, attendance
 * boards, event coins, stamina regeneration and per-grade alchemy and level-up package counters.
 * Server values come in through the property setters, SetStamina and SetShortAttendance, and Clear
 * resets most of it. Stamina regenerates locally: SetStamina starts or stops recovery and stamps
 * the time, and Update, driven from LordUserManager.Update, subtracts the elapsed
 * GameRule.totalSecond and grants points when the interval timer runs out. The new-user attendance
 * flag is also persisted with ES2 so it survives restarts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class LordUser
{
	/// <summary>
	/// Non-jewelry part of cash; the cash getter adds _cashJewelry to it, while the cash setter
	/// writes only this field.
	/// </summary>
	private ObscuredInt _cash;
	private ObscuredInt _cashJewelry;
	
	/// <summary>
	/// Non-cash part of gold; the gold getter adds _cashgold, while the gold setter writes only
	/// this field.
	/// </summary>
	private ObscuredInt _gold;
	private ObscuredInt _cashgold;
	private ObscuredInt _manaStone;
	private ObscuredInt _coin;
	private ObscuredInt _honorCoin;

	private ObscuredInt _eventCoin;
	private ObscuredInt _eventCoinCode;
	
	private string _nickName;
	
	private DateTime _accountRegisterTime;

	private short _userPermission;

	private int _dungeonKey;
	private bool _replay;
	
	private ObscuredInt _friendShipPoint;
	
	private ObscuredInt _attackTeamPoint;
	
	private ObscuredInt _stamina;
	private ObscuredInt _maxStamina;
	private bool _isRecoveringStamina;
	/// <summary>
	/// Seconds left until the next stamina point; Update counts it down and SetStamina reloads it
	/// from _updataTimeStamina when recovery starts.
	/// </summary>
	private float _leftTimeUpdateStamina = 9999.0f;
	/// <summary>
	/// GameRule.totalSecond at the last stamina calculation; Update measures elapsed time against
	/// it and moves it forward each call.
	/// </summary>
	private double postCalcStaminaTime;
	/// <summary>
	/// Recovery interval in seconds per stamina point, filled from the server's stamina_time.
	/// </summary>
	private float _updataTimeStamina = 0.0f;
	private int staminaLocalPushId = -1;

	//카운트방식의 출석부
	private string _myWord = string.Empty;
	private int _attendanceCheckCount = -1; // -1 : 출석부 데이탸 없음, 1~7        
	private int _monthlyDeliveryRemainCount = 0;
	private DateTime _monthlyDeliveryStartDate = DateTime.MinValue;
	private bool _monthlyDeliveryToastRequested = false;
	private ObscuredInt _attendanceTotalCount = 0; // 누적 출석

	//승리횟수
	private ObscuredInt _pvpTotalWinCount = 0;
	private ObscuredInt _dbWinTotalCount = 0;
	
	//단기 출석부
	private int _reservedAttendanceCheckCount = -1;
	private int _shortTermAttendanceCheckCount = -1; // -1 : 출석부 데이탸 없음           
	private AttendanceShort _shortTermAttendaceData = null; // 보상 목록            
	/// <summary>
	/// Beyond -1, only 0 and 1 are stored, mirroring the bool written to ES2 under the
	/// isNeedShowNewUserAttendance key.
	/// </summary>
	private int _isNeedShowNewUserAttendance = -1;  // -1 : 데이터 없음
	private int _newUserAttendanceCheckCount = -1; // -1 : 신규 유저 출석부 데이터 없음 
	private AttendanceShort _newUserAttendanceData = null; // 신규 유저 보상 목록 

	//단기 3일 한정 출석부
	private int _shortTermTargetAttendanceCheckCount = -1; // -1 : 출석부 데이탸 없음           
	private AttendanceShort _shortTermTargetAttendanceData = null; // 보상 목록 

	//용혈석 가치있게 보여주기 위해 충전할때 보유용혈석 갯수저장해 놓자
	private int _cashBeforePurchased;
	
	//내 한마디
	public string myWord
	{
		get{ return _myWord;}
		set{ _myWord = value;}
	}
	
	public int monthlyDeliveryRemainCount
	{
		get { return _monthlyDeliveryRemainCount; }
		set { _monthlyDeliveryRemainCount = value; }
	}
	
	public DateTime monthlyDeliveryStartDate
	{
		get { return _monthlyDeliveryStartDate; }
		set { _monthlyDeliveryStartDate = value; }
	}

	public bool monthlyDeliveryToastRequested
	{
		get
		{
			return _monthlyDeliveryToastRequested;
		}
		set
		{
			_monthlyDeliveryToastRequested = value;
		}
	}

	public int attendanceCheckCount
	{
		get{ return _attendanceCheckCount;}
		set{ _attendanceCheckCount = value; }
	}

	//15.08.04 예약했던 계정 출석부 출첵갱신용으로 일단 예약해두자
	public int reservedAttendanceCheckCount
	{
		get{ return _reservedAttendanceCheckCount; }
		set{ _reservedAttendanceCheckCount = value; }
	}
	
	//단기 출석부
	public int shortTermAttendanceCheckCount
	{
		get{ return _shortTermAttendanceCheckCount; }
		set{ _shortTermAttendanceCheckCount = value; }
	}

	public AttendanceShort shortTermAttendaceData
	{
		get{ return _shortTermAttendaceData; }
	}

	//단기 출석부 3일 이벤트 이건 데이터만 두개일 요량으로만 만들자
	public int shortTermTargetAttendanceCheckCount
	{
		get{ return _shortTermTargetAttendanceCheckCount; }
		set{ _shortTermTargetAttendanceCheckCount = value; }
	}

	//이게 true면 신규유저 축하출석부 자동으로 띄워줘야함
	public bool isNeedShowNewUserAttendance
	{
		get
		{
			// Loaded lazily on first read after construction or Clear; with nothing saved the flag
			// reads as false and 0 is cached.
			if(Global.IsInvalidValue(_isNeedShowNewUserAttendance) == true)
			{
				string attendancepath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "isNeedShowNewUserAttendance");
				if(ES2.Exists(attendancepath) == true)
				{
					_isNeedShowNewUserAttendance = ES2.Load<int>(attendancepath);
				}
				else
				{
					_isNeedShowNewUserAttendance = 0;
				}
			}
			return _isNeedShowNewUserAttendance == 0? false : true;
		}
		set
		{
			int isneededshow = value? 1 : 0;
			// Unchanged values return early so ES2 is written only when the flag actually flips.
			if(isneededshow == this._isNeedShowNewUserAttendance)
			{
				return;
			}
			this._isNeedShowNewUserAttendance = isneededshow;
			string attendancepath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "isNeedShowNewUserAttendance");
			ES2.Save<int>(_isNeedShowNewUserAttendance, attendancepath);
		}
	}

	public int newUserAttendanceCheckCount
	{
		get{ return _newUserAttendanceCheckCount; }
		set{ _newUserAttendanceCheckCount = value; }
	}

	public AttendanceShort newUserAttendanceData
	{
		get{ return _newUserAttendanceData; }
	}

	public AttendanceShort shortTermTargetAttendanceData
	{
		get{ return _shortTermTargetAttendanceData; }
	}

	public int attendanceTotalCount
	{
		get{ return _attendanceTotalCount; }
		set{ _attendanceTotalCount = value;}
	}
	
	//PVP/DB 승리
	public int pvpTotalWinCount
	{
		get{ return _pvpTotalWinCount; }
		set{ _pvpTotalWinCount = value;}
	}
	
	public int dbWinTotalCount
	{
		get{ return _dbWinTotalCount; }
		set{ _dbWinTotalCount = value;}
	}

	//용혈석 충전하기 전에 보유한갯수 저장
	public int cashBeforePurchased
	{
		get{ return _cashBeforePurchased; }
		set{ _cashBeforePurchased = value; }
	}
	
	/// <summary>
	/// Reads as the sum of both parts, e.g. _cash 100 and _cashJewelry 30 read as 130; assigning 50
	/// then reads 80, so assign the non-jewelry amount, not a value read from this getter.
	/// </summary>
	public int cash
	{
		get
		{
			return _cash + _cashJewelry;
		}
		
		set
		{
			_cash = value;
		}
	}

	public int cashJewelry
	{
		get
		{
			return _cashJewelry;
		}
		
		set
		{
			_cashJewelry = value;
		}
	}
	
	/// <summary>
	/// Same split as cash: gold reads _gold + _cashgold, and the setter takes only the non-cash
	/// amount.
	/// </summary>
	public int gold
	{
		get
		{
			return _gold + _cashgold;
		}
		
		set
		{
			_gold = value;
		}
	}
	
	public int cashGold
	{
		get
		{
			return _cashgold;
		}
		
		set
		{
			_cashgold = value;
		}
	}
	
	public int manaStone
	{
		get{ return _manaStone; }
		set{_manaStone = value;}
	}
	
	public int coin
	{	
		get{ return _coin; }

		set{ _coin = value; }
	}

	public int honorCoin
	{	
		get{ return _honorCoin; }
		set
		{
			// The lobby refresh event is raised only on a real change, so re-sending the same
			// value costs nothing.
			bool isChange = (_honorCoin != value);
			
			_honorCoin = value;
			
			if(isChange == true)//변경사항이 생겼으면 로비에서 그냥 갱신하게하자
			{
				EventGenerator.instance.UpdateLordInfo(LordFlag.HonorCoin, LordFlagParameter.None);
			}
		}
	}

	public int eventCoin
	{
		get { return _eventCoin; }
		set { _eventCoin = value; }
	}

	public int eventCoinCode
	{
		get { return _eventCoinCode; }
		set { _eventCoinCode = value;}
	}

	public string nickName
	{
		get{ return _nickName; }
		
		set{ _nickName = value;}
	}
	
	public DateTime accountRegisterTime
	{
		get{ return _accountRegisterTime; }
		set{ _accountRegisterTime = value;}
	}

	public short userPermission
	{
		get
		{
			return _userPermission;
		}
		set
		{
			_userPermission = value;
		}
	}
	
	public int dungeonKey
	{
		get
		{
			return _dungeonKey;
		}
		
		set
		{
			_dungeonKey = value;
		}
	}

	public bool replay
	{
		get
		{
			return _replay;
		}
		
		set
		{
			_replay = value;
		}
	}
	
	//친구포인트
	public int friendShipPoint
	{
		get{return _friendShipPoint;}
		set{_friendShipPoint = value;}
	}
	

	//출전팀 포인트
	public int attackTeamPoint
	{
		get{ return _attackTeamPoint; }
		set{ _attackTeamPoint = value;}
	}
	
	/// <summary>
	/// Only a permission value of exactly -100 counts as GM; any other value is false.
	/// </summary>
	public bool isGM
	{
		get
		{
			if(_userPermission == -100)
			{
				return true;
			}
			return false;
		}
	}
	
	//체력
	public int stamina
	{
		get{ return _stamina; }
		set
		{ _stamina = value; }
	}
	
	/// <summary>
	/// Private setter: only SetStamina changes the maximum, keeping it in step with the recovery
	/// state.
	/// </summary>
	public int maxStamina
	{
		get
		{
			return _maxStamina;
		}
		private set
		{
			_maxStamina = value;
		}	
	}
	
	public bool isRecoveringStamina
	{
		get{ return _isRecoveringStamina; }
		private set{ _isRecoveringStamina = value; }
	}
	
	public float leftTimeUpdateStamina
	{
		get{ return _leftTimeUpdateStamina; }
		set{ _leftTimeUpdateStamina = value; }
	}

	public float updataTimeStamina
	{
		get{ return _updataTimeStamina; }
		set{ _updataTimeStamina = value; }
	}

	public LordUser()
	{
	}
	
	/// <summary>
	/// Resets currencies, profile, stamina timers and the alchemy and level-up arrays; attendance
	/// counts, event coins, permission and dungeon key are not touched here.
	/// </summary>
	public void Clear()
	{
		_cash = 0;
		_cashJewelry = 0;
		_gold = 0;
		_cashgold = 0;
		_manaStone = 0;
		_coin = 0;
		_honorCoin = 0;
		_nickName = string.Empty;
		_friendShipPoint = 0;
		_updataTimeStamina = 0.0f;
		_leftTimeUpdateStamina = 9999.0f;
		SetStamina(0, 0);
		// Set explicitly because SetStamina(0, 0) can return early on values Global.IsInvalidValue
		// rejects, and at 0 of 0 it would not be recovering anyway.
		isRecoveringStamina = false;
		_myWord = string.Empty;
		_monthlyDeliveryRemainCount = 0;
		_monthlyDeliveryToastRequested = false;
		_monthlyDeliveryStartDate = DateTime.MinValue;
		// Back to -1 so the next isNeedShowNewUserAttendance read reloads from ES2.
		_isNeedShowNewUserAttendance = -1;
		_accountRegisterTime = new DateTime();

		for(int i = 0; i < alchemySetCount.Length; ++i){
			alchemySetCount[i] = 0;
		}

		for(int i = 0; i < maxAlchemySetCount.Length; ++i){
			maxAlchemySetCount[i] = 0;
		}

		for(int i = 0; i < levelupPackageRewardReceived.Length; ++i){
			levelupPackageRewardReceived[i] = 0;
		}
	}

	/// <summary>
	/// A null or empty list clears the eight-day and four-day boards but keeps new-user data.
	/// Otherwise each entry is routed: popup_code newUserType fills the new-user board, others pick
	/// a board by due_days; a later entry of the same kind overwrites an earlier one, and unknown
	/// due_days are ignored.
	/// </summary>
	public void SetShortAttendance(List<AttendanceShort> shortattendancelist)
	{
		if(shortattendancelist == null || shortattendancelist.Count <= 0)
		{
			_shortTermAttendanceCheckCount = -1;
			_shortTermAttendaceData = null;

			_shortTermTargetAttendanceCheckCount = -1;
			_shortTermTargetAttendanceData = null;
			return;
		}

		for(int i = 0; i < shortattendancelist.Count; ++i)
		{
			if(shortattendancelist[i] == null)
			{
				continue;
			}

			if(shortattendancelist[i].popup_code == (int)ShortAttendancePopupType.newUserType)
			{
				// is_update can only raise the persisted show flag here; it is never lowered by
				// this method.
				if(shortattendancelist[i].is_update == true)
				{
					isNeedShowNewUserAttendance = true;
				}

				_newUserAttendanceData = shortattendancelist[i];
				_newUserAttendanceCheckCount = shortattendancelist[i].now_count;
			}
			else
			{
				ShortAttendanceType shortType = (ShortAttendanceType)shortattendancelist[i].due_days;
				switch(shortType)
				{
				case ShortAttendanceType.eightDayType:
					{
						_shortTermAttendaceData = shortattendancelist[i];
						_shortTermAttendanceCheckCount = shortattendancelist[i].now_count;
					}
					break;
				case ShortAttendanceType.fourDayType:
					{
						_shortTermTargetAttendanceData = shortattendancelist[i];
						_shortTermTargetAttendanceCheckCount = shortattendancelist[i].now_count;
					}
					break;
				default:
					break;
				}

				//지연되서 출석부데이터 남아있으면 여기서
				//현재 득하지 못한 아이템정보 없으면 카운터 저장..

				if (shortattendancelist[i].now_count == 0)
				{
					string attendancepath = UtilFunc.VALRITOSaveFilePath(
						VALRITOSaveDataType.VALRITOUserData,"shorttermnowcount");
					ES2.Save<int>(0,attendancepath);
				}							
			}
		}
	}

	/// <summary>
	/// Invalid input leaves everything unchanged, including any pending push. Below max, recovery
	/// keeps its remaining countdown if already running and only starts a fresh full interval
	/// otherwise, so repeated server updates don't restart the timer; at or above max recovery
	/// stops and the countdown is zeroed.
	/// </summary>
	public void SetStamina(int stamina, int maxStamina)
	{
		if(Global.IsInvalidValue(stamina) || Global.IsInvalidValue(maxStamina))
		{
			return;
		}
		
		this.stamina = stamina;
		this.maxStamina = maxStamina;
		
		NetworkManager.instance.CancelLocalPush(staminaLocalPushId);
		
		if(stamina < maxStamina)
		{
			if(!isRecoveringStamina)
			{
				leftTimeUpdateStamina = updataTimeStamina;
			}
			
			isRecoveringStamina = true;
			
			// Restamped on every call while below max so Update measures only time after this
			// update.
			postCalcStaminaTime = GameRule.totalSecond;
		}
		else
		{
			isRecoveringStamina = false;
			leftTimeUpdateStamina = 0;
		}
	}
	
	public void Update()
	{
		if(isRecoveringStamina == false)
		{
			return;
		}
		
		double newTime = GameRule.totalSecond;
		
		// Elapsed seconds since the last stamp, narrowed to float to match the countdown field.
		var diffTime = Convert.ToSingle(newTime - postCalcStaminaTime);
		leftTimeUpdateStamina -= diffTime;
		postCalcStaminaTime = newTime;
		
		if(leftTimeUpdateStamina <= 0)
		{
			// Points granted are the interval boundaries crossed: a 650s pause with 20s left and
			// interval 300 gives 3; ordinary frames give the minimum of 1.
			int count = 1 + (int)(-leftTimeUpdateStamina / updataTimeStamina);
			
			// Carries the overshoot into the next interval; with C#'s sign-keeping %, the 650s
			// example leaves -630, -630 % 300 = -30, so the timer restarts at 270.
			leftTimeUpdateStamina = updataTimeStamina + leftTimeUpdateStamina % updataTimeStamina;
			
			if(count <= 0)
				count = 1;
			
			int newStamina = stamina + count;
			
			// Multi-point catch-up is capped at maxStamina, e.g. 48 of 50 with count 3 becomes 50.
			if(newStamina > maxStamina)
			{
				newStamina = maxStamina;
			}
			
			// Reaching the maximum here makes SetStamina stop recovery, so Update returns early
			// afterwards.
			SetStamina(newStamina, maxStamina);
			EventGenerator.instance.UpdateLordInfo(LordFlag.Stamina, LordFlagParameter.None);
		}
	}
	
	/// <summary>
	/// Negative code or count is rejected with false and no change. Otherwise the balance is
	/// overwritten and the result is true only when the coin code switched, e.g. code 3 then
	/// SetEventCoin(4, 7) returns true.
	/// </summary>
	public bool SetEventCoin(int code, int count)
	{
		if(code < 0)
		{
			return false;
		}
		
		if(count < 0)
		{
			return false;
		}
		
		bool isChanged = false;
		
		if(_eventCoinCode != code)
		{
			isChanged = true;
		}
		
		_eventCoinCode = code;
		_eventCoin = count;
		
		return isChanged;
	}
	
	/// <summary>
	/// Switching to a new code zeroes the old balance before adding: holding 10 of code 3,
	/// AddEventCoin(4, 5) leaves 5 and returns true, while AddEventCoin(3, 5) leaves 15 and returns
	/// false.
	/// </summary>
	public bool AddEventCoin(int code, int count)
	{
		if(code < 0)
		{
			return false;
		}
		
		if(count < 0)
		{
			return false;
		}
		
		bool isChanged = false;
		
		if(_eventCoinCode != code)
		{
			isChanged = true;
			
			_eventCoin = 0;
		}
		
		_eventCoinCode = code;
		_eventCoin += count;
		
		return isChanged;
	}

	//15.10.10 알케미 단계별 판매 카운트 갯수저장
	private int[] alchemySetCount = new int[5];
	private int[] maxAlchemySetCount = new int[5];
	/// <summary>
	/// Grades 1 to 5 map to indexes 0 to 4; out-of-range grades are ignored here and read back as 0
	/// from the getters.
	/// </summary>
	public void SetAlcemySetCount(int equipGrade, int count)
	{
		if(equipGrade < 1 || 5 < equipGrade)
			return;

		alchemySetCount[equipGrade - 1] = count;
	}

	public int GetAlcemySetCount(int equipGrade)
	{
		if(equipGrade < 1 || 5 < equipGrade)
			return 0;

		return alchemySetCount[equipGrade - 1];
	}

	//15.10.10 알케미 최대 판매가능 카운트 저장
	public void SetMaxAlcemySetCount(int equipGrade, int count)
	{
		if(equipGrade < 1 || 5 < equipGrade)
			return;

		maxAlchemySetCount[equipGrade - 1] = count;
	}
	
	public int GetMaxAlcemySetCount(int equipGrade)
	{
		if(equipGrade < 1 || 5 < equipGrade)
			return 0;

		return maxAlchemySetCount[equipGrade - 1];
	}

	//15.10.23 레벨업 패키지 획득 갯수 저장, 희귀도라 전역처리
	//grade는 사라짐 여기선
	private int[] levelupPackageRewardReceived = new int[6];

	/// <summary>
	/// Stores a level in the first empty slot, where 0 marks empty; a level already present is
	/// skipped, and once all six slots hold other levels a new one is dropped.
	/// </summary>
	public void SetLevelupPackageRewardReceived(int level)
	{
		for(int i = 0; i < levelupPackageRewardReceived.Length; ++i)
		{
			if(levelupPackageRewardReceived[i] == level)
				return;
			
			if(levelupPackageRewardReceived[i] == 0)
			{
				levelupPackageRewardReceived[i] = level;
				return;
			}
		}
	}

	public bool IsLevelupPackageRewardReceived(int level)
	{
		// Zero and below are rejected because 0 is the empty-slot marker and would otherwise match
		// unused slots.
		if(level <= 0)
			return false;

		for(int i = 0; i < levelupPackageRewardReceived.Length; ++i)
		{
			if(levelupPackageRewardReceived[i] == level)
				return true;
		}

		return false;
	}
}
