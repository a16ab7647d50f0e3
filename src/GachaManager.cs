using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the draw direction of a shop gacha after the server has answered the purchase. What the
/// draw gave comes from the server's answer (or the tutorial's data) and is already in the
/// inventory; the direction only shows it. When it ends, GachaEvent.UpdateGacha is raised for the
/// window that asked, then GachaEvent.RefreshGachaInfo.
/// </summary>
public class GachaManager
{
	public delegate void ReBuyHandler();

	private static GachaManager _instance = null;

	public static GachaManager instance
	{
		get
		{
			if (_instance == null)
				_instance = new GachaManager();
			return _instance;
		}
	}

	private GachaDirector _gachaDirector = null;

	/// <summary>
	/// The direction being played, or null.
	/// </summary>
	public GachaDirector gachaDirector { get { return _gachaDirector; } }

	private GachaManager()
	{
	}

	/// <summary>
	/// Direction of a bought draw; onReBuy draws the same product again from the direction.
	/// </summary>
	public void StartDirection(ShopData shopData, ReBuyHandler onReBuy, Result_SHOP_BUY buyResult, WindowType callerWindowType)
	{
		List<InventoryEquipmentData> equipments = new List<InventoryEquipmentData>();
		List<InventoryCreatureData> creatures = new List<InventoryCreatureData>();

		if (buyResult != null)
		{
			if (buyResult.equipments != null)
			{
				for (int i = 0; i < buyResult.equipments.Count; ++i)
				{
					if (buyResult.equipments[i] == null)
						continue;

					InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(buyResult.equipments[i].equip_idx);
					if (equipData != null)
						equipments.Add(equipData);
				}
			}

			if (buyResult.creatures != null)
			{
				for (int i = 0; i < buyResult.creatures.Count; ++i)
				{
					if (buyResult.creatures[i] == null)
						continue;

					InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(buyResult.creatures[i].crs_idx);
					if (creatureData != null)
						creatures.Add(creatureData);
				}
			}
		}

		StartDirection(shopData, onReBuy, equipments.ToArray(), creatures.ToArray(), null, callerWindowType);
	}

	/// <summary>
	/// Direction of given results, as the tutorial's free draw uses it.
	/// </summary>
	public void StartDirection(ShopData shopData, ReBuyHandler onReBuy, InventoryEquipmentData[] equipments, InventoryCreatureData[] creatures, InventoryItemData[] items, WindowType callerWindowType)
	{
		if (_gachaDirector != null)
			_gachaDirector.CompleteEquipGaCha();

		GameObject go = new GameObject("GachaDirector");
		if (GUIManager.anchorGameObject != null)
			go.transform.parent = GUIManager.anchorGameObject.transform;

		_gachaDirector = go.AddComponent<GachaDirector>();
		_gachaDirector.OnCompleteEvent += OnDirectionComplete;
		_gachaDirector.Play(shopData, onReBuy, equipments, creatures, items, callerWindowType);
	}

	private void OnDirectionComplete(GachaDirector director)
	{
		if (director != _gachaDirector)
			return;

		WindowType callerWindowType = director.callerWindowType;
		_gachaDirector = null;

		GUIManager.instance.SetActiveForDirect(true);
		EventGenerator.instance.UpdateGacha(GachaEvent.UpdateGacha, callerWindowType);
		EventGenerator.instance.UpdateGacha(GachaEvent.RefreshGachaInfo, callerWindowType);
	}
}
