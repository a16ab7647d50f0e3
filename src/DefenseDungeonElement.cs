/*
 * Shows one dungeon marker on the defense region map: its number, a type icon and a go button.
 * UpdateDungeonTypes shows the single icon for the dungeon type and stores the entry state.
 * OnGoButtonPressed reads that state and either plays a cancel sound or opens the dungeon detail
 * for _dungeonData's id.
 */
using UnityEngine;

public class DefenseDungeonElement : DungeonElement
{
	ButtonState currentState;

	void Awake()
	{
		UIEventListener.Get(uiDungeonEnter.gameObject).onClick += OnGoButtonPressed;

		string title = StringTableManager.GetString(UIText.CommonStory);
		for (int index = 0; index < uiStroyTitle.Length; index++)
			uiStroyTitle[index].text = title;
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void Start()
	{
	}

	void OnDestroy()
	{
		if (uiDungeonEnter != null)
			UIEventListener.Get(uiDungeonEnter.gameObject).onClick -= OnGoButtonPressed;
	}

	protected override void UpdateDungeonNumber(int dungeonNumber)
	{	
		
		// A number of 0 hides the label's parent container instead of showing "0".
		if (dungeonNumber == 0)
		{
			uiNumber.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			uiNumber.transform.parent.gameObject.SetActive(true);
			uiNumber.text = string.Format("{0}", dungeonNumber);
		}
	}

	protected override void UpdateGrades()
	{
		uiStartGradeGroup[0].UpdateDisplay(0, ScoreGradeType.SS);
	}

	protected override void UpdateDungeonTypes(int dungeonType, ButtonState isClear)
	{
		// OnGoButtonPressed checks the state stored here, so a marker given Off or None cannot be
		// entered.
		currentState = isClear;

		DungeonType convertDungeonType = (DungeonType)dungeonType;

		for (int index = 0; index < uiDungeonTypes.Length; index++)
			uiDungeonTypes[index].gameObject.SetActive(false);

		// None shares icon slot 0 with FiniteWave. Any type not listed leaves the index at -1
		// and the array access below throws.
		int index2 = -1;

		if (convertDungeonType == DungeonType.FiniteWave)
			index2 = 0;
		else if (convertDungeonType == DungeonType.InfiniteWave)
			index2 = 1;
		else if (convertDungeonType == DungeonType.Scenario)
			index2 = 2;
		else if (convertDungeonType == DungeonType.None)
			index2 = 0;

		uiDungeonTypes[index2].gameObject.SetActive(true);
		uiDungeonTypes[index2].state = isClear;
	}

	public override void SetCurrentDungeon(bool isCurrent)
	{		
		for (int index = 0; index < uiDungeonTypes.Length; index++)
		{
			if (uiDungeonTypes[index] == null)
				continue;

			uiDungeonTypes[index].PlayTweenAtOn(isCurrent);
		}
	}

	protected override void OnGoButtonPressed(GameObject go)
	{
		// Only On proceeds; Off and None both play the cancel sound and stop.
		if (currentState != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(this._dungeonData.dgId);
	}
}
