/*
 * Singleton front for in-app purchases. A purchase request is logged, refused while a restoration
 * is pending or a transaction is flagged, and otherwise sent as an enable-buy check;
 * ConfirmedPurchaseShop then hands the shop id to GoogleInAppPurchase, which also receives consume
 * and restoration calls. Each step appends timestamped lines to a buffered log that SendLog
 * flushes through LogReporter with the call stack, on early exits and once six groups accumulate.
 * It also keeps a retry counter for callers and runs an age-check flow that stores item details
 * and later opens the matching confirmation window.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppPurchaseManager
{
    GoogleInAppPurchase IAPPurchase;

    /// <summary>
    /// Created by the static initializer, so the constructor's event subscriptions happen when the
    /// class is first used.
    /// </summary>
    private static readonly InAppPurchaseManager _instance = new InAppPurchaseManager();
    
    /// <summary>
    /// Filled field by field in CheckAgeLimit and read by ShowShopItem; each Japan-region
    /// CheckAgeLimit call overwrites it, so only the latest item is shown.
    /// </summary>
    private AgreementData agreementData;
    /// <summary>
    /// Any value other than None blocks Purchase and ConfirmedPurchaseShop; ClearRestoration resets
    /// it, including on a failed restoration event.
    /// </summary>
    private RestorationPurchaseType _restorationPurchaseType = RestorationPurchaseType.None;
    public RestorationPurchaseType restorationPurchaseType { get { return _restorationPurchaseType; } set { _restorationPurchaseType = value; } }

	/// <summary>
	/// While true, Purchase returns without sending; this class only resets it in Clear.
	/// </summary>
	private bool _IABTransaction;
	public bool IABTransaction{get{return _IABTransaction;} set{_IABTransaction = value;}} 

    private int currentRetryCount;
    /// <summary>
    /// With a maximum of 2, IsExceededRetry turns true after two RaiseRetryCount calls (0, 1, 2);
    /// callers decide when to raise and reset.
    /// </summary>
    private readonly int maximumRetryCount = 2;

    /// <summary>
    /// One inner list per NewLog call; AddLog always writes to the last one.
    /// </summary>
    private List<List<string>> IABLogList = new List<List<string>>();

    InAppPurchaseManager()
    {
        IAPPurchase = new GoogleInAppPurchase();
        EventGenerator.instance.OnPurchaseRestoration += OnPurchaseRestoration;
        EventGenerator.instance.OnGameAgreementEvent += OnGameAgreement;        
    }
    public int GetCurrentRetryCount()
    {
        return currentRetryCount;
    }
    public void ResetRetryCount()
    {
        currentRetryCount = 0;
    }
    public void RaiseRetryCount()
    {
        currentRetryCount++;
    }
    public bool IsExceededRetry()
    {
        if (currentRetryCount >= maximumRetryCount)
        {
            return true;
        }

        return false;
    }

    public static InAppPurchaseManager instance
    {
        get
        {
            return _instance;
        }
    }

	/// <summary>
	/// Resets the transaction flag and the restoration state both here and in GoogleInAppPurchase.
	/// </summary>
	public void Clear(){
		_IABTransaction = false;
        ClearRestoration();
	}
    public void ClearRestoration()
    {
        _restorationPurchaseType = RestorationPurchaseType.None;
        IAPPurchase.ClearRestoration();
    }

    public void NewLog()
    {
        // Six or more buffered groups are flushed before the new group is added, so after a flush
        // the buffer holds one empty group; with no LogReporter instance the flush does nothing
        // and the buffer keeps growing.
        if (IABLogList.Count >= 6)
            SendLog();

        List<string> log = new List<string>();
        IABLogList.Add(log);
    }
    public void AddLog(string log)
    {
        // Creates the first group on demand; each line gets the current UTC time appended after a
        // comma.
        if (IABLogList.Count <= 0)
            NewLog();

        IABLogList[IABLogList.Count - 1].Add(string.Format("{0}, {1}", log, System.DateTime.UtcNow.ToString()));
    }
    public void SendLog()
    {
        // Sends every buffered line under a header plus the stack frame method names joined with
        // no separator, then empties the buffer; with no LogReporter instance nothing is sent or
        // cleared.
        if (LogReporter.instance != null)
        {
            System.Text.StringBuilder report = new System.Text.StringBuilder();

            report.AppendFormat("{0}\n", "IAB LOG");

            for (int i = 0; i < IABLogList.Count; ++i)
            {
                for (int j = 0; j < IABLogList[i].Count; ++j)
                {
                    report.AppendFormat("{0}\n", IABLogList[i][j]);
                }
            }
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();   // get call stack
            System.Diagnostics.StackFrame[] stackFrames = stackTrace.GetFrames();  // get method calls (frames)
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < stackFrames.Length; i++)
            {
                sb.Append(stackFrames[i].GetMethod().Name);
            }
            LogReporter.instance.SendIABLog(report.ToString(), sb.ToString());

            IABLogList.Clear();
        }
    }

	public void Purchase(int shopTableID, int packagePopupId = -1)
	{
        // Always starts a fresh log group. Ids are logged and sent in hexadecimal, so shop table
        // id 255 becomes "FF".
        NewLog();
        AddLog(string.Format("InAppPurchaseManager.Purchase, shopTableID({0:X}), packagePopupId({1:X}), _restorationPurchaseType({2}))", shopTableID, packagePopupId, _restorationPurchaseType.ToString()));

        // A pending restoration takes priority: the log is flushed and the purchase dropped.
        if (_restorationPurchaseType != RestorationPurchaseType.None)
        {
            SendLog();
            return;
        }

		// instance is this singleton, so this reads _IABTransaction; this method does not set it.
		if(instance.IABTransaction){
			return ;
		}

        // Only the enable-buy check goes out here; the store purchase starts later in
        // ConfirmedPurchaseShop.
        NetworkManager.instance.SendShopEnableBuy(shopTableID.ToString("X"));
	}

	public void ConfirmedPurchaseShop(int shopTableID)
	{	
        // Appends to the current log group, and the restoration state is checked again because it
        // may have changed since Purchase.
        AddLog(string.Format("InAppPurchaseManager.ConfirmedPurchaseShop, shopTableID({0:X}), _restorationPurchaseType({1}))", shopTableID, _restorationPurchaseType.ToString()));

        if (_restorationPurchaseType != RestorationPurchaseType.None)
        {
            SendLog();
            return;
        }

        IAPPurchase.Purchase(shopTableID);
	}

	public void Consume(string shopCode, bool needReport = true){
        AddLog(string.Format("InAppPurchaseManager.Consume, shopCode({0}))", shopCode));
        // Forwards shopCode unchanged after logging it.
        IAPPurchase.Consume(shopCode);
	}

    public void RestorationConsume(RestorationPurchaseType restorationType)
    {
        AddLog(string.Format("InAppPurchaseManager.RestorationConsume, restorationType({0}), curTutorialState({1}))", restorationType.ToString(), TutorialManager.instance.curTutorialState));

        // A None type and any call while a tutorial state is set are both refused with a log
        // flush; otherwise the call is forwarded.
        if (restorationType == RestorationPurchaseType.None)
        {
            SendLog();
            return;
        }

        if (TutorialManager.instance.curTutorialState != TutorialNumbering.None)
        {
            SendLog();
            return;
        }

        IAPPurchase.RestorationConsume(restorationType);
    }

    public void NextRestoration()
    {
        IAPPurchase.NextRestoration();
    }
    public string GetProductID(int shopID)
    {
        // Two lookups: shop data by id, then its shopId passed through DataFunc.ConvertDecToHex as
        // the key into the Google product-code table; either miss is logged, flushed and returns
        // an empty string, so callers must check for empty.
        ShopData shopData = ShopDataManager.GetData(shopID);
        if (shopData == null)
        {
            string msg = string.Format("Not exist ShopData of ID : " + shopID.ToString("X"));
            AddLog(msg);
            SendLog();
            return string.Empty;
        }
        int shopCode = DataFunc.ConvertDecToHex(shopData.shopId);
        ProductCodeGoogle item = ProductCodeGoogleManager.GetData(shopCode);
        if (item == null)
        {
            string msg = string.Format("Not exist ProductCodeGoogle of ID : " + shopCode);
            AddLog(msg);
            SendLog();
            return string.Empty;
        }

        return item.productId;
    }

    public string GenerateOrderID()
    {
        // Joins the lord id and the current UTC time from DateTime.ToBinary with a dot; two calls
        // within one clock tick give the same id.
        return string.Format("{0}.{1}", LordUserManager.instance.lordData.lordID, System.DateTime.UtcNow.ToBinary());
    }

    //일본 한정, 판매 페이지에서 구매 확인을 받을때 확인용 판매페이지로 이동
    public void CheckAgeLimit(ShopCheckGoods.OnClickOKButtonHandler handler, string shopItemName, string price, UIAtlas imageAtlas, string spriteName, int count, int bonusCount, int  packageId = -1, ShopCheckPackages.OnClickOKButtonHandler handlerPackages = null)
    {
        // Outside Japan the confirm handler runs at once and nothing is stored; in Japan the
        // details are saved, ShowSettlementFund is called, and the window opens later from
        // OnGameAgreement or CheckParentAgreement.
        if (GameConfig.instance.GetCountryOnGUI() != VALRITOCountry.Japan)
        {
            handler();
            return;
        }


        agreementData.shopItemName = shopItemName;
        agreementData.price = price;
        agreementData.imageAtlas = imageAtlas;
        agreementData.spriteName = spriteName;
        agreementData.count = count;
        agreementData.bonusCount = bonusCount;
        agreementData.packageID = packageId;
        agreementData.completePackageAgreementHandler = handlerPackages;
        agreementData.completeAgreementHandler = handler;

       

        NetworkManager.instance.ShowSettlementFund(agreementData.shopItemName, agreementData.price);
    }
    
    //판매페이지에서 구매확인 보정처리
    private void CheckParentAgreement(int birthYear, int birthMonth)
    {
        // A positive ageLimitAgreement skips the prompt; otherwise an OK/cancel box carries birth
        // year then month as expand params, which OnResultParentAgreement reads back at indexes 0
        // and 1.
        if(GameConfig.instance.ageLimitAgreement > 0)
        {
            ShowShopItem();
            return;
        }
        
        MessageBoxData messageBoxData = new MessageBoxData();
        messageBoxData.titleMessage = StringTableManager.GetString(UIText.ParentAgreement);
        messageBoxData.messageText = string.Format(StringTableManager.GetString(UIText.ParentAgreementContent), agreementData.shopItemName);
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;

        messageBoxData.OnResultHandler += OnResultParentAgreement;
        messageBoxData.AddExpandParam(birthYear);
        messageBoxData.AddExpandParam(birthMonth);

        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
    }
    public void ShowShopItem()
    {
        // A package id accepted by Global.IsValidValue opens the package window with the package
        // handler; otherwise the goods window with the goods handler.
        if (Global.IsValidValue(agreementData.packageID))
        {
            ShopCheckPackages checkWindow = GUIManager.instance.OpenAndReturnWindow(WindowType.ShopCheckPackages) as ShopCheckPackages;
            checkWindow.OnClickOKButtonEvent = agreementData.completePackageAgreementHandler;
            checkWindow.SetShopitem(agreementData.shopItemName, agreementData.price, agreementData.imageAtlas, agreementData.spriteName, agreementData.count, agreementData.bonusCount, agreementData.packageID);
        }
        else
        {
            ShopCheckGoods checkWindow = GUIManager.instance.OpenAndReturnWindow(WindowType.ShopCheckGoods) as ShopCheckGoods;
            checkWindow.OnClickOKButtonEvent = agreementData.completeAgreementHandler;
            // Item names are matched by substring in Korean or Japanese to pick a layout; the
            // first match in this order wins and anything else uses the plain layout.
            if (agreementData.shopItemName.Contains("스타터 패키지") || agreementData.shopItemName.Contains("スターターパッケージ"))
            {
                checkWindow.SetStarteritem(agreementData.shopItemName, agreementData.price, agreementData.imageAtlas, agreementData.spriteName, agreementData.count, agreementData.bonusCount);
            }
            else if (agreementData.shopItemName.Contains("쿠쿠의 선물") || agreementData.shopItemName.Contains("ククのプレゼント"))
            {
                checkWindow.SetMDitem(agreementData.shopItemName, agreementData.price, agreementData.imageAtlas, agreementData.spriteName, agreementData.count, agreementData.bonusCount);
            }
            else if (agreementData.shopItemName.Contains("레벨업 패키지") || agreementData.shopItemName.Contains("レベルアップパッケージ"))
            {
                checkWindow.SetLvUpPackageitem(agreementData.shopItemName, agreementData.price, agreementData.imageAtlas, agreementData.spriteName, agreementData.count, agreementData.bonusCount);
            }
            else
            {
                checkWindow.SetShopitem(agreementData.shopItemName, agreementData.price, agreementData.imageAtlas, agreementData.spriteName, agreementData.count, agreementData.bonusCount);
            }
        } 
    }
    //보정처리에서 답변처리
    void OnResultParentAgreement(MessageBoxResult result)
    {
        // Only OK continues; the expand params are cast back to int and sent, and no shop window
        // is opened here.
        if (result.resultType != MessageBoxResultType.OK)
            return;


        NetworkManager.instance.SendKidLogShopBirthDay((int)result.expandParams[0], (int)result.expandParams[1]);
    }

    void OnGameAgreement(GameAgreementEvent agreementEvent)
    {
        // OK opens the window for the item last stored by CheckAgeLimit; other events are ignored.
        if (agreementEvent != GameAgreementEvent.OK)
            return;

        ShowShopItem();
    }

    //구매 복원 결과
    void OnPurchaseRestoration(PurchaseRestorationEvent restorationEvent)
    {
        // Only a failure clears restoration state, which lets Purchase proceed again.
        if (restorationEvent == PurchaseRestorationEvent.Fail)
        {
            ClearRestoration();
        }
    }
}
