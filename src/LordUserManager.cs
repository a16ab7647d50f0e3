/*
 * Process-wide singleton owning the player's LordUser, LordData, dungeon reward objects and the
 * lobby lord model. lordData normally points at the player's own data, but SetVisitMode swaps in a
 * cached per-lord LordData while visiting someone, so lordData reads and UpdateServerData's lord
 * fields go to the visited lord until visit mode is switched off. UpdateServerData merges a server
 * LordInfo, treating negative fields as absent, and returns LordFlag bits for what it applied. The
 * lord model is created lazily and reparented through a stack so callers can move it and later
 * restore its previous parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class LordUserManager
{
	/// <summary>
	/// The player's own lord id, recorded only while not visiting, so it survives visits to other
	/// lords.
	/// </summary>
	ObscuredLong _originalLordID;
	public LordUser _lordUser = null;
	private LordData _myLordData = null;
	/// <summary>
	/// Current target of lordData: either _myLordData or a visit-cache entry chosen by
	/// SetVisitMode.
	/// </summary>
	private LordData _lordData = null;
	public DungeonClientReward _dungeonClientReward = null;
	private DungeonServerReward _dungeonServerReward = null;	
	private GameObject _lordModel = null;

	/// <summary>
	/// Visited lords keyed by lord id; SetVisitMode clears the whole cache once it holds 50
	/// entries.
	/// </summary>
	private Dictionary<long, LordData> visitModeLords = new Dictionary<long, LordData>();	
	/// <summary>
	/// Earlier parents of the lord model, pushed by LordModelSetParent and popped by
	/// LordModelBackParent.
	/// </summary>
	private Stack<Transform> lordModelParents = new Stack<Transform>();

	private LordUserManager()
	{
		_lordUser = new LordUser();
		_myLordData = new LordData();
		_dungeonClientReward = new DungeonClientReward();
		_dungeonServerReward = new DungeonServerReward();
	
		_lordData = _myLordData;
	}
	
	private static readonly LordUserManager _instance = new LordUserManager();
	
	public long originalLordID
	{
		get{ return _originalLordID; }
	}

	public LordUser lordUser
	{
		get{ return _lordUser; }
	}
	
	public LordData myLordData
	{
		get{ return _myLordData; }
	}
	
	public LordData lordData
	{
		get{ return _lordData; }
	}
	
	public DungeonClientReward dungeonClientReward
	{
		get{ return _dungeonClientReward; }
		set{_dungeonClientReward = value;}	
	}
	
	public DungeonServerReward dungeonServerReward
	{
		get{ return _dungeonServerReward; }
	}
	
	/// <summary>
	/// Creates the model on first access, but can still return null when there is no lord data or
	/// the prefab name is invalid.
	/// </summary>
	public GameObject lordModel
	{
		get
		{
			if(_lordModel == null)
			{
				CreateLordModel();
			}
			
			return _lordModel;
		}
	}

	public bool lordGaugeFull
	{
		get
		{
			if (lordData.lordGauge >= 15)
			{
				return true;
			}

			return false;
		}
	}

	public bool isAutoGauge
	{
		get
		{
			//자동충전권 사용중일때만 자동회복
			if (lordData.activeAutoGauge > 0)
			{
				return true;
			}
			
			return false;
		}
	}

	public static LordUserManager instance
	{
		get{ return _instance; }
	}
	
	public void Update()
	{
		lordUser.Update();
	}

	/// <summary>
	/// Zero is ignored without raising an event. The result is clamped to 0..15, e.g. 13 + 5 gives
	/// 15 and 2 - 5 gives 0; the flag chooses whether the UI refresh is immediate.
	/// </summary>
	public void AddLordGause(int updateValue, bool isImmediatelyUpdate = false)
	{
		if(updateValue == 0)
		{
			return;
		}
		
		lordData.lordGauge = Mathf.Clamp(lordData.lordGauge + updateValue, 0, 15);
		EventGenerator.instance.UpdateLordInfo(LordFlag.LordGauge, isImmediatelyUpdate ? LordFlagParameter.LordGaugeImmediatelyUpdate : LordFlagParameter.None);
	}

	public void InitLordGause()
	{
		lordData.lordGauge = 0;
		EventGenerator.instance.UpdateLordInfo(LordFlag.LordGauge, LordFlagParameter.LordGaugeImmediatelyUpdate);
	}

	/// <summary>
	/// Lord fields go to lordData, which is the visited lord during a visit. Wallet, stamina and
	/// expedition data are applied only outside visit mode, and the visit-mode return also skips
	/// the friend and inventory manager updates at the end. lord_idx, mastery_reset_count and
	/// gender change data without setting any flag.
	/// </summary>
	public LordFlag UpdateServerData(LordInfo myInfo, bool isForceUpdateStamina = false)
	{
		LordFlag flag = LordFlag.None;

		if(myInfo == null)
		{
			return flag;
		}

		// An empty server nickname never overwrites the local one, and an unchanged one sets no
		// flag.
		if(string.IsNullOrEmpty(myInfo.nick_name) == false && myInfo.nick_name.Equals(lordUser.nickName) == false)
		{
			lordUser.nickName = myInfo.nick_name;
			flag |= LordFlag.NickName;
		}

		if(myInfo.bt_lord_point >= 0)
		{
			lordData.battlePoint = myInfo.bt_lord_point;
			flag |= LordFlag.Lordpoint;
		}

		if (myInfo.bt_buy_left_count >= 0)
		{
			lordData.enablePurchaseBattlePoint = myInfo.bt_buy_left_count;
			flag |= LordFlag.Lordpoint;
		}

		if(myInfo.ut_lord_point >= 0)
		{
			lordData.supportPoint = myInfo.ut_lord_point;
			flag |= LordFlag.Lordpoint;
		}

		if(myInfo.ut_buy_left_count >= 0)
		{
			lordData.enablePurchaseUtilPoint = myInfo.ut_buy_left_count;
			flag |= LordFlag.Lordpoint;
		}

		if(myInfo.lord_level > 0)
		{
			lordData.lordLevel = myInfo.lord_level;
			flag |= LordFlag.Level;
		}

		if(myInfo.lord_idx >= 0)
		{
			lordData.lordID = myInfo.lord_idx;
			
			if(GUIManager.instance.visitMode == VisitMode.None)
			{
				_originalLordID = myInfo.lord_idx;
			}
		}

		//15.08.21 성별정보 추가, 검색이나 방문을 통해서 유저의 다른정보는 받지 않는다.
		if(myInfo.gender > 0)
		{
			// Gender 1 maps to true and any other positive value to false; zero or below leaves
			// gender as it was.
			if(myInfo.gender == 1)
			{
				lordData.SetLordGender(true);
			}
			else
			{
				lordData.SetLordGender(false);
			}
		}

		//15.08.31 로드게이지 경험치 추가, 마스터리 초기화 횟수
		if(myInfo.experience >= 0)
		{
			lordData.exp = myInfo.experience;
			flag |= LordFlag.EXP;
		}

		if(myInfo.mastery_reset_count >= 0)
		{
			lordData.masteryResetCount = myInfo.mastery_reset_count;
		}

		if(myInfo.lord_gauge >= 0)
		{
			lordData.lordGauge = myInfo.lord_gauge;
			// Both the working gauge and the server copy take the value, so local AddLordGause
			// changes start from the server figure.
			lordData.lordGaugeServerData = myInfo.lord_gauge;
			flag |= LordFlag.LordGauge;
		}
		
		if(GUIManager.instance.visitMode != VisitMode.None)
		{
			return flag;
		}
		else
		{
			if(myInfo.jewelry >= 0)
			{
				lordUser.cash = myInfo.jewelry;
				flag |= LordFlag.Cash;
			}

			if (myInfo.cash_jewelry >= 0)
			{
				lordUser.cashJewelry = myInfo.cash_jewelry;
				flag |= LordFlag.Cash;
			}
			
			if(myInfo.gold >= 0)
			{
				lordUser.gold = myInfo.gold;
				flag |= LordFlag.Gold;
			}

			if (myInfo.cash_gold >= 0)
			{
				lordUser.cashGold = myInfo.cash_gold;
				flag |= LordFlag.Gold;
			}
			
			if(myInfo.manastone >= 0)
			{
				lordUser.manaStone = myInfo.manastone;
				flag |= LordFlag.ManaStone;
			}
			
			if(myInfo.coin >= 0)
			{
				lordUser.coin = myInfo.coin;
				flag |= LordFlag.Coin;
			}

			if(myInfo.friendship_point >= 0)
			{
				lordUser.friendShipPoint = myInfo.friendship_point;
				flag |= LordFlag.FriendshipPoint;
			}

			if(myInfo.stamina_time >= 0)
			{
				lordUser.updataTimeStamina = myInfo.stamina_time;
				flag |= LordFlag.Stamina;
			}

			var stamina = lordUser.stamina;
			var maxStamina = lordUser.maxStamina;
			if(myInfo.stamina >= 0)
			{
				// Server stamina only raises the local value unless forced: local 12 with server
				// 10 keeps 12.
				if(isForceUpdateStamina || (stamina < myInfo.stamina))
				{
					stamina = myInfo.stamina;
					flag |= LordFlag.Stamina;
				}
			}
			
			if(myInfo.max_stamina >= 0)
			{
				maxStamina = myInfo.max_stamina;
				flag |= LordFlag.Stamina;
			}
			
			// SetStamina runs once with the merged values whenever any stamina input arrived,
			// including an interval-only change.
			if(UtilFunc.HasFlag(flag, LordFlag.Stamina))
			{
				lordUser.SetStamina(stamina, maxStamina);
			}

			ExpeditionManager.instance.SetExpeditionLevel(myInfo.ex_level);
		}

		FriendManager.instance.UpdateServerData(myInfo);
		InventoryMonsterManager.instance.UpdateServerData(myInfo);
		InventoryEquipmentManager.instance.UpdateServerData(myInfo);

		return flag;
	}
	
	/// <summary>
	/// Own data is restored before lordData.Clear so the player's data is reset, not a visited
	/// lord's.
	/// </summary>
	public void Clear()
	{
		_originalLordID = 0;
		_lordData = _myLordData;
		ClearAllVisitCache();
		lordUser.Clear();
		lordData.Clear();
	}
	
	/// <summary>
	/// No lord data or an invalid prefab name destroys any existing model and leaves null.
	/// Otherwise the current model is reused unless isForce or its name no longer contains the
	/// prefab name, compared case-insensitively.
	/// </summary>
	public void CreateLordModel(bool isForce = false)
	{
		if(lordData == null)
		{
			if(_lordModel != null)
			{
				UnityEngine.Object.Destroy(_lordModel);
			}
			
			_lordModel = null;
			
			return;
		}
		
		string modelPrefabName = lordData.modelPrefabName;
		
		if(Global.IsInvalidValue(modelPrefabName))
		{
			if(_lordModel != null)
			{
				UnityEngine.Object.Destroy(_lordModel);
			}
			
			_lordModel = null;
			
			return;
		}
		
		
		if(isForce)
		{
			if(_lordModel != null)
			{
				UnityEngine.Object.Destroy(_lordModel);
			}
			
			_lordModel = null;
		}
		
		if(_lordModel != null && _lordModel.name.ToLower().Contains(modelPrefabName.ToLower()))
		{
			return;
		}
		
		if(_lordModel != null)
		{
			UnityEngine.Object.Destroy(_lordModel);
		}
		
		_lordModel = ResourceManager.CreateLordPrefabInLobby(true);
		
		if(_lordModel != null)
		{
			// Parented to uiAnchor first, so LordModelSetParent pushes uiAnchor itself as the
			// restore point and then hides the model.
			_lordModel.transform.parent = GUIManager.instance.uiAnchor.transform;
			
			LordModelSetParent(GUIManager.instance.uiAnchor.transform);
			_lordModel.SetActive(false);
		}
	}
	
	//GetLordModel하면 로드캐릭터가 생성, 캐릭터의 몸체(MeshRender)는 SetActive(false)로 감춰지고 있음
	public GameObject GetLordModel()
	{		
		if(_lordModel == null)
		{
			CreateLordModel();
		}
		
		if(_lordModel == null)
		{
			return null;
		}
		
		SpinWithMouse spin = _lordModel.GetComponent<SpinWithMouse>();
		
		if(spin == null)
		{
			spin = _lordModel.AddComponent<SpinWithMouse>();
		}

		spin.enabled = false;
		
		return _lordModel;
	}
	
	public void RemoveLordModel()
	{
		if(_lordModel != null)
		{
			UnityEngine.Object.Destroy(_lordModel);
		}
		
		_lordModel = null;
		// The parent stack is dropped with the model so a later model doesn't pop stale parents.
		lordModelParents.Clear();
	}
	
	public void LordModelSetParent(Transform parent)
	{
		if(_lordModel == null)
		{
			return;
		}
		
		// The previous parent is pushed before moving, and calls are expected to pair with
		// LordModelBackParent.
		lordModelParents.Push(lordModel.transform.parent);
		lordModel.transform.parent = parent;

		if(parent == GUIManager.instance.uiAnchor.transform)
		{
			lordModel.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Pops the last parent, falling back to uiAnchor when the stack is empty or the entry is null.
	/// When the target is uiAnchor but uiAnchor is inactive, it returns without reparenting, yet
	/// the popped entry is already consumed.
	/// </summary>
	public void LordModelBackParent()
	{
		if(_lordModel == null)
		{
			return;
		}
		
		Transform parent = null;
		
		if(lordModelParents.Count != 0)
		{
			parent = lordModelParents.Pop();
		}
		
		if(parent == null)
		{
			parent = GUIManager.instance.uiAnchor.transform;
		}
		
		if(parent == GUIManager.instance.uiAnchor.transform)
		{
			if (GUIManager.instance.uiAnchor.gameObject.activeSelf == false)
			{
				return;
			}

			if (GUIManager.instance.uiAnchor.gameObject.activeInHierarchy == false)
			{
				return;
			}

			lordModel.transform.parent = parent;
			
			lordModel.gameObject.SetActive(false);
		}
		else
		{
			lordModel.transform.parent = parent;
		}
	}
	
	/// <summary>
	/// The default lordID of -1 is used as an ordinary cache key. An unseen lord gets a fresh
	/// LordData; with 50 lords cached, all are discarded before the new one is added. Turning visit
	/// mode off always points lordData back at the player's own data.
	/// </summary>
	public void SetVisitMode(bool visitMode, long lordID = -1)
	{		
		if(visitMode)
		{
			LordData target = GetVisitCache(lordID);
			if(target == null)
			{
				if(visitModeLords.Count >= 50)
				{
					visitModeLords.Clear();
				}
				
				target = new LordData();
				
				visitModeLords.Add(lordID, target);
			}
			
			_lordData = target;
		}
		else
		{
			_lordData = _myLordData;
		}
	}
	
	public LordData GetVisitCache(long lordID)
	{
		LordData target = null;
		
		visitModeLords.TryGetValue(lordID, out target);
		
		return target;
	}
	
	/// <summary>
	/// Removing the entry that lordData currently points at does not switch lordData away from it.
	/// </summary>
	public void ClearVisitCache(long lordID)
	{
		visitModeLords.Remove(lordID);
	}
	
	public void ClearAllVisitCache()
	{
		visitModeLords.Clear();
	}

}
