/*
 * Coordinates the expedition start animation. ShowStart plays the start sound, swaps the organizer
 * window for the expedition window, stores the expedition index, hides the second stage and runs
 * the first stage. When either stage finishes, OnDirectionComplete is raised.
 */
using UnityEngine;

public class ExpeditionStartGUI : MonoBehaviour 
{
	[SerializeField]
	private ExpeditionStartFirstDirectionGUI	firstDirectionParent;

	[SerializeField]
	private ExpeditionStartSecondDirectionGUI	secondDirectionParent;

	private byte	expeditionIndex;

	public delegate void DelegateDirectionComplete();
	
	public event DelegateDirectionComplete OnDirectionComplete;

	/// <summary>
	/// Removes the stage handlers added in ShowStart, so stages that outlive this object do not
	/// call back into it.
	/// </summary>
	private void OnDestroy()
	{
		if(firstDirectionParent != null)
		{
			firstDirectionParent.OnDirectionFinish -= OnCompleteFirstDirection;
		}

		if(secondDirectionParent != null)
		{
			secondDirectionParent.OnDirectionFinish -= OnCompleteSecondDirection;
		}
	}

	public void ShowStart( byte expeditionIndex )
	{
		SoundManager.PlaySFX(UISoundType.ExpeditionStart, this.gameObject);

		GUIManager.instance.CloseWindow( WindowType.ExpedetionOrganizer );
		GUIManager.instance.OpenWindow( WindowType.Expedetion );

		this.expeditionIndex = expeditionIndex;

		gameObject.SetActive( true );
		
		secondDirectionParent.gameObject.SetActive( false );
		
		// Handlers are removed before being added on every ShowStart, so each
		// finished animation raises OnDirectionComplete once.
		firstDirectionParent.OnDirectionFinish	-= OnCompleteFirstDirection;
		secondDirectionParent.OnDirectionFinish	-= OnCompleteSecondDirection;
		firstDirectionParent.OnDirectionFinish	+= OnCompleteFirstDirection;
		secondDirectionParent.OnDirectionFinish	+= OnCompleteSecondDirection;
		
		firstDirectionParent.ShowStart(this.expeditionIndex);
	}

	private void OnCompleteFirstDirection()
	{
		// Only the first stage is started here, so this handler normally raises
		// OnDirectionComplete. It does nothing when no listener is attached.
		if(OnDirectionComplete != null) 
		{
			OnDirectionComplete( );
		} 
	}

	private void OnCompleteSecondDirection()
	{
		if(OnDirectionComplete != null) 
		{
			OnDirectionComplete( );
		} 
	}
}
