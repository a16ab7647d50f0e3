using UnityEngine;

/// <summary>
/// Fixed numbers of the game design: versions, region and shop ids that the rules refer to,
/// battle factors and display settings.
/// </summary>
public static class GameDefs
{
	#region Version

	public const string GameVersion = "1.0.0";
	public const string DataVersion = "1";
	public const string GooglePlayUrl = "market://details?id=com.game.client";
	// Java class of the game's Android plug-in (network state, device checks).
	public const string AndroidActivityName = "com.game.plugin.GameActivity";

	#endregion // Version

	#region Region

	// The daily regions (DailyRegionType): the rock, scissor and paper coocoo regions from 0x700,
	// then the rock, scissor and paper rebirth regions, where a job's rebirth material monsters
	// are found, then the weapon, shield and accessary smelt regions.
	public const int RegionRock = 0x703;
	public const int RegionScissor = 0x704;
	public const int RegionPaper = 0x705;
	public const int RegionSmeltWeapon = 0x706;
	public const int RegionSmeltShield = 0x707;
	public const int RegionSmeltAccessary = 0x708;

	// The coocoo regions.
	public static readonly int[] CoocooRegionID = new int[] { 0x700, 0x701, 0x702 };

	#endregion // Region

	#region Shop

	// Shop rows of the price of each recharge of a dungeon's or region's play count; the n-th
	// recharge of the day costs entry n (five recharges at most).
	public static readonly int[] DungeonLeftCountRechargeCost = new int[] { 4097, 4098, 4099, 4100, 4101 };
	public static readonly int[] RegionLeftCountRechargeCost = new int[] { 4113, 4114, 4115, 4116, 4117 };

	// Friend point capsule shop rows, one per capsule grade.
	public static readonly int[] FriendCapsuleShopID = new int[] { 8193, 8194, 8195 };

	// Seconds between two free coocoo boxes.
	public const double FreeCoocooCoolTime = 24.0 * 60.0 * 60.0;

	#endregion // Shop

	#region Battle

	public const float BonusDirectionFactor = 0.2f;
	public const float CoopDamageRateInPVP = 0.5f;
	public const float CoopOffenseIntimacyBonusFactor = 0.1f;

	public static readonly Color TintColorOfNonactableCharacter = new Color(0.4f, 0.4f, 0.4f, 1f);

	#endregion // Battle

	#region Display

	public static readonly Vector3 PopupPosition = new Vector3(0f, 0f, -500f);
	public static readonly Vector3 CreatureViewRotation = new Vector3(0f, 180f, 0f);

	public const float modelScaleMultiInLobby = 1.0f;
	public const float modelScaleMultiInCostume = 1.2f;

	#endregion // Display

	#region File

	public static string nativePlatformOptionFilePath
	{
		get
		{
			return Global.defaultDataPath + "/NativePlatformOption.json";
		}
	}

	#endregion // File
}
