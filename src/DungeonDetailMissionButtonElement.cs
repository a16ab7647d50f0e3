/*
 * Drives one mission button in the dungeon detail view. InitMission reads the dungeon's clear
 * state, score grade and first-clear reward data, then switches the button's sprite states, grade
 * sprite, reward icon and labels to match. The reward icon is instantiated from a shared prefab on
 * the first uncleared init, reused on later inits and destroyed along with this component.
 * Infinity-dungeon regions take their own text path: the description label carries the reward
 * text, and the select label shows the clear-reward caption instead of the mission type name.
 * SelectMissionButton and HideLock only toggle visuals after init.
 */
using UnityEngine;

public class DungeonDetailMissionButtonElement : MonoBehaviour {	
	#region [inspector]
	[SerializeField] SpriteOnOff uiClearOnOff; // 클리어 됨 / 안됨
	[SerializeField] SpriteOnOff uiSelectOnOff; // 선택됨 / 안됨
	[SerializeField] GameObject uiLock;				// 잠금 이미지
	

	[SerializeField] GameObject uiFirstRewardIconParent;
	[SerializeField] UISprite uiGrade;				// 점수 랭크.
	[SerializeField] SpriteOnOff uiFirstRewardSpecial;		// 파격적인 보상.
	[SerializeField] UILabel uiRewardDesc;
	#endregion
	
	#region [member variable]
	/// <summary>
	/// Stays null until an uncleared dungeon is shown. It is then cloned from the WidgetGUIPrefabs
	/// reward icon prefab and parented under uiFirstRewardIconParent.
	/// </summary>
	private RewardIcon uiFirstRewardIcon;
	private int dungeonID = -1;
	private DungeonMissionType missionType = DungeonMissionType.None;
	#endregion
	
	#region [accessor]
	
	#endregion

	#region MonoBehaviour Functions
	void Awake()
	{
		// Both captions are set once here, so later state changes only pick between them.
		uiFirstRewardSpecial.SetOffLabel(StringTableManager.GetString(UIText.DungeonFirstRewardTitleNormal));
		uiFirstRewardSpecial.SetOnLabel(StringTableManager.GetString(UIText.DungeonFirstRewardTitleSpecial));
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
		// This component instantiated the icon itself, so it destroys the icon too.
		if( uiFirstRewardIcon != null ) 
		{
			Destroy(uiFirstRewardIcon.gameObject);
		}
	}
	#endregion

	#region member Functions
	/// <summary>
	/// Resets every visual for dungeon id on each call. For non-infinity dungeons, type only
	/// supplies the select label text. The select state always ends Off, so a caller that wants the
	/// button highlighted must call SelectMissionButton afterwards.
	/// </summary>
	public void InitMission(int id, DungeonMissionType type)
	{
		dungeonID = id;

		// 무한 던전 중인지 판별
		bool isInfinityDungeon = false;
		DungeonData data = DungeonDataManager.GetData(dungeonID);		
		// When the dungeon has no data, isInfinityDungeon stays false and the dungeon is shown as
		// a normal one.
		if( data != null )
		{
			if( GameRule.instance.IsInfinityDungeon( data.regionId) )
			{
				isInfinityDungeon = true;
			}
		}			
		
		if( DungeonManager.instance.isClearDungeon(id) )	// 클리어 되었음.
		{
			uiClearOnOff.state = ButtonState.On;
			
			// The clear record can still be null here. grade then stays None, so
			// GetScoreGradeSprite always receives a value.
			DungeonClear clear = DungeonManager.instance.GetDungeonClear(id);			
			ScoreGradeType grade = ScoreGradeType.None;
			
			if(clear != null)
			{			
				grade = (ScoreGradeType)clear.scoreGrade;
			}

			uiGrade.spriteName = SpriteManager.GetScoreGradeSprite(grade);
						
			uiFirstRewardIconParent.SetActive(false);			

			// For non-infinity dungeons the description label is not touched in the cleared
			// branch, so it keeps whatever text it last had.
			if( uiRewardDesc != null && isInfinityDungeon )
			{
				uiRewardDesc.text = StringTableManager.GetString(UIText.InfinityDungeonAlreayGetReward);			
			}
		}
		else
		{
			uiClearOnOff.state = ButtonState.Off;
			
			uiFirstRewardIconParent.SetActive(true);
	
			// Created only once and then reused when InitMission runs again on the same button.
			if( uiFirstRewardIcon == null ) 
			{
				WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
				uiFirstRewardIcon = Instantiate(widgetGUIPrefabs.rewardIconPrefab) as RewardIcon;
				UtilFunc.SetTransform(uiFirstRewardIcon.gameObject, uiFirstRewardIconParent.transform, widgetGUIPrefabs.rewardIconPrefab.transform);
				uiFirstRewardIcon.transform.localPosition = Vector3.zero;
			}
			
			FirstRewardData firstRewardData = FirstRewardDataManager.GetData( dungeonID );
			// With no first-clear reward, the icon is hidden and the special badge gets the
			// neutral None state rather than Off.
			if( firstRewardData == null )	// 선봉장 보상이 없음
			{
				uiFirstRewardIcon.gameObject.SetActive(false);
				uiFirstRewardSpecial.state = ButtonState.None;

				if( uiRewardDesc != null )
				{
					uiRewardDesc.text = StringTableManager.GetString(UIText.InfinityDungeonAlreayGetReward);			
				}
			}
			else
			{
				string descString = string.Empty;
				
				// A lord skill tied to this dungeon takes precedence over the table reward when
				// the icon is drawn.
				int lordSkillID = LordActiveSkillManager.instance.GetTakeLordSkillWithDungeonID(dungeonID);

				if( Global.IsValidValue(lordSkillID) ){
			
					descString = uiFirstRewardIcon.UpdateDisplayAtLordSkill(lordSkillID);

					if( uiRewardDesc != null && isInfinityDungeon )
					{
						uiRewardDesc.text = descString;			
					}
						
				} else {
					
					// Infinity dungeons hide the count on the icon because the label below prints
					// it instead, as "{desc} {resourceCount}".
					bool isShowCount = true;
					
					if( isInfinityDungeon )
					{
						isShowCount = false;
					}
					
					descString = uiFirstRewardIcon.UpdateDisplayAtReward(firstRewardData, isShowCount);

					if( uiRewardDesc != null && isInfinityDungeon )
					{
						uiRewardDesc.text = string.Format("{0} {1}", descString, firstRewardData.resourceCount);				
					}
											
				}

				uiFirstRewardIcon.gameObject.SetActive(true);
				// The badge shows On when specialeffect holds a valid value and Off otherwise.
				bool active = Global.IsValidValue(firstRewardData.specialeffect)? true : false;

				if (active == true) {
					uiFirstRewardSpecial.state = ButtonState.On;
				}
				else {
					uiFirstRewardSpecial.state = ButtonState.Off;
				}
			}
		}			
		
		if( isInfinityDungeon )
		{
			uiSelectOnOff.SetLabel(StringTableManager.GetString(UIText.ClearReward));
		}
		else
		{
			uiSelectOnOff.SetLabel(StringTableManager.GetString(type));		
		}
		
		// 미선택.
		uiSelectOnOff.state = ButtonState.Off;
	}
	
	public void SelectMissionButton(ButtonState state)
	{
		uiSelectOnOff.state = state;
	}
	
	/// <summary>
	/// Passing true shows the lock image and false hides it. Nothing happens if uiLock is not
	/// assigned.
	/// </summary>
	public void HideLock(bool isActive)
	{
		if( uiLock != null)
		{
			uiLock.SetActive(isActive);
		}
	}

	#endregion
	
}
