using UnityEngine;
using System.Collections;

/// <summary>
/// One gacha draw direction: the box effect over the screen and then the drawn equipment and
/// creatures. It ends on a tap after the results are shown, after DIRECTION_TIME seconds, or when
/// CompleteEquipGaCha is called (for example when the shop closes), and then removes itself.
/// </summary>
public class GachaDirector : MonoBehaviour
{
	public const float DIRECTION_TIME = 3.0f;
	public const float MIN_SHOW_TIME = 0.5f;

	public delegate void OnCompleteHandler(GachaDirector director);
	public event OnCompleteHandler OnCompleteEvent;

	#region Variable_Member

	private ShopData						_shopData			= null;
	private GachaManager.ReBuyHandler		_onReBuy			= null;
	private InventoryEquipmentData[]		_equipments			= new InventoryEquipmentData[0];
	private InventoryCreatureData[]			_creatures			= new InventoryCreatureData[0];
	private InventoryItemData[]				_items				= new InventoryItemData[0];
	private WindowType						_callerWindowType	= WindowType.Shop;
	private GameObject						_directObject		= null;
	private bool							_isCompleted		= false;
	#endregion // Variable_Member

	#region Property

	public ShopData shopData { get { return _shopData; } }
	public GachaManager.ReBuyHandler onReBuy { get { return _onReBuy; } }
	public InventoryEquipmentData[] equipments { get { return _equipments; } }
	public InventoryCreatureData[] creatures { get { return _creatures; } }
	public InventoryItemData[] items { get { return _items; } }
	public WindowType callerWindowType { get { return _callerWindowType; } }
	public bool isCompleted { get { return _isCompleted; } }
	#endregion // Property

	public void Play(ShopData shopData, GachaManager.ReBuyHandler onReBuy, InventoryEquipmentData[] equipments, InventoryCreatureData[] creatures, InventoryItemData[] items, WindowType callerWindowType)
	{
		_shopData = shopData;
		_onReBuy = onReBuy;
		_equipments = equipments ?? new InventoryEquipmentData[0];
		_creatures = creatures ?? new InventoryCreatureData[0];
		_items = items ?? new InventoryItemData[0];
		_callerWindowType = callerWindowType;
		_isCompleted = false;

		_directObject = ResourceManager.CreateGUIPrefab("WidgetGroup/" + WidgetType.ShopEquipGachaDirectCooCoo, gameObject);

		StartCoroutine(PlayDirection());
	}

	private IEnumerator PlayDirection()
	{
		float elapsed = 0f;
		while (elapsed < DIRECTION_TIME && _isCompleted == false)
		{
			if (elapsed >= MIN_SHOW_TIME && Input.GetMouseButtonDown(0))
				break;

			elapsed += Time.deltaTime;
			yield return null;
		}

		CompleteEquipGaCha();
	}

	/// <summary>
	/// Ends the direction at once; calling it again does nothing.
	/// </summary>
	public void CompleteEquipGaCha()
	{
		if (_isCompleted)
			return;

		_isCompleted = true;

		if (_directObject != null)
		{
			UtilFunc.Destroy(_directObject);
			_directObject = null;
		}

		if (OnCompleteEvent != null)
			OnCompleteEvent(this);
		OnCompleteEvent = null;

		UtilFunc.Destroy(gameObject);
	}
}
