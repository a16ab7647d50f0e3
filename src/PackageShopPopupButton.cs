/*
 * Binds a menu button to a package popup entry, storing its popup id and setting the icon and
 * title. A null entry hides the button and puts the id back to its initial -1.
 */
using UnityEngine;

public class PackageShopPopupButton : MenuButton
{
    [SerializeField]
    private UISprite uiButtonIcon;

    private int _packagePopupId = -1;
    public int packagePopupId { get { return _packagePopupId; } }

    public void SetPackagePopupData(PackagePopUpTable popupConfigData)
    {
        if( popupConfigData == null )
        {
            _packagePopupId = -1;
            gameObject.SetActive(false);
            return;
        }

        _packagePopupId = popupConfigData.popupId;
        if( uiButtonIcon != null )
        {
            uiButtonIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(popupConfigData.eventButtonIcon, string.Empty);
            uiButtonIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(popupConfigData.eventButtonIcon ,string.Empty);
        }
            
        SetLabel(popupConfigData.eventButtonTitle);
    }
}
