/*
 * Shows a portrait of the character whose turn it is. UpdateBattleInfo records the caster and, on
 * its first call, creates the player and monster portrait icons from the WidgetGUIPrefabs window.
 * It then has IconUpdate hide both icons and re-show the one that fits the character type before
 * the window opens. Map objects hide the whole icon parent instead. The icons are created here, so
 * OnDestroy destroys them.
 */
using UnityEngine;

public class BattleInfoGUI : WindowGUI 
{
	[SerializeField]
	GameObject uiIconParent;
	[SerializeField]
	GameObject[] uiAnchorObjects;

	/// <summary>
	/// Set by UpdateBattleInfo and read by IconUpdate; null makes IconUpdate leave both icons
	/// hidden.
	/// </summary>
	private Character curTurnCharacter;
	
	private PortraitIconAsPlayer	playerIcon;
	private PortraitIconAsMonster  monsterIcon;

	protected override void Awake()
	{
	}
	protected override void Start()
	{
	}
	protected override void OnDestroy()
	{
		// Both icons are instantiated by UpdateBattleInfo, so they are destroyed here; they stay
		// null if it was never called.
		if(playerIcon != null)
			UtilFunc.Destroy(playerIcon.gameObject);
		if(monsterIcon != null)
			UtilFunc.Destroy(monsterIcon.gameObject);;
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}
	
	public void StartGame()
	{
	}

	public void ChangeUIMode()
	{
		GameRule.ChangeDungeonUIMode(uiAnchorObjects);
	}
	
	public void UpdateBattleInfo(Character caster)
	{
		curTurnCharacter = caster;

		// Both icons are created together, so checking monsterIcon alone decides whether this is
		// the first call.
		if(monsterIcon == null)
		{
			WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

			PortraitIconAsPlayer playerPrefab = widget.playerIconPrefab;
			playerIcon = Instantiate(playerPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(playerIcon.gameObject, uiIconParent.transform, playerPrefab.transform);
			playerIcon.transform.localPosition = Vector3.zero;

			PortraitIconAsMonster monsterPrefab = widget.monsterIconPrefab;
			monsterIcon = Instantiate(monsterPrefab) as PortraitIconAsMonster;
			UtilFunc.SetTransform(monsterIcon.gameObject, uiIconParent.transform, monsterPrefab.transform);
			monsterIcon.transform.localPosition = Vector3.zero;
			// The monster portrait is drawn at 1.2 times the prefab's size in x and y.
			monsterIcon.transform.localScale = new Vector3(1.2f,1.2f, 1);
		}
		
		IconUpdate();
		OpenWindow();
	}

	private void IconUpdate()
	{
		// Hiding both first means any early return below leaves no icon showing. uiIconParent
		// keeps whatever active state it had, such as hidden after a map object's turn.
		monsterIcon.gameObject.SetActive(false);
		playerIcon.gameObject.SetActive(false);

		if(curTurnCharacter == null)
			return;

		if (curTurnCharacter.characterType == CharacterType.Player || curTurnCharacter.characterType == CharacterType.TutorialPlayer)
		{
			CreatureData userCreatureData = CreatureDataManager.GetData(curTurnCharacter.data.id);
			if (userCreatureData == null)
				return;
			
			InventoryCreatureData inventoryCreatureData = curTurnCharacter.data as InventoryCreatureData;
			if (inventoryCreatureData == null)
				return;

			if (inventoryCreatureData != null)
				playerIcon.UpdateDisplay(inventoryCreatureData);
			else
				playerIcon.UpdateDisplay(userCreatureData, 1);
			// The parent is re-activated here because a previous MapObject turn may have hidden
			// it.
			uiIconParent.SetActive(true);
			playerIcon.gameObject.SetActive(true);
			monsterIcon.gameObject.SetActive(false);
		}
		else if (curTurnCharacter.characterType == CharacterType.Monster)
		{
			MonsterData monsterData = MonsterDataManager.GetData(curTurnCharacter.data.id);
			if (monsterData == null)
				return;

			CreatureData monsterCreature = CreatureDataManager.GetData(monsterData.creatureid);
			if (monsterCreature == null)
				return;

			// The container is built here only to supply the monster's level for the portrait.
			CreatureDataContainer monsterCDC = new CreatureDataContainer(curTurnCharacter, monsterCreature, LordType.Monster, monsterData);
			if (monsterCDC == null)
				return;

			monsterIcon.UpdateDisplay(monsterData);
			monsterIcon.UpdateDisplayAtLevel(monsterCDC.level);
			uiIconParent.SetActive(true);
			monsterIcon.gameObject.SetActive(true);
			playerIcon.gameObject.SetActive(false);
		}
		else if (curTurnCharacter.characterType == CharacterType.MapObject)
		{
			// 오브젝트는 숨김
			uiIconParent.SetActive(false);
		}
	}
	
	public void UpdateBuffDebuffIcon()
	{
	}
}
