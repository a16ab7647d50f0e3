/*
 * Shows a creature's 3D model inside a UI box: dragging spins it and tapping plays an animation or
 * voice. Each UpdateDisplay overload stores creature, costume and soul gear data, then rebuilds
 * the model at once, because ReserveUpdate3DModel just calls UpdateDisplayAtData. The model comes
 * from one of four sources. In costume try-on mode it is a new prefab this component destroys. A
 * lord model is borrowed from LordUserManager. An owned creature's model is borrowed from
 * GUIManager's member models or created. Otherwise it is created from the table ID. Borrowed
 * models are handed back before each rebuild and on disable.
 */
using UnityEngine;

public class HeroInfoCreature3D : MonoBehaviour
{
	[SerializeField]
	private GameObject _uiCreature3DParent;

	[SerializeField]
	private GameObject uiCreatureBox;

	/// <summary>
	/// Null when the display was filled from plain CreatureData; it decides between the instance-ID
	/// and table-ID model paths.
	/// </summary>
	private InventoryCreatureData invenCreatureData;

	private CreatureData creatureData;

	private CostumeData _costumeData;

	private SoulGearTable[] soulGearTables;

	public GameObject creature3D;

	/// <summary>
	/// -1 when no model is held; set in UpdateDisplayAtData and read to decide whether the model
	/// goes back to LordUserManager.
	/// </summary>
	private int creatureID = -1;

	private bool _isPutCostumeOnMode;

	/// <summary>
	/// Set by SetVisibleCreature(false) so that OnDisable keeps the hidden model instead of
	/// returning or destroying it; OnEnable clears it.
	/// </summary>
	private bool isCreatureHide;

	public GameObject uiCreature3DParent
	{
		get
		{
			return this._uiCreature3DParent;
		}
	}

	public CostumeData costumeData
	{
		get
		{
			return this._costumeData;
		}
	}

	public bool isPutCostumeOnMode
	{
		get
		{
			return this._isPutCostumeOnMode;
		}
		set
		{
			this._isPutCostumeOnMode = value;
		}
	}

	private void Awake()
	{
		UIEventListener.Get(this.uiCreatureBox.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnTouchModel);
		UIEventListener.Get(this.uiCreatureBox.gameObject).onDrag += new UIEventListener.VectorDelegate(this.OnDragModel);
	}

	private void OnEnable()
	{
		this.isCreatureHide = false;
		// Re-shows a model kept across a disable, such as one hidden by SetVisibleCreature.
		if (this.creature3D != null && !this.creature3D.activeSelf)
		{
			this.creature3D.SetActive(true);
		}
	}

	private void OnDisable()
	{
		if (this.isCreatureHide)
		{
			return;
		}
		if (this.creature3D == null)
		{
			return;
		}
		if (GameRule.instance == null)
		{
			return;
		}
		// Try-on models belong to this component and are destroyed. Other models are returned to
		// their owners: lord models go back through LordUserManager, and member models go back to
		// GUIManager only if they are still parented under this box.
		if (this._isPutCostumeOnMode)
		{
			UtilFunc.Destroy(this.creature3D);
		}
		else
		{
			if (GameRule.instance.IsLordTableID(this.creatureID))
			{
				LordUserManager.instance.LordModelBackParent();
			}
			if (this._uiCreature3DParent != null && this.creature3D.transform.parent == this._uiCreature3DParent.transform && GUIManager.instance != null)
			{
				GUIManager.instance.MoveParnetMemeberModel(this.creature3D);
			}
		}
		// Dropping the reference makes the next update start from scratch instead of returning the
		// same model twice.
		this.creature3D = null;
		this.creatureID = -1;
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		if (this.uiCreatureBox != null)
		{
			UIEventListener.Get(this.uiCreatureBox.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnTouchModel);
			UIEventListener.Get(this.uiCreatureBox.gameObject).onDrag -= new UIEventListener.VectorDelegate(this.OnDragModel);
		}
	}

	public void UpdateDisplay(InventoryCreatureData data, bool isApplyCostumCostume = false, CostumeData customCostumeData = null, bool isApplySoulGear = false, SoulGearTable[] customSoulGearTable = null)
	{
		this.invenCreatureData = data;
		this.creatureData = this.invenCreatureData.data;
		if (isApplyCostumCostume)
		{
			this._costumeData = customCostumeData;
		}
		else
		{
			// Without an override, the creature's equipped costume is used, or null if none is
			// equipped.
			this._costumeData = ((this.invenCreatureData.costume == null) ? null : this.invenCreatureData.costume.data);
		}
		if (isApplySoulGear)
		{
			this.soulGearTables = customSoulGearTable;
		}
		else
		{
			this.soulGearTables = this.invenCreatureData.GetActiveSoulGearTables();
		}
		this.ReserveUpdate3DModel();
		base.gameObject.SetActive(true);
	}

	public void UpdateDisplay(CreatureData data, CostumeData costumeData)
	{
		UpdateDisplay(data, costumeData, null);
	}

	public void UpdateDisplay(CreatureData data, CostumeData costumeData, SoulGearTable[] soulGears)
	{
		this.invenCreatureData = null;
		this.creatureData = data;
		this._costumeData = costumeData;
		this.soulGearTables = soulGears;
		this.ReserveUpdate3DModel();
		base.gameObject.SetActive(true);
	}

	public void RefreshModel()
	{
		if (this.creatureData == null)
		{
			return;
		}
		this.ReserveUpdate3DModel();
	}

	private void ReserveUpdate3DModel()
	{
		this.UpdateDisplayAtData();
	}

