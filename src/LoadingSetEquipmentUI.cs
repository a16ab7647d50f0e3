/*
 * Fills the loading screen's equipment panel with a random three-piece equipment set.
 * UpdateDisplay first makes sure three equipment icons exist. SelectSetGroupID then picks a set
 * group from the set table, limited by the player's highest creature grade. RandomSetEquipment
 * shows that set's name, precondition text and combat-type icon, the two- and three-piece bonus
 * texts, and one weapon, shield and accessory icon. When no set data is found, every field is
 * blanked and the icons hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingSetEquipmentUI : MonoBehaviour {
    [SerializeField]
    private GameObject uiEquipSetIconParent;
    [SerializeField]
    private UILabel uiEquipSetTitle;
    [SerializeField]
    private UILabel[] uiEquipSetEffectTitle;
    [SerializeField]
    private UILabel[] uiEquipSetEffectDesc;
    [SerializeField]
    private UILabel uiEquipSetCondition;
    [SerializeField]
    private UISprite uiEquipCondeitionJobType;

    [SerializeField]
    private UILabel uiTitle;

	/// <summary>
	/// Created once by CreateIcons and destroyed in OnDestroy; indices 0, 1 and 2 hold the weapon,
	/// shield and accessory icons.
	/// </summary>
	private List<PortraitIconAsEquip> uiEquipSetIcons = new List<PortraitIconAsEquip>();
    /// <summary>
    /// Horizontal spacing between icons: with the default 125 the three icons sit at x = 0, 125 and
    /// 250.
    /// </summary>
    public Vector3 gapPositionEquipSetIcon = new Vector3(125.0f, 0, 0);

	//------------------------------------------------------------------------------------
	//Unity base function
	//------------------------------------------------------------------------------------
	void Awake()
	{
        uiTitle.text = StringTableManager.GetString(UIText.LoadingSetEquipmentTitle);
        // Every effect-title label gets the same EquipSetEffect text; only the description labels
        // change per set.
        for (int i = 0; i < uiEquipSetEffectTitle.Length; i++)
        {
            uiEquipSetEffectTitle[i].text = StringTableManager.GetString(UIText.EquipSetEffect);
        }
	}
	// Use this for initialization
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
	void Start()
	{
	}
	void OnDestroy()
	{
		for(int i=0; i<uiEquipSetIcons.Count; ++i)
		{
            if (uiEquipSetIcons[i] != null)
            {
                UtilFunc.Destroy(uiEquipSetIcons[i].gameObject);
            }
		}
	}
	//------------------------------------------------------------------------------------
	public void UpdateDisplay()
	{
        CreateIcons();
        RandomSetEquipment();
	}
    void CreateIcons()
    {
        // Returns early once icons exist, so repeated UpdateDisplay calls reuse them.
        if (uiEquipSetIcons.Count > 0) return;
        WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        PortraitIconAsEquip prefab = widgetPrefabs.equipIconPrefab;

        Vector3 pos = Vector3.zero;
        for (int i = 0; i < 3; i++)
        {
            PortraitIconAsEquip icon = GameObject.Instantiate(prefab) as PortraitIconAsEquip;
            UtilFunc.SetTransform(icon.gameObject, uiEquipSetIconParent.transform, prefab.transform);
            pos.x = gapPositionEquipSetIcon.x * (float)i;
            icon.transform.localPosition = pos;
            icon.gameObject.SetActive(true);
            uiEquipSetIcons.Add(icon);
        }

    }
    private int SelectSetGroupID()
    {
        // Highest grade among the player's creatures; it stays 0 with an empty inventory, which
        // leaves only rows whose itemGrade is 0 or less.
        int topCreatureGrade = 0;
        // 플레이어 크리쳐 최고 등급을 찾음..
        for (int i = 0; i < InventoryCreatureManager.instance.count; i++)
        {
            InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItem(i);
            if (topCreatureGrade < invenData.grade)
            {
                topCreatureGrade = invenData.grade;
            }
        }
        List<int> availableGroupID = new List<int>();
        // 검색 후 최고 등급 내에서 골라줌.
        for (int i = 0; i < SetItemTableManager.instance.data.Length; i++)
        {
            SetItemTable data = SetItemTableManager.instance.data[i];
			// A row qualifies only with equipType 1, not hidden by isLoadingHideEquipmentSet,
			// itemGrade at most the top creature grade and setitemNum 3. For example, with top
			// grade 4 a grade 5 row is skipped. A group with several qualifying rows is added once
			// per row, which raises its chance of being drawn.
			if(data.equipType != 1)
				continue;

			if(GameRule.isLoadingHideEquipmentSet(data.setgroupid) == true)
				continue;

            if (data.itemGrade <= topCreatureGrade && data.setitemNum == 3)
            {
                availableGroupID.Add(data.setgroupid);
            }
        }
        if (availableGroupID.Count == 0)
        {
            // -1 stands for no qualifying group.
            return -1;
        }
        int randomIndex = UtilFunc.RandomRange(0, availableGroupID.Count - 1);
        int selectGroupID = availableGroupID[randomIndex];
        availableGroupID.Clear();
        return selectGroupID;
    }
    void RandomSetEquipment()
    {
        int setGroupID = SelectSetGroupID();
        SetItemTable set = SetItemTableManager.instance.GetDataByIdAndCount(setGroupID, 3);
		if(set == null) {
			// 세트 정보가 없으면 표시 내용을 모두 지움.
			uiEquipSetTitle.text = string.Empty;
			uiEquipSetCondition.text = string.Empty;
			// Without set data every text is cleared and the condition icon and all three
			// equipment icons hidden before returning.
			uiEquipCondeitionJobType.gameObject.SetActive(false);
			
			uiEquipSetEffectDesc[0].text = string.Empty;
			uiEquipSetEffectDesc[1].text = string.Empty;

			uiEquipSetIcons[0].gameObject.SetActive(false);
			uiEquipSetIcons[1].gameObject.SetActive(false);
			uiEquipSetIcons[2].gameObject.SetActive(false);
			return;
		}
        uiEquipSetTitle.text = set.setName;

        EffectConditionType conditionType = (EffectConditionType)set.setPreconditionid;
        
        // Precondition text appears only when Global.IsValidValue accepts it; the condition icon
        // is hidden first and shown again only for the cases below.
        uiEquipSetCondition.text = Global.IsValidValue(set.setPreconditionText) ? set.setPreconditionText : string.Empty;
        uiEquipCondeitionJobType.gameObject.SetActive(false);
        // Each caster combat type maps to its SpriteManager combat icon; CasterCreature uses a
        // fixed sprite, and any other condition leaves the icon hidden.
        switch (conditionType)
        {
            case EffectConditionType.CasterCombatTypeIsBalance:
                uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType(CombatType.Balance);
                uiEquipCondeitionJobType.gameObject.SetActive(true);
                break;
            case EffectConditionType.CasterCombatTypeIsOffense:
                uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType(CombatType.Offense);
                uiEquipCondeitionJobType.gameObject.SetActive(true);
                break;
            case EffectConditionType.CasterCombatTypeIsDefense:
                uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType(CombatType.Defense);
                uiEquipCondeitionJobType.gameObject.SetActive(true);
                break;
            case EffectConditionType.CasterCombatTypeIsScope:
                uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType(CombatType.Scope);
                uiEquipCondeitionJobType.gameObject.SetActive(true);
                break;
            case EffectConditionType.CasterCombatTypeIsSupport:
                uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType(CombatType.Support);
                uiEquipCondeitionJobType.gameObject.SetActive(true);
                break;
            case EffectConditionType.CasterCreature:
                uiEquipCondeitionJobType.spriteName = "UI_Battle_02_0106";
                uiEquipCondeitionJobType.gameObject.SetActive(true);
                break;
        }
        
        // Bonus texts for the chosen group at the two-piece and three-piece counts.
        uiEquipSetEffectDesc[0].text = SetItemTableManager.instance.GetSetBonusString(setGroupID, 2, 0);
        uiEquipSetEffectDesc[1].text = SetItemTableManager.instance.GetSetBonusString(setGroupID, 3, 0);

        // Each icon shows the set's item of one category, queried with the same argument 5, with
        // its enchant display turned off.
        EquipTable weaponTable = EquipTableManager.GetSetItem(setGroupID, EquipCategory.Weapon, 5);
        uiEquipSetIcons[0].UpdateDisplay(weaponTable);
        uiEquipSetIcons[0].VisibleEnchant(false);

        EquipTable shieldTable = EquipTableManager.GetSetItem(setGroupID, EquipCategory.Shield, 5);
        uiEquipSetIcons[1].UpdateDisplay(shieldTable);
        uiEquipSetIcons[1].VisibleEnchant(false);

        EquipTable accTable = EquipTableManager.GetSetItem(setGroupID, EquipCategory.Accessory, 5);        
        uiEquipSetIcons[2].UpdateDisplay(accTable);
        uiEquipSetIcons[2].VisibleEnchant(false);
    }
}
