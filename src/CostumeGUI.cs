/*
 * Runs the costume window for one creature: it lists that creature's costumes in a recycled scroll
 * list, previews or puts on a costume on a 3D model, toggles the weapon and wing soul gear
 * display, and reacts to costume purchases. Either SetCreatureCostume overload sets the creature,
 * fills costumeShowElementData with BuildCostumeList, and then sizes the scroll with UpdateList.
 * The scroll's bind callback records each row it fills in scrollItems, and the event handlers
 * later walk that list to refresh selection, button state and purchase results. The OnCostume
 * subscription lives from Awake to OnDestroy, while the shop events and button clicks are only
 * hooked between OnEnable and OnDisable. A purchase runs in steps: TryPurchasedCostume captures
 * the stats before buying, a buy-complete event plays the stat rise, and PurchasedCostume shows a
 * delayed message that can send a put-on request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CostumeGUI : WindowGUI
{
    /// <summary>
    /// Hidden on every OnEnable.
    /// </summary>
    [SerializeField]
    private SpriteOnOff                                 show6GradeWeaponButton;
    /// <summary>
    /// Holds the soul gear toggles. It is hidden for lord creatures in the table-data overload and
    /// shown in every other setup path.
    /// </summary>
    [SerializeField]
    private GameObject                                  soulGearOptionParent;
    [SerializeField]
    private UILabel                                     soulGearOptionLabel;
    /// <summary>
    /// Index 0 is labelled as weapon and index 1 as wing, matching isShowSoulGear. Awake reads both
    /// indexes, so at least two entries are needed, and UpdateShowSoulGearButton writes
    /// isShowSoulGear (size 2) for every button.
    /// </summary>
    [SerializeField]
    private SpriteOnOff[]                               showSoulGearButton;
    [SerializeField]
    private UILabel                                     lordExplainLabel;
    [SerializeField]
    private UILabel                                     costumeExplainLabel;
    [SerializeField]
    private UIButton                                    detailStatButton;
    [SerializeField]
    private UIScrollView2                               costumeScroll;
    /// <summary>
    /// Its costumeData is the costume on the model right now, which can be an unowned preview.
    /// PutOnOffNotProssessionCostume compares against it to decide whether to put a costume on or
    /// take it off.
    /// </summary>
    [SerializeField]
    private HeroInfoCreature3D                          creatureModel;
    /// <summary>
    /// Parent transform for the StatRiseDirect instance that ReadyStatDirection creates.
    /// </summary>
    [SerializeField]
    private GameObject                                  statDirectionParent;
    [SerializeField]
    private UISprite                                    uiBackground;

    /// <summary>
    /// Created on the first ReadyStatDirection call and reused for later purchases. It is destroyed
    /// only in OnDestroy, not when the window is disabled.
    /// </summary>
    private StatRiseDirect                              statRiseDirect;
    /// <summary>
    /// Null when the table-data overload is given a creature the player does not own. Many branches
    /// below choose between the owned and the not-owned path by checking this field.
    /// </summary>
    private InventoryCreatureData                       _invenCreature              = null;
    /// <summary>
    /// Set by both SetCreatureCostume overloads, and read without a null check by the list, soul
    /// gear, stat and detail handlers.
    /// </summary>
    private CreatureData                                _creatureData               = null;
    /// <summary>
    /// The costume shown as selected in the list. It is passed to every row when the row is bound,
    /// so it must be current before UpdateList runs.
    /// </summary>
    private CostumeData                                 putOnCostume                = null;
    /// <summary>
    /// The costume from the latest PurchasedCostume event. The put-on message box handler and
    /// PlayStatDirection use it, and OnDisable clears it.
    /// </summary>
    private InventoryCostumeData                        purchaseCostumeData         = null;
    
    /// <summary>
    /// Costume change effects created under the model, kept here so OnDisable can destroy the ones
    /// that still exist.
    /// </summary>
    private List<GameObject>                            costumeChangeEffects        = new List<GameObject>();
    /// <summary>
    /// Rows bound since the last UpdateList, each one stored once. Handlers use this list to reach
    /// the live CostumeListItem components.
    /// </summary>
    private List<UIListItem>                            scrollItems                 = new List<UIListItem>();
    /// <summary>
    /// Row data for the scroll list, indexed by row number. Its Count is the scroll's total count.
    /// </summary>
    private List<CostumeShowElementData>                costumeShowElementData      = new List<CostumeShowElementData>();

    private bool                                        isContentsShopMode          = false;

    /// <summary>
    /// Passed to every list row. It is true for owned creatures and for all lords, whether owned or
    /// not.
    /// </summary>
    private bool                                        isHaveCreatureOwner         = false;
    /// <summary>
    /// Soul gear flags, index 0 for weapon and 1 for wing. They are loaded from the saved creature
    /// option only when visitMode is None; otherwise they keep their values from this window.
    /// </summary>
    private bool[]                                      isShowSoulGear              = new bool[2];


    #region Properties

    public InventoryCreatureData invenCreature
    {
        get { return _invenCreature; }
    }

    public CreatureData creatureData
    {
        get { return _creatureData; }
    }

    #endregion

    #region method

    /// <summary>
    /// Sets the fixed labels once and starts the scroll with a count of zero, using the costume row
    /// prefab from WidgetGUIPrefabs and UpdateItemsAsDraggable as the bind callback. The OnCostume
    /// handler is added here and removed in OnDestroy, so it stays subscribed while the window is
    /// disabled.
    /// </summary>
    protected override void Awake()
    {
        showSoulGearButton[0].SetLabel(StringTableManager.GetString(UIText.SoulGearWeapon));
        showSoulGearButton[1].SetLabel(StringTableManager.GetString(UIText.SoulGearWing));

        soulGearOptionLabel.text = StringTableManager.GetString(UIText.SoulGearShowOption);
        lordExplainLabel.text = StringTableManager.GetString(UIText.CostumeLordCostumeExplain);
        costumeExplainLabel.text = StringTableManager.GetString(UIText.CostumeCostumeExplain);

        WidgetGUIPrefabs sceneWidget   = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        costumeScroll.Init(0, UpdateItemsAsDraggable, sceneWidget.costumeListItem.gameObject);
        costumeScroll.UpdateItemCallback();

        creatureModel.isPutCostumeOnMode    = true;
        EventGenerator.instance.OnCostume                           += OnCostumeEvent;
    }

    /// <summary>
    /// Opens the shop top menu on top of this window and adds the handlers that OnDisable removes.
    /// Because the two methods are paired, every enable adds each handler exactly once.
    /// </summary>
    protected override void OnEnable()
    {
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ShopTopMenu);
        ShopTopInfoGUI shopWindow = GUIManager.instance.GetWindow(WindowType.ShopTopMenu) as ShopTopInfoGUI;
        shopWindow.OpenWindowInShop(MenuType.CosutemGUI);

        EventGenerator.instance.OnShopBuyComplete       += OnShopBuyComplete;
        EventGenerator.instance.OnContentsShopEvent     += OnContentsShopEvent;

        for (int i = 0; i < showSoulGearButton.Length; i++)
            UIEventListener.Get(showSoulGearButton[i].gameObject).onClick   += OnClickShowSoulGearButton;

        // The 6-grade weapon button starts hidden on every enable.
        show6GradeWeaponButton.gameObject.SetActive(false);
        UIEventListener.Get(detailStatButton.gameObject).onClick            += OnClickDetailStatButton;
    }

    /// <summary>
    /// Destroys the leftover change effects, drops the pending purchase, closes the shop top menu
    /// and removes the OnEnable subscriptions.
    /// </summary>
    protected override void OnDisable()
    {
        for (int i = 0; i < costumeChangeEffects.Count; i++)
        {
            GameObject costumeEffect = costumeChangeEffects[i];
            if (costumeEffect == null)
                continue;

            UtilFunc.Destroy(costumeEffect);
        }
        costumeChangeEffects.Clear();
        purchaseCostumeData     = null;

        // The null checks let this code run during teardown, when the manager or the referenced
        // objects may already be gone.
        if (GUIManager.instance != null)
        {
            GUIManager.instance.CloseWindow(WindowType.ShopTopMenu);
        }

        EventGenerator.instance.OnShopBuyComplete       -= OnShopBuyComplete;
        EventGenerator.instance.OnContentsShopEvent     -= OnContentsShopEvent;

        if (showSoulGearButton != null)
        {
            for (int i = 0; i < showSoulGearButton.Length; i++)
            {
                if (showSoulGearButton[i] != null)
                    UIEventListener.Get(showSoulGearButton[i].gameObject).onClick -= OnClickShowSoulGearButton;
            }
        }

        if (detailStatButton != null)
            UIEventListener.Get(detailStatButton.gameObject).onClick            -= OnClickDetailStatButton;
    }

    protected override void OnDestroy()
    {
        if (statRiseDirect != null)
            UtilFunc.Destroy(statRiseDirect.gameObject);

        EventGenerator.instance.OnCostume                           -= OnCostumeEvent;
    }

    /// <summary>
    /// Sets up the window for an owned creature. invenCreature must not be null, because its data
    /// and costume are read directly.
    /// </summary>
    public void SetCreatureCostume(InventoryCreatureData invenCreature, bool isContentsShopMode = false)
    {
        _invenCreature                  = invenCreature;
        _creatureData                   = invenCreature.data;
        this.isContentsShopMode         = isContentsShopMode;

        if (_invenCreature == null)
            isHaveCreatureOwner = false;
        else
            isHaveCreatureOwner = true;

        lordExplainLabel.gameObject.SetActive(false);

        if (_invenCreature.costume == null)
            putOnCostume                = null;
        else
            putOnCostume                = _invenCreature.costume.data;


        // The list has to be rebuilt before UpdateList, because the scroll count is taken from
        // costumeShowElementData.
        BuildCostumeList();

        creatureModel.UpdateDisplay(_invenCreature);

        UpdateList();
        UpdateShowSoulGearButton();
        UpdateBackground(putOnCostume);

        soulGearOptionParent.SetActive(true);
    }

    /// <summary>
    /// Sets up the window from creature table data. It looks for an owned creature of the same
    /// kind, so _invenCreature can stay null.
    /// </summary>
    public void SetCreatureCostume(CreatureData creatureData, CostumeData putOnCostume = null, bool isContentsShopMode = false)
    {
        _invenCreature                  = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureData.creatureId);
        _creatureData                   = creatureData;
        this.isContentsShopMode         = isContentsShopMode;

        // A lord counts as owned whether or not an inventory copy exists, and its soul gear option
        // panel is hidden.
        if (GameRule.instance.IsLordTableID(creatureData.creatureId) == true)
        {
            isHaveCreatureOwner         = true;
            soulGearOptionParent.SetActive(false);
        }
        else
        {
            if (_invenCreature == null)
                isHaveCreatureOwner = false;
            else
                isHaveCreatureOwner = true;

            soulGearOptionParent.SetActive(true);
        }

        if (GameRule.instance.IsLordTableID(_creatureData.creatureId) == true)
        {
            lordExplainLabel.gameObject.SetActive(true);
        }
        else
        {
            lordExplainLabel.gameObject.SetActive(false);
        }

        this.putOnCostume = putOnCostume;

        BuildCostumeList();
        // This overload always draws the model through the not-owned path, even when an owned copy
        // was found.
        UpdateNotOwnedCreatureModel(_creatureData.creatureId, putOnCostume);
        UpdateList();
        UpdateShowSoulGearButton();
        UpdateBackground(putOnCostume);
    }

    /// <summary>
    /// Picks the window background. A premium costume (premium &gt; 0) that has premium data uses
    /// its background2 atlas. A null costume, a non-premium one, or a premium one without data
    /// falls back to the default costume background atlas. In every case the sprite name is set to
    /// the atlas name.
    /// </summary>
    private void UpdateBackground(CostumeData costumeData)
    {
        if (costumeData != null && costumeData.premium > 0)
        {
            CostumeLordPremiumData premiumData = CostumeLordPremiumDataManager.GetDataAtId(costumeData.costumeNumber);
            if (premiumData != null)
            {
                UIAtlas background       = AtlasManager.GetAtlasAsAtalsTableSprite(premiumData.background2);
                uiBackground.atlas      = background;
                if (background != null) uiBackground.spriteName = background.name;

                return;
            }
        }

        UIAtlas uiAtlas         = AtlasManager.GetAtlasSelf(AtlasType.CostumeBackground);
        uiBackground.atlas      = uiAtlas;
        if (uiAtlas != null) uiBackground.spriteName = uiAtlas.name;
    }

    /// <summary>
    /// Shows the toggle buttons only when an owned creature is set, and sets each button's on/off
    /// state from isShowSoulGear.
    /// </summary>
    private void UpdateShowSoulGearButton()
    {
        for (int i = 0; i < showSoulGearButton.Length; i++)
        {
            if (_invenCreature == null)
            {
                showSoulGearButton[i].gameObject.SetActive(false);
                continue;
            }

            // Outside visit mode the flags come from the saved creature option. In any other mode
            // the current in-window values are kept.
            if (GUIManager.instance.visitMode == VisitMode.None)
            {
                CreatureOption creatureOption   = CreatureOptionManager.instance.GetCreatureOption(_creatureData.creatureId);
                isShowSoulGear[i]               = creatureOption.isShowSoulGear[i];
            }

            if (isShowSoulGear[i] == true)
                showSoulGearButton[i].state     = ButtonState.On;
            else
                showSoulGearButton[i].state     = ButtonState.Off;

            showSoulGearButton[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Copies the costume rows for the current creature from the first entry in costumeShowList
    /// that matches it. Both IDs go through GameRule.GetCreatureID(..., 1) before they are
    /// compared. If nothing matches, the list stays empty.
    /// </summary>
    private void BuildCostumeList()
    {
        costumeShowElementData.Clear();

        List<CostumeShowData> costumeShowList   = InventoryCostumeManager.instance.costumeShowList;
        int heroID                              = GameRule.GetCreatureID(_creatureData.creatureId, 1);

        for (int i = 0; i < costumeShowList.Count; i++)
        {
            int compareHeroID       = GameRule.GetCreatureID(costumeShowList[i].creatureData.creatureId, 1);
            if (heroID != compareHeroID)
                continue;

            List<CostumeShowElementData> elementDataList    = costumeShowList[i].CostumeShowElementDataList;
            for (int j = 0; j < elementDataList.Count; j++)
            {
                costumeShowElementData.Add(elementDataList[j]);
            }
            break;
        }
    }

    /// <summary>
    /// scrollItems is cleared because binding adds rows back into it. When ResetPosition returns
    /// false, the item callback is run directly so the visible rows are rebound with the new data.
    /// </summary>
    private void UpdateList()
    {
        scrollItems.Clear();

        costumeScroll.UpdateTotalCount(costumeShowElementData.Count);

        if (costumeScroll.ResetPosition() == false)
        {
            costumeScroll.UpdateItemCallback();
        }
    }

    /// <summary>
    /// Tells every bound row to refresh its button state, for example after a costume goes on or
    /// comes off on the server.
    /// </summary>
    private void UpdateListButtonState()
    {
        for (int i = 0; i < scrollItems.Count; i++)
        {
            CostumeListItem costumeListItem     = scrollItems[i].Target.GetComponent<CostumeListItem>();
            costumeListItem.UpdateButtonState();
        }
    }

    /// <summary>
    /// Stores the selection in putOnCostume so rows bound later match, then updates the rows that
    /// are already bound. Passing null clears the selection.
    /// </summary>
    private void UpdateSelectCostumeListItem(CostumeData costumeData)
    {
        putOnCostume                            = costumeData;

        for (int i = 0; i < scrollItems.Count; i++)
        {
            CostumeListItem costumeListItem     = scrollItems[i].Target.GetComponent<CostumeListItem>();
            costumeListItem.ShowSelectImage(costumeData);
        }
    }

    public CostumeData GetCurrentCostumeData()
    {
        return creatureModel.costumeData;
    }

    /// <summary>
    /// Toggles a preview of a costume the creature does not have. If the model shows no costume or
    /// a different one, the costume is put on. If it already shows this costume, the costume is
    /// taken off. Example: picking costume A twice shows A first and then goes back to no costume.
    /// </summary>
    private void PutOnOffNotProssessionCostume(int costumeID)
    {
        CostumeData putonCostumeData    = CostumeDataManager.GetDataWithValue(0, costumeID);
        CostumeData result              = null;

        if (creatureModel.costumeData == null)
        {
            if (_invenCreature == null)
                UpdateNotOwnedCreatureModel(_creatureData.creatureId, putonCostumeData);
            else
                creatureModel.UpdateDisplay(_invenCreature, true, putonCostumeData);

            UpdateSelectCostumeListItem(putonCostumeData);
            result      = putonCostumeData;
        }
        else
        {
            if (creatureModel.costumeData != putonCostumeData)
            {
                if (_invenCreature == null)
                    UpdateNotOwnedCreatureModel(_creatureData.creatureId, putonCostumeData);
                else
                    creatureModel.UpdateDisplay(_invenCreature, true, putonCostumeData);

                UpdateSelectCostumeListItem(putonCostumeData);
                result      = putonCostumeData;
            }
            else
            {
                if (_invenCreature == null)
                    UpdateNotOwnedCreatureModel(_creatureData.creatureId, null);
                else
                    creatureModel.UpdateDisplay(_invenCreature, true);

                UpdateSelectCostumeListItem(null);
                result      = null;
            }
        }

        // The background follows the result, so taking the costume off brings back the default
        // background.
        UpdateBackground(result);
    }

    /// <summary>
    /// Spawns the costume change effect under the model's 3D parent at unit scale and keeps it for
    /// cleanup in OnDisable.
    /// </summary>
    private void PlayCostumeChangeEffect()
    {
        GameObject effect   = EffectManager.CreateEffect(EffectId.CostumeChange, creatureModel.uiCreature3DParent);
        effect.transform.localScale     = Vector3.one;
        costumeChangeEffects.Add(effect);
    }

    /// <summary>
    /// Creates the stat rise display the first time it is needed, under statDirectionParent at
    /// local origin. It then resets the before state and, for an owned creature, records the stats
    /// before the purchase.
    /// </summary>
    private void ReadyStatDirection()
    {
        if (statRiseDirect == null)
        {
            WidgetGUIPrefabs sceneWidget    = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            StatRiseDirect direct           = sceneWidget.statRiseDirect;

            statRiseDirect                  = Instantiate(direct) as StatRiseDirect;
            UtilFunc.SetTransform(statRiseDirect.gameObject, statDirectionParent.transform, direct.transform);
            statRiseDirect.transform.localPosition = Vector3.zero;
        }
        statRiseDirect.InitBefore();
        if (_invenCreature != null)
            statRiseDirect.AddBeforeStat(_invenCreature);
    }

    /// <summary>
    /// Does nothing unless ReadyStatDirection has run at least once. For a creature the player does
    /// not own, it shows the stats of the purchased costume, which relies on purchaseCostumeData
    /// already being set. For an owned creature, it compares against the creature's new stats.
    /// </summary>
    private void PlayStatDirection()
    {
        if (statRiseDirect == null)
            return;

        statRiseDirect.InitAfter();
        if (_invenCreature == null)
            statRiseDirect.AddCostumeStat(purchaseCostumeData.data);
        else
            statRiseDirect.AddAfterStat(_invenCreature);

        statRiseDirect.Play(StatRiseType.ComposeMenu);
    }

    /// <summary>
    /// Draws the model from the table entry that GameRule.GetCreatureID(creatureTableID, 5)
    /// selects, not from the ID it is given.
    /// </summary>
    private void UpdateNotOwnedCreatureModel(int creatureTableID, CostumeData putOnCostume)
    {
        int creatureID          = GameRule.GetCreatureID(creatureTableID, 5);
        CreatureData creatureData = CreatureDataManager.GetDataAtDataId(creatureID);
        
        creatureModel.UpdateDisplay(creatureData, putOnCostume);
    }

    #endregion

    // Event Handler
    #region Event Handler

    private void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        // Bind callback for the recycled scroll. An invalid index, or an index at or past the data
        // count, hides the row. For example, with 3 entries, index 3 is hidden.
        CostumeListItem scrollItem      = item.Target.GetComponent<CostumeListItem>();

        if (Global.IsInvalidValue(index) == true)
        {
            scrollItem.gameObject.SetActive(false);
            return;
        }

        if (costumeShowElementData.Count <= index)
        {
            scrollItem.gameObject.SetActive(false);
            return;
        }

        scrollItem.SetCostume(putOnCostume, costumeShowElementData[index].costumeData, isHaveCreatureOwner, costumeShowElementData[index].shopData, costumeShowElementData[index].shopContentsData);
        scrollItem.gameObject.SetActive(true);

        // The scroll reuses row objects, so the Contains check keeps each one in scrollItems only
        // once.
        if (scrollItems.Contains(item) == false)
            scrollItems.Add(item);
    }

    /// <summary>
    /// Finds which toggle was clicked and falls back to index 0 if none matches. It then flips the
    /// toggle's state and flag, saves the flag outside visit mode, and refreshes the model.
    /// </summary>
    private void OnClickShowSoulGearButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        int changedIndex   = 0;
        for (int i = 0; i < showSoulGearButton.Length; i++)
        {
            if (showSoulGearButton[i].gameObject != go)
                continue;

            changedIndex = i;
            break;
        }

        if (showSoulGearButton[changedIndex].state == ButtonState.On)
        {
            showSoulGearButton[changedIndex].state     = ButtonState.Off;
            isShowSoulGear[changedIndex]               = false;
        }
        else
        {
            showSoulGearButton[changedIndex].state     = ButtonState.On;
            isShowSoulGear[changedIndex]               = true;
        }

        if (GUIManager.instance.visitMode == VisitMode.None)
        {
            CreatureOption creatureOption   = CreatureOptionManager.instance.GetCreatureOption(_creatureData.creatureId);
            creatureOption.isShowSoulGear[changedIndex]     = isShowSoulGear[changedIndex];
            CreatureOptionManager.instance.SaveCreatureOption(creatureOption.baseCreatureID);
        }

        creatureModel.RefreshModel();

        // For an owned creature, the member model is removed and then created again with the new
        // soul gear flags.
        if (_invenCreature != null)
        {
            GUIManager.instance.RemoveMemberModel(_invenCreature.instanceId);
            GUIManager.instance.CreateCreatureModel(invenCreature, isShowSoulGear);
        }
    }

    /// <summary>
    /// Opens the costume stat popup and fills it with lord data for a lord, with the inventory
    /// creature when the creature is owned, and with only the creature ID otherwise.
    /// </summary>
    private void OnClickDetailStatButton(GameObject go)
    {
        CostumeStatPopup popup = GUIManager.instance.OpenAndReturnWindow(WindowType.CostumeStat) as CostumeStatPopup;

        if (popup == null)
            return;

        if (GameRule.instance.IsLordTableID(_creatureData.creatureId) == true)
        {
            popup.SetCreature(LordUserManager.instance.lordData);
        }
        else
        {
            if (_invenCreature != null)
                popup.SetCreature(_invenCreature);
            else
                popup.SetCostumeForNoneOwnHero(_creatureData.creatureId);
        }
    }

    /// <summary>
    /// Handles costume events while this component exists, including while the window is disabled.
    /// </summary>
    private void OnCostumeEvent(CostumeEvent costumeEvent, int costumeID, long costumeInstanceID, long creatureInstanceID)
    {
        switch (costumeEvent)
        {
            case CostumeEvent.CreatureNotFoundCostume:
            {
                SoundManager.PlaySFX(UISoundType.CostumeChange, gameObject);  
                // A costume the creature does not have can only be previewed, so no server request
                // is sent here.
                PutOnOffNotProssessionCostume(costumeID);
            }
            break;

            case CostumeEvent.PutCostumeOnServer:
            case CostumeEvent.PutCostumeOffServer:
            {
                SoundManager.PlaySFX(UISoundType.CostumeChange, gameObject);

		        // The costume is looked up by its table ID in the inventory.
		        InventoryCostumeData costumeData = InventoryCostumeManager.instance.GetItemWithTableID(costumeID);
                CostumeData result  = null;
                
                if (GameRule.instance.IsLordTableID(costumeData.data.creatureId) == true)
                {
                    // For a lord, the model is redrawn from the lord's current data, and on put-on
                    // the lord's costume becomes the selection.
                    creatureModel.UpdateDisplay(LordUserManager.instance.lordData.creatureData, LordUserManager.instance.lordData.costumeData);

			        if (costumeEvent == CostumeEvent.PutCostumeOffServer)
                    {
                        UpdateSelectCostumeListItem(null);
                        result  = null;
                    }
			        else
                    {
                        UpdateSelectCostumeListItem(LordUserManager.instance.lordData.costumeData);
                        result  = LordUserManager.instance.lordData.costumeData;
                    }
                }
                else
                {
                    creatureModel.UpdateDisplay(_invenCreature);
                    
                    if (costumeEvent == CostumeEvent.PutCostumeOffServer)
                    {
                        UpdateSelectCostumeListItem(null);
                        result  = null;
                    }
			        else
                    {
                        UpdateSelectCostumeListItem(costumeData.data);
                        result  = costumeData.data;
                    }
                }

                UpdateListButtonState();
                UpdateBackground(result);

		        // The change effect, appeal animation and costume voice play only when a costume
		        // is put on, not when it is taken off.
		        if (costumeEvent == CostumeEvent.PutCostumeOnServer)
			        PlayCostumeChangeEffect();

                if (costumeEvent == CostumeEvent.PutCostumeOnServer && costumeData != null)
                {
                    PrefabAnimationPlay plyaAppealAnimation = creatureModel.creature3D.GetComponent<PrefabAnimationPlay>();
                    if (plyaAppealAnimation != null)
                    {
                        plyaAppealAnimation.PlayAppealAnimaion();
                    }
                    
                    JPVoiceTableManager.instance.PlayJPVoice(costumeData.data.creatureId, JPVoiceType.Costume);
                }
            }
            break;

            case CostumeEvent.TryPurchasedCostume:
                // Records the stats before the purchase so that a later buy-complete event can
                // play the stat rise.
                ReadyStatDirection();
                break;

            case CostumeEvent.PurchasedCostume:
            {
                string tempText;
                MessageBoxShowType msgShowType  = MessageBoxShowType.OK;
                MessageBoxData.DelegateResultHanlder tmpHandler = null;

                // A lord, or a creature the player owns, gets an OK/Cancel box that offers to put
                // the costume on. Otherwise only a purchase-complete OK box is shown, with no
                // handler.
                purchaseCostumeData             = InventoryCostumeManager.instance.GetItem(costumeInstanceID);
                if (GameRule.instance.IsLordTableID(purchaseCostumeData.data.creatureId) == true)
                {
                    tempText = string.Format(StringTableManager.GetString(ShopPopupMessage.CompletedCostumePutOn), purchaseCostumeData.name);
                    msgShowType     = MessageBoxShowType.OK_CANCEL;
                    tmpHandler      = OnMessageBoxResultCostumePutOn;
                }
                else
                {
                    InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItemAsSameCreature(purchaseCostumeData.data.creatureId);
                    if (invenData == null)
                    {
                        tempText = string.Format(StringTableManager.GetString(ShopPopupMessage.CompletedItemBuy), purchaseCostumeData.name);
                    }
                    else
                    {
                        tempText = string.Format(StringTableManager.GetString(ShopPopupMessage.CompletedCostumePutOn), purchaseCostumeData.name);
                        msgShowType     = MessageBoxShowType.OK_CANCEL;
                        tmpHandler      = OnMessageBoxResultCostumePutOn;
                    }
                }

                StartCoroutine(OnPostponePutonMessage(tempText, msgShowType, tmpHandler));
            }
            break;
        }
    }

    /// <summary>
    /// Blocks input with the InputBreaker window for one second, then opens the completion message
    /// box with the given text, buttons and handler.
    /// </summary>
    private IEnumerator OnPostponePutonMessage(string messageBoxMessage, MessageBoxShowType messageBoxShowType, MessageBoxData.DelegateResultHanlder messageboxHandler)
    {
        GUIManager.instance.OpenWindow(WindowType.InputBreaker);
        yield return new WaitForSeconds(1.0f);
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);

        ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.CompletedPopupGUI, messageboxHandler, messageBoxMessage, string.Empty, string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby), 0, string.Empty, messageBoxShowType); 
    }

    /// <summary>
    /// Acts only on YES. It sends the put-on request for purchaseCostumeData, using 0 as the
    /// creature instance for a lord and the owned creature's instance otherwise.
    /// </summary>
    private void OnMessageBoxResultCostumePutOn(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResult.ResultType.YES)
            return;

        if (GameRule.instance.IsLordTableID(purchaseCostumeData.data.creatureId) == true)
        {
            NetworkManager.instance.SendSetCostume(0, purchaseCostumeData.instanceId);
        }
        else
        {
            InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItemAsSameCreature(purchaseCostumeData.data.creatureId);
            NetworkManager.instance.SendSetCostume(invenData.instanceId, purchaseCostumeData.instanceId);
        }
    }

    /// <summary>
    /// After a contents shop item is bought, it refreshes the first bound row whose contents shop
    /// ID matches and plays the stat rise once.
    /// </summary>
    private void OnContentsShopEvent(ContentsShopEvent contentsShopEvent, int shopID, int itemID)
    {
        if (contentsShopEvent != ContentsShopEvent.BoughtItem)
            return;

        for (int i = 0; i < scrollItems.Count; i++)
        {
            CostumeListItem scrollItem      = scrollItems[i].Target.GetComponent<CostumeListItem>();

            if (scrollItem.shopContentsData == null)
                continue;

            if (scrollItem.shopContentsData.shopId != shopID)
                continue;

            scrollItem.RefreshCostumeInfo();

            PlayStatDirection();
            break;
        }
    }

    /// <summary>
    /// Only shop entries whose category equals 22 are handled here. It refreshes the first bound
    /// row with the same shop ID and plays the stat rise once.
    /// </summary>
    private void OnShopBuyComplete(int shopID, Result_SHOP_BUY buyResult)
    {
        ShopData shopData           = ShopDataManager.GetData(shopID);
        if (shopData.category != 22)
            return;

        for (int i = 0; i < scrollItems.Count; i++)
        {
            CostumeListItem scrollItem      = scrollItems[i].Target.GetComponent<CostumeListItem>();

            if (scrollItem.shopData == null)
                continue;

            if (scrollItem.shopData.shopId != shopID)
                continue;

            scrollItem.RefreshCostumeInfo();

            PlayStatDirection();
            break;
        }
    }

    #endregion
}
