/*
 * Displays one currency or resource slot: an icon, an amount, an optional extra label and a shop
 * button that raises OnShopRewardBuyEvent with the slot's current reward type. A parent window
 * calls one of the SetCost overloads, which choose the atlas and sprite for a RewardType, write
 * the amount and decide whether the shop button is visible. The extra label is hidden on Awake and
 * on every OnEnable, and is shown again only by SetCost or ShowLongOn.
 */
using System;
using UnityEngine;

public class LordInfoElement : MonoBehaviour
{
	public delegate void OnShopRewardBuyHandler(RewardType type);

	[SerializeField]
	private UISprite uiSprite;

	[SerializeField]
	private UILabel uiValue;

	[SerializeField]
	private UILabel uiAddedValue;

	[SerializeField]
	private UIButton uiShopButton;

	/// <summary>
	/// Starts as None and is replaced by every SetCost call, so the shop button always reports the
	/// type that was set last.
	/// </summary>
	private RewardType _curRewardType = RewardType.None;

	/// <summary>
	/// Returns the displayed amount with commas removed, so "1,234" becomes "1234" and a caller can
	/// parse it back into an int.
	/// </summary>
	public string value
	{
		get
		{
			return uiValue.text.Replace(",", string.Empty);
		}
	}

	public RewardType curRewardType
	{
		get
		{
			return _curRewardType;
		}
	}

	public event OnShopRewardBuyHandler OnShopRewardBuyEvent;

