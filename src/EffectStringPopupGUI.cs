/*
 * Shows one effect popup: a title, a buff or debuff state and a centered row of creature icons,
 * with at most one icon per creature data id. UpdateEffectString fills the popup, and the manager
 * may call AddIcon again later to merge more targets into it; every added icon re-centers the
 * whole row. PlayBuffTile activates the object and plays the tween. When the tween finishes,
 * OnCompletePlay runs EffectStringComplete, which unsubscribes, raises OnEffectStringCompleteEvent
 * and then destroys the popup. The icons and creatureDataIDs lists are filled together and stay in
 * the same order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 其時間和位置修改必須有劇本，目的：B依照A的效果字顯示，照順序。
/// </summary>
public class EffectStringPopupGUI : MonoBehaviour
{
	[SerializeField] private UILabel uiTitle;
	[SerializeField] private UITweener uiPlayGroup;
	[SerializeField] private SpriteOnOff uiBuffDebuffGroup;

	[SerializeField] private GameObject uiIconParent;
	[SerializeField] private UISprite pfSpriteIcon;
	/// <summary>
	/// Only x is read. It is the distance between the centers of neighbouring icons.
	/// </summary>
	public Vector2 gapPosition = new Vector2(84.0f, 0f);

	/// <summary>
	/// Stays -1 until UpdateEffectString sets it.
	/// </summary>
	[HideInInspector]public int effectID = -1; // EffectStringPopupManager用這變數來識別

	#region Private Field
	/// <summary>
	/// Icon objects created by AddIcon. This component owns them and destroys them in OnDestroy.
	/// </summary>
	private List<UISprite> icons = new List<UISprite>();
	/// <summary>
	/// Data ids of the icons, in the same order as icons. AddIcon uses it to skip duplicates.
	/// </summary>
	private List<int> creatureDataIDs = new List<int>();
	#endregion
	
	//EventListener
	public delegate void OnEffectStringCompleteHandler();
	public event OnEffectStringCompleteHandler OnEffectStringCompleteEvent;

	#region Unity Function
	void Awake()
	{
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
	void Start ()
	{	
	}
	void OnDestroy()
	{
		if (icons != null)
		{
			foreach (var eachIcon in icons)
			{
				if (eachIcon != null)
				{
					Destroy(eachIcon.gameObject);
				}
			}
			icons.Clear();
		}
		if (creatureDataIDs != null)
		{
			creatureDataIDs.Clear();
		}
	}
	#endregion
	
	#region UpdateEffectString
	/// <summary>
	/// The id is stored before the icon is added. A null character still sets the title and the
	/// state, and the popup then has no icon.
	/// </summary>
	public void UpdateEffectString(string title, bool isBuff, int id, Character character)
	{
		effectID = id;
		if (character != null)
		{
			AddIcon(character);
		}
		uiTitle.text = title;
		
		if (isBuff == true)
		{
			uiBuffDebuffGroup.state = ButtonState.On;
		}
		else
		{
			uiBuffDebuffGroup.state = ButtonState.Off;
		}
	}
	#endregion

	public void AddIcon(Character character)
	{
		if (character == null || character.data == null)
		{
			return;
		}

		int id = character.data.id;
		// A creature that already has an icon is skipped, so merging the same target twice does
		// not add a second icon.
		bool contain = creatureDataIDs.Contains(id);
		if (contain == true)
		{
			return;
		}

		UISprite iconGUI = Instantiate(pfSpriteIcon) as UISprite;
		UtilFunc.SetTransform(iconGUI.gameObject, uiIconParent.transform, pfSpriteIcon.transform);
		iconGUI.gameObject.SetActive(true);
		
		icons.Add(iconGUI);
		creatureDataIDs.Add(id);

		// Get sprite and atlas info
		AtlasType type = AtlasType.PlayerIcon;
		CreatureData creatureData = null;
		string iconName = string.Empty;
		MonsterData monsterData = MonsterDataManager.GetData(id);

		// With no monster record, the character is treated as a player. Its inventory data
		// supplies the creature and icon name when present; otherwise the creature table does.
		if (monsterData == null) // is player?
		{
			type = AtlasType.PlayerIcon;
			
			InventoryCreatureData inventoryCreatureData = character.data as InventoryCreatureData;
			if (inventoryCreatureData == null)
			{
				creatureData = CreatureDataManager.GetData(id);
				iconName = creatureData.creatureIcon;
			}
			else
			{
				creatureData = inventoryCreatureData.data;
				iconName = inventoryCreatureData.iconName;
			}
		}
		else
		{
			creatureData = CreatureDataManager.GetData(monsterData.creatureid);
			// The atlas is chosen by the first digit of creatureId. For example, 3005 gives
			// PlayerIcon and 2005 gives MonsterIcon.
			if (creatureData.creatureId.ToString()[0].Equals('1') || creatureData.creatureId.ToString()[0].Equals('3'))
			{
				type = AtlasType.PlayerIcon;
			}
			else
			{
				type = AtlasType.MonsterIcon;
			}
			iconName = creatureData.creatureIcon;
		}
		

		iconGUI.atlas = AtlasManager.GetAtlasAsCreatureIcon(type, iconName);
		iconGUI.spriteName = iconName;

		ResetIconsPosition();
	}

	/// <summary>
	/// Centers the row on x = 0. With gap 84 and two icons, start = -84*(1-1) - 42 = -42, giving
	/// -42 and 42. With three icons, start = -84*1, giving -84, 0 and 84.
	/// </summary>
	private void ResetIconsPosition()
	{
		float startPositionX = 0f;
		
		int iconCount = icons.Count;
		if (icons.Count % 2 == 0) // even
		{
			startPositionX = -gapPosition.x * ((int)(iconCount / 2) - 1) + -gapPosition.x/2;
		}
		else // odd
		{
			startPositionX = -gapPosition.x * ((int)(iconCount / 2));
		}

		for (int i = 0; i < iconCount; ++i)
		{
			Vector3  localPosition = icons[i].transform.localPosition;
			localPosition.x = startPositionX + gapPosition.x * i;
			icons[i].transform.localPosition = localPosition;
		}
	}
	
	/// <summary>
	/// 播放顯示動畫和停留時間
	/// </summary>
	public void PlayBuffTile()
	{
		gameObject.SetActive(true);
		// The handler is subscribed before the tween starts so its completion is not missed.
		// EffectStringComplete removes the handler again.
		uiPlayGroup.OnCompleteEvent += OnCompletePlay;
		AnimationUtil.PlayTween(uiPlayGroup.gameObject, true, 0, true);
	}
	#region EffectStringComplete 
	public void EffectStringComplete()
	{
		uiPlayGroup.OnCompleteEvent -= OnCompletePlay;
		if (OnEffectStringCompleteEvent != null)
		{
			OnEffectStringCompleteEvent();
		}
		// Listeners run before the object is destroyed, so the manager can dequeue the next popup
		// first.
		Destroy(gameObject);
	}
	#endregion
	#region On_Complete_Play 
	/// <summary>
	/// On_Complete_Play
	/// </summary>
	private void OnCompletePlay()
	{
		if(gameObject == null)
		{
			return;
		}
		
		EffectStringComplete();
	}
	#endregion
}
