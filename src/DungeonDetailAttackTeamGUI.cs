using UnityEngine;

/// <summary>
/// The attack team panel of the dungeon detail windows: one portrait per member of the team that
/// will play, the team's name and combat power, and the button that opens the team setting.
/// </summary>
public class DungeonDetailAttackTeamGUI : MonoBehaviour
{
	#region Variable_Member

	[SerializeField] private PortraitIconAsPlayerInven[] uiMemberIcons = new PortraitIconAsPlayerInven[0];
	[SerializeField] private GameObject[] uiEmptySlots = new GameObject[0];
	[SerializeField] private UILabel uiTeamName = null;
	[SerializeField] private UILabel uiCombatPower = null;
	[SerializeField] private UIButton uiTeamSetButton = null;

	private TeamManager _teamManager = null;

	#endregion // Variable_Member

	#region MonoBehaviour

	private void OnEnable()
	{
		if (uiTeamSetButton != null)
			UIEventListener.Get(uiTeamSetButton.gameObject).onClick += OnTeamSetButtonPressed;
	}

	private void OnDisable()
	{
		if (uiTeamSetButton != null)
			UIEventListener.Get(uiTeamSetButton.gameObject).onClick -= OnTeamSetButtonPressed;
	}

	#endregion // MonoBehaviour

	#region Display

	/// <summary>
	/// Shows the members of the team's played team in slot order; empty slots show their empty
	/// frame.
	/// </summary>
	public void UpdateDisplay(TeamManager teamManager)
	{
		_teamManager = teamManager;
		if (teamManager == null)
			return;

		int teamIndex = teamManager.playedTeamIndex;
		for (int i = 0; i < uiMemberIcons.Length; ++i)
		{
			InventoryCreatureData member = null;
			if (i < teamManager.maxTeamMemberCount)
			{
				long instanceID = teamManager.GetMember(teamIndex, i);
				member = InventoryCreatureManager.instance.GetItem(instanceID);
			}

			if (uiMemberIcons[i] != null)
			{
				uiMemberIcons[i].gameObject.SetActive(member != null);
				if (member != null)
					uiMemberIcons[i].UpdateDisplay(member);
			}

			if (i < uiEmptySlots.Length && uiEmptySlots[i] != null)
				uiEmptySlots[i].SetActive(member == null);
		}

		AttackTeamManager attackTeam = teamManager as AttackTeamManager;
		if (uiTeamName != null)
			uiTeamName.text = (attackTeam != null) ? attackTeam.GetTeamName(teamIndex) : string.Empty;

		if (uiCombatPower != null)
			uiCombatPower.text = teamManager.GetTeamCombatPower().ToString();
	}

	#endregion // Display

	#region Event

	/// <summary>
	/// Opens the attack team inventory; it comes back to the dungeon detail.
	/// </summary>
	private void OnTeamSetButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryAttackTeam);
		InventoryAttackTeamGUI invenWindow = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
		if (invenWindow == null)
			return;

		invenWindow.Init(InventoryKind.AttackTeam, AttackTeamManager.instance.maxSelectMemeberCount);
		invenWindow.SetBackMenu(AttackTeamTransferMenuType.AttackTeamToDungeonDetail);
		invenWindow.OpenInventory();
	}

	/// <summary>
	/// Hands the team setting button to the tutorial for the team selection step.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int dataID)
	{
		GameObject eventBtnGo = null;
		switch (uiType)
		{
		case TutorialUIBtnPhase.SetEnterAttackTeamMember:
			if (uiTeamSetButton != null)
				eventBtnGo = uiTeamSetButton.gameObject;
			break;
		}

		if (eventBtnGo != null && eventBtnGo.activeSelf)
			evnetbtn.SetEventGameObject(eventBtnGo, eventBtnGo.transform.parent);
	}

	#endregion // Event
}
