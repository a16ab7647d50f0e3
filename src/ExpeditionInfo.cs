/*
 * Tracks one expedition on the client: its ID, region, own and friend mercenaries, artifact type
 * and the local push scheduled for its finish. UpdateStatus counts leftTime down by the game
 * seconds elapsed since _postUpdateTime and derives the status from what remains. Because of this,
 * postUpdateTime should be set together with leftTime, otherwise the first update measures elapsed
 * time from zero. Init returns every field to its unset value and cancels the finish push if one
 * is pending.
 */
using System;
using UnityEngine;

public class ExpeditionInfo
{
	private ExpeditionStatus _status;
	private float _leftTime;
	private double _postUpdateTime;
	private float _totalTime;
	private long _expeditionID = -1L;
	private int _regionID = -1;
	private long _myMercenaryID = -1L;
	/// <summary>
	/// Both friend arrays hold two entries, and Init walks them with the mercenary array's length.
	/// </summary>
	private long[] _friendID = new long[2];
	private InventoryCreatureData[] _friendMercenary = new InventoryCreatureData[2];
	private ExpeditionArtifactType _expeditionArtifactType = ExpeditionArtifactType.None;
	private int _finishPushID = -1;

	public long expeditionID
	{
		get
		{
			return _expeditionID;
		}
		set
		{
			_expeditionID = value;
		}
	}

	public ExpeditionStatus status
	{
		get
		{
			return _status;
		}
		set
		{
			_status = value;
		}
	}

	public int regionID
	{
		get
		{
			return _regionID;
		}
		set
		{
			_regionID = value;
		}
	}

	public long myMercenaryID
	{
		get
		{
			return _myMercenaryID;
		}
		set
		{
			_myMercenaryID = value;
		}
	}

	public float leftTime
	{
		get
		{
			return _leftTime;
		}
		set
		{
			_leftTime = value;
			// Negative values are clamped, so leftTime never goes below zero.
			if (_leftTime <= 0f)
			{
				_leftTime = 0f;
			}
		}
	}

	public double postUpdateTime
	{
		set
		{
			_postUpdateTime = value;
		}
	}

	public float totalTime
	{
		get
		{
			return _totalTime;
		}
		set
		{
			_totalTime = value;
		}
	}

	public ExpeditionArtifactType expeditionArtifactType
	{
		get
		{
			return _expeditionArtifactType;
		}
		set
		{
			_expeditionArtifactType = value;
		}
	}

	public int finishPushID
	{
		get
		{
			return _finishPushID;
		}
		set
		{
			_finishPushID = value;
		}
	}

	public void Init()
	{
		_expeditionID = -1L;
		_status = ExpeditionStatus.None;
		_regionID = -1;
		_myMercenaryID = -1L;
		_expeditionArtifactType = ExpeditionArtifactType.None;
		// The pending local push is cancelled before the ID is cleared, so it cannot fire for an
		// expedition that was reset.
		if (Global.IsValidValue(_finishPushID))
		{
			NetworkManager.instance.CancelLocalPush(_finishPushID);
		}
		_finishPushID = -1;
		for (int i = 0; i < _friendMercenary.Length; i++)
		{
			_friendID[i] = -1L;
			_friendMercenary[i] = null;
		}
	}

	public void Update()
	{
		UpdateStatus();
	}

	public void UpdateStatus()
	{
		// Without a valid expedition ID no time is counted and the status is None.
		if (Global.IsInvalidValue(_expeditionID))
		{
			_status = ExpeditionStatus.None;
			return;
		}
		double totalSecond = GameRule.totalSecond;
		// For example, with leftTime 30, _postUpdateTime 100 and totalSecond 112, leftTime becomes
		// 18 and the status becomes Working, or ArtifactWorking if an artifact type is set.
		leftTime -= Convert.ToSingle(totalSecond - _postUpdateTime);
		_postUpdateTime = totalSecond;
		if (_leftTime <= 0f)
		{
			_status = ExpeditionStatus.Finish;
		}
		else if (_expeditionArtifactType == ExpeditionArtifactType.None)
		{
			_status = ExpeditionStatus.Working;
		}
		else
		{
			_status = ExpeditionStatus.ArtifactWorking;
		}
	}

	/// <summary>
	/// The index must be 0 or 1 to fit the two-entry arrays.
	/// </summary>
	public void SetFriendID(int index, long friendID)
	{
		_friendID[index] = friendID;
	}

	public long GetFriendID(int index)
	{
		return _friendID[index];
	}

	public void SetFriendMercenary(int index, InventoryCreatureData friendMercenary)
	{
		_friendMercenary[index] = friendMercenary;
	}

	public InventoryCreatureData GetFriendMercenary(int index)
	{
		return _friendMercenary[index];
	}
}
