/*
 * Popup that lets the player pick how many units of a shop entry to buy between a minimum and a
 * maximum. It shows the reward icon and the total cost, then hands the chosen count back.
 * SetStackCountData loads the price from shop or contents-shop data, builds the icon once and
 * stores the result callback. OnDisable clears that callback, so SetStackCountData must run again
 * for each showing. UpdateCount redraws the icon count, the cost and both button states. TryPlus
 * and TryMinus step the count only while the matching button is On. A tap steps once, and holding
 * starts a coroutine that repeats after a second and speeds up the longer the hold lasts.
 */
using System;
using System.Collections;
using UnityEngine;

public class StackCountPopupGUI : WindowGUI
{
    /// <summary>
    /// Seconds a button must be held before auto-repeat begins.
    /// </summary>
    private const float firstButtonPressTime = 1f;
    /// <summary>
    /// Base seconds between repeated steps. The value is divided by accelPhase.
    /// </summary>
    private const float continuosButtonPressTime = 0.1f;

    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel explainLabel;
    [SerializeField]
    private Transform portraitIconParent;
    [SerializeField]
    private UISprite costImage;
    [SerializeField]
    private UILabel countLabel;
    [SerializeField]
    private SpriteOnOff plusButton;
    [SerializeField]
    private SpriteOnOff minusButton;
    [SerializeField]
    private UIButton okButton;
    [SerializeField]
    private UIButton cancelButton;

    private RewardIcon portraitIcon;

    /// <summary>
    /// Selected number of purchase units. TryPlus and TryMinus keep it within minCount..maxCount.
    /// </summary>
    private int currentCount = 0;
    private int minCount = 0;
    private int maxCount = 0;
    /// <summary>
    /// Amount given per unit, used only to scale the icon count. For example, 3 units with a unit
    /// of 10 show 30.
    /// </summary>
    private int purchaseCountUnit = 0;

    /// <summary>
    /// Price of one unit from shop data. The displayed cost is costPerOne × currentCount.
    /// </summary>
    private int costPerOne = 0;
    private ServerResourceType purchaseResourceType;
    private RewardType costType;

    /// <summary>
    /// Start of the current hold, shared by the plus and minus buttons. MinValue means no hold is
    /// being timed.
    /// </summary>
    private DateTime pressedTime = DateTime.MinValue;
    /// <summary>
    /// Shared by both buttons. A second press-down while this is true is ignored, so holding plus
    /// also blocks a press on minus.
    /// </summary>
    private bool isPressButton = false;
    /// <summary>
    /// True once the current hold has outlasted firstButtonPressTime, so the click sent on release
    /// is not counted again.
    /// </summary>
    private bool isRepeated = false;
    /// <summary>
    /// Divisor of the repeat interval. It becomes 1, 2 or 3 after more than 1, 3 or 5 seconds of
    /// hold, and it keeps its last value between holds.
    /// </summary>
    private int accelPhase = 0;

    public event DelegateResultCountHanlder OnResultCountHandler;
    public delegate void DelegateResultCountHanlder(int resultCount);

    protected override void Awake()
    {
        if (null != okButton)
            okButton.titleText = StringTableManager.GetString(UIText.OK);

        if (null != cancelButton)
            cancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
    }

    protected override void OnEnable()
    {
        InputController.instance.PushPopup(OnClickCancelButton);

        UIEventListener.Get(plusButton.gameObject).onClick += OnClickPlusButton;
        UIEventListener.Get(plusButton.gameObject).onPress += OnPressPlusButton;
        UIEventListener.Get(minusButton.gameObject).onClick += OnClickMinusButton;
        UIEventListener.Get(minusButton.gameObject).onPress += OnPressMinusButton;

        if (null != okButton)
            UIEventListener.Get(okButton.gameObject).onClick += OnClickOKButton;

        if (null != cancelButton)
            UIEventListener.Get(cancelButton.gameObject).onClick += OnClickCancelButton;
    }

    protected override void OnDisable()
    {
        isPressButton = false;
        // Drops the caller's callback so it cannot fire for a later showing unless
        // SetStackCountData sets it again.
        OnResultCountHandler = null;

        if (null != InputController.instance)
            InputController.instance.RemoveAtPopupAction(OnClickCancelButton);

        // Ends any auto-repeat so the count cannot change while the popup is hidden.
        StopAllCoroutines();

        UIEventListener.Get(plusButton.gameObject).onClick -= OnClickPlusButton;
        UIEventListener.Get(plusButton.gameObject).onPress -= OnPressPlusButton;
        UIEventListener.Get(minusButton.gameObject).onClick -= OnClickMinusButton;
        UIEventListener.Get(minusButton.gameObject).onPress -= OnPressMinusButton;

        if (null != okButton)
            UIEventListener.Get(okButton.gameObject).onClick -= OnClickOKButton;

        if (null != cancelButton)
            UIEventListener.Get(cancelButton.gameObject).onClick -= OnClickCancelButton;
    }

