/*
 * Shows a soul gear icon with its enchant level and an optional set-off marker, from either an
 * owned inventory gear or a table entry. Besides clicks it subscribes to press events so the base
 * class can tell taps from long presses. Table entries always show "+0" because the enchant count
 * exists only on inventory data.
 */
using UnityEngine;

public class PortraitIconAsSoulGear : PortraitIconBase
{
    /// <summary>
    /// Indexed by EnchantLabelType, so at least two labels must be assigned: Normal first, then
    /// Max.
    /// </summary>
    [SerializeField]
    private UILabel[] uiEnchant;
    enum EnchantLabelType
    {
        Normal = 0,
        Max,
    }

    [SerializeField]
    private GameObject setIconOff;

    public InventorySoulGearData invenSoulGear = null;
    private SoulGearTable soulGearTable = null;    

    void Awake()
    {
    }

    void OnEnable()
    {
        if (gameObject != null)
        {
            UIEventListener.Get(gameObject).onClick += OnSelectIcon;
            // OnSelectLongTab records press timing in the base class; OnDisable unsubscribes both
            // handlers.
            UIEventListener.Get(gameObject).onPress += OnSelectLongTab;
        }
    }

    void OnDisable()
    {
        if (gameObject != null)
        {
            UIEventListener.Get(gameObject).onClick -= OnSelectIcon;
            UIEventListener.Get(gameObject).onPress -= OnSelectLongTab;
        }
    }

    void Start()
    {
    }

    void OnDestroy()
    {
    }


    /// <summary>
    /// Clearing both references makes the enchant label fall back to "+0".
    /// </summary>
    public override void UpdateDisplay()
    {
        base.UpdateDisplay();

        invenSoulGear = null;
        soulGearTable = null;

        UpdateDisplayAtEnchantCount();
        UpdateDisplayAtSetOffIcon(false);
    }

    public override void UpdateDisplay(InventoryDataBase item)
    {
        if (item == null)
        {
            UpdateDisplay();
            return;
        }

        base.UpdateDisplay(item);

        // A non-null item is expected to be an InventorySoulGearData; its table entry supplies
        // dataID.
        invenSoulGear = item as InventorySoulGearData;
        soulGearTable = invenSoulGear.data;        

        dataID = soulGearTable.soulgearId;

        UpdateDisplayAtSoulGearData();
        UpdateDisplayAtEnchantCount();
        UpdateDisplayAtSetOffIcon(false);
    }

    public override void UpdateDisplay(SoulGearTable data)
    {
        if (data == null)
        {
            UpdateDisplay();
            return;
        }

        base.UpdateDisplay(data);

        invenSoulGear = null;
        soulGearTable = data;

        dataID = soulGearTable.soulgearId;

        UpdateDisplayAtSoulGearData();
        UpdateDisplayAtEnchantCount();
        UpdateDisplayAtSetOffIcon(false);
    }

    private void UpdateDisplayAtSoulGearData()
    {
        uiCreatureIlust.atlas = AtlasManager.GetAtlasAsSoulGearIcon(soulGearTable.iconFolder, soulGearTable.icon);
        uiCreatureIlust.spriteName = soulGearTable.icon;
    }

    /// <summary>
    /// An enchant count of 10 or more uses the Max label and hides Normal. For example, 12 shows
    /// "+12" on Max, and 9 shows "+9" on Normal.
    /// </summary>
    private void UpdateDisplayAtEnchantCount()
    {
        if (soulGearTable == null || invenSoulGear == null)
        {
            uiEnchant[(int)EnchantLabelType.Normal].text = "+0";
            uiEnchant[(int)EnchantLabelType.Normal].gameObject.SetActive(true);
            uiEnchant[(int)EnchantLabelType.Max].gameObject.SetActive(false);
            return;
        }

        if (invenSoulGear.enchantCount >= 10)
        {            
            uiEnchant[(int)EnchantLabelType.Max].text = string.Format("+{0}", invenSoulGear.enchantCount.ToString());            
            uiEnchant[(int)EnchantLabelType.Normal].gameObject.SetActive(false);
            uiEnchant[(int)EnchantLabelType.Max].gameObject.SetActive(true);            
        }
        else
        {
            uiEnchant[(int)EnchantLabelType.Normal].text = string.Format("+{0}", invenSoulGear.enchantCount.ToString());
            uiEnchant[(int)EnchantLabelType.Normal].gameObject.SetActive(true);
            uiEnchant[(int)EnchantLabelType.Max].gameObject.SetActive(false);
        }
    }

    public void UpdateDisplayAtSetOffIcon(bool isActive)
    {
        setIconOff.SetActive(isActive);
    }
}
