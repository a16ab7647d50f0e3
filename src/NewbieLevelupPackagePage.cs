/*
 * Fills the levelup package page's labels from the string table, including a purchase restriction
 * text built from package event control data, and opens the package shop popup when its button is
 * pressed.
 */
using UnityEngine;

/// <summary>
/// 레벨업 패키지 페이지 
/// </summary>
public class NewbieLevelupPackagePage : MonoBehaviour
{
    #region Inspector
    [SerializeField]
    private UILabel titleLabel = null;

    [SerializeField]
    private UILabel descLabel = null;

    [SerializeField]
    private UILabel infoLabel = null;

    [SerializeField]
    private UILabel purchaseRestrictLabel = null;

    [SerializeField]
    private UIButton checkButton = null;
    #endregion

    private bool IsButtonPush = false;



    #region Unity Life Cycle

    private void Awake()
    {
        titleLabel.text = StringTableManager.GetString(UIText.LevelupPackage);
        descLabel.text = StringTableManager.GetString(UIText.LevelupPackageNewbieBanner);
        infoLabel.text = StringTableManager.GetString(UIText.LevelupPackageBanner);

        // Code 16 is also the package that OnClickCheck opens; its conditionLordLvBelow fills the
        // placeholder of the restriction text, and -1 is shown when no data exists for that code.
        PackageEventControl packageEventCodeData = PackageEventControlManager.GetData(16);
        int pEventPriceLordLv = packageEventCodeData != null ? packageEventCodeData.conditionLordLvBelow : -1;
        purchaseRestrictLabel.text = string.Format(StringTableManager.GetString(UIText.LevelupPackagePurchaseRestrict), pEventPriceLordLv);

        checkButton.titleText = StringTableManager.GetString(UIText.LevelupPackageNewbieButton);

    }

    void OnEnable()
    {
        UIEventListener.Get(checkButton.gameObject).onClick += OnClickCheck;
    }

    void OnDisable()
    {
        if (checkButton != null)
        {
            UIEventListener.Get(checkButton.gameObject).onClick -= OnClickCheck;
        }
    }


    #endregion

    #region Event Handler

    private void OnClickCheck(GameObject go)
    {
        // 메인로비..
        MainLobbyGUI mainLobbyGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
        // Nothing opens when the main lobby window cannot be found or is not a MainLobbyGUI;
        // otherwise its UpdatePackageShopPopupButtons is passed to ShowPopup as a callback.
        if (mainLobbyGUI != null)
        {
            PackageShopManager.instance.ShowPopup(16, mainLobbyGUI.UpdatePackageShopPopupButtons);
        }
    }

    #endregion
}
