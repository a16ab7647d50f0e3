using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Detail popup of a package card: one element per item of the package, with its count. The
/// elements are made from the widget prefab each time and removed on close.
/// </summary>
public class PackageItemDetailGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	private GameObject[]					uiElementSlots		= new GameObject[0];
	[SerializeField]
	private GameObject						uiElementParent;
	[SerializeField]
	private GameObject						uiCloseButton;

	private List<PackageShopNewSubElement>	_elements			= new List<PackageShopNewSubElement>();
	#endregion // Variable_Member

	protected override void Awake()
	{
		base.Awake();

		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton).onClick += OnCloseButtonPressed;
	}

	public override bool CloseWindow()
	{
		ClearElements();
		return base.CloseWindow();
	}

	/// <summary>
	/// Shows up to elementCount items of the package, in the package's order.
	/// </summary>
	public void CreateElements(int elementCount, PackageProductData packageProductData)
	{
		ClearElements();

		if (packageProductData == null || packageProductData.itemShopDataDic == null)
			return;

		WidgetGUIPrefabs widgetGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PackageShopNewSubElement source = widgetGUI.packageShopNewSubElement;

		int index = 0;
		foreach (KeyValuePair<ShopData, PackageProductData.CountInfo> item in packageProductData.itemShopDataDic)
		{
			if (index >= elementCount)
				break;

			GameObject parent = (index < uiElementSlots.Length && uiElementSlots[index] != null) ? uiElementSlots[index] : (uiElementParent != null ? uiElementParent : gameObject);

			PackageShopNewSubElement element = Instantiate(source) as PackageShopNewSubElement;
			UtilFunc.SetTransform(element.gameObject, parent.transform, source.transform);
			element.transform.localPosition = Vector3.zero;

			int count = item.Value.itemCount + item.Value.bonusCount;
			element.SetUI(item.Key, count, item.Key.count);
			element.OpenWindow();

			_elements.Add(element);
			++index;
		}
	}

	private void ClearElements()
	{
		for (int i = 0; i < _elements.Count; ++i)
		{
			if (_elements[i] != null)
				UtilFunc.Destroy(_elements[i].gameObject);
		}
		_elements.Clear();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