	private void UpdateDisplayAtData()
	{
		// Before a new model is taken, the currently borrowed one is handed back; the try-on model
		// is destroyed further down instead.
		if (!this._isPutCostumeOnMode && this.creature3D != null)
		{
			if (GameRule.instance.IsLordTableID(this.creatureID))
			{
				LordUserManager.instance.LordModelBackParent();
			}
			if (this.creature3D.transform.parent == this._uiCreature3DParent.transform)
			{
				GUIManager.instance.MoveParnetMemeberModel(this.creature3D);
			}
		}
		this.creatureID = this.creatureData.creatureId;
		long num = -1L;
		if (this.invenCreatureData == null)
		{
			// Without an inventory entry, the display uses the ID that GameRule.GetCreatureID
			// derives with 5, except in try-on mode. num keeps its -1 start value, which the
			// IsValidValue branch below checks.
			if (!this._isPutCostumeOnMode)
			{
				this.creatureID = GameRule.GetCreatureID(this.creatureData.creatureId, 5);
			}
		}
		else
		{
			num = this.invenCreatureData.instanceId;
		}
		if (this._isPutCostumeOnMode)
		{
			if (this.creature3D != null)
			{
				UtilFunc.Destroy(this.creature3D);
			}
			CreatureOption creatureOption = CreatureOptionManager.instance.GetCreatureOption(this.creatureData.creatureId);
			this.creature3D = ResourceManager.CreateCreaturePrefabInLobby(this.creatureID, true, true, creatureOption.isShowSoulGear, this._costumeData, this.invenCreatureData, this.soulGearTables);
		}
		else if (GameRule.instance.IsLordTableID(this.creatureID))
		{
			this.creature3D = LordUserManager.instance.GetLordModel();
			LordUserManager.instance.LordModelSetParent(this._uiCreature3DParent.transform);
		}
		else if (num.IsValidValue())
		{
			this.creature3D = GUIManager.instance.GetMemberModel(num);
			if (this.creature3D == null)
			{
				InventoryCreatureData item = InventoryCreatureManager.instance.GetItem(num);
				this.creature3D = GUIManager.instance.CreateCreatureModel(item, null);
			}
		}
		else
		{
			this.creature3D = GUIManager.instance.CreateCreatureModel(this.creatureID, this._costumeData, this.soulGearTables);
		}
		// Rotation is reset so SetModelScale works on an unrotated parent.
		this._uiCreature3DParent.transform.localRotation = Quaternion.identity;
		GUIManager.instance.SetModelScale(this.creature3D, this._uiCreature3DParent.transform, GameDefs.modelScaleMultiInCostume, 0);
		SpinWithMouse component = this.creature3D.GetComponent<SpinWithMouse>();
		Quaternion rotation = component.GetRotation();
		// Detaching and reattaching keeps the model's world pose while the parent takes the
		// SpinWithMouse rotation. Later drags then turn the model from that starting angle.
		this.creature3D.transform.parent = null;
		this._uiCreature3DParent.transform.localRotation = rotation;
		this.creature3D.transform.parent = this._uiCreature3DParent.transform;
		CreatureCustomTemplate component2 = this.creature3D.GetComponent<CreatureCustomTemplate>();
		// While the costume or soul gear window is open, a template angle other than Vector3.one
		// replaces the parent rotation.
		if (component2 != null && component2.costumeGUIAngle != Vector3.one && (GUIManager.instance.IsOpen(WindowType.CostumeGUI) || GUIManager.instance.IsOpen(WindowType.SoulGearGUI)))
		{
			Vector3 eulerAngles = this._uiCreature3DParent.transform.localRotation.eulerAngles;
			this._uiCreature3DParent.transform.localRotation = Quaternion.Euler(component2.costumeGUIAngle.x, component2.costumeGUIAngle.y, component2.costumeGUIAngle.z);
		}
		this.creature3D.SetActive(true);
	}

	private void OnTouchModel(GameObject go)
	{
		if (this.creature3D == null)
		{
			return;
		}
		// If an animation is already playing, the tap only restarts it. Otherwise
		// PlayVoiceInLobby(-1) is tried first, and if it returns false the voice falls back to 999
		// for lords or to the creature's numbering.
		PrefabAnimationPlay component = this.creature3D.GetComponent<PrefabAnimationPlay>();
		if (component != null)
		{
			bool isAnimating = component.isAnimating;
			component.PlayAnimation();
			if (isAnimating)
			{
				return;
			}
			bool flag = component.PlayVoiceInLobby(-1);
			if (flag)
			{
				return;
			}
			if (this.creatureData != null)
			{
				if (GameRule.instance.IsLordTableID(this.creatureData.creatureId))
				{
					component.PlayVoiceInLobby(999);
				}
				else
				{
					GameRule.CreatureNumberingInfo creatureNumbering = GameRule.GetCreatureNumbering(this.creatureData.creatureId);
					component.PlayVoiceInLobby(creatureNumbering.numbering);
				}
			}
		}
	}

	private void OnDragModel(GameObject go, Vector2 delta)
	{
		// Horizontal drag turns the parent around its local Z axis at half a degree per unit, e.g.
		// delta.x 20 rotates it by -10.
		float angle = -0.5f * delta.x;
		this._uiCreature3DParent.transform.Rotate(new Vector3(0f, 0f, 1f), angle);
	}

	public void SetVisibleCreature(bool isShow)
	{
		if (this.creature3D == null)
		{
			return;
		}
		this.isCreatureHide = !isShow;
		this.creature3D.SetActive(isShow);
	}

	/// <summary>
	/// Indexes the soul gear array stored by the last UpdateDisplay; the two-argument CreatureData
	/// overload stores null there.
	/// </summary>
	public SoulGearTable GetSoulGearTable(int index)
	{
		return this.soulGearTables[index];
	}
}
