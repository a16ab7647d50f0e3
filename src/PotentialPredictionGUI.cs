/*
 * Lists, for one potential slot and phase, each potential type that can roll there together with
 * the range of power it can roll with. SetPotentialSlot scans every PotentialTableManager row and
 * keeps those whose weight for that slot and phase is above zero. Rows of the same potential type
 * are merged into one min-max entry in predictionList, and each entry becomes one formatted line
 * in uiTextList. OpenWindow and CloseWindow add and remove OnClickOK as the back action, and the
 * OK button closes the window through GUIManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class PotentialPredictionGUI : WindowGUI
{
	#region inspector property
	
	[SerializeField] private UILabel				explainLabel		=	null;
	[SerializeField] private UIButton				OKButton			=	null;
	
	[SerializeField] private UITextList				uiTextList			=	null;
	
	[SerializeField] private UILabel				uiPopupTitle		=	null;
	#endregion
	
	#region private member
	/// <summary>
	/// Rebuilt on every SetPotentialSlot call. It holds at most one entry per potential type, in
	/// the order each type first appears in the table.
	/// </summary>
	private List<PotentialPrediction>	predictionList	=	new List<PotentialPrediction>();
	
	/// <summary>
	/// One row of the prediction list. The constructor sets only the type and display type, and
	/// SaveMinMaxPotentialValue fills in the range.
	/// </summary>
	public class PotentialPrediction
	{
		public PotentialType		potentialType;
		public float				minValue;
		public float				maxValue;
		public string				displayMessage;
		public StatDisplayType		statDisplayType;
		
        public PotentialPrediction( PotentialType type, StatDisplayType displayType )
        {
			potentialType = type;
            statDisplayType = displayType;
        }
	}
	#endregion
	
	#region unity engine methods
	protected override void OnEnable()
	{
		// The click handler is added on every enable and removed on every disable, so it stays
		// registered only once.
		UIEventListener.Get( OKButton.gameObject ).onClick += OnClickOK;
		
		uiTextList.scrollValue = 0;
	}
	
	protected override void OnDisable()
	{
		if ( OKButton != null )
			UIEventListener.Get( OKButton.gameObject ).onClick -= OnClickOK;
	}
	
	protected override void Start()
    {
		OKButton.titleText = StringTableManager.GetString( UIText.OK );

		base.Start();
    }
	#endregion
	
	#region UI event handling
	public override bool OpenWindow()
	{
		// Makes a back press act like the OK button while the window is open. CloseWindow removes
		// this action again.
		InputController.instance.PushPopup( OnClickOK, false );
		
		return base.OpenWindow();
	}
	
	public override bool CloseWindow()
	{
		InputController.instance.RemoveAtPopupAction( OnClickOK );
		return base.CloseWindow();
	}
	#endregion
	
	#region model updateDisplay
	/// <summary>
	/// potentialIndex is a zero-based slot index from 0 to 4, and potentialPhase runs from 1 to 3.
	/// Other combinations produce an empty list.
	/// </summary>
	public void SetPotentialSlot( int potentialPhase, int potentialIndex )
	{

		string	kkk		=	string.Format( "{0} {1}" ,
					StringTableManager.GetStringindex( potentialIndex ) ,
					StringTableManager.GetString( UIText.CommonPotential ) );

		uiPopupTitle.text	=	kkk;

		// For any phase other than 1, 2 or 3, explainLabel keeps whatever text it had before.
		switch( potentialPhase )
		{
		case 1:
			explainLabel.text = StringTableManager.GetString( ClientMessage.CannotGenerationFirstPotential );
			break;
		case 2:
			explainLabel.text = StringTableManager.GetString( ClientMessage.CannotGenerationSecondPotential );
			break;
		case 3:
			explainLabel.text = StringTableManager.GetString( ClientMessage.CannotGenerationThirdPotential );
			break;
		default:
			break;
		}

		
		// Both lists are cleared first, so repeated calls do not pile up lines from earlier slots.
		predictionList.Clear( );
		uiTextList.Clear( );
		
		foreach( PotentialTable data in PotentialTableManager.instance.data )
		{
			// The weight column is named by slot number (potentialIndex + 1) and phase. For
			// example, index 2 with phase 3 reads slot3Weight3.
			if( potentialIndex == 0 && potentialPhase == 1 )
			{
				TryMinMaxPotentialValue( data.slot1Weight1, data );
			}
			else if( potentialIndex == 0 && potentialPhase == 2 )
			{
				TryMinMaxPotentialValue( data.slot1Weight2, data );
			}
			else if( potentialIndex == 0 && potentialPhase == 3 )
			{
				TryMinMaxPotentialValue( data.slot1Weight3, data );
			}
			else if( potentialIndex == 1 && potentialPhase == 1 )
			{
				TryMinMaxPotentialValue( data.slot2Weight1, data );
			}
			else if( potentialIndex == 1 && potentialPhase == 2 )
			{
				TryMinMaxPotentialValue( data.slot2Weight2, data );
			}
			else if( potentialIndex == 1 && potentialPhase == 3 )
			{
				TryMinMaxPotentialValue( data.slot2Weight3, data );
			}
			else if( potentialIndex == 2 && potentialPhase == 1 )
			{
				TryMinMaxPotentialValue( data.slot3Weight1, data );
			}
			else if( potentialIndex == 2 && potentialPhase == 2 )
			{
				TryMinMaxPotentialValue( data.slot3Weight2, data );
			}
			else if( potentialIndex == 2 && potentialPhase == 3 )
			{
				TryMinMaxPotentialValue( data.slot3Weight3, data );
			}
			else if( potentialIndex == 3 && potentialPhase == 1 )
			{
				TryMinMaxPotentialValue( data.slot4Weight1, data );
			}
			else if( potentialIndex == 3 && potentialPhase == 2 )
			{
				TryMinMaxPotentialValue( data.slot4Weight2, data );
			}
			else if( potentialIndex == 3 && potentialPhase == 3 )
			{
				TryMinMaxPotentialValue( data.slot4Weight3, data );
			}
			else if( potentialIndex == 4 && potentialPhase == 1 )
			{
				TryMinMaxPotentialValue( data.slot5Weight1, data );
			}
			else if( potentialIndex == 4 && potentialPhase == 2 )
			{
				TryMinMaxPotentialValue( data.slot5Weight2, data );
			}
			else if( potentialIndex == 4 && potentialPhase == 3 )
			{
				TryMinMaxPotentialValue( data.slot5Weight3, data );
			}
			else
			{
				continue;
			}
			
		}
		
		foreach( PotentialPrediction prediction in predictionList )
		{
			prediction.displayMessage = StringTableManager.GetPotentialPredictionString( prediction.potentialType, prediction.statDisplayType, prediction.minValue, prediction.maxValue );
			
			uiTextList.Add( prediction.displayMessage );
		}
		
		uiTextList.scrollValue = 0;
		
	}
	
	private void TryMinMaxPotentialValue( int weightValue, PotentialTable potentialTable )
	{
		// A weight of zero or less means this row cannot roll in the slot, so it is left out of
		// the prediction.
		if ( weightValue > 0 )
		{
			SaveMinMaxPotentialValue( ( PotentialType )potentialTable.potentialtype, ( StatDisplayType )potentialTable.valueType, potentialTable.potentialpower );
		}	
	}
	
	/// <summary>
	/// Widens the range of an existing entry for the type, or adds a new entry. For example, powers
	/// 5, 3 and 8 of the same type give first 5 to 5, then 3 to 5, then 3 to 8.
	/// </summary>
	private void SaveMinMaxPotentialValue( PotentialType potentialType, StatDisplayType displayType, float potentialPower )
	{
		foreach ( PotentialPrediction preiction in predictionList )
		{
			if ( preiction.potentialType != potentialType )
				continue;
			
			// else-if is enough here, because min never exceeds max, so a single value cannot be
			// both below min and above max.
			if ( preiction.minValue > potentialPower )
			{
				preiction.minValue = potentialPower;
			}
			else if ( preiction.maxValue < potentialPower )
			{
				preiction.maxValue = potentialPower;	
			}
			
			return;
		}
		
		// The first row of a type creates the entry, and that row's display type is the one used
		// for the whole line.
		PotentialPrediction potentialPrediction = new PotentialPrediction( potentialType, displayType );
		potentialPrediction.minValue			= potentialPower;
		potentialPrediction.maxValue			= potentialPower;
		
		predictionList.Add( potentialPrediction );
	}

	#endregion
	
	#region event method
	public void OnClickOK( GameObject go )
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );

		GUIManager.instance.CloseWindow( WindowType.HeroInfoPotentialPrediction );
	}
	#endregion

}
