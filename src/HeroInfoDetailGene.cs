/*
 * Drives the recruit button on a creature's detail panel. If GeneDataManager has no usable gene
 * data, tapping shows the creature's recruit text. Otherwise it asks GameRule for a dungeon and
 * confirms the move in a message box. Confirming either opens that dungeon's region list or, for
 * region 1280, opens the PVP lobby with HeroInfo set as the return menu. While enabled, it also
 * listens for dimension-break start results and reacts to success or failure.
 */
using UnityEngine;

public class HeroInfoDetailGene : MonoBehaviour
{
	[SerializeField]
	private SpriteOnOff uiGenGetType;

	[SerializeField]
	private UIButton uiGeneButton;

	[SerializeField]
	private UILabel uiGetScenarioTitle;

	private CreatureData creatureData;

	/// <summary>
	/// Holds the dungeon ID from OnClickGene until OnConfrimMoveForGen reads it; UpdateDisplay
	/// resets it to -1.
	/// </summary>
	private int gotoDungeonID = -1;

	private void Awake()
	{
		UIEventListener.Get(this.uiGeneButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickGene);
		this.uiGeneButton.titleText = StringTableManager.GetString(UIText.RecruitInfo);
	}

	private void OnEnable()
	{
		// Subscribed only while enabled, unlike the button listener, which lives from Awake to
		// OnDestroy.
		EventGenerator.instance.OnDimensionBreakNetworkEvent += new EventGenerator.DelegateDimensionBreakNetwork(this.OnEventStartDimensionBreak);
	}

	private void OnDisable()
	{
		EventGenerator.instance.OnDimensionBreakNetworkEvent -= new EventGenerator.DelegateDimensionBreakNetwork(this.OnEventStartDimensionBreak);
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		if (this.uiGeneButton != null)
		{
			UIEventListener.Get(this.uiGeneButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickGene);
		}
	}

	public void UpdateDisplay(CreatureData data)
	{
		this.gotoDungeonID = -1;
		this.creatureData = data;
		this.ShowGenGauge();
	}

	private void ShowGenGauge()
	{
		GeneData geneData = GeneDataManager.instance.GetGeneData(this.creatureData.creatureId);
		this.uiGenGetType.state = ButtonState.On;
	}

	private void OnClickGene(GameObject go)
	{
		if (this.creatureData == null)
		{
			return;
		}
		GeneData geneData = GeneDataManager.instance.GetGeneData(this.creatureData.creatureId);
		// No gene data, or a needCount that fails the validity check, means there is no dungeon to
		// send the player to. The recruit hint shown instead comes from the ID that GetCreatureID
		// derives with 1, or falls back to the generic RecruitScenario string.
		if (geneData == null || geneData.needCount.IsInvalidValue())
		{
			string text = string.Empty;
			int creatureID = GameRule.GetCreatureID(this.creatureData.creatureId, 1);
			CreatureRecruit data = CreatureRecruitManager.GetData(creatureID);
			if (data != null)
			{
				text = data.recruit;
			}
			else
			{
				text = StringTableManager.GetString(UIText.RecruitScenario);
			}
			AlarmManager.instance.AlarmCheatMessage(text);
		}
		else
		{
			this.gotoDungeonID = GameRule.instance.MoveToRecruitHero(this.creatureData.creatureId);
			// An invalid ID from MoveToRecruitHero shows nothing.
			if (this.gotoDungeonID.IsValidValue())
			{
				DungeonData data2 = DungeonDataManager.GetData(this.gotoDungeonID);
				MessageBoxData messageBoxData = new MessageBoxData();
				messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
				// Region 1280 gets its own message and handler, and the dungeon list for that
				// region is opened later by OnEventStartDimensionBreak.
				if (data2.regionId == 1280)
				{
					RegionData data3 = RegionDataManager.GetData(data2.regionId);
					messageBoxData.messageText = string.Format(StringTableManager.GetString(ClientMessage.ConfrimMoveForGenAtDimensionBreak), data3.regionName);
					messageBoxData.OnResultHandler += new MessageBoxData.DelegateResultHanlder(this.OnConfrimMoveForGenAtDimensionBreak);
				}
				else
				{
					messageBoxData.messageText = string.Format(StringTableManager.GetString(ClientMessage.ConfrimMoveForGen), data2.dgName);
					messageBoxData.OnResultHandler += new MessageBoxData.DelegateResultHanlder(this.OnConfrimMoveForGen);
				}
				MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			}
		}
	}

	private void OnConfrimMoveForGen(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxReturnValue.OK)
		{
			return;
		}
		// The stored ID is converted to mission 0 before it is saved as the target dungeon and
		// used to find the region to list.
		this.gotoDungeonID = GameRule.GetDungeonIDAsMissionNo(this.gotoDungeonID, 0);
		DungeonData data = DungeonDataManager.GetData(this.gotoDungeonID);
		DungeonManager.instance.targetMaterialDungeonID = this.gotoDungeonID;
		GUIManager.instance.CloseWindow(WindowType.HeroInfo);
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(data.regionId);
	}

	private void OnConfrimMoveForGenAtDimensionBreak(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxReturnValue.OK)
		{
			return;
		}
		GUIManager.instance.CloseWindow(WindowType.HeroInfo);
		GUIManager.instance.OpenWindow(WindowType.PVPLobby);
		PVPLobbyGUI pVPLobbyGUI = GUIManager.instance.GetWindow(WindowType.PVPLobby) as PVPLobbyGUI;
		// Tells the PVP lobby to return to HeroInfo when it closes.
		pVPLobbyGUI.reservedReturnMenu = WindowType.HeroInfo;
	}

	/// <summary>
	/// Reacts only to the two start results: success closes HeroInfo and lists region 1280, and
	/// failure shows the server error under the REQ_STAGE_MATCHING key.
	/// </summary>
	private void OnEventStartDimensionBreak(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (eventType != DimensionBreakNetworkEventType.StartDimensionBreakSucceed && eventType != DimensionBreakNetworkEventType.StartDimensionBreakFailed)
		{
			return;
		}
		if (eventType == DimensionBreakNetworkEventType.StartDimensionBreakSucceed)
		{
			GUIManager.instance.CloseWindow(WindowType.HeroInfo);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1280);
		}
		else
		{
			AlarmManager.instance.AlarmServerMessage("REQ_STAGE_MATCHING", errorCode, string.Empty, null, false);
		}
	}
}
