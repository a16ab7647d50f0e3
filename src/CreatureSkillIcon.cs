/*
 * Draws one skill slot: its icon, unlock grade, an active or passive marker, a level or max-level
 * marker and a level-up hint. When clicked, it raises OnSkillIConClickEvent with itself.
 * UpdateDisplay resets the markers. UpdateLevel then stores the level and maximum that
 * UpdatePossibleLevelUP compares later, so UpdateLevel has to run before the level-up check.
 */
using UnityEngine;

public class CreatureSkillIcon : MonoBehaviour
{
	public delegate void OnSkillIConClickHandler(CreatureSkillIcon icon);
	public event OnSkillIConClickHandler OnSkillIConClickEvent;

	[SerializeField]
	private UISprite uiIllust;

	[SerializeField]
	private SpriteOnOff uiOnOff;

	[SerializeField]
	private GameObject uiPassive;

	[SerializeField]
	private GameObject uiSelect;

	[SerializeField]
	private GameObject uiCanLevelup;

	[SerializeField]
	private GameObject uiMaxLevel;

    [SerializeField]
	private GradesGroupGUI uiLockGrade;

	[SerializeField]
	private UILabel uiLevel;

	private string instanceID;

	[HideInInspector]
	public SkillData curSkillData;

	/// <summary>
	/// Skill index passed to UpdateDisplay. The same index is used to look up the unlock grade.
	/// </summary>
	[HideInInspector]
	public int curIndex = -1;

	/// <summary>
	/// Both start at -1 and only UpdateLevel changes them. UpdatePossibleLevelUP compares the two.
	/// </summary>
	private int skillLevel = -1;
	private int skillMaxLevel = -1;

#region Unity Event Function
	private void Awake()
	{

	}

	private void OnEnable()
	{
		UIEventListener.Get(gameObject).onClick += OnClickIcon;
	}

	private void OnDisable()
	{
		UIEventListener.Get(gameObject).onClick -= OnClickIcon;
	}

	private void Start()
	{

	}

	private void OnDestroy()
	{

	}
#endregion

	public void UpdateDisplay(SkillData data, int index = Global.INVALID_VALUE)
	{
		// A null skill hides the whole icon and keeps the previous curSkillData and curIndex.
		if (data == null)
		{
			gameObject.SetActive(false);
			return;
		}

		curSkillData = data;
		curIndex = index;

		// 해금 정보.
		LearnSkillTable learnSkill = LearnSkillTableManager.instance.GetLearnSkillbySkillIndex(index);

		// A skill with no learn table entry shows no lock grade.
		if (learnSkill == null)
		{
			uiLockGrade.gameObject.SetActive(false);
		}
		else
		{
            uiLockGrade.UpdateDisplay(learnSkill.grade);
        }

        uiIllust.atlas = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(data.iconName));
        uiIllust.spriteName = data.iconName;

        if (data.skillType == (int)SkillSecondType.Passtive)
        {
            uiPassive.gameObject.SetActive(false);
        }
        else
        {
            uiPassive.gameObject.SetActive(true);
        }

        // A fresh display is drawn in the possible state, with the max-level and level-up markers
        // cleared. Callers set those markers afterwards.
        UpdateDisplayAtImpossible(false);
		
        uiMaxLevel.SetActive(false);
        uiCanLevelup.SetActive(false);

		gameObject.SetActive(true);
	}

	public void UpdateDisplayAtSelect(bool select)
	{
		uiSelect.SetActive(select);
	}

	public void UpdateDisplayAtImpossible(bool impossible)
	{
		if (impossible)
		{
			uiOnOff.state = ButtonState.Off;
		}
		else
		{
			uiOnOff.state = ButtonState.On;
		}
	}

	public void UpdateDisplayInactive()
	{
		uiOnOff.state = ButtonState.None;
	}

	public void HideBoxCollider(bool isHide)
	{
		// Disabling the BoxCollider stops NGUI from delivering clicks to this icon. An object
		// without a collider is left unchanged.
		BoxCollider box = GetComponent<BoxCollider>();

		if (box == null)
		{
			return;
		}

		if (isHide)
		{
			box.enabled = false;
		}
		else
		{
			box.enabled = true;
		}
	}

	/// <summary>
	/// Shows no level.
	/// </summary>
	public void UpdateLevel()
	{
		UpdateLevel(Global.INVALID_VALUE);
	}

	public void UpdateLevel(int level, int maxLevel = -1)
    {
		skillLevel = level;
		skillMaxLevel = maxLevel;
        
        // Global.IsValidValue decides whether a maximum was passed. With level 5 and maxLevel 5
        // the max marker replaces the level label. With level 4 and maxLevel 5 the label shows.
        if (Global.IsInvalidValue(level))
        {
            uiLevel.gameObject.SetActive(false);
        }
        else
        {
            uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), level);

            if (Global.IsValidValue(skillMaxLevel) && level >= skillMaxLevel)
            {
                uiMaxLevel.SetActive(true);
                uiLevel.gameObject.SetActive(false);
            }
            else
            {
                uiMaxLevel.SetActive(false);
                uiLevel.gameObject.SetActive(true);
            }
        }
	}

	// 강화 가능한지 체크한다.
	public void UpdatePossibleLevelUP(bool possibleLevelup)
	{
		// The hint needs both the flag and a level below the stored maximum. Level 3 with maximum
		// 5 shows it, while the starting values -1 and -1 keep it hidden until UpdateLevel
		// supplies a maximum.
		if (possibleLevelup && skillLevel < skillMaxLevel)
		{
			uiCanLevelup.SetActive(true);
		}
		else
		{
			uiCanLevelup.SetActive(false);
		}
	}

	public void ClearIllust()
	{
		uiIllust.atlas = null;
	}

	private void OnClickIcon(GameObject go)
	{
		// The null check skips the call when no handler has subscribed.
		if (OnSkillIConClickEvent != null)
		{
			OnSkillIConClickEvent(this);
		}
	}
}
