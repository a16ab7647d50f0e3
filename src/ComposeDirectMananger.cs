using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the compose effects (grade up, smelt, transcend, divert, rebirth, reward box, alchemy
/// stones) one at a time. Each effect prefab carries a ComposeDirectGUI: its before-destroy moment
/// is passed on through OnComposeEffectBeforeDestroyEvent, and its end is announced as
/// EventGenerator.OnEndComposeDirect with the compose type. The window that started the effect
/// calls EndCompose when it has handled the end.
/// </summary>
public class ComposeDirectMananger : MonoBehaviour
{
	public const string ComposeDirectPrefabGroup = "ComposeGroup/";

	public delegate void OnComposeEffectBeforeDestroyHandler();
	public event OnComposeEffectBeforeDestroyHandler OnComposeEffectBeforeDestroyEvent;

	#region Variable_Member

	private ComposeTypes		_currentComposeType		= ComposeTypes.None;
	private GameObject			_currentDirect			= null;
	private bool				_isPlaying				= false;
	private bool				_hasDirectGUI			= false;
	#endregion // Variable_Member

	#region Property

	public ComposeTypes currentComposeType { get { return _currentComposeType; } }

	public bool isPlaying { get { return _isPlaying; } }
	#endregion // Property

	#region Play

	/// <summary>
	/// Plays the effect of the compose type under parent. isAttachToParent keeps the effect at the
	/// parent's place instead of the centre of the screen.
	/// </summary>
	public GameObject PlayComposeDirect(ComposeTypes type, GameObject parent, ResultType resultType = ResultType.Good, PotentialGrade potentialGrade = PotentialGrade.None, bool isAttachToParent = false)
	{
		GameObject direct = CreateDirect(type, string.Format("{0}{1}", ComposeDirectPrefabGroup, type), isAttachToParent ? parent : gameObject);
		if (direct != null && isAttachToParent == false && parent != null)
			direct.transform.position = parent.transform.position;

		EnsureEnd(false);
		return direct;
	}

	public void PlayComposeDirectRebirth(long instanceID, int beforeDataID, int afterDataID)
	{
		GameObject direct = CreateDirect(ComposeTypes.CreatureRebirth, ResourceManager.LoadGUIPrefab(WidgetType.RebirthDirect), gameObject);
		if (direct == null)
			return;

		ComposeDirectRebirthGUI rebirthGUI = direct.GetComponent<ComposeDirectRebirthGUI>();
		if (rebirthGUI != null)
			rebirthGUI.SetDirect(instanceID, beforeDataID, afterDataID);

		EnsureEnd(false);
	}

	public void PlayComposeEquipSmelt(UIPanel parentPanel)
	{
		GameObject direct = CreateDirect(ComposeTypes.EquipmentSmelt, ComposeDirectPrefabGroup + ComposeTypes.EquipmentSmelt, PanelObject(parentPanel));
		if (direct == null)
			return;

		ComposeDirectEquipSmeltGUI smeltGUI = direct.GetComponent<ComposeDirectEquipSmeltGUI>();
		if (smeltGUI != null)
			smeltGUI.SetSmeltDirect();

		EnsureEnd(false);
	}

	public void PlayComposeEquipTransend(UIPanel parentPanel)
	{
		GameObject direct = CreateDirect(ComposeTypes.EquipTranscend, ComposeDirectPrefabGroup + ComposeTypes.EquipTranscend, PanelObject(parentPanel));
		if (direct == null)
			return;

		ComposeDirectEquipSmeltGUI smeltGUI = direct.GetComponent<ComposeDirectEquipSmeltGUI>();
		if (smeltGUI != null)
			smeltGUI.SetTranscendDirect();

		EnsureEnd(false);
	}

	/// <summary>
	/// The reward box lands over the panel; onIconSettle is called when the reward icon has
	/// settled, and the box's end is the end of the compose.
	/// </summary>
	public void PlayCoocooBox(UIPanel parentPanel, RewardIcon rewardIcon, CoocooBoxOpen.OnIconSettleHandler onIconSettle)
	{
		GameObject direct = CreateDirect(ComposeTypes.CoocooBoxOpen, ComposeDirectPrefabGroup + ComposeTypes.CoocooBoxOpen, PanelObject(parentPanel));
		if (direct == null)
			return;

		CoocooBoxOpen boxOpen = direct.GetComponent<CoocooBoxOpen>();
		if (boxOpen == null)
		{
			EnsureEnd(false);
			return;
		}

		boxOpen.rewardIcon = rewardIcon;
		boxOpen.parentPanel = parentPanel;
		if (onIconSettle != null)
			boxOpen.OnIconSettleEvent += onIconSettle;
		boxOpen.OnCompleteEvent += OnCoocooBoxComplete;
	}

	/// <summary>
	/// The alchemy stones of a disassembly; onIconSettle gets the reward icons once they have
	/// settled.
	/// </summary>
	public void PlayEquipAssembleStone(UIPanel parentPanel, EquipmentDisassemleStone.OnIconSettleHandler onIconSettle)
	{
		GameObject direct = CreateDirect(ComposeTypes.EquipAssembleStone, ComposeDirectPrefabGroup + ComposeTypes.EquipAssembleStone, PanelObject(parentPanel));
		if (direct == null)
			return;

		EquipmentDisassemleStone stone = direct.GetComponent<EquipmentDisassemleStone>();
		if (stone == null)
		{
			EnsureEnd(false);
			return;
		}

		if (onIconSettle != null)
			stone.OnIconSettleEvent += onIconSettle;
		stone.OnCompleteEvent += OnStoneComplete;
	}

	/// <summary>
	/// Clears what is left of the effect, so that the next one can start.
	/// </summary>
	public void EndCompose()
	{
		if (_currentDirect != null)
		{
			UtilFunc.Destroy(_currentDirect);
		}

		_currentDirect = null;
		_currentComposeType = ComposeTypes.None;
		_hasDirectGUI = false;
		_isPlaying = false;
	}
	#endregion // Play

	#region Internal

	private GameObject PanelObject(UIPanel parentPanel)
	{
		return parentPanel != null ? parentPanel.gameObject : gameObject;
	}

	private GameObject CreateDirect(ComposeTypes type, string prefabPath, GameObject parent)
	{
		return CreateDirect(type, ResourceManager.LoadGUIPrefab(prefabPath), parent);
	}

	private GameObject CreateDirect(ComposeTypes type, GameObject prefab, GameObject parent)
	{
		EndCompose();

		if (prefab == null)
		{
			Debug.LogWarning(string.Format("Compose direct prefab not found : {0}", type));
			_currentComposeType = type;
			_hasDirectGUI = false;
			EnsureEnd(false);
			return null;
		}

		GameObject direct = Instantiate(prefab) as GameObject;
		direct.name = prefab.name;
		UtilFunc.SetTransform(direct, parent != null ? parent.transform : transform, prefab.transform);

		_currentDirect = direct;
		_currentComposeType = type;
		_isPlaying = true;

		ComposeDirectGUI directGUI = direct.GetComponent<ComposeDirectGUI>();
		if (directGUI == null)
			directGUI = direct.GetComponentInChildren<ComposeDirectGUI>();

		_hasDirectGUI = (directGUI != null);
		if (directGUI != null)
		{
			directGUI.OnBeforeDestroyEvent += OnDirectBeforeDestroy;
			directGUI.OnDestroyEvent += OnDirectDestroy;
		}

		return direct;
	}

	/// <summary>
	/// An effect without a ComposeDirectGUI (or that could not be made) and without an end of its
	/// own ends at once, so that the window that waits for it goes on.
	/// </summary>
	private void EnsureEnd(bool hasOwnEnd)
	{
		if (hasOwnEnd || _hasDirectGUI || _currentComposeType == ComposeTypes.None)
			return;

		ComposeTypes type = _currentComposeType;
		OnDirectBeforeDestroy();
		FinishDirect(type);
	}

	private void OnDirectBeforeDestroy()
	{
		if (OnComposeEffectBeforeDestroyEvent != null)
			OnComposeEffectBeforeDestroyEvent();
	}

	private void OnDirectDestroy()
	{
		FinishDirect(_currentComposeType);
	}

	private void OnCoocooBoxComplete()
	{
		OnDirectBeforeDestroy();
		FinishDirect(ComposeTypes.CoocooBoxOpen);
	}

	private void OnStoneComplete()
	{
		OnDirectBeforeDestroy();
		FinishDirect(ComposeTypes.EquipAssembleStone);
	}

	/// <summary>
	/// The effect object is gone or goes by itself; the type is announced once.
	/// </summary>
	private void FinishDirect(ComposeTypes type)
	{
		_currentDirect = null;
		_currentComposeType = ComposeTypes.None;
		_hasDirectGUI = false;
		_isPlaying = false;

		if (type != ComposeTypes.None)
			EventGenerator.instance.UpdateEndComposeDirect(type);
	}
	#endregion // Internal
}
