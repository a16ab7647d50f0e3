/*
 * Shows a lord skill name and closes the window 1.3 seconds later through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class LordSkillTitleGUI : WindowGUI 
{
	// 技名
	[SerializeField] private UILabel uiLordSkillName;//技能名稱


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
	
	#region ShowLordSkillTitle
	/// <summary>
	/// Shows the leader skill title.
	/// </summary>
	public void ShowLordSkillTitle(string name)
	{
		uiLordSkillName.text = name;
		OpenWindow();
		StartCoroutine(OnComplete());
	}
	
	/// <summary>
	/// Each call starts its own timer and none is cancelled, so an earlier timer can close a title
	/// that was shown later.
	/// </summary>
	private IEnumerator OnComplete()
	{
		yield return new WaitForSeconds(1.3f);
		CloseWindow();
	}
	#endregion
}
