/*
 * One row in a daily dungeon list. UpdateDisplay fills in the dungeon number and name, whether it
 * can be entered, and the best clear grade. A tap raises OnSelectDungeonEvent with the stored
 * dungeon ID only when the row is enterable; otherwise it shows an alarm that the previous stage
 * must be cleared first.
 */
using UnityEngine;

public class DailyDungeonListItem : MonoBehaviour {
	public delegate void OnSelectDungeonHandler(int dungeonID);
	public event OnSelectDungeonHandler OnSelectDungeonEvent;
	
	[SerializeField]
	private UILabel							uiDungeonNO;
	[SerializeField]
	private UILabel							uiDungeonName;
	[SerializeField]
	private UISprite						uiRewardScore;
	[SerializeField]
	private SpriteOnOff						uiPossibleOnOff;

	[SerializeField]
	private GameObject						uiNewImage;

	/// <summary>
	/// Copy of the state from the last UpdateDisplay call, checked on every tap.
	/// </summary>
	private ButtonState						possibleEnter;
	private PortraitIconAsMonster			monsterRewardIcon;

	[HideInInspector]
	public int								dungeonID					= -1;
	
	private void Awake() {
		UIEventListener.Get(gameObject).onClick	+= OnSelectDungeonPressed;
	}
	
	private void OnEnable() {}
	private void OnDisable() {}
	private void Start() {}
	
	private void OnDestroy() {
		if (gameObject != null) {
			UIEventListener.Get(gameObject).onClick	-= OnSelectDungeonPressed;
		}
		
		if (monsterRewardIcon != null) {
			UtilFunc.Destroy(monsterRewardIcon.gameObject);
		}
	}
	
	public void UpdateDisplay(DungeonData dungeonData, ButtonState state) {
		// Null data returns early, so the row keeps whatever it showed before.
		if (dungeonData == null) {
			return;
		}
		
		dungeonID				= dungeonData.dgId;
		possibleEnter			= state;
		
		uiDungeonNO.text		= dungeonData.dgNo.ToString();
		uiDungeonName.text		= dungeonData.dgName;
		uiPossibleOnOff.state	= state;
		
		// The score grade is shown only for enterable rows. Locked rows hide it.
		if (state == ButtonState.On) {
			UpdateScore();
		} else {
			uiRewardScore.gameObject.SetActive(false);
		}
	}
	
	private void UpdateScore() {
		// No clear record for this dungeon means no grade is shown.
		DungeonClear	dungeonClear	= DungeonManager.instance.GetDungeonClear(dungeonID);
		if (dungeonClear == null) {
			uiRewardScore.gameObject.SetActive(false);
			return;
		}
		
		// The stored grade is narrowed to byte, then cast to the enum that picks the sprite.
		ScoreGradeType	scoreGrade	= (ScoreGradeType)(byte)dungeonClear.scoreGrade;
		uiRewardScore.spriteName					= SpriteManager.GetScoreGradeSprite(scoreGrade);
		uiRewardScore.gameObject.SetActive(true);
	}

	public void ShowNew(bool isActive) {
		uiNewImage.SetActive(isActive);
	}
	
	private void OnSelectDungeonPressed(GameObject go) {
		if (possibleEnter != ButtonState.On) {
			AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_PREV_STAGE_CLEAR_FIRST);
			return;
		}
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		if (OnSelectDungeonEvent != null) {
			OnSelectDungeonEvent(dungeonID);
		}
	}
}