    void OnDestroy()
    {
        if (null != portraitIcon)
        {
            UtilFunc.Destroy(portraitIcon.gameObject);
        }
    }

    // minPurchaseCount: 최소 구매단위
    // maxPurchaseCount: 최대 구매단위

    // purchaseCountUnit: 구매 단위당 지급 수량
    // isContentsShop: 해당 상품이 상점ContentsShop인지 유무
    //          true : 상점ContentsShop
    //          false: 상점Shop
    // purchaseResourceType: 리소스 유형
    // costType: 비용 유형
    // costImageName: 비용아이콘 이미지 이름
    // dataID: 상점의 유일 ID값(해당상품을 구매하기 위한 ID값))
    // titleMessage: 구매수량 선택창 타이틀 메시지
    // explainMessage: 구매 설명 메시지
    // onResultHandler: 최종 결과값 콜백
    // level: 몬스터의 경우 기본 레벨
    public void SetStackCountData( int minPurchaseCount, int maxPurchaseCount, int purchaseCountUnit
                                 , bool isContentsShop, ServerResourceType purchaseResourceType, RewardType costType
                                 , string costImageName, int dataID, string titleMessage, string explainMessage
                                 , DelegateResultCountHanlder onResultHandler, int level = 1)
    {
        // The count starts at the minimum. The "0" label set below is overwritten when UpdateCount
        // runs at the end.
        currentCount = minPurchaseCount;
        minCount = minPurchaseCount;
        maxCount = maxPurchaseCount;
        this.purchaseCountUnit = purchaseCountUnit;
        this.purchaseResourceType = purchaseResourceType;
        this.costType = costType;

        costPerOne = 0;

        titleLabel.text = titleMessage;
        explainLabel.text = explainMessage;
        countLabel.text = "0";

        costImage.atlas = AtlasManager.GetAtlasRewardType(costType);
        // The CoinEvent sprite name is resolved through SpriteManager, and other cost types use
        // the name directly.
        if (costType == RewardType.CoinEvent)
        {
            costImage.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(costImageName, string.Empty);
        }
        else
        {
            costImage.spriteName = costImageName;
        }

        int price = 0;
        int itemId = -1;

        // Contents-shop entries take the price from purchaseNum and the item from resourceId.
        if (isContentsShop)
        {
            ShopContentsData contentData = ShopContentsDataManager.GetData(dataID);

            price = contentData.purchaseNum;
            itemId = contentData.resourceId;
        }
        else
        {
            ShopData shopData = ShopDataManager.GetData(dataID);

            // A valid game-cash price wins over a coin price. If neither is valid, the price stays
            // 0, the cost shows 0 and the balance checks in UpdateCount pass.
            if (Global.IsValidValue(shopData.gamecashPrice))
            {
                price = shopData.gamecashPrice;
            }
            else if (Global.IsValidValue(shopData.coinPrice))
            {
                price = shopData.coinPrice;
            }

            itemId = shopData.itemId;
        }

        costPerOne = price;

        // The icon is built on the first call, reused by later calls and destroyed in OnDestroy.
        if (null == portraitIcon)
        {
            WidgetGUIPrefabs gui = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            RewardIcon rewardIcon = gui.rewardIconPrefab;

            portraitIcon = GameObject.Instantiate(rewardIcon) as RewardIcon;
            UtilFunc.SetTransform(portraitIcon.gameObject, portraitIconParent, rewardIcon.transform);
            portraitIcon.gameObject.SetActive(true);
        }

        switch (purchaseResourceType)
        {
            // Only Monster lowers maxCount, after it was stored: a maximum of 50 becomes 20. Gene
            // and Item keep the maximum as given, and other resource types make no Show call on
            // the icon.
            case ServerResourceType.Monster:
                {
                    GeneData geneData = GeneDataManager.instance.GetGeneData(itemId);

                    // Show Portrait Image
                    portraitIcon.ShowIconAsMonster(itemId, true, -1, level);

                    // 몬스터는 팩의 수량이 모두 그대로 지급되므로 20개까지만 판매
                    if (maxCount > 20)
                        maxCount = 20;
                }
                break;
            case ServerResourceType.Gene:
                {
                    GeneData geneData = GeneDataManager.instance.GetGeneData(itemId);

                    portraitIcon.ShowIconAsGene(geneData, currentCount, true);
                }
                break;
            case ServerResourceType.Item:
                {
                    Item item = ItemManager.GetItem(itemId);

                    portraitIcon.ShowIconAsItem(item, currentCount, true);
                }
                break;
        }           

        // Stored last, after every field UpdateCount and OnClickOKButton read has been set.
        OnResultCountHandler = onResultHandler;

        // Must come after costPerOne and the icon are set, because UpdateCount reads both.
        UpdateCount();
    }

