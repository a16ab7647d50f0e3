using UnityEngine;

/// <summary>
/// One stage of the dimension break list (widget prefab): the stage number, whether it is cleared,
/// and the mark of the stage to play now. Only the current stage enters its dungeon.
/// </summary>
public class DimensionDungeonElement : DungeonElement
{
	[SerializeField]
	private SpriteOnOff uiStageButton = null;

	[SerializeField]
	private GameObject uiCurrentMark = null;

	[SerializeField]
	private GameObject uiClearMark = null;

	private int _stageNo = -1;
	private bool _isCurrent = false;

	public int stageNo
	{
		get { return _stageNo; }
	}

	public bool isCurrent
	{
		get { return _isCurrent; }
	}

	#region -Mono
	private void Awake()
	{
		if (uiStageButton != null)
			UIEventListener.Get(uiStageButton.gameObject).onClick += OnGoButtonPressed;
	}

	private void OnDestroy()
	{
		if (uiStageButton != null)
			UIEventListener.Get(uiStageButton.gameObject).onClick -= OnGoButtonPressed;
	}
	#endregion

	/// <summary>
	/// Shows a stage. dungeonData is the dungeon matched for the stage, null for a stage not yet
	/// reached; a cleared stage is On, the current one On with its mark, the rest Off.
	/// </summary>
	public void UpdateStage(int stageNo, DungeonData dungeonData, bool isCleared, bool isCurrent)
	{
		_stageNo = stageNo;
		_dungeonData = dungeonData;
		_isCurrent = isCurrent;
		gameStageType = GameStageType.DimensionBreak;

		UpdateDungeonNumber(stageNo);

		if (uiStageButton != null)
			uiStageButton.state = (isCleared || isCurrent) ? ButtonState.On : ButtonState.Off;

		if (uiClearMark != null)
			uiClearMark.SetActive(isCleared);

		SetCurrentDungeon(isCurrent);
	}

	#region -Virtual
	protected override void UpdateDungeonNumber(int dungeonNumber)
	{
		if (uiNumber == null)
			return;

		uiNumber.text = string.Format(StringTableManager.GetString(UIText.DimensionStageName), dungeonNumber);
	}

	public override void SetCurrentDungeon(bool isCurrent)
	{
		_isCurrent = isCurrent;
		if (uiCurrentMark != null)
			uiCurrentMark.SetActive(isCurrent);

		if (uiStageButton != null)
			uiStageButton.PlayTweenAtOn(isCurrent);
	}

	protected override void OnGoButtonPressed(GameObject go)
	{
		if (_isCurrent == false || _dungeonData == null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		DungeonManager.instance.targetMaterialDungeonID = -1;
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(_dungeonData.dgId);
	}
	#endregion
}
