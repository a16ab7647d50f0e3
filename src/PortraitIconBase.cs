/*
 * Base for scroll-list portrait icons. It holds the shown item, dataID and selection, impossible
 * and existence flags, plus virtual UpdateDisplay overloads for each data source. Each overload
 * records curItem (kept only for inventory data), sets the added sprite state and activates the
 * object; subclasses call it before filling their own widgets. The class also separates taps from
 * long presses. OnSelectLongTab stamps the press time, Update raises the long-press event after
 * 0.5 seconds of holding, and OnSelectIcon drops the click once a long press has fired.
 */
using UnityEngine;

public class PortraitIconBase : cUIScrollListBase
{
    [SerializeField]
    protected UISprite _uiCreatureIlust;
    public UISprite uiCreatureIlust
    {
        get { return _uiCreatureIlust; }
    }

    [SerializeField]
    protected SpriteOnOff _uiAddedOnOff;
    protected SpriteOnOff uiAddedOnOff
    {
        get { return _uiAddedOnOff; }
    }

    [SerializeField]
    protected GameObject uiNew;

    /// <summary>
    /// Only overloads that take inventory data keep curItem, so icons filled from definitions
    /// report false even though they display content.
    /// </summary>
    public bool isAdded
    {
        get { if (curItem != null) return true; return false; }
    }

    /// <summary>
    /// The None state is set only through LockedItem, distinct from the On and Off added states.
    /// </summary>
    public bool isLocked
    {
        get
        {
            if (uiAddedOnOff != null && uiAddedOnOff.state == ButtonState.None)
                return true;
            else
                return false;
        }
    }

    [HideInInspector]
    public InventoryDataBase curItem = null;             // 아이콘 생성 Inventory 의 DB 데이터
    [HideInInspector]
    public int dataID = -1;

    [HideInInspector]
    public bool isExist = true;        // 캐릭터 존재 여부 혹은 생성 가능 여부 표시 (연출)
    [HideInInspector]
    public int portraitIndex = -1;

    [HideInInspector]
    public bool isImpossibleSelected = false;
    [HideInInspector]
    public bool isSelected { get; set; }
    protected bool isNew = false;

    /// <summary>
    /// Zero means no press is being tracked; Update and the release handler both reset it to zero.
    /// </summary>
    private float lastPressedTime = 0;

    private bool isLongPressFired = false;

