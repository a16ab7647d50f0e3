/*
 * Carries the texts and icon name for MessageBoxGUIIcon; SetMessageBoxData fills them, replaces an
 * empty title with the shop popup title and appends the result handler. iconAtlas is not set
 * there, so the window falls back to its original atlas unless the caller assigns one.
 */
using UnityEngine;


public class MessageBoxIconData : MessageBoxData
{
    public UIAtlas iconAtlas;
    public string iconName;
    public string firstBuyText;
    public string priceText;

    public void SetMessageBoxData(string title, string message, string price, string firstDesc, string iconname, DelegateResultHanlder resultHandler)
    {
        if (string.IsNullOrEmpty(title))
            title = StringTableManager.GetString(UIText.ShopPurchasePopupTitle);   //"상점";

        titleMessage = title;

        priceText = price;
        iconName = iconname;
        firstBuyText = firstDesc;

        messageText = message;

        if (resultHandler != null)
            OnResultHandler += resultHandler;
    }

  
}
