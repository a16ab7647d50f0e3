/*
 * Shows the lord's portrait: on Start, the lord's icon name picks the player-icon atlas and also
 * serves as the sprite name.
 */
using UnityEngine;

public class ClearRegionLordCharacterGUI : WindowGUI
{
	[SerializeField]	private		UISprite		lordIcon					= null;
	//--------------------------------------------------------
	protected override void Start()
	{
		string		iconName	= LordUserManager.instance.lordData.iconName;

		lordIcon.atlas				= AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
		lordIcon.spriteName			= iconName;
	}
}
