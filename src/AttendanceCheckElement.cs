/*
 * Shows one day of an attendance check: its day number, reward icon, reward count and whether the
 * day is already checked. SetReward stores the reward fields and tries SetNormalReward first; that
 * returns false for currency, stamina, friendship point and item rewards, which SetCustomReward
 * then draws as a plain sprite. For the reward types handled there, a tap on the icon reaches
 * OnSelectedEvent, which opens a detail popup for the stored reward unless the day is checked.
 */
using UnityEngine;

public class AttendanceCheckElement : WindowGUI {
	[SerializeField]
	GameObject itemDetailParent;

	[SerializeField]
	GameObject checkedDay;
	[SerializeField]
	GameObject noneReward;
	
	[SerializeField]
	UILabel dayCount;
	[SerializeField]
	UILabel rewardCount;

	[SerializeField]
	GameObject portraitParent;
	[SerializeField]
	RewardIcon rewardIcon;

	// 보상 타입이 아이템일때 세팅될 아이콘임.
	// 다른 보상은 RewardIcon을 사용하면 되는데 아이템은 취급방식에 차이가 커서 따로 관리.
	[SerializeField]
	UISprite uiRewardCustomIcon;

	[SerializeField]
	public GameObject rootOfEffect = null;

	[SerializeField]
	GameObject[] animationObjects = null;

	/// <summary>
	/// Copies of the last SetReward arguments, read when the icon is tapped; value reaches only the
	/// monster popup.
	/// </summary>
	RewardType rewardType;
	int count;
	int code;
	int value = 0;
	string desc = null;

	/// <summary>
	/// True for a checked day; OnSelectedEvent opens nothing then.
	/// </summary>
	bool check;

	/// <summary>
	/// Scale applied to whichever icon is shown.
	/// </summary>
	readonly float iconScale = 0.6f;
	

	/// <summary>
	/// For a checked day that isn't today, each animation object's scale and alpha tweens jump to
	/// their end and its TweenHelper is disabled, so past days appear in their final state at once
	/// while today's check can still animate.
	/// </summary>
	public void SetChecked(bool _check, bool isToday = false) {
		if(_check)
		{
			if( isToday == false && animationObjects != null )
			{
				for( int i=0; i < animationObjects.Length; ++i )
				{
					if(animationObjects[i] != null)
					{
						TweenScale tweenScale = animationObjects[i].GetComponent<TweenScale>();
						if(tweenScale != null)
						{
							tweenScale.ResetToFinish();
						}

						TweenAlpha tweenAlpha = animationObjects[i].GetComponent<TweenAlpha>();
						if(tweenAlpha != null)
						{
							tweenAlpha.ResetToFinish();
						}

						TweenHelper tweenHelper = animationObjects[i].GetComponent<TweenHelper>();
						if(tweenHelper != null)
						{
							tweenHelper.enabled = false;
						}
					}
				}
			}

			this.checkedDay.SetActive(true);
		}
		else
			this.checkedDay.SetActive(false);

		this.check = _check;
	}

	/// <summary>
	/// Items take their atlas from the item type and their sprite and description from the item
	/// table, both looked up with 0 as the first key; an unknown item leaves the sprite name empty.
	/// Other types keep the CommonIcon atlas and use the sprite SpriteManager gives for the type.
	/// </summary>
	void SetCustomReward(int index, RewardType _rewardType, int _count, int _code, int _value, bool _check) {
		this.rewardIcon.gameObject.SetActive(false);
		this.uiRewardCustomIcon.gameObject.SetActive(true);
		this.uiRewardCustomIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.CommonIcon);

		if (_rewardType == RewardType.Item) {
			Item itemData = ItemManager.GetDataWithValue( 0, _code );
			if(itemData != null) {
				this.desc = itemData.desc;

				ItemType itemTypeData = ItemTypeManager.GetDataWithValue( 0 , _code );
				// The item type result is used without a null check, so each item found in
				// ItemManager needs a matching ItemType entry.
				this.uiRewardCustomIcon.atlas = AtlasManager.GetAtlasItemFunctionType((ItemFunctionType)itemTypeData.type);
				this.uiRewardCustomIcon.spriteName = itemData.itemImage;
			}
			else {
				this.uiRewardCustomIcon.spriteName = string.Empty;
			}
		}
		else {
			this.uiRewardCustomIcon.spriteName = SpriteManager.GetRewardType(_rewardType);
		}

		this.uiRewardCustomIcon.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		this.uiRewardCustomIcon.gameObject.transform.localScale = new Vector3(iconScale, iconScale, 1.0f);

