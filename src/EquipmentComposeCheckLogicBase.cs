/*
 * Keeps what the divert and transcend check contents share: the base equipment and at most one
 * material, plus the icons that show them. Each Set call replaces the stored data and clears
 * whichever material it does not take. Each icon property builds its icon on first read by
 * instantiating a prefab from the WidgetGUIPrefabs window under the matching parent, or under this
 * object when that parent is unset. DestoryIcons destroys whatever was built and clears the
 * caches, so the next read builds fresh icons.
 */
using UnityEngine;

/// <summary>
/// Base of the contents of the equipment compose check popup (divert, transcend): the icons of the
/// base equipment, the material item or equipment, and the result. The icons are made from the
/// widget prefabs when a Set call needs them; DestoryIcons removes them again.
/// </summary>
public class EquipmentComposeCheckLogicBase : MonoBehaviour
{
	#region Variable_Member

	[SerializeField]
	protected GameObject					uiBaseIconParent;
	[SerializeField]
	protected GameObject					uiMaterialIconParent;
	[SerializeField]
	protected GameObject					uiResultIconParent;

	protected EquipmentComposeCheckPopupGUI	checkPopupGUI		= null;

	/// <summary>
	/// Icon caches, null until the matching property is first read.
	/// </summary>
	private PortraitIconAsEquip				_baseEquipIcon		= null;
	private PortraitIconAsItem				_materialItemIcon	= null;
	/// <summary>
	/// Both material icons go under uiMaterialIconParent, so reading both properties puts two icons
	/// side by side there.
	/// </summary>
	private PortraitIconAsEquip				_materialEquipIcon	= null;
	private PortraitIconAsEquip				_resultEquipIcon	= null;

	protected InventoryEquipmentData		_baseEquipData		= null;
	protected InventoryEquipmentData		_materialEquipData	= null;
	protected InventoryItemData				_materialItemData	= null;
	#endregion // Variable_Member

	#region Property

	protected PortraitIconAsEquip baseEquipIcon
	{
		get
		{
			// Unity's == treats a destroyed object as null, so an icon destroyed elsewhere is
			// rebuilt on the next read.
			if (_baseEquipIcon == null)
				_baseEquipIcon = CreateEquipIcon(uiBaseIconParent);
			return _baseEquipIcon;
		}
	}

	protected PortraitIconAsItem materialItemIcon
	{
		get
		{
			if (_materialItemIcon == null)
				_materialItemIcon = CreateItemIcon(uiMaterialIconParent);
			return _materialItemIcon;
		}
	}

	protected PortraitIconAsEquip materialEquipIcon
	{
		get
		{
			if (_materialEquipIcon == null)
				_materialEquipIcon = CreateEquipIcon(uiMaterialIconParent);
			return _materialEquipIcon;
		}
	}

	protected PortraitIconAsEquip resultEquipIcon
	{
		get
		{
			if (_resultEquipIcon == null)
				_resultEquipIcon = CreateEquipIcon(uiResultIconParent);
			return _resultEquipIcon;
		}
	}

	public InventoryEquipmentData baseEquipData { get { return _baseEquipData; } }
	public InventoryEquipmentData materialEquipData { get { return _materialEquipData; } }
	public InventoryItemData materialItemData { get { return _materialItemData; } }
	#endregion // Property

	#region Set

	/// <summary>
	/// The base version stores only the base equipment and clears both materials; the cost and
	/// result arguments are not kept here.
	/// </summary>
	public virtual void SetDivertInfo(InventoryEquipmentData baseEquipData, int costItemID, int costCount, int resultEquipTableID)
	{
		_baseEquipData = baseEquipData;
		_materialEquipData = null;
		_materialItemData = null;
	}

	/// <summary>
	/// Clearing _materialItemData leaves the equipment as the only material held.
	/// </summary>
	public virtual void SetEquipMaterial(InventoryEquipmentData baseEquipData, InventoryEquipmentData materialEquipData)
	{
		_baseEquipData = baseEquipData;
		_materialEquipData = materialEquipData;
		_materialItemData = null;
	}

	/// <summary>
	/// The reverse of SetEquipMaterial: the item becomes the only material.
	/// </summary>
	public virtual void SetItemMaterial(InventoryEquipmentData baseEquipData, InventoryItemData materialItemData)
	{
		_baseEquipData = baseEquipData;
		_materialEquipData = null;
		_materialItemData = materialItemData;
	}
	#endregion // Set

	#region Icon

	protected void DestoryIcons()
	{
		DestroyIcon(_baseEquipIcon);
		DestroyIcon(_materialItemIcon);
		DestroyIcon(_materialEquipIcon);
		DestroyIcon(_resultEquipIcon);

		// Clearing the caches makes the next property read instantiate a new icon instead of
		// returning a destroyed one.
		_baseEquipIcon = null;
		_materialItemIcon = null;
		_materialEquipIcon = null;
		_resultEquipIcon = null;
	}

	private void DestroyIcon(Component icon)
	{
		// Skips icons that were never built or are already destroyed.
		if (icon != null)
			UtilFunc.Destroy(icon.gameObject);
	}

	private WidgetGUIPrefabs widgetPrefabs
	{
		// Looked up on every call, so icon creation needs the WidgetGUIPrefabs window to be
		// present at that moment.
		get { return GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs; }
	}

	private PortraitIconAsEquip CreateEquipIcon(GameObject parent)
	{
		PortraitIconAsEquip prefab = widgetPrefabs.equipIconPrefab;
		PortraitIconAsEquip icon = Instantiate(prefab) as PortraitIconAsEquip;
		// Without a parent set in the inspector, the icon is placed under this component's own
		// object.
		UtilFunc.SetTransform(icon.gameObject, (parent != null ? parent : gameObject).transform, prefab.transform);
		return icon;
	}

	private PortraitIconAsItem CreateItemIcon(GameObject parent)
	{
		PortraitIconAsItem prefab = widgetPrefabs.itemIconPrefab;
		PortraitIconAsItem icon = Instantiate(prefab) as PortraitIconAsItem;
		UtilFunc.SetTransform(icon.gameObject, (parent != null ? parent : gameObject).transform, prefab.transform);
		return icon;
	}
	#endregion // Icon
}
