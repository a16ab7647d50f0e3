/*
 * Shows one infinity-dungeon entry in a list by overriding DungeonElement hooks that use the
 * inherited uiDungeonTypes, uiNumber and _dungeonData. The dungeon type becomes an array slot by
 * subtracting DungeonType.Loot. That same slot chooses which type button is shown, which "current"
 * marker is lit, and whose state is checked when Go is pressed. Grades come from the clear record
 * found through the mission number. Pressing Go on a button in the On state resets the material
 * target and opens the dungeon detail view.
 */
using UnityEngine;

public class DungeonInfinityElement : DungeonElement
{
	[SerializeField]
	private DungeonStarGrades			uiStartGrades = null;

	[SerializeField]
	protected GameObject[]				uiCurrentOpens = null;
	
	#region -Mono
	private void Awake() 
	{
		// Every type button gets the same handler, and the handler ignores which button fired; it
		// reads the slot from _dungeonData instead.
		for (int i = 0; i < uiDungeonTypes.Length; i++) {
			UIEventListener.Get(uiDungeonTypes[i].gameObject).onClick += OnGoButtonPressed;
		}
	}
	private void OnEnable() {}
	private void OnDisable() {}
	private void Start() {}
	private void OnDestroy() 
	{
		for (int i = 0; i < uiDungeonTypes.Length; i++) {
			if (uiDungeonTypes[i] != null) {
				UIEventListener.Get(uiDungeonTypes[i].gameObject).onClick -= OnGoButtonPressed;
			}
		}
	}
	#endregion
	
	#region -Virtual
	protected override void UpdateDungeonTypes(int dungeonType, ButtonState isClear)
	{
        // The slot is offset from Loot, so a dgType of Loot+1 gives index 1; an index past the
        // array end returns early and leaves every button as it was.
        int index = dungeonType - (int)DungeonType.Loot;
        if (index >= uiDungeonTypes.Length) {
            return;
        }

		// Only the matching slot is shown and given isClear as its state, and all other slots are
		// hidden, so at most one type button is visible.
		for (int i = 0; i < uiDungeonTypes.Length; i++)
		{
			if (uiDungeonTypes[i] == null)
				continue;

			if (i == index)
			{
				uiDungeonTypes[i].gameObject.SetActive(true);
				uiDungeonTypes[i].state = isClear;
			}
			else
			{
				uiDungeonTypes[i].gameObject.SetActive(false);
			}
		}
	}

	protected override void UpdateGrades() 
	{
		int dungeonID	= _dungeonData.dgId;
		// The dungeon ID is mapped to a mission number with 0 as the second argument, and clear
		// records are looked up by that number, not by the ID.
		int missionNo	= GameRule.GetDungeonIDAsMissionNo(dungeonID, 0);
		DungeonClear	dungeonClear = DungeonManager.instance.GetDungeonClear(missionNo);
		// Having no clear record is shown as grade None.
		if (dungeonClear == null) {
			uiStartGrades.UpdateDisplay(ScoreGradeType.None);
		} else {
			// The score grade is narrowed to byte before the enum cast.
			uiStartGrades.UpdateDisplay((ScoreGradeType)(byte)dungeonClear.scoreGrade);
		}
        uiStartGrades.gameObject.SetActive(true);
    }

	protected override void UpdateGradesNone()
	{
		uiStartGrades.UpdateDisplay(ScoreGradeType.None);
	}

	protected override void UpdateDungeonNumber(int dungeonNumber)
	{		
        // A number of zero hides the label's parent container instead of showing "0".
        if (dungeonNumber == 0) {
            uiNumber.transform.parent.gameObject.SetActive(false);
        } else {
            uiNumber.transform.parent.gameObject.SetActive(true);
            uiNumber.text = string.Format("{0}", dungeonNumber);
        }
    }

    public override void SetCurrentDungeon(bool isCurrent)
    {
        int dungeonType = _dungeonData.dgType;
        // This uses the same Loot-based slot as UpdateDungeonTypes, so the marker lines up with
        // the visible type button.
        int index = dungeonType - (int)DungeonType.Loot;
        for (int i = 0; i < uiCurrentOpens.Length; i++)
        {
            if (uiCurrentOpens[i] == null)
                continue;

            if (i == index)
            {
                // Non-matching markers are always turned off, so passing false clears every
                // marker.
                uiCurrentOpens[i].SetActive(isCurrent);
            }
            else
            {
                uiCurrentOpens[i].SetActive(false);
            }
        }
    }
	
	protected override void OnGoButtonPressed(GameObject go)
    {
        int index = _dungeonData.dgType - (int)DungeonType.Loot;
        // Any state other than On only plays the cancel sound and does not open the detail view.
        if (uiDungeonTypes[index].state != ButtonState.On)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // The -1 clears any material-dungeon target before the detail view opens.
        DungeonManager.instance.targetMaterialDungeonID = -1;
        GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(_dungeonData.dgId);
    }
	#endregion
}
