using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shown beside the disassembly menu: the alchemy points held for the chosen equipment grade, and
/// how far the equipment chosen for disassembly would fill the alchemy gauge. Only equipment of
/// the shown grade can be chosen.
/// </summary>
public class EquipmentAlchemyExpectGUI : WindowGUI
{
	// Alchemy points one disassembled equipment is counted for.
	public const int ALCHEMY_POINT_PER_EQUIPMENT = 1;

	#region Variable_Member

	[SerializeField]
	private UILabel					uiGradeLabel;
	[SerializeField]
	private UILabel					uiPointLabel;
	[SerializeField]
	private UISlider				uiCurrentGauge;
	[SerializeField]
	private UISlider				uiExpectGauge;
	[SerializeField]
	private GameObject				uiEffectParent;

	private int						_equipGrade			= 0;
	private List<long>				_selectedEquipments	= new List<long>();
	#endregion // Variable_Member

	#region Property

	public int equipGrade { get { return _equipGrade; } }

	public int selectedCount { get { return _selectedEquipments.Count; } }

	/// <summary>
	/// Alchemy points held for the grade.
	/// </summary>
	public int currentPoint
	{
		get
		{
			int itemID = ItemManager.instance.GetAlchemyItemID(_equipGrade);
			return InventoryItemManager.instance.GetItemCount(itemID);
		}
	}

	public int expectPoint
	{
		get { return currentPoint + _selectedEquipments.Count * ALCHEMY_POINT_PER_EQUIPMENT; }
	}

	public int maxPoint
	{
		get
		{
			AlchemyTable alchemyTable = AlchemyTableManager.GetDataWithValue(0, _equipGrade);
			return alchemyTable != null ? alchemyTable.alchemyMax : 0;
		}
	}
	#endregion // Property

	/// <summary>
	/// Shows the grade with nothing chosen.
	/// </summary>
	public void SetDefaultInfo(int equipGrade)
	{
		_equipGrade = equipGrade;
		_selectedEquipments.Clear();

		if (uiGradeLabel != null)
			uiGradeLabel.text = string.Format(StringTableManager.GetString(UIText.EquipDisAssemblyAlchemyPoint), equipGrade);

		UpdateDisplay();
	}

	/// <summary>
	/// False (nothing chosen) for an unknown equipment or one of another grade.
	/// </summary>
	public bool SelectAlchemyEquipMeterial(long instanceID)
	{
		if (_selectedEquipments.Contains(instanceID))
			return true;

		InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(instanceID);
		if (equipData == null || equipData.data == null)
			return false;

		if (equipData.data.equipGrade != _equipGrade)
			return false;

		_selectedEquipments.Add(instanceID);
		UpdateDisplay();
		return true;
	}

	public void UnselectAlchemyEquipMeterial(long instanceID)
	{
		if (_selectedEquipments.Remove(instanceID))
			UpdateDisplay();
	}

	public void OnDisAssemblySelectCancel()
	{
		_selectedEquipments.Clear();
		UpdateDisplay();
	}

	/// <summary>
	/// The disassembly went through: the chosen equipment is gone and the points are held now. The
	/// effect plays on its own; the disassembly goes on to its result.
	/// </summary>
	public void StartNewAlchemyEffect()
	{
		_selectedEquipments.Clear();

		if (uiEffectParent != null)
			EffectManager.PlayUIEffect(EffectId.EquipAlchemyNormalEffect, uiEffectParent, true);

		UpdateDisplay();

		EquipmentDisAssemblyGUI disAssembly = GUIManager.instance.GetWindow(WindowType.EquipmentDisAssembly) as EquipmentDisAssemblyGUI;
		if (disAssembly != null)
			disAssembly.EndAssemblyDirection();
	}

	private void UpdateDisplay()
	{
		int max = maxPoint;
		int current = currentPoint;
		int expect = expectPoint;

		if (uiPointLabel != null)
			uiPointLabel.text = string.Format("{0}/{1}", expect, max);

		if (uiCurrentGauge != null)
			uiCurrentGauge.value = max > 0 ? Mathf.Clamp01((float)current / max) : 0f;

		if (uiExpectGauge != null)
			uiExpectGauge.value = max > 0 ? Mathf.Clamp01((float)expect / max) : 0f;
	}
}