    /// <summary>
    /// Redraws everything from currentCount. With 3 units, a unit of 10 and a price of 50, the icon
    /// shows 30 and the label shows 150. It then sets minus by the minimum, and sets plus by the
    /// maximum and by whether one more unit is affordable.
    /// </summary>
    private void UpdateCount()
    {
        switch (purchaseResourceType)
        {
            case ServerResourceType.Monster:
                {
                    // The cast expects the icon type that the matching Show call in
                    // SetStackCountData produced.
                    PortraitIconAsMonster icon = portraitIcon.uiRewardIcon as PortraitIconAsMonster;

                    icon.UpdateDisplayAtCount(currentCount * purchaseCountUnit);
                }
                break;
            case ServerResourceType.Gene:
                {
                    PortraitIconAsPlayer icon = portraitIcon.uiRewardIcon as PortraitIconAsPlayer;

                    icon.SetGeneCount(currentCount * purchaseCountUnit);
                }
                break;
            case ServerResourceType.Item:
                {
                    PortraitIconAsItem icon = portraitIcon.uiRewardIcon as PortraitIconAsItem;

                    icon.UpdateDisplayAtCount(currentCount * purchaseCountUnit);
                }
                break;
        }

        countLabel.text = (costPerOne * currentCount).ToString();

        // Minus turns Off at or below the minimum.
        if (minCount >= currentCount)
        {
            minusButton.state = ButtonState.Off;
        }
        else
        {
            minusButton.state = ButtonState.On;
        }

        // Plus turns Off at the maximum. Otherwise it checks the balance against the cost of one
        // more unit: at price 50 with 3 units selected, 200 is needed.
        if (maxCount <= currentCount)
        {
            plusButton.state = ButtonState.Off;
        }
        else
        {
            switch (costType)
            {
                case RewardType.Coin:
                    {
                        int sumCost = costPerOne * (currentCount + 1);

                        if (LordUserManager.instance.lordUser.coin < sumCost)
                        {
                            plusButton.state = ButtonState.Off;
                        }
                        else
                        {
                            plusButton.state = ButtonState.On;
                        }
                    }
                    break;
                case RewardType.HonorCoin:
                    {
                        int sumCost = costPerOne * (currentCount + 1);

                        if (LordUserManager.instance.lordUser.honorCoin < sumCost)
                        {
                            plusButton.state = ButtonState.Off;
                        }
                        else
                        {
                            plusButton.state = ButtonState.On;
                        }
                    }
                    break;
                case RewardType.CoinEvent:
                    {
                        int sumCost = costPerOne * (currentCount + 1);

                        if (LordUserManager.instance.lordUser.eventCoin < sumCost)
                        {
                            plusButton.state = ButtonState.Off;
                        }
                        else
                        {
                            plusButton.state = ButtonState.On;
                        }
                    }
                    break;
                case RewardType.SoulStone:
                    {
                        int sumCost = costPerOne * (currentCount + 1);
                        // For this cost type and the next, the balance is an inventory item count
                        // for a fixed id rather than a lordUser field.
                        if (InventoryItemManager.instance.GetItemCount(1376257) < sumCost)
                        {
                            plusButton.state = ButtonState.Off;
                        }
                        else
                        {
                            plusButton.state = ButtonState.On;
                        }
                    }
                    break;
                case RewardType.SoulGearChangePiece:
                    {
                        int sumCost = costPerOne * (currentCount + 1);
                        if (InventoryItemManager.instance.GetItemCount(1441793) < sumCost) {
                            plusButton.state = ButtonState.Off;
                        } else {
                            plusButton.state = ButtonState.On;
                        }
                    }
                    break;
                case RewardType.RedRuby:
                    {
                        int sumCost = costPerOne * (currentCount + 1);

                        if (LordUserManager.instance.lordUser.cash < sumCost)
                        {
                            plusButton.state = ButtonState.Off;
                        }
                        else
                        {
                            plusButton.state = ButtonState.On;
                        }
                    }
                    break;
                default:
                    // Cost types not listed are never checked against a balance.
                    plusButton.state = ButtonState.On;
                    break;
            }
        }
    }

    public void OnClickPlusButton(GameObject go)
    {
        // A click comes on release. Stopping coroutines here ends a repeat that is still waiting
        // for its first step.
        StopAllCoroutines();

        if (isRepeated)
            return;

        TryPlus();
    }

