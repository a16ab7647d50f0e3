/*
 * Drives the gene culture device. The player picks one gene from GeneCultureManager.geneList, the
 * popup shows how many are held against how many are needed, and the culture button switches among
 * its Disabled, Enabled and Charging looks. OnSelectGene keeps at most one gene selected in
 * selectedIndex. OnCultureButtonPressed then either opens a selection popup or calls
 * ProcessGeneCulture, which sends the request, blocks input and sets isGeneCulturing. Closing is
 * refused while that flag is set. NotifyFinishGeneCulture reloads the list, clears the selection
 * and removes the input blocker.
 */
using System;
using UnityEngine;

[Serializable]
public class LaboratoryGeneCulturePopupGUI : LaboratoryGeneCulturePopupGUIBase
{
    /// <summary>
    /// Says which of the three culture button objects is shown. It is kept in cultureButtonState so
    /// that SetGeneCultureData can tell when a countdown has just ended.
    /// </summary>
    public enum ButtonState
    {
        Disabled,
        Enabled,
        Charging
    }

    public delegate void OnPressedCultureButtonHandler(GeneCultureType type);

    public delegate void OnPressedChargeButtonHandler(GeneCultureType type);

    [SerializeField]
    private UIScrollView2 uiScrollView;

    [SerializeField]
    private UIButton uiCultureButton;

    [SerializeField]
    private UIButton uiChargeButton;

    [SerializeField]
    private UILabel uiNeededGene;

    [SerializeField]
    private UILabel uiNeededGeneCount;

    [SerializeField]
    private UILabel uiRemainTime;

    [SerializeField]
    private GameObject uiNeededGeneObject;

    [SerializeField]
    private GameObject uiRemainTimeObject;

    [SerializeField]
    private UILabel uiEnabledCultureButtonLabel;

    [SerializeField]
    private UILabel uiDisabledCultureButtonLabel;

    [SerializeField]
    private UILabel uiChargeButtonLabel;

    [SerializeField]
    private UILabel uiChargePriceLabel;

    [SerializeField]
    private LaboratoryGeneElement laboratoryGeneElement;

    [SerializeField]
    private GameObject uiCultureButtonOn;

    [SerializeField]
    private GameObject uiCultureButtonOff;

    [SerializeField]
    private GameObject uiCultureCharge;

    [SerializeField]
    private UILabel uiNotAvailableLabel;

    [SerializeField]
    private UISprite uiCultureBackPlane;

    [SerializeField]
    private GameObject uiParentOfNotAvailable;

    [SerializeField]
    private GameObject uiCultureGeneIcon;

    [SerializeField]
    private GameObject uiCultureTwinkleOn;

    [SerializeField]
    private GameObject uiCultureTwinkleOff;

    private GeneCultureType cultureType;

    private LaboratoryGeneCulturePopupGUI.ButtonState cultureButtonState;

    /// <summary>
    /// Key into geneList for the selected gene, or -1 when none is selected. It is reset on close,
    /// on finish, on deselect, and when charging blocks selection.
    /// </summary>
    private int selectedIndex = -1;

    public event OnPressedCultureButtonHandler OnPressedCultureButtonEvent;

    public event OnPressedChargeButtonHandler OnPressedChargeButtonEvent;