	private void Awake()
	{
		// Subscribed once here and removed in OnDestroy, so the handler lives as long as the
		// element.
		UIEventListener.Get(uiShopButton.gameObject).onClick += OnBuyButtonsPressed;
		if (uiAddedValue != null)
		{
			uiAddedValue.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Each time the slot is re-enabled the extra label is hidden, so text set before it was
	/// disabled doesn't reappear.
	/// </summary>
	private void OnEnable()
	{
		if (uiAddedValue != null)
		{
			uiAddedValue.gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		if (uiShopButton != null)
		{
			UIEventListener.Get(uiShopButton.gameObject).onClick -= OnBuyButtonsPressed;
		}
	}

	/// <summary>
	/// Sets icon, amount and shop button for an integer amount. The atlas depends on type: the
	/// event coin uses the event's sprite table, the diamond, divert and soul group uses
	/// CommonIcon2, the three defense coins use a per-type atlas, and everything else uses
	/// LordInfoTopReward.
	/// </summary>
	public void SetCost(RewardType type, int value, string addValue = "")
	{
		_curRewardType = type;
		switch (type)
		{
		case RewardType.CoinEvent:
			uiSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(EventManager.instance.coinEventSprite, string.Empty);
			break;
		case RewardType.Diamond:
		case RewardType.PerpectDivert:
		case RewardType.Divert1Grade:
		case RewardType.Divert2Grade:
		case RewardType.Divert3Grade:
		case RewardType.Divert4Grade:
		case RewardType.Divert5Grade:
		case RewardType.SoulStone:
		case RewardType.SoulGearChangePiece:
		case RewardType.SoulGearChange:
			uiSprite.atlas = AtlasManager.GetAtlasSelf(AtlasType.CommonIcon2);
			break;
		case RewardType.DefenseCoin1:
		case RewardType.DefenseCoin2:
		case RewardType.DefenseCoin3:
			uiSprite.atlas = AtlasManager.GetAtlasRewardType(type);
			break;
		default:
			uiSprite.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordInfoTopReward);
			break;
		}
		uiSprite.spriteName = SpriteManager.GetRewardType(type);
		// The amount goes through the StatInteger format string from the string table rather than
		// a plain ToString.
		uiValue.text = string.Format(StringTableManager.GetString(UIText.StatInteger), value);
		// An invalid addValue leaves the extra label as it was; it is not hidden here.
		if (Global.IsValidValue(addValue))
		{
			uiAddedValue.text = addValue;
			uiAddedValue.gameObject.SetActive(true);
		}
		// The shop button shows only outside visit mode and only for types not in this list. The
		// guild check after this overrides both branches, so a visiting guild member never sees
		// it.
		if (GUIManager.instance.visitMode == VisitMode.None)
		{
			if (type == RewardType.FriendshipPoint || type == RewardType.DimensionStaminaPoint || type == RewardType.ManaStone || type == RewardType.Coin || type == RewardType.HonorCoin || type == RewardType.PerpectGene || type == RewardType.CoinEvent || type == RewardType.Diamond || type == RewardType.PerpectDivert || type == RewardType.Divert1Grade || type == RewardType.Divert2Grade || type == RewardType.Divert3Grade || type == RewardType.Divert4Grade || type == RewardType.Divert5Grade || type == RewardType.SoulStone || type == RewardType.SoulGearChangePiece || type == RewardType.SoulGearChange || type == RewardType.DefenseCoin1 || type == RewardType.DefenseCoin2 || type == RewardType.DefenseCoin3)
			{
				uiShopButton.gameObject.SetActive(false);
			}
			else
			{
				uiShopButton.gameObject.SetActive(true);
			}
		}
		else
		{
			uiShopButton.gameObject.SetActive(false);
		}
		GuildUserType userType = GuildSystemManager.instance.guilduserinfo.userType;
		if (userType == GuildUserType.VisitMember)
		{
			uiShopButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The string overload writes the text unchanged and has narrower rules. Only the event coin
	/// and the diamond/divert group get special atlases, and the shop button is hidden only for
	/// FriendshipPoint and DimensionStaminaPoint.
	/// </summary>
	public void SetCost(RewardType type, string value, string addValue = "")
	{
		_curRewardType = type;
		switch (type)
		{
		case RewardType.CoinEvent:
			uiSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(EventManager.instance.coinEventSprite, string.Empty);
			break;
		case RewardType.Diamond:
		case RewardType.PerpectDivert:
		case RewardType.Divert1Grade:
		case RewardType.Divert2Grade:
		case RewardType.Divert3Grade:
		case RewardType.Divert4Grade:
		case RewardType.Divert5Grade:
			uiSprite.atlas = AtlasManager.GetAtlasSelf(AtlasType.CommonIcon2);
			break;
		default:
			uiSprite.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordInfoTopReward);
			break;
		}
		uiSprite.spriteName = SpriteManager.GetRewardType(type);
		uiValue.text = value;
		if (Global.IsValidValue(addValue))
		{
			uiAddedValue.text = addValue;
			uiAddedValue.gameObject.SetActive(true);
		}
		if (GUIManager.instance.visitMode == VisitMode.None)
		{
			switch (type)
			{
			default:
				uiShopButton.gameObject.SetActive(true);
				break;
			case RewardType.FriendshipPoint:
			case RewardType.DimensionStaminaPoint:
				uiShopButton.gameObject.SetActive(false);
				break;
			}
		}
		else
		{
			uiShopButton.gameObject.SetActive(false);
		}
		GuildUserType userType = GuildSystemManager.instance.guilduserinfo.userType;
		if (userType == GuildUserType.VisitMember)
		{
			uiShopButton.gameObject.SetActive(false);
		}
	}

	private void ShowLongOn()
	{
		if (uiAddedValue != null)
		{
			uiAddedValue.gameObject.SetActive(true);
		}
	}

	public void ShowLongOff()
	{
		// Acts only when the label exists and is itself active.
		if (!(uiAddedValue == null) && uiAddedValue.gameObject.activeSelf)
		{
			uiAddedValue.gameObject.SetActive(false);
		}
	}

	private void OnBuyButtonsPressed(GameObject go)
	{
		// The delegate is copied to a local before the null check, so it cannot become null
		// between the check and the call.
		OnShopRewardBuyHandler onShopRewardBuyEvent = this.OnShopRewardBuyEvent;
		if (onShopRewardBuyEvent != null)
		{
			onShopRewardBuyEvent(_curRewardType);
		}
	}
}