    void Awake()
    {
    }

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
    }

    /// <summary>
    /// For example, a press at 10.0 fires the long-press event on the first frame after 10.5.
    /// Clearing lastPressedTime then stops it from firing again, and the later release sees 0 and
    /// returns.
    /// </summary>
    protected virtual void Update()
    {
        if((lastPressedTime != 0) && 
            ((Time.realtimeSinceStartup - lastPressedTime) > 0.5f))
        {
            if (OnLongTabPortraitEvent != null)
                OnLongTabPortraitEvent(this);
            isLongPressFired = true;
            lastPressedTime = 0;
        }
    }

    /// <summary>
    /// Pooled icons may have been deactivated, so every display update turns the object back on.
    /// </summary>
    private void InitUpdateDisplay()
    {
        if (this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Empty slot: no item, Off sprite state and both backgrounds hidden.
    /// </summary>
    public virtual void UpdateDisplay()
    {
        curItem = null;

        NotAddedItem();
        ShowBigBackground(false);
        ShowGoodsBackground(false);

        InitUpdateDisplay();
    }
    
    public virtual void UpdateDisplay(InventoryDataBase item)
    {
        curItem = item;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(CreatureData data, int level = 1)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(MonsterData data)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(EquipTable data)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(SoulGearTable data)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(GameUserInfo data)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(RewardType type, int count, bool isCountActive = true)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(ExpeditionArtifactType expeditionArtifactType)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(EventCoinEventInfo coinEventInfo, int count, bool isCountActive = true)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplayContentShop(int contentShopID, int count, bool isCountActive = true)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(InventoryItemData itemData, bool isCountActive)
    {
        curItem = itemData;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(Item item, int count, bool isCountActive = true)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(ShopData shopData, bool isCountActive = true)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(GeneData data, bool isShowCount, bool isShowGuage)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    public virtual void UpdateDisplay(CostumeData costumeData)
    {
        curItem = null;
        AddedItem();

        InitUpdateDisplay();
    }

    /// <summary>
    /// The added sprite has three states: On while showing data, Off when empty and None when
    /// locked. Each setter is skipped when no sprite is assigned.
    /// </summary>
    protected void AddedItem()
    {		
        if (uiAddedOnOff != null)
            uiAddedOnOff.state = ButtonState.On;
    }
    protected void NotAddedItem()
    {		
        if (uiAddedOnOff != null)
            uiAddedOnOff.state = ButtonState.Off;
    }

    public void LockedItem()
    {
        if (uiAddedOnOff != null)
            uiAddedOnOff.state = ButtonState.None;
    }

    public delegate void OnSelectPortraitHandler(PortraitIconBase item);
    public event OnSelectPortraitHandler OnSelectPortraitEvent;

    public delegate void OnLongTabPortraitHandler(PortraitIconBase item);
    public event OnLongTabPortraitHandler OnLongTabPortraitEvent;

    // HideStatOnOff
    public virtual void HideStatOnOff(bool isActive)
    {
    }

    // ShowFrame
    public virtual void ShowFrame(bool isActive)
    {
    }

    /// <summary>
    /// Does nothing without a new marker; otherwise it skips when the flag and the marker already
    /// agree.
    /// </summary>
    public void UpdateDisplayAtNew(bool newOptain)
    {
        if (uiNew == null)
            return;

        if(isNew == newOptain &&
            uiNew.gameObject.activeSelf == isNew)            
            return;

        isNew = newOptain;
        uiNew.SetActive(isNew);
    }

    public virtual void ClearIllust()
    {
        uiCreatureIlust.atlas = null;
        uiCreatureIlust.spriteName = string.Empty;
    }
    /// <summary>
    /// Only the atlas is checked; a leftover sprite name does not count.
    /// </summary>
    public bool isClearIllust()
    {
        if (uiCreatureIlust.atlas != null)
            return false;

        return true;
    }

    /// <summary>
    /// Without a BoxCollider on the same object the call has no effect.
    /// </summary>
    public void BoxColliderOnOFF(bool enable)
    {
        BoxCollider tBoxCollider = this.gameObject.GetComponent<BoxCollider>();
        if (tBoxCollider != null)
        {
            tBoxCollider.enabled = enable;
        }
    }

    public virtual void UpdateDisplayAtImpossible(bool impossible) { }
    public virtual void UpdateDisplayAtSelect(bool isSelected) { }
    public virtual void UpdateDisplayAtSelectWithNumber(bool isSelected, int number = 0) { }
    public virtual void UpdateDisplayAtImpssibleFlag(ImpossibleSelectFlag flag) { }
    public virtual void UpdateDisplayAtExist(bool isExist) { }
    public virtual void UpdateDisplayAtLevel(int level) { }
    protected virtual void UpdateGene() { }

    public virtual void HideOtherInfo(bool isShopProduct) { }

    public virtual void UpdateDisplayAtCan(bool can) { } // can : 가능, 불가능

    public virtual void ShowBigBackground(bool isShow) { }
    public virtual void ShowGoodsBackground(bool isShow) { }

    /// <summary>
    /// A click is ignored while selection is impossible, after a long press has fired, or while a
    /// press older than 0.5 seconds is still recorded. isLongPressFired stays set until the next
    /// press begins.
    /// </summary>
    protected virtual void OnSelectIcon(GameObject go)
    {
        if (isImpossibleSelected == true)
            return;

        if (isLongPressFired)
            return;

        if(lastPressedTime>0)
            if (Time.realtimeSinceStartup - lastPressedTime > 0.5f)
                return;

        if (OnSelectPortraitEvent != null)
            OnSelectPortraitEvent(this);
    }

    /// <summary>
    /// A release after more than 0.5 seconds raises the long-press event itself when Update has not
    /// already done so; Update would have zeroed lastPressedTime first.
    /// </summary>
    protected void OnSelectLongTab(GameObject go, bool pressed)
    {
        if (pressed == true)
        {
            lastPressedTime = Time.realtimeSinceStartup;
            isLongPressFired = false;
        }
        else
        {
            if (lastPressedTime == 0)
                return;

            if (Time.realtimeSinceStartup - lastPressedTime > 0.5f)
            {
                isLongPressFired = true;
                if (OnLongTabPortraitEvent != null)
                    OnLongTabPortraitEvent(this);
            }

            lastPressedTime = 0;
        }
    }
}
