/*
 * Shows one PVP battle-history row and drives its revenge flow. SetItemData reads a record from
 * PVPBattleHistoryManager by battle type and index, then fills the labels and on/off sprites.
 * Awake builds four portrait icons per side under the slot parents. SetItemData can fill the text
 * while leaving those icons hidden, and UpdateCreatureIcons fills them later. The revenge button
 * estimates how favourable a rematch is from team attack, health and job match-ups, asks for
 * confirmation in a message box, and on OK starts a PVP game against the recorded opponent.
 */
using UnityEngine;

public class PVPBattleHistoryListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiBattleTime;
	[SerializeField]
	private UnityEngine.GameObject[] myCreatureIconParents = new UnityEngine.GameObject[4];
	[SerializeField]
	private UnityEngine.GameObject[] oppCreatureIconParents = new UnityEngine.GameObject[4];
	[SerializeField]
	private UILabel uiOppNickName;
	[SerializeField]
	private UILabel uiOppScore;
	[SerializeField]
	private SpriteOnOff uiOffenseDefenseOnOff;
	[SerializeField]
	private SpriteOnOff[] uiRevengeOnOffs;
	[SerializeField]
	private SpriteOnOff[] uiWinLoseOnOffs;
	[SerializeField]
	private UILabel[] uiAcquiredScores;
	[SerializeField]
	private SpriteOnOff[] uiOppCreatureIconOnOffs = new SpriteOnOff[4];
	[SerializeField]
	private SpriteOnOff uiRevengeableOnOff;
	[SerializeField]
	private UIButton uiRevengeButton;
	[SerializeField]
	private UnityEngine.GameObject uiSeasonOffMark;
	[SerializeField]
	private UILabel uiRevenged;
	[SerializeField]
	private UILabel uiRevengeDefence;
	[SerializeField]
	private UILabel uiRevengeFail;
	[SerializeField]
	private UILabel uiRevengeSuccess;
	/// <summary>
	/// Portrait icons are created in Awake, one for each slot parent at the same index. The fixed
	/// length of four bounds the icon loops below.
	/// </summary>
	private PortraitIconAsPlayer[] myCreatureIcons = new PortraitIconAsPlayer[4];
	private PortraitIconAsPlayer[] oppCreatureIcons = new PortraitIconAsPlayer[4];
	/// <summary>
	/// Record currently shown. It is null after UnsetItemData or a null lookup, which makes the
	/// revenge handler and UpdateCreatureIcons return early.
	/// </summary>
	private PVPBattleHistoryInfo battleHistoryInfo;

	private void Awake()
	{
		LocalizeDisplayText();
		// Both sides clone the player icon prefab held by the WidgetGUIPrefabs window, so that
		// window must be available from GUIManager when this item wakes.
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		for (int i = 0; i < 4; i++)
		{
			myCreatureIcons[i] = (UnityEngine.Object.Instantiate(widgetGUIPrefabs.playerIconPrefab) as PortraitIconAsPlayer);
			UtilFunc.SetTransform(myCreatureIcons[i].gameObject, myCreatureIconParents[i].transform, widgetGUIPrefabs.playerIconPrefab.transform);
			// SetTransform is given the prefab's transform, and the position is zeroed afterwards
			// so each icon sits exactly on its slot parent.
			myCreatureIcons[i].transform.localPosition = Vector3.zero;
			// The collider is turned off so the portrait itself does not catch taps on the row.
			if (myCreatureIcons[i].collider != null)
			{
				myCreatureIcons[i].collider.enabled = false;
			}
			oppCreatureIcons[i] = (UnityEngine.Object.Instantiate(widgetGUIPrefabs.playerIconPrefab) as PortraitIconAsPlayer);
			UtilFunc.SetTransform(oppCreatureIcons[i].gameObject, oppCreatureIconParents[i].transform, widgetGUIPrefabs.playerIconPrefab.transform);
			oppCreatureIcons[i].transform.localPosition = Vector3.zero;
			if (oppCreatureIcons[i].collider != null)
			{
				oppCreatureIcons[i].collider.enabled = false;
			}
		}
	}

	private void OnEnable()
	{
		// Subscribed on enable and removed on disable, so re-enabling a recycled row does not
		// stack handlers.
		UIEventListener.Get(uiRevengeButton.gameObject).onClick += OnRevengeButtonPressed;
	}

	private void OnDisable()
	{
		// The null check covers teardown, when the button object may already be destroyed before
		// this disable runs.
		if (uiRevengeButton != null)
		{
			UIEventListener.Get(uiRevengeButton.gameObject).onClick -= OnRevengeButtonPressed;
		}
	}

	private void OnDestroy()
	{
		// The icons were instantiated by this item in Awake, so it destroys them itself.
		for (int i = 0; i < 4; i++)
		{
			if (myCreatureIcons[i] != null)
			{
				UtilFunc.Destroy(myCreatureIcons[i].gameObject);
			}
			if (oppCreatureIcons[i] != null)
			{
				UtilFunc.Destroy(oppCreatureIcons[i].gameObject);
			}
		}
	}

	private void LocalizeDisplayText()
	{
		uiRevengeButton.titleText = StringTableManager.GetString(UIText.PVPRevenge);
		uiRevenged.text = StringTableManager.GetString(UIText.PVPRevenged);
		uiRevengeDefence.text = StringTableManager.GetString(UIText.PVPRevengeDefence);
		uiRevengeFail.text = StringTableManager.GetString(UIText.PVPRevengeFail);
		uiRevengeSuccess.text = StringTableManager.GetString(UIText.PVPRevengeSuccess);
	}

	public void SetItemData(PVPBattleType type, int index, bool isUpdateCreatureIcons = true)
	{
		// When the manager returns null for this type and index, the row is hidden and no other
		// field is touched.
		battleHistoryInfo = PVPBattleHistoryManager.instance.GetBattleHistoryInfoAt(type, index);
		if (battleHistoryInfo == null)
		{
			base.gameObject.SetActive(false);
			return;
		}
		uiBattleTime.text = GameRule.instance.GetElapsedTimeString(battleHistoryInfo.battleTime);
		// Icons are filled only for slots that both exist and have data. With
		// isUpdateCreatureIcons false they are hidden instead, to be filled later by
		// UpdateCreatureIcons. The next loop hides slots beyond the record's creature count, so a
		// team of 2 leaves slots 2 and 3 off.
		for (int i = 0; i < battleHistoryInfo.myCreatureDatas.Count; i++)
		{
			if (i >= myCreatureIcons.Length || !(myCreatureIcons[i] != null))
			{
				continue;
			}
			if (isUpdateCreatureIcons)
			{
				myCreatureIcons[i].UpdateDisplay(battleHistoryInfo.myCreatureDatas[i]);
			}
			else
			{
				myCreatureIcons[i].gameObject.SetActive(false);
			}
		}
		for (int i = battleHistoryInfo.myCreatureDatas.Count; i < myCreatureIcons.Length; i++)
		{
			if (myCreatureIcons[i] != null)
			{
				myCreatureIcons[i].gameObject.SetActive(false);
			}
		}
		uiOppNickName.text = battleHistoryInfo.oppNickName;
		uiOppScore.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), battleHistoryInfo.oppHonourPoint);
		for (int j = 0; j < battleHistoryInfo.oppCreatureDatas.Count; j++)
		{
			if (j < oppCreatureIcons.Length && oppCreatureIcons[j] != null)
			{
				if (isUpdateCreatureIcons)
				{
					oppCreatureIcons[j].UpdateDisplay(battleHistoryInfo.oppCreatureDatas[j]);
				}
				else
				{
					oppCreatureIcons[j].gameObject.SetActive(false);
				}
			}
			// Each opponent slot with data has its on/off sprite set On here, and the revenge
			// branch below may switch one of them Off again.
			if (j < uiOppCreatureIconOnOffs.Length && uiOppCreatureIconOnOffs[j] != null)
			{
				uiOppCreatureIconOnOffs[j].state = ButtonState.On;
			}
		}
		for (int j = battleHistoryInfo.oppCreatureDatas.Count; j < oppCreatureIcons.Length; j++)
		{
			if (oppCreatureIcons[j] != null)
			{
				oppCreatureIcons[j].gameObject.SetActive(false);
			}
		}
		uiOffenseDefenseOnOff.state = (battleHistoryInfo.isOffense ? ButtonState.On : ButtonState.Off);
		foreach (SpriteOnOff spriteOnOff in uiRevengeOnOffs)
		{
			spriteOnOff.state = (battleHistoryInfo.isRevenge ? ButtonState.On : ButtonState.Off);
		}
		foreach (SpriteOnOff spriteOnOff in uiWinLoseOnOffs)
		{
			spriteOnOff.state = (battleHistoryInfo.isWin ? ButtonState.On : ButtonState.Off);
		}
		// Non-negative gains get an explicit plus sign, and negatives keep the minus sign from the
		// number format: 1234 gives +1,234, 0 gives +0, -50 gives -50.
		string text = string.Format("{0}{1:#,###0}", (battleHistoryInfo.acquiredHonourPoint >= 0) ? "+" : string.Empty, battleHistoryInfo.acquiredHonourPoint);
		foreach (UILabel label in uiAcquiredScores)
		{
			label.text = string.Format("{0}\n{1}", StringTableManager.GetString(UIText.HonourPoint), text);
		}
		// Only records from the player's current season can be revenged. Older records get a
		// season-off suffix on the time text and show the season-off mark.
		if (battleHistoryInfo.season == PVPManager.instance.myRankInfo.season)
		{
			uiRevengeableOnOff.state = ((!PVPBattleHistoryManager.instance.IsRevengeableBattleHistoryInfo(battleHistoryInfo)) ? ButtonState.Off : ButtonState.On);
			uiSeasonOffMark.gameObject.SetActive(false);
			if (uiRevengeableOnOff.state == ButtonState.On)
			{
				// The slot is picked from the opponent user id modulo 4, so id 10 turns slot 2
				// Off.
				uiOppCreatureIconOnOffs[battleHistoryInfo.oppUserId % 4].state = ButtonState.Off;
			}
		}
		else
		{
			uiBattleTime.text += StringTableManager.GetString(UIText.PVPSeasonOff);
			uiRevengeableOnOff.state = ButtonState.Off;
			uiSeasonOffMark.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Fills both sides' icons from the stored record without touching any text, as the deferred
	/// second step after SetItemData with isUpdateCreatureIcons false. It does not re-hide surplus
	/// slots and relies on SetItemData having done so.
	/// </summary>
	public void UpdateCreatureIcons()
	{
		if (battleHistoryInfo == null)
		{
			base.gameObject.SetActive(false);
			return;
		}
		for (int i = 0; i < battleHistoryInfo.myCreatureDatas.Count; i++)
		{
			if (i < myCreatureIcons.Length && myCreatureIcons[i] != null)
			{
				myCreatureIcons[i].UpdateDisplay(battleHistoryInfo.myCreatureDatas[i]);
			}
		}
		for (int j = 0; j < battleHistoryInfo.oppCreatureDatas.Count; j++)
		{
			if (j < oppCreatureIcons.Length && oppCreatureIcons[j] != null)
			{
				oppCreatureIcons[j].UpdateDisplay(battleHistoryInfo.oppCreatureDatas[j]);
			}
		}
	}

	public void UnsetItemData()
	{
		// Icon illustrations are cleared only when GUIManager.isActiveOffDirect is false, but the
		// record is dropped in either case.
		if (!GUIManager.instance.isActiveOffDirect)
		{
			for (int i = 0; i < 4; i++)
			{
				myCreatureIcons[i].ClearIllust();
				oppCreatureIcons[i].ClearIllust();
			}
		}
		battleHistoryInfo = null;
	}

	private void OnRevengeButtonPressed(UnityEngine.GameObject go)
	{
		if (battleHistoryInfo == null)
		{
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The advantage is my share of the combined teams, so 0.5 means even. It picks one of five
		// phrases, which is inserted into the confirmation message.
		float battleAdvantageWithCurrentPVPTeam = GetBattleAdvantageWithCurrentPVPTeam();
		string text = string.Empty;
		// Any value outside 0..1 falls through to the lowest-advantage text.
		if (battleAdvantageWithCurrentPVPTeam >= 0.61f && battleAdvantageWithCurrentPVPTeam <= 1f)
		{
			text = StringTableManager.GetString(UIText.PVPHighestAdvantage);
		}
		else if (battleAdvantageWithCurrentPVPTeam >= 0.56f && battleAdvantageWithCurrentPVPTeam < 0.61f)
		{
			text = StringTableManager.GetString(UIText.PVPAboveNormalAdvantage);
		}
		else if (battleAdvantageWithCurrentPVPTeam >= 0.45f && battleAdvantageWithCurrentPVPTeam < 0.56f)
		{
			text = StringTableManager.GetString(UIText.PVPNormalAdvantage);
		}
		else if (battleAdvantageWithCurrentPVPTeam >= 0.4f && battleAdvantageWithCurrentPVPTeam < 0.45f)
		{
			text = StringTableManager.GetString(UIText.PVPBelowNormalAdvantage);
		}
		else
		{
			text = StringTableManager.GetString(UIText.PVPLowestAdvantage);
		}
		MessageBoxData messageBoxData = new MessageBoxData();
		messageBoxData.messageText = string.Format(StringTableManager.GetString(MessageBoxType.PVPConfirmRevenge), text);
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		// Only an OK result starts the game; any other result leaves everything unchanged.
		messageBoxData.OnResultHandler += OnConfirmRevengeMessageResult;
		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}

	private void OnConfirmRevengeMessageResult(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
		{
			return;
		}
		// Starts against the opponent user id from the stored record, passing true as the second
		// StartGame argument.
		PVPManager.instance.StartGame(battleHistoryInfo.oppUserId, true);
	}

	/// <summary>
	/// Averages my share of combined attack with my share of combined health. Each job step moves a
	/// quarter of a side's attack onto a 1.3x or 0.75x multiplier. With advantage +2, my AP of 1000
	/// becomes 1000 - 500 + 650 = 1150 and the opponent's 1000 becomes 875, giving an apShare of
	/// about 0.568. With equal HP the result is about 0.534, which falls in the normal band.
	/// </summary>
	private float GetBattleAdvantageWithCurrentPVPTeam()
	{
		int jobAdvantageWithCurrentPVPTeam = GetJobAdvantageWithCurrentPVPTeam();
		float advantageSteps = Mathf.Abs(jobAdvantageWithCurrentPVPTeam);
		// At zero both factors are 1, which leaves attack unchanged. A positive advantage boosts
		// my side and weakens the opponent; a negative one does the reverse.
		float myAttackFactor = (jobAdvantageWithCurrentPVPTeam == 0) ? 1f : ((jobAdvantageWithCurrentPVPTeam <= 0) ? 0.75f : 1.3f);
		float oppAttackFactor = (jobAdvantageWithCurrentPVPTeam == 0) ? 1f : ((jobAdvantageWithCurrentPVPTeam >= 0) ? 0.75f : 1.3f);
		float myAP = PVPManager.instance.myPVPTeam.GetSimplicityTeamAP();
		myAP = myAP - myAP * (0.25f * advantageSteps) + myAP * (0.25f * advantageSteps) * myAttackFactor;
		float oppAP = battleHistoryInfo.GetOppnentSimplicityTeamAP();
		oppAP = oppAP - oppAP * (0.25f * advantageSteps) + oppAP * (0.25f * advantageSteps) * oppAttackFactor;
		float myHP = PVPManager.instance.myPVPTeam.GetSimplicityTeamHP();
		float oppHP = battleHistoryInfo.GetOppnentSimplicityTeamHP();
		float apShare = myAP / (myAP + oppAP);
		float hpShare = myHP / (myHP + oppHP);
		return (apShare + hpShare) * 0.5f;
	}

	private int GetJobAdvantageWithCurrentPVPTeam()
	{
		int advantage = 0;
		for (byte b = 1; b < 4; b++)
		{
			if (PVPManager.instance.myPVPTeam.HasMemberOfJobType((JobType)b))
			{
				advantage -= battleHistoryInfo.GetOppnentJobAdvantageForJobType((JobType)b);
			}
		}
		return advantage + (PVPManager.instance.myPVPTeam.GetMemberCount() - battleHistoryInfo.oppCreatureDatas.Count);
	}
}