		// The listener's parameter is set to this element, and the tap goes to OnSelectedEvent.
		UIEventListener.Get(this.uiRewardCustomIcon.gameObject).onClick += this.OnSelectedEventCustom;
		UIEventListener.Get(this.uiRewardCustomIcon.gameObject).parameter = this;
	}

	/// <summary>
	/// Returns false for the types SetCustomReward draws. Monster and Equipment resize the icon's
	/// existing collider to 220 by 240 and use RewardIcon's selection event, while Gene and Gacha
	/// add a collider and hook a click handler; types not listed here show the icon as it is and
	/// return true.
	/// </summary>
	bool SetNormalReward(int index, RewardType _rewardType, int _count, int _code, int _value, bool _check) {
		this.rewardIcon.gameObject.SetActive(true);
		this.uiRewardCustomIcon.gameObject.SetActive(false);

		switch(_rewardType) {
			case RewardType.Gold: {
			} return false;
			
			case RewardType.RedRuby: {
			} return false;

			case RewardType.ManaStone: {
			} return false;

			case RewardType.FriendshipPoint: {
			} return false;

			case RewardType.Stamina: {
			} return false;

			case RewardType.Item: {
			} return false;

			case RewardType.Monster: {
				this.rewardIcon.ShowIconAsMonster(_code, true, -1, _value);
				if(null != this.rewardIcon.uiRewardIcon && null != this.rewardIcon.uiRewardIcon.gameObject) {
					BoxCollider BC = this.rewardIcon.uiRewardIcon.gameObject.GetComponent<BoxCollider>();
					if(null != BC) {
						BC.size = new Vector3(220.0f, 240.0f, 1.0f);
					}
				}
				this.rewardIcon.OnSelectedEvent += this.OnSelectedEventNormal;
			} break;

			case RewardType.Equipment: {
				this.rewardIcon.ShowIconAsEquipment(_code, true, -1);
				if(null != this.rewardIcon.uiRewardIcon && null != this.rewardIcon.uiRewardIcon.gameObject) {
					BoxCollider BC = this.rewardIcon.uiRewardIcon.gameObject.GetComponent<BoxCollider>();
					if(null != BC) {
						BC.size = new Vector3(220.0f, 240.0f, 1.0f);
					}
				}
				this.rewardIcon.OnSelectedEvent += this.OnSelectedEventNormal;
			} break;

			case RewardType.Gene: {
				GeneData GeneTable = GeneDataManager.instance.GetGeneData(_code);
				this.rewardIcon.ShowIconAsGene(GeneTable, _count);
				BoxCollider BC = this.rewardIcon.uiRewardIcon.gameObject.AddComponent<BoxCollider>();
				BC.size = new Vector3(220.0f, 240.0f, 1.0f);
				UIEventListener.Get(this.rewardIcon.uiRewardIcon.gameObject).onClick += delegate (GameObject go) {
					this.OnSelectedEventNormal (RewardType.Gene, _code, -1);
				};
			} break;

			case RewardType.Gacha: {
				this.rewardIcon.ShowIconAsGacha(RewardType.Gacha, _code, _count);
				BoxCollider BC = this.rewardIcon.uiRewardIcon.gameObject.AddComponent<BoxCollider>();
				BC.size = new Vector3(220.0f, 240.0f, 1.0f);
				UIEventListener.Get(this.rewardIcon.uiRewardIcon.gameObject).onClick += delegate (GameObject go) {
					this.OnSelectedEventNormal (RewardType.Gacha, _code, -1);
				};
			} break;
		}

		this.rewardIcon.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		this.rewardIcon.gameObject.transform.localScale = new Vector3(iconScale, iconScale, 1.0f);

		return true;
	}

	/// <summary>
	/// index is zero-based, so index 0 shows day 1 followed by the CommonDay text. SetChecked runs
	/// with isToday false, so a checked day's animations are set to their end.
	/// </summary>
	public void SetReward(int index, RewardType _rewardType, int _count, int _code, int _value, bool _check) {
		this.rewardType = _rewardType;
		this.count = _count;
		this.code = _code;
		this.value = _value;
		this.check = _check;

		// 이미지가 특정한 형태이기에 리워드 타입별 구분을 한다.
		if(!this.SetNormalReward(index, _rewardType, _count, _code, _value, _check)) {
			this.SetCustomReward(index, _rewardType, _count, _code, _value, _check);
		}
		
		// Text 처리.
		this.dayCount.text = string.Format("{0}{1}", index+1, StringTableManager.GetString(UIText.CommonDay));
		this.rewardCount.text = _count.ToString();
		this.SetChecked(_check);
	}

	/// <summary>
	/// The arguments are ignored; the stored reward fields decide what opens.
	/// </summary>
	void OnSelectedEventNormal(RewardType type, int dataID, long instanceID) {
		this.OnSelectedEvent();
	}

	void OnSelectedEventCustom(GameObject go) {
		this.OnSelectedEvent();
	}

	/// <summary>
	/// Currency, stamina, friendship, gacha, gene and item rewards open the shared
	/// RewardDetailPopup with the stored code; monsters open MonsterDetailPopup with code and
	/// value, and equipment opens its popup, filled only when its table row is found.
	/// </summary>
	void OnSelectedEvent() {
		if(this.check == true) {
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		switch(this.rewardType) {
			case RewardType.Gold: 
			case RewardType.RedRuby: 
			case RewardType.ManaStone: 
			case RewardType.FriendshipPoint: 
			case RewardType.Stamina: 
			case RewardType.Gacha:
			case RewardType.Gene:
			case RewardType.Item: {
				// The popup is created through the Create event before GetWindow fetches it.
				EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardDetailPopup);
				RewardDetailPopup rewardDetailPopup = GUIManager.instance.GetWindow(WindowType.RewardDetailPopup) as RewardDetailPopup;
				rewardDetailPopup.UpdateDisplay(this.rewardType, this.code);
			} return;

			// 보상이 몬스터면 몬스터 상세 보여주고, 그 이외의 것들은 각자의 정보표시 창이 있으니 리워드 디테일은 없어져야함.
			case RewardType.Monster: {
				MonsterDetailPopup popup = GUIManager.instance.OpenAndReturnWindow(WindowType.MonsterDetailPopup) as MonsterDetailPopup;
				popup.UpdateDisplayAsCreatureDataID(InventorySelectModeType.Ingredient, this.code, this.value);

			} break;

			case RewardType.Equipment: {
				EquipmentInfoPopupGUI popup = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;
				EquipTable dataTable = EquipTableManager.GetData( this.code );
				if(null != dataTable) {
					popup.UpdateDisplay(dataTable, false);
				}
			} break;
		}	
	}
}
