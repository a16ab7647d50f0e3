/*
 * Shows an under-attack notice naming the defender and closes it after 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class UnderAttackNoticeGUI : WindowGUI 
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
	
	#region ShowNotice
	public void ShowNotice(string attackerName, string attackeeName)
	{
		// Only attackeeName is used in the text; attackerName does not appear in it.
		uiDesc.text  = string.Format(StringTableManager.GetString(UIText.DefenseUnderAttack), attackeeName);
		
		OpenWindow();
		StartCoroutine(HideWithWaitForSecond(2f));
	}

	private IEnumerator HideWithWaitForSecond(float delay)
	{
		yield return new WaitForSeconds(delay);
		CloseWindow();
	}
	#endregion
}
