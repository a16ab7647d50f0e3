/*
 * Shows a skill tile occupation banner and writes the same title and description into all three
 * label pairs. When the effect is applied, the play group is hidden and the state shows the side.
 * Otherwise the state is None and the play group's tween is played. HideSkillTileOccupy closes the
 * window 1.5 seconds later, unless the battle is exiting.
 */
using UnityEngine;
using System.Collections;

public class SkillTileOccupyGUI : WindowGUI 
{
	[SerializeField] private GameObject uiPlayGroup;
	[SerializeField] private SpriteOnOff uiCampGroup;
	[SerializeField] private UILabel[] uiTitle = new UILabel[3];
	[SerializeField] private UILabel[] uiDesc = new UILabel[3];
	
	#region Unity Function
	protected override void Awake()
	{
	}
	protected override void OnEnable()
	{
	}
	protected override void OnDisable()
	{
	}
	protected override void Start ()
	{
	}
	protected override void OnDestroy()
	{
	}
	#endregion
	
	#region ShowSkillTileOccupy
	public void ShowSkillTileOccupy(string title, string desc, bool isPlayer, bool isApply)
	{
		// uiDesc is indexed with uiTitle's length, so it needs at least as many labels as uiTitle.
		for (int index = 0; index < uiTitle.Length; ++index)
		{
			uiTitle[index].text = title;
			uiDesc[index].text  = desc;
		}

		if (isApply == true)
		{
			uiPlayGroup.gameObject.SetActive(false);
			if (isPlayer == true)
			{
				uiCampGroup.state = ButtonState.On;
			}
			else
			{
				uiCampGroup.state = ButtonState.Off;
			}
			
			OpenWindow();
		}
		else
		{
			uiCampGroup.state = ButtonState.None;
			OpenWindow();
			AnimationUtil.PlayTween(uiPlayGroup.gameObject, true, 0, true);
		}
	}
	#endregion
	
	#region HideSkillTileOccupy
	public void HideSkillTileOccupy()
	{
		// While the battle is exiting, no close is scheduled and the window is left as it is.
		if (GameStage.instance.IsBattleExitState == false)
		{
			StartCoroutine(HideWithWaitForSecond());
		}
	}
	
	private IEnumerator HideWithWaitForSecond()
	{
		yield return new WaitForSeconds(1.5f);
		CloseWindow();
	}
	#endregion
}