    /// <summary>
    /// Press-down starts the timer and the repeat coroutine. Release stops the coroutine and clears
    /// the timer.
    /// </summary>
    public void OnPressPlusButton(GameObject go, bool state)
    {
        if (isPressButton == true && state == true)
            return;

        isPressButton = state;

        // The timer is only set when it is clear, so the earliest press-down of a hold sets the
        // start time.
        if (pressedTime == DateTime.MinValue)
            pressedTime = DateTime.UtcNow;

        if (isPressButton == true)
        {
            isRepeated = false;
            StartCoroutine(OnPlusButton());
        }
        else
        {
            StopAllCoroutines();
            pressedTime = DateTime.MinValue;
        }
    }

    /// <summary>
    /// Waits firstButtonPressTime, steps once, then keeps stepping at continuosButtonPressTime /
    /// accelPhase. It stops when TryPlus fails, for example at the maximum or when unaffordable, or
    /// when the press is released.
    /// </summary>
    private IEnumerator OnPlusButton()
    {
        yield return new WaitForSeconds(firstButtonPressTime);
        isRepeated = true;

        if (!TryPlus())
            yield break;

        while (true)
        {
            // Elapsed hold time picks the phase: over 5 s gives about 0.033 s per step, over 3 s
            // gives 0.05 s and over 1 s gives 0.1 s.
            if ((DateTime.UtcNow - pressedTime).TotalSeconds > 5)
            {
                accelPhase = 3;
            }
            else if ((DateTime.UtcNow - pressedTime).TotalSeconds > 3)
            {
                accelPhase = 2;
            }
            else if ((DateTime.UtcNow - pressedTime).TotalSeconds > 1)
            {
                accelPhase = 1;
            }

            yield return new WaitForSeconds(continuosButtonPressTime / accelPhase);

            if (!TryPlus())
                yield break;
        }
    }

    public void OnClickMinusButton(GameObject go)
    {
        StopAllCoroutines();

        if (isRepeated)
            return;

        TryMinus();
    }

    public void OnPressMinusButton(GameObject go, bool state)
    {
        if (isPressButton == true && state == true)
            return;

        isPressButton = state;

        if (pressedTime == DateTime.MinValue)
            pressedTime = DateTime.UtcNow;

        if (isPressButton == true)
        {
            isRepeated = false;
            StartCoroutine(OnMinusButton());
        }
        else
        {
            StopAllCoroutines();
            pressedTime = DateTime.MinValue;
        }
    }

    /// <summary>
    /// Same timing as OnPlusButton, stepping down with TryMinus until the minimum stops it.
    /// </summary>
    private IEnumerator OnMinusButton()
    {
        yield return new WaitForSeconds(firstButtonPressTime);
        isRepeated = true;

        if (!TryMinus())
            yield break;

        while (true)
        {
            if ((DateTime.UtcNow - pressedTime).TotalSeconds > 5)
            {
                accelPhase = 3;
            }
            else if ((DateTime.UtcNow - pressedTime).TotalSeconds > 3)
            {
                accelPhase = 2;
            }
            else if ((DateTime.UtcNow - pressedTime).TotalSeconds > 1)
            {
                accelPhase = 1;
            }

            yield return new WaitForSeconds(continuosButtonPressTime / accelPhase);

            if (!TryMinus())
                yield break;
        }
    }

    /// <summary>
    /// Checks the button state from UpdateCount first, so affordability also limits stepping. A
    /// refused step plays the cancel sound and returns false, which ends a repeat loop.
    /// </summary>
    private bool TryPlus()
    {
        if (plusButton.state != ButtonState.On)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return false;
        }

        // Second bound check in case the state was not refreshed.
        if (maxCount <= currentCount)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return false;
        }

        ++currentCount;
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        UpdateCount();

        return true;
    }

    /// <summary>
    /// Mirror of TryPlus, bounded by minCount.
    /// </summary>
    private bool TryMinus()
    {
        if (minusButton.state != ButtonState.On)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return false;
        }

        if (minCount >= currentCount)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return false;
        }

        --currentCount;
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        UpdateCount();

        return true;
    }

    /// <summary>
    /// Reports the count in purchase units, not multiplied by purchaseCountUnit, then closes the
    /// popup.
    /// </summary>
    public void OnClickOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        if (null != OnResultCountHandler)
            OnResultCountHandler(currentCount);

        GUIManager.instance.CloseWindow(WindowType.StackCount);
    }

    /// <summary>
    /// Closes without calling the result callback. The same handler is the registered popup action.
    /// </summary>
    public void OnClickCancelButton(GameObject go)
    {
        GUIManager.instance.CloseWindow(WindowType.StackCount);
    }
}