    public void Awake()
    {
        this.uiWindowNames.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureDeviceName);
        this.uiEnabledCultureButtonLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureCultureText);
        this.uiDisabledCultureButtonLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureCultureText);
        this.uiNotAvailableLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureNotAvailble);
    }

    public void Start()
    {
        // base.Start registers the close button along with the culture and charge buttons;
        // OnDestroy removes all three handlers.
        base.Start();
        UIEventListener.Get(this.uiCultureButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnCultureButtonPressed);
        UIEventListener.Get(this.uiChargeButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnChargeButtonPressed);
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        if (this.uiScrollView != null)
        {
            this.uiScrollView.Destory();
        }
    }

    public void OnDestroy()
    {
        base.OnDestroy();
        if (this.uiCultureButton != null)
        {
            UIEventListener.Get(this.uiCultureButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnCultureButtonPressed);
        }
        if (this.uiChargeButton != null)
        {
            UIEventListener.Get(this.uiChargeButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnChargeButtonPressed);
        }
    }

    public bool OpenWindow(GeneCultureType type)
    {
        this.OpenWindow();
        this.cultureType = type;
        GeneCultureManager.instance.LoadGeneList(type);
        // The needed-gene text and count start at 0 / 0 until a gene is selected.
        this.uiNeededGene.text = string.Format(StringTableManager.GetString(UIText.LaboratoryGeneCultureNeededGene), 0, 0);
        this.uiNeededGeneCount.text = string.Format("[ffffff]{0} [ffffff]/ [ffffff]{1}", 0, 0);
        this.uiChargeButtonLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureInitWaitingTime);
        // The charge price comes from the shop's GeneCulture goods content.
        int amountOfMoneyForGoodsContents = ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.GeneCulture);
        this.uiChargePriceLabel.text = amountOfMoneyForGoodsContents.ToString();
        if (GeneCultureManager.instance.geneList.Count == 0)
        {
            this.uiParentOfNotAvailable.SetActive(true);
        }
        else
        {
            this.uiParentOfNotAvailable.SetActive(false);
        }
        this.uiScrollView.Init(GeneCultureManager.instance.geneList.Count, new UIScrollView2.ChangeIndexDelegate(this.UpdateItemsAsDraggable), this.laboratoryGeneElement.gameObject, -1);
        this.uiScrollView.UpdateItemCallback();
        this.uiScrollView.UpdateCurrentPosition();
        // The first button state comes from the remaining charge time of GeneCultureType.Gene,
        // whatever type was passed in. SetGeneCultureData updates the state later.
        if (GeneCultureManager.instance.GetRemainTimeToCharge(GeneCultureType.Gene) > 0)
        {
            this.EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState.Charging);
        }
        else
        {
            this.EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState.Disabled);
        }
        this.uiCultureBackPlane.gameObject.SetActive(false);
        this.SetCultureAvailableEffect(false);
        return true;
    }

    private void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        LaboratoryGeneElement component = item.Target.GetComponent<LaboratoryGeneElement>() as LaboratoryGeneElement;
        // The select handler is attached before the index checks, so every recycled element
        // reports to OnSelectGene, including ones that are about to be hidden.
        component.SetSelectEventHandler(new LaboratoryGeneElement.OnSelectOnScrollViewHandler(this.OnSelectGene));
        if (Global.IsInvalidValue(index))
        {
            component.gameObject.SetActive(false);
            return;
        }
        GeneCultureManager.LaboratoryGeneInfo laboratoryGeneInfo;
        if (GeneCultureManager.instance.geneList.TryGetValue(index, out laboratoryGeneInfo))
        {
            component.SetGeneProperty(index, laboratoryGeneInfo.ItemCode, laboratoryGeneInfo.Count, laboratoryGeneInfo.IsSelected);
            component.SetDragParent(this.uiScrollView);
        }
        else
        {
            component.gameObject.SetActive(false);
            return;
        }
        component.gameObject.SetActive(true);
    }

    private void EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState buttonState)
    {
        // Each case leaves exactly one of the on, off and charge objects active. Any other value
        // leaves the objects unchanged but still records the state.
        switch (buttonState)
        {
        case LaboratoryGeneCulturePopupGUI.ButtonState.Disabled:
            this.uiCultureButtonOn.gameObject.SetActive(false);
            this.uiCultureButtonOff.gameObject.SetActive(true);
            this.uiCultureCharge.gameObject.SetActive(false);
            break;
        case LaboratoryGeneCulturePopupGUI.ButtonState.Enabled:
            this.uiCultureButtonOn.gameObject.SetActive(true);
            this.uiCultureButtonOff.gameObject.SetActive(false);
            this.uiCultureCharge.gameObject.SetActive(false);
            break;
        case LaboratoryGeneCulturePopupGUI.ButtonState.Charging:
            this.uiCultureButtonOn.gameObject.SetActive(false);
            this.uiCultureButtonOff.gameObject.SetActive(false);
            this.uiCultureCharge.gameObject.SetActive(true);
            break;
        }
        this.cultureButtonState = buttonState;
    }

    private void UpdateScrollView()
    {
        // Refreshes only the list items the scroll view has already created, so the selection
        // flags changed in OnSelectGene show without reinitializing the view.
        foreach (UIListItem current in this.uiScrollView.listItems)
        {
            LaboratoryGeneElement component = current.Target.GetComponent<LaboratoryGeneElement>() as LaboratoryGeneElement;
            GeneCultureManager.LaboratoryGeneInfo laboratoryGeneInfo;
            if (GeneCultureManager.instance.geneList.TryGetValue(component.index, out laboratoryGeneInfo))
            {
                component.SetGeneProperty(current.Index, laboratoryGeneInfo.ItemCode, laboratoryGeneInfo.Count, laboratoryGeneInfo.IsSelected);
                component.SetDragParent(this.uiScrollView);
            }
        }
    }

    public void OnSelectGene(int index)
    {
        // No selection is allowed while the device is charging, and any previous selection index
        // is dropped.
        if (GeneCultureManager.instance.GetRemainTimeToCharge(this.cultureType) > 0)
        {
            this.selectedIndex = -1;
            return;
        }
        GeneCultureManager.LaboratoryGeneInfo laboratoryGeneInfo;
        if (GeneCultureManager.instance.geneList.TryGetValue(index, out laboratoryGeneInfo))
        {
            // Single-selection toggle: the new state is read before every entry is cleared.
            // Tapping the selected gene deselects it, and tapping another gene moves the
            // selection.
            bool flag = !laboratoryGeneInfo.IsSelected;
            foreach (GeneCultureManager.LaboratoryGeneInfo current in GeneCultureManager.instance.geneList.Values)
            {
                current.IsSelected = false;
            }
            laboratoryGeneInfo.IsSelected = flag;
            this.UpdateScrollView();
            int needJewel = GeneCultureManager.instance.GetNeededGene(laboratoryGeneInfo.ItemCode);
            // num is the held count capped at the need. Holding 3 of 5 gives num 3, shown in red
            // as 3 / 5 with the button disabled. Holding 7 of 5 gives num 5, shown as 5 / 5 with
            // the button enabled.
            int num = (laboratoryGeneInfo.Count >= needJewel) ? needJewel : laboratoryGeneInfo.Count;
            this.uiNeededGene.text = string.Format(StringTableManager.GetString(UIText.LaboratoryGeneCultureNeededGene), num, needJewel);
            if (num != needJewel)
            {
                this.uiNeededGeneCount.text = string.Format("[ee4343]{0} [ffffff]/ [ffffff]{1}", num, needJewel);
                this.EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState.Disabled);
            }
            else
            {
                this.uiNeededGeneCount.text = string.Format("[ffffff]{0} [ffffff]/ [ffffff]{1}", num, needJewel);
                this.EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState.Enabled);
            }
            // Only a newly selected gene is stored. Deselecting takes the else branch, which
            // replaces the count text just set with 0 / 0 and disables the button again.
            if (flag)
            {
                this.selectedIndex = index;
                if (num != needJewel)
                {
                    this.SetCultureAvailableEffect(false);
                }
                else
                {
                    // With enough genes, LaboratoryGUI is told the culture is ready, and the gene
                    // icon takes this item's sprite from the atlas of its function type.
                    LaboratoryGUI window = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
                    window.DirectGeneCulture(this.cultureType, true);
                    this.SetCultureAvailableEffect(true);
                    if (this.uiCultureGeneIcon != null)
                    {
                        UISprite component = this.uiCultureGeneIcon.GetComponent<UISprite>();
                        if (component != null)
                        {
                            int itemCode = laboratoryGeneInfo.ItemCode;
                            Item dataWithValue = ItemManager.GetDataWithValue(0, laboratoryGeneInfo.ItemCode);
                            if (dataWithValue != null)
                            {
                                ItemType dataWithValue2 = ItemTypeManager.GetDataWithValue(0, itemCode);
                                component.atlas = AtlasManager.GetAtlasItemFunctionType((ItemFunctionType)dataWithValue2.type);
                                component.spriteName = dataWithValue.itemImage;
                            }
                        }
                    }
                }
            }
            else
            {
                this.uiNeededGeneCount.text = string.Format("[ffffff]{0} [ffffff]/ [ffffff]{1}", 0, 0);
                this.EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState.Disabled);
                this.selectedIndex = -1;
                this.SetCultureAvailableEffect(false);
            }
        }
    }

    public void ProcessGeneCulture(int creatureId = -1)
    {
        GeneCultureManager.LaboratoryGeneInfo laboratoryGeneInfo;
        // Nothing happens unless selectedIndex names an entry of geneList. The held count is
        // checked again here; if there are too few genes, the button is disabled and nothing is
        // sent.
        if (GeneCultureManager.instance.geneList.TryGetValue(this.selectedIndex, out laboratoryGeneInfo))
        {
            int neededGene = GeneCultureManager.instance.GetNeededGene(laboratoryGeneInfo.ItemCode);
            int num = (laboratoryGeneInfo.Count >= neededGene) ? neededGene : laboratoryGeneInfo.Count;
            if (num < neededGene)
            {
                this.EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState.Disabled);
                return;
            }
            LaboratoryGUI window = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
            if (window == null)
            {
                return;
            }
            // The InputBreaker window opened here stays open until NotifyFinishGeneCulture closes
            // it.
            GUIManager.instance.OpenWindow(WindowType.InputBreaker);
            window.DirectGeneCulture(this.cultureType, false);
            // The item code is sent as an uppercase hexadecimal string; for example, 255 becomes
            // "FF". creatureId stays -1 unless a caller passes a creature.
            window.SendGeneCulture(laboratoryGeneInfo.ItemCode.ToString("X"), creatureId);
            this.UpdateScrollView();
            this.EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState.Disabled);
            // The back plane fade restarts from its beginning each time a culture is sent.
            TweenAlpha component = this.uiCultureBackPlane.gameObject.GetComponent<TweenAlpha>();
            if (component != null)
            {
                component.ResetToBeginning();
                component.PlayForward();
                this.uiCultureBackPlane.gameObject.SetActive(true);
            }
            // While this flag is set, CloseWindow returns false and the base close-button handler
            // ignores presses for this popup.
            GeneCultureManager.instance.isGeneCulturing = true;
        }
    }

    private void OnCultureButtonPressed(GameObject go)
    {
        GeneCultureType geneCultureType = this.cultureType;
        // The event is raised before any check, so listeners hear every press, even when no gene
        // is selected.
        if (this.OnPressedCultureButtonEvent != null)
        {
            this.OnPressedCultureButtonEvent(geneCultureType);
        }
        if (this.selectedIndex == -1)
        {
            this.EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState.Disabled);
            return;
        }
        GeneCultureManager.LaboratoryGeneInfo laboratoryGeneInfo;
        if (GeneCultureManager.instance.geneList.TryGetValue(this.selectedIndex, out laboratoryGeneInfo))
        {
            int value = GeneCultureManager.instance.GetNeededGene(laboratoryGeneInfo.ItemCode);
            LaboratoryGUI window = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
            if (window == null)
            {
                return;
            }
            GeneCultureSelectType type = LaboratoryCultureManager.GetType(laboratoryGeneInfo.ItemCode);
            // Selectable genes go to the selection popup instead of being cultured here; other
            // genes are cultured at once with no creature.
            if (type == GeneCultureSelectType.Selectable)
            {
                window.OpenGeneCultureSelectionPopup(GeneCultureType.Gene, laboratoryGeneInfo.ItemCode);
            }
            else
            {
                this.ProcessGeneCulture(-1);
            }
        }
        // No sound plays when nothing is selected or LaboratoryGUI cannot be found, because both
        // cases return earlier.
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    private void OnChargeButtonPressed(GameObject go)
    {
        GeneCultureManager.instance.DoCulture(this.cultureType, true);
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    public new bool CloseWindow()
    {
        // Closing is refused while a culture is running. The base close-button handler repeats
        // this check because it calls the base CloseWindow, not this one.
        if (GeneCultureManager.instance.isGeneCulturing)
        {
            return false;
        }
        this.selectedIndex = -1;
        return base.CloseWindow();
    }

    public void SetGeneCultureData(int leftTimeToCharge)
    {
        // At zero or below, the countdown is hidden. The button is reset to Disabled only if it
        // was showing Charging, so an Enabled selection is kept.
        if (leftTimeToCharge <= 0)
        {
            this.uiRemainTimeObject.gameObject.SetActive(false);
            this.uiNeededGeneObject.gameObject.SetActive(true);
            if (this.cultureButtonState == LaboratoryGeneCulturePopupGUI.ButtonState.Charging)
            {
                this.uiNeededGeneCount.text = string.Format("[ffffff]{0} [ffffff]/ [ffffff]{1}", 0, 0);
                this.EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState.Disabled);
            }
            this.SetCultureAvailableEffect(false);
        }
        else
        {
            // The seconds are split into hours, minutes and seconds. For example, 3725 gives 5
            // seconds and 62 minutes, then 1 hour and 2 minutes, shown as 01 : 02 : 05.
            int seconds = leftTimeToCharge % 60;
            int minutes = leftTimeToCharge / 60;
            int hours = minutes / 60;
            minutes %= 60;
            this.uiRemainTime.text = string.Format("{0}\n[70e148]{1:d2} : {2:d2} : {3:d2}", new object[]
            {
                StringTableManager.GetString(UIText.LaboratoryGeneCultureWaitingText),
                hours,
                minutes,
                seconds
            });
            this.uiRemainTimeObject.gameObject.SetActive(true);
            this.uiNeededGeneObject.gameObject.SetActive(false);
            this.EnableCultureButton(LaboratoryGeneCulturePopupGUI.ButtonState.Charging);
        }
    }

    public void NotifyFinishGeneCulture()
    {
        GeneCultureManager.instance.LoadGeneList(this.cultureType);
        // The existing list items are refreshed in place; the scroll view is not reinitialized
        // with the reloaded count.
        this.uiScrollView.UpdateItemCallback();
        this.uiScrollView.UpdateCurrentPosition();
        if (GeneCultureManager.instance.geneList.Count == 0)
        {
            this.uiParentOfNotAvailable.SetActive(true);
        }
        else
        {
            this.uiParentOfNotAvailable.SetActive(false);
        }
        this.selectedIndex = -1;
        this.SetCultureAvailableEffect(false);
        // Closes the input blocker that ProcessGeneCulture opened.
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);
    }

    private void SetCultureAvailableEffect(bool isAvailable)
    {
        // The twinkle depends only on whether enough Gene-type genes are held and charging is
        // over. isAvailable controls only the gene icon.
        bool flag = GeneCultureManager.instance.HasGeneEnough(GeneCultureType.Gene, false) && GeneCultureManager.instance.GetRemainTimeToCharge(GeneCultureType.Gene) <= 0;
        if (this.uiCultureTwinkleOn != null)
        {
            this.uiCultureTwinkleOn.SetActive(flag);
        }
        if (this.uiCultureTwinkleOff != null)
        {
            this.uiCultureTwinkleOff.SetActive(!flag);
        }
        if (this.uiCultureGeneIcon != null)
        {
            this.uiCultureGeneIcon.SetActive(isAvailable);
        }
    }
}
