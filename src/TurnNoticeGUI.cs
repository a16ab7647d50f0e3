/*
 * Shows a turn notice and closes it after a delay: 1.5 seconds for a turn number, 2 seconds for
 * the first-turn text.
 */
using UnityEngine;
using System.Collections;

public class TurnNoticeGUI : WindowGUI 
{
	[SerializeField] private UILabel uiDesc;
	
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
	
	#region ShowTurnNotice
	public void ShowTurnNotice(int turn)
	{
		// The turn number fills the string table pattern; for example, turn 3 goes into its {0}.
		uiDesc.text  = string.Format(StringTableManager.GetString(UIText.TurnNotice), turn);

		OpenWindow();
		StartCoroutine(HideWithWaitForSecond(1.5f));
	}
	public void ShowFirstTurnNotice(string firstTurnNotice)
	{
		uiDesc.text  = firstTurnNotice;
		
		OpenWindow();
		StartCoroutine(HideWithWaitForSecond(2f));
	}
	
	private IEnumerator HideWithWaitForSecond(float delay)
	{
		// Each call starts its own timer; earlier timers are not cancelled.
		yield return new WaitForSeconds(delay);
		CloseWindow();
	}
	#endregion
}
