/*
 * Shows the PVP first-turn selection popup and keeps the event running until the popup reports
 * isAllCompleted. ExecuteAction creates the window through EventGenerator and fetches it from
 * GUIManager. It then reparents the window under the UI camera's first child and resets its local
 * transform before InitData. DoComplete closes and destroys the window, and skipping runs the same
 * teardown.
 */
using UnityEngine;

public class PVPSelectFirstTurnPopupAction : EventAction
{
	private	PVPSelectFirstTurnPopup	pvpSelectFirstTurnPopup;

	public PVPSelectFirstTurnPopupAction() : base() {}

	public override void ExecuteAction()
	{
		base.ExecuteAction();

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVPSelectFirstTurn);

		pvpSelectFirstTurnPopup	= GUIManager.instance.GetWindow(WindowType.PVPSelectFirstTurn) as PVPSelectFirstTurnPopup;
		pvpSelectFirstTurnPopup.OpenWindow();

		Transform popupTrans    = pvpSelectFirstTurnPopup.gameObject.transform;
		popupTrans.parent       = GUIManager.uiCamera.transform.GetChild(0).transform;
		popupTrans.localPosition = Vector3.zero;
		popupTrans.localScale   = Vector3.one;

		pvpSelectFirstTurnPopup.InitData();
	}

	protected	override void	UpdateAction()		{}
	protected	override bool	IsCompletable()
	{
		// A null popup counts as finished, so the action completes instead of waiting.
		if (pvpSelectFirstTurnPopup == null)			return true;

		if (pvpSelectFirstTurnPopup.isAllCompleted)		return true;

		return (false);
	}

	protected	override void	DoComplete()
	{
		if (pvpSelectFirstTurnPopup == null)			return;

		pvpSelectFirstTurnPopup.CloseWindow();

		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.PVPSelectFirstTurn);
	}

	public override void	OnSkipEventScript()
	{
		DoComplete();
	}

}
