/*
 * Tracks one achievement's progress against its table entry: a description looked up by managed
 * id, a progress count and a rewarded flag. The Update overloads rebuild that state from different
 * server records, while SetToSubjected and SetToRewarded change it locally. The id and count
 * properties read through the description, so while it is null they return -1 and isSubjected is
 * false.
 */
using UnityEngine;

public class Achievement
{
#region Private Variables
	/// <summary>
	/// Table entry, replaced by every Update call and by SetToRewarded when a next accumulative
	/// step exists.
	/// </summary>
	private AchieveData _desc;
	/// <summary>
	/// First four hex digits of the six-digit managed id, shared by all steps of one subject; for
	/// example id 0x123456 formats as "123456", is cut to "1234" and converts to 0x1234.
	/// </summary>
	private int _managedSubjectId;
	private int _subjectedConditionCount;
	private bool _isRewarded;
#endregion
	
#region Initialization / Finalization
	public Achievement(int managedAchievementId)
	{
		// An invalid id leaves every field at its default, so the object reports -1 ids and is
		// never subjected.
		if (Global.IsInvalidValue(managedAchievementId)) {
			return;
		}
		
		_desc = AchieveDataManager.instance.GetDataByManagedAchievementId(managedAchievementId);
		if (_desc != null) {
			_managedSubjectId = DataFunc.ConvertHexU32(managedId.ToString("X6").Substring(0,4));
			_subjectedConditionCount = 0;
			_isRewarded = false;
		}
	}
#endregion
	
#region Properties
	public AchieveData desc {
		get { return _desc; }
	}
	
	public int managedId {
		get { return (_desc != null) ? _desc.achieveNumber : -1; }
	}
	
	public int managedSubjectId {
		get { return (_desc != null) ? _managedSubjectId : -1; }
	}
	
	public int subjectedConditionCount {
		get { return (_desc != null) ? _subjectedConditionCount : -1; }
	}
	
	public bool isSubjected {
		// Met once the count reaches the table condition; with a condition of 10, a count of 9 is
		// still in progress and 10 is subjected.
		get { return (_desc != null) ? (_subjectedConditionCount >= _desc.achieveCondition) : false; }
	}
	
	public bool isRewarded {
		get { return _isRewarded; }
	}
	
	public bool isRewardable {
		get { return !_isRewarded && isSubjected; }
	}
	
	public bool isProgress {
		get { return !_isRewarded && !isSubjected; }
	}
#endregion
	
#region Public Functions
	public bool Update(AchieveLoginList rawAchievement)
	{
		_desc = AchieveDataManager.instance.GetDataByManagedAchievementId(DataFunc.ConvertHexU32(rawAchievement.count_type));
		if (_desc == null) {
			return false;
		}
		
		_managedSubjectId = DataFunc.ConvertHexU32(managedId.ToString("X6").Substring(0,4));
		_subjectedConditionCount = rawAchievement.count;
		_isRewarded = rawAchievement.is_rev;
		return true;
	}
	
	public bool Update(AchieveList rawAchievement)
	{
		_desc = AchieveDataManager.instance.GetDataByManagedAchievementId(DataFunc.ConvertHexU32(rawAchievement.count_type));
		if (_desc == null) {
			return false;
		}
		
		_managedSubjectId = DataFunc.ConvertHexU32(managedId.ToString("X6").Substring(0,4));
		_subjectedConditionCount = rawAchievement.count;
		// The rewarded flag is only cleared here, never set, so a record that still meets its
		// condition keeps whatever flag it already had.
		if (!isSubjected) {
			_isRewarded = false;
		}

		return true;
	}
	
	public bool UpdateAsRewarded(AchieveData achieveData)
	{
		_desc = achieveData;
		if (_desc == null) {
			return false;
		}
		
		_managedSubjectId = DataFunc.ConvertHexU32(managedId.ToString("X6").Substring(0,4));
		// The count is pinned to the condition so that isSubjected holds alongside the rewarded
		// flag.
		_subjectedConditionCount = achieveData.achieveCondition;
		_isRewarded = true;
		return true;
	}
	
	public bool UpdateAsNotRewarded(AchievePermanentList rawAchievement)
	{
		int managedAchievementId = DataFunc.ConvertHexU32(rawAchievement.p_type + rawAchievement.p_order);
		
		_desc = AchieveDataManager.instance.GetDataByManagedAchievementId(managedAchievementId);
		if (_desc == null) {
			return false;
		}
		
		_managedSubjectId = DataFunc.ConvertHexU32(managedId.ToString("X6").Substring(0,4));
		_subjectedConditionCount = rawAchievement.p_count;
		_isRewarded = false;

		return true;
	}
	
	public void UpdateSubjectedConditionCount(int count)
	{
		_subjectedConditionCount = count;
		if (!isSubjected) {
			_isRewarded = false;
		}
	}

	// 업적을 임시로 달성할 때
	public void SetToSubjected()
	{
		if (_subjectedConditionCount < _desc.achieveCondition) {
			_subjectedConditionCount = _desc.achieveCondition;
		}
	}
	
	// 보상 수령 후 다음 업적으로 변경
	public bool SetToRewarded()
	{
		// The count is kept when moving to the next step, so the return value is true when the
		// count already meets that step: with a count of 25, a next condition of 20 returns true
		// and one of 50 returns false. With no next step the flag is set and isRewardable becomes
		// false.
		AchieveData achieveData = AchieveDataManager.instance.GetDataForNextAccumSubject(_desc);
		if (achieveData != null) {
			_desc = achieveData;
			_isRewarded = false;
		} else {
			_isRewarded = true;
		}
		return isRewardable;
	}
#endregion
}
