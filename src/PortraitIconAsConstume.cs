/*
 * Shows a costume portrait: after the base reset, the player-icon atlas and the sprite are both
 * chosen from the costume's icon name.
 */
using UnityEngine;

public class PortraitIconAsConstume : PortraitIconBase
{
    public override void UpdateDisplay(CostumeData costumeData)
    {
        base.UpdateDisplay();

        _uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, costumeData.costumeIcon);
        _uiCreatureIlust.spriteName = costumeData.costumeIcon;
    }
}
