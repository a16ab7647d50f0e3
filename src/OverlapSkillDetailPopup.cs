/*
 * Shows a popup that lists the skills of one skill group at enchant levels 1 through 10.
 * SetOverlapSkill looks up each level's overlap table entry, skill data and explanation text into
 * overlapSKillInfos and sets the header labels. UpdateList then sizes the recycling scroll view,
 * whose callback UpdateItemsAsDraggable fills each visible row from that list by index. Entries
 * build up until OnDisable clears the list and the current count, so each opening expects one
 * SetOverlapSkill call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 강화 스킬 팝업
/// </summary>
public class OverlapSKillDetailInfo
{
	public int						enchantCount;
	public SkillOverlapTable		overlapTable;
	public SkillData				skillData;
	public string					skillExplain;
}


public class OverlapSKillDetailPopup : WindowGUI 
{	
	/// <summary>
	/// Levels listed are always 1 through this value, inclusive.
	/// </summary>
	private const int					maxOverlapLevel						= 10;

	[SerializeField] 
	private UIButton					closeButton;	
	[SerializeField]
	private UILabel						levelLabel;
	[SerializeField]
	private UILabel						overlapNameLabel;
	[SerializeField]
	private UIScrollView2				soulGearScroll;
	/// <summary>
	/// 현재 강화 횟수
	/// </summary>
	private int							currentEnchantCount					= 0;
	private List<UIListItem>			scrollItems							= new List<UIListItem>();
	/// <summary>
	/// 변경 가능한 스킬 리스트
	/// </summary>
	private List<OverlapSKillDetailInfo> overlapSKillInfos					= new List<OverlapSKillDetailInfo>();
	
	protected override void Awake()
	{
		WidgetGUIPrefabs widegetGUI			= GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		// The scroll view starts with zero items; UpdateList sets the real count once the data is
		// built.
		soulGearScroll.Init(0, UpdateItemsAsDraggable, widegetGUI.overlapSkillDetailListItem.gameObject);
		soulGearScroll.UpdateItemCallback();
	}
	
	protected override void OnEnable()
	{
		// Hides the hero while the popup is open; OnDisable sends ShowHero to restore it.
		EventGenerator.instance.SoulGearEvent(SoulGearEvent.HideHero);
		// Registers closing as this popup's back action; OnDisable removes it again.
		InputController.instance.PushPopup(OnClickCloseButton);
		UIEventListener.Get(closeButton.gameObject).onClick 	+= OnClickCloseButton;
	}
	
	protected override void OnDisable()
	{
		EventGenerator.instance.SoulGearEvent(SoulGearEvent.ShowHero);

		// Clearing here keeps the next SetOverlapSkill from appending to the entries of an earlier
		// opening.
		overlapSKillInfos.Clear();
		currentEnchantCount						= 0;

		if (InputController.instance != null)
			InputController.instance.RemoveAtPopupAction(OnClickCloseButton);

		if (closeButton != null) 
			UIEventListener.Get(closeButton.gameObject).onClick -= OnClickCloseButton;
	}
	
    /// <summary>
    /// 현재 가지고 있는 스킬로 강화가능한 스킬 세팅 (테이블 기준)
    /// 궁극기 스킬은 Enchant Count가 0 일 수 있다.
    /// </summary>	
    public void SetOverlapSkill(int enchantCount, int skillGroupID)
    {
		if (Global.IsInvalidValue(skillGroupID)) 
			return;

		currentEnchantCount					= enchantCount;
		// A count of 0 still selects level 1 for the header. Example: enchantCount 0 shows "Lv1"
		// and the level-1 skill name, but currentEnchantCount stays 0, so no row gets the current
		// marker.
		int selectEnchant					= enchantCount == 0 ? 1 : currentEnchantCount;
		levelLabel.text						= string.Format("Lv{0}", selectEnchant.ToString());

		for (int i = 1; i <= maxOverlapLevel; i++)
		{
			OverlapSKillDetailInfo info		= new OverlapSKillDetailInfo();
			info.enchantCount				= i;
			// Level i is looked up by group and level, so list index i-1 holds level i.
			info.overlapTable				= SkillOverlapTableManager.GetData(skillGroupID, i);
			info.skillData					= SkillDataManager.GetData(info.overlapTable.skillId);
			info.skillExplain				= SkillStringManager.SkillString(info.overlapTable);

			overlapSKillInfos.Add(info);

			if (selectEnchant == info.enchantCount)
			{				
				overlapNameLabel.text		= info.skillData.skillName;
			}
		}

		UpdateList();
	}

	private void UpdateList()
	{
		scrollItems.Clear();

		soulGearScroll.UpdateTotalCount(overlapSKillInfos.Count);

		// When ResetPosition returns false, the rows are refreshed explicitly so that they still
		// show the new data.
		bool changed	= soulGearScroll.ResetPosition();

		if (changed == false)
			soulGearScroll.UpdateItemCallback();
	}

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		OverlapSkillDetailListItem detailItem		= item.Target.GetComponent<OverlapSkillDetailListItem>();

		// Invalid indices and indices past the end of the list hide the row instead of filling it.
		if (Global.IsInvalidValue(index))
		{	
			detailItem.gameObject.SetActive(false);

			return;
		}
		
		if (overlapSKillInfos.Count <= index)
		{
			detailItem.gameObject.SetActive(false);

			return;
		}

		// The index is zero-based, so index + 1 is the level shown: index 0 shows level 1.
		detailItem.SetOverlapSkill(currentEnchantCount, index + 1, overlapSKillInfos[index]);
		detailItem.gameObject.SetActive(true);
		
		// Each filled row is recorded once; UpdateList resets this record.
		if (scrollItems.Contains(item) == false)
			scrollItems.Add(item);
	}	
	
	private void OnClickCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		// Closes through the window manager by WindowType.OverlapSkillPopup, not by calling this
		// instance directly.
		GUIManager.instance.CloseWindow(WindowType.OverlapSkillPopup);
	}
}
