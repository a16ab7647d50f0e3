/*
 * Moves out of the hero info menu: None is 0, followed by four destinations.
 */
using UnityEngine;

public enum HeroInfoMenuTrasnferType
{
	None,
	HeroInfoMenuToCretureInventory,
	HeroInfoMenuToAttackTeamInventory,
	HeroInfoMenuToEquipmentMenu,
	HeroInfoMenuToLobby,
}
