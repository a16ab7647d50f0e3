/*
 * Shows the result of a potential upgrade, with one before value and several rolled after values,
 * each with its combat power, and lets the player keep one of them. A caller first passes the
 * creature, potential and slot index to UpdateDisplay. OnPotentialPopupEvent then fills the labels
 * from the shared ItemTransfromResultContainer result and highlights the strongest choice. The
 * select buttons open InputBreaker and send the choice through NetworkManager, or raise a tutorial
 * event instead. OnGameInventory finishes the flow when the inventory event comes back, sometimes
 * after a short stat-rise animation, and then raises ShowReady through EventGenerator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroInfoPotentialUPResultGUI : WindowGUI
{
	#region inspector property
	
	[SerializeField] private UILabel uiBeforePotentialValue;
	/// <summary>
	/// uiAfterPotentialValue, uiAfterCombat, uiButtonSelectAfter and uiStatRiseParent are all
	/// indexed by the same result index. Each therefore needs at least as many entries as the
	/// result has after values.
	/// </summary>
	[SerializeField] private UILabel[] uiAfterPotentialValue;
	[SerializeField] private UILabel uiBeforeCombat;
	[SerializeField] private UILabel[] uiAfterCombat;
	
	[SerializeField] private SpriteOnOff uiButtonSelectBefore;
	[SerializeField] public SpriteOnOff[] uiButtonSelectAfter;
	
	[SerializeField] private UIButton uiPotentialInfo;
	
	[SerializeField] private GameObject[] uiStatRiseParent;
	
	[SerializeField] private UILabel uiAfterPotentialTitle;
	[SerializeField] private UILabel uiBeforePotentialTitle;
	
	[SerializeField] private UILabel uiDesc;
	[SerializeField] private UILabel uiTitle;
	#endregion
	
	#region private member
	private InventoryCreatureData invenCreatureData = null;
	private PotentialData potentialData = null;
	
	/// <summary>
	/// Stays -1 until UpdateDisplay runs, and is only passed on to the prediction window as its
	/// slot index.
	/// </summary>
	private int potentialIndex = -1;
	
	/// <summary>
	/// Built lazily by the first UpdateDisplay call, one object per uiAfterPotentialValue entry,
	/// then reused by later calls and destroyed in OnDestroy.
	/// </summary>
	private List<StatRiseDirect> statRiseDirects = null;
	
	/// <summary>
	/// UpdateDisplay sets this to -1, meaning no after value is chosen. OnGameInventory treats a
	/// negative index as keeping the before value and skips the animation.
	/// </summary>
	private int selectIndex = 0;
	
	/// <summary>
	/// Set by OnPotentialPopupEvent, and decides which select request the buttons send.
	/// </summary>
	private PotentialPopupEventType currentEventType;
	#endregion
	
	#region system methods
	protected override void Awake()
	{
		uiTitle.text = StringTableManager.GetString( UIText.ComposePotential );
		uiButtonSelectBefore.SetLabel( StringTableManager.GetString( UIText.CommonSelectButton ) );
		
		for ( int i = 0 ; i < uiButtonSelectAfter.Length ; ++i )
		{
			uiButtonSelectAfter[i].SetLabel( StringTableManager.GetString( UIText.CommonSelectButton ) );
		}
		
		uiDesc.text = StringTableManager.GetString( UIText.PotentialUPSelect );
		
		uiBeforePotentialTitle.text = StringTableManager.GetString( UIText.BeforePotentialTitle );
		uiAfterPotentialTitle.text = StringTableManager.GetString( UIText.AfterPotentialTitle );
		
		UIEventListener.Get( uiButtonSelectBefore.gameObject ).onClick += OnSelectBeforePotentialButtonPressed;
		
		for ( int i = 0 ; i < uiButtonSelectAfter.Length ; ++i )
		{
			UIEventListener.Get( uiButtonSelectAfter[i].gameObject ).onClick += OnSelectAfterPotentialButtonPressed;
		}
		
		UIEventListener.Get ( uiPotentialInfo.gameObject ).onClick += OnPotentialInfoButtonPressed;
	}
	
	protected override void OnEnable()
	{
		// OnCloseButtonPressed serves as the back action while the window is enabled, and
		// OnDisable removes it again.
		InputController.instance.PushPopup( OnCloseButtonPressed, false );
	}
	
	protected override void OnDisable()
	{
		if ( InputController.instance != null )
			InputController.instance.RemoveAtPopupAction( OnCloseButtonPressed );
	}
	
	protected override void Start()
	{
	}
	
	protected override void OnDestroy()
	{
		if ( uiButtonSelectBefore != null )
			UIEventListener.Get( uiButtonSelectBefore.gameObject ).onClick -= OnSelectBeforePotentialButtonPressed;
		
		if ( uiButtonSelectAfter != null )
		{
			for ( int i = 0 ; i < uiButtonSelectAfter.Length ; ++i )
			{
				if ( uiButtonSelectAfter != null )
					UIEventListener.Get( uiButtonSelectAfter[i].gameObject ).onClick -= OnSelectAfterPotentialButtonPressed;
			}
		}
		
		if ( uiPotentialInfo != null )
			UIEventListener.Get( uiPotentialInfo.gameObject ).onClick -= OnPotentialInfoButtonPressed;
		
		// The StatRiseDirect objects were instantiated by UpdateDisplay, so they are destroyed
		// here along with the window.
		if ( statRiseDirects != null )
		{
			for ( int i = 0 ; i < statRiseDirects.Count ; ++i )
			{
				if ( statRiseDirects[i] != null )
				{
					UtilFunc.Destroy( statRiseDirects[i].gameObject );
				}
			}
		}
	}
	
	#endregion
	
	#region UI event handling
	
	public override bool OpenWindow()
	{
		// Removing the handler before adding it keeps OnGameInventory subscribed only once, even
		// when OpenWindow runs again without a CloseWindow in between.
		EventGenerator.instance.OnInventoryCreature -= OnGameInventory;
		EventGenerator.instance.OnInventoryCreature += OnGameInventory;
		
		return base.OpenWindow();
	}
	
	public override bool CloseWindow()
	{
		if ( EventGenerator.instance != null )
			EventGenerator.instance.OnInventoryCreature -= OnGameInventory;
		
		return base.CloseWindow();
	}
	
	#endregion
	
	#region model updateDisplay
	
	public void UpdateDisplay( InventoryCreatureData creatureData, PotentialData data, int index )
	{
		invenCreatureData = creatureData;
		potentialData = data;
		potentialIndex = index;
		
		// Resets the choice for every new result, so an index left from an earlier result cannot
		// drive the animation.
		selectIndex = -1;
		
		if ( statRiseDirects == null )
		{
			statRiseDirects = new List<StatRiseDirect>( );
			
			WidgetGUIPrefabs widget = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
			
			StatRiseDirect prefabStatRise = widget.statRiseDirect;
			
			for ( int i = 0 ; i < uiAfterPotentialValue.Length ; ++i )
			{
				StatRiseDirect statRiseDirect = GameObject.Instantiate( prefabStatRise ) as StatRiseDirect;
				
				// Each instance is placed under its matching uiStatRiseParent entry, which is why
				// that array must be as long as uiAfterPotentialValue.
				UtilFunc.SetTransform( statRiseDirect.gameObject, uiStatRiseParent[i].transform, prefabStatRise.transform );
				
				statRiseDirect.transform.localPosition = Vector3.zero;
				
				statRiseDirects.Add( statRiseDirect );
				
			}
		}
		
		// Clears the stats that ShowGradeResult and OnGameInventory add, so values from an earlier
		// display are gone.
		for ( int i = 0 ; i < statRiseDirects.Count ; ++i )
		{
			statRiseDirects[i].InitBefore( );
			statRiseDirects[i].InitAfter( );
			
		}
		
	}

	
	private void ShowGradeResult( )
	{
		CreatureUpgradeResult creatureUpgradeResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;
		
		string potentialString = StringTableManager.GetPotentialString( creatureUpgradeResult.beforePotential );
		uiBeforePotentialValue.text = potentialString;
		
		// Tracks the highest combat power among the before value and all after values. For
		// example, a before value of 100 and after values of 90, 120 and 120 give 120.
		int maxCombat = -1;
		
		int combatPower = creatureUpgradeResult.beforeCombatPower;
		
		if ( maxCombat < combatPower )
			maxCombat = combatPower;
		
		uiBeforeCombat.text = GameRule.instance.GetCombatString( HeroStatType.CombatPower, combatPower ,false , false, CombatPowerSignType.None, false, CombatPowerSignType.None);
		
		// afterPotentials, uiAfterPotentialValue, uiAfterCombat and statRiseDirects are read at
		// the same index i as afterCombatPower.
		for ( int i = 0 ; i < creatureUpgradeResult.afterCombatPower.Count ; ++i )
		{
			string afterPotentialString = StringTableManager.GetPotentialString( creatureUpgradeResult.afterPotentials[i] );
			uiAfterPotentialValue[i].text = afterPotentialString;
			
			int afterCombatPower = creatureUpgradeResult.afterCombatPower[i];
			
			if ( maxCombat < afterCombatPower )
				maxCombat = afterCombatPower;
			
			// Loads the before and after powers into the animator for this index. OnGameInventory
			// later adds the chosen after power again before checking canPlay.
			statRiseDirects[i].AddBeforeStat( HeroStatType.CombatPower, combatPower );
			statRiseDirects[i].AddAfterStat( HeroStatType.CombatPower, afterCombatPower );
			
			bool isEquals = combatPower == afterCombatPower ? true : false; 
			// Both signs come from the same comparison: Win when the after power is higher than
			// the before power, Lose when it is lower, and Equal when they match.
			CombatPowerSignType before = ( combatPower == afterCombatPower ) ? CombatPowerSignType.Equal : ( combatPower < afterCombatPower ) ? CombatPowerSignType.Win : CombatPowerSignType.Lose;
			CombatPowerSignType after = ( combatPower == afterCombatPower ) ? CombatPowerSignType.Equal : ( combatPower < afterCombatPower ) ? CombatPowerSignType.Win : CombatPowerSignType.Lose;
			
			uiAfterCombat[i].text = GameRule.instance.GetCombatString( HeroStatType.CombatPower, afterCombatPower, false, !isEquals,before,true,after);
		}
		
        
        // With the numbers above (before 100, max 120), the before button turns off and the
        // buttons for both 120 results turn on. On a tie with the before value, several buttons
        // can be on at once.
        if (maxCombat <= combatPower)
		    uiButtonSelectBefore.state = ButtonState.On;
		else
			uiButtonSelectBefore.state = ButtonState.Off;
		
		for ( int i = 0 ; i < creatureUpgradeResult.afterCombatPower.Count ; ++i )
		{
			int afterCombatPower = creatureUpgradeResult.afterCombatPower[i];
			
			if ( maxCombat == afterCombatPower )
				uiButtonSelectAfter[i].state = ButtonState.On;
			else
				uiButtonSelectAfter[i].state = ButtonState.Off;
		}
		
		// The result is now drawn, so the compose effect ends and the InputBreaker window is
		// closed.
		GUIManager.instance.composeDirectManager.EndCompose( );
		GUIManager.instance.CloseWindow( WindowType.InputBreaker );
	}
	
	#endregion
	
	#region popup event
	
	public void OnPotentialPopupEvent( PotentialPopupEventType type )
	{
		switch ( type )
		{
		case PotentialPopupEventType.ResultGrade1Show:
			
			currentEventType = PotentialPopupEventType.ResultGrade1Show;
			
			ShowGradeResult( ); 
			
			break;
		case PotentialPopupEventType.ResultGrade10Show:
			
			currentEventType = PotentialPopupEventType.ResultGrade10Show;
			
			ShowGradeResult( );
			
			break;
		// Any other event type clears currentEventType without redrawing, so the select buttons
		// send no request for it.
		default:
			currentEventType = PotentialPopupEventType.None;
			
			break;
		}
	}
	
	/// <summary>
	/// Used as the back action. Instead of closing right away, it asks for confirmation, and OK
	/// keeps the before value.
	/// </summary>
	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		
		MessageBoxData messageBoxData = new MessageBoxData( );
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        messageBoxData.messageText = StringTableManager.GetString( ClientMessage.CannonClosePotentialSelectPopup );
		messageBoxData.OnResultHandler += OnConfirmApplyBeforePotential;
        MessageBoxManager.instance.RequestOpen( ref messageBoxData );
	}


	void OnConfirmApplyBeforePotential( MessageBoxResult result)
	{
		if ( result.resultType == MessageBoxResultType.OK ) 
		{
			// A null GameObject marks the call as coming from the dialog, so
			// OnSelectBeforePotentialButtonPressed plays no touch sound.
			OnSelectBeforePotentialButtonPressed(null);

		}
		else
		{			
			// On cancel, OnCloseButtonPressed is pushed again, so a later back press opens the
			// confirmation once more.
			InputController.instance.PushPopup( OnCloseButtonPressed, false );
		}
	}

	private void OnSelectAfterPotentialButtonPressed(GameObject go)
	{
		GUIManager.instance.OpenWindow( WindowType.InputBreaker );
		
		// Finds which after button was clicked. If no button matches, selectIndex keeps its
		// earlier value.
		for ( int i = 0 ; i < uiButtonSelectAfter.Length ; ++i )
		{
			if ( uiButtonSelectAfter[i].gameObject == go )
			{
				selectIndex = i;
				break;
			}
		}
		
		// During the potential tutorial no request is sent. The select event is raised through
		// EventGenerator instead.
		if ( TutorialManager.instance.curTutorialState == TutorialNumbering.Potential )
		{
			EventGenerator.instance.UpdateInventoryCreature( CreatureInventoryEventType.PotentialUpgradeSelect, -1, true );
		}
		else
		{
			SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
			
			if ( currentEventType == PotentialPopupEventType.ResultGrade1Show )
			{
				// If sending fails, InputBreaker is closed here, because no inventory event will
				// arrive to close it.
				if ( NetworkManager.instance.SendSelectPotentialGradeUPCreature( invenCreatureData.instanceId, potentialData.instanceID ) == false )
				{
					GUIManager.instance.CloseWindow( WindowType.InputBreaker );
				}
			}
			else if ( currentEventType == PotentialPopupEventType.ResultGrade10Show )
			{
				CreatureUpgradeResult creatureUpgradeResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;
				
				// The ten-roll request carries the chosen index. The before button sends the same
				// request with -1.
				if ( NetworkManager.instance.SendSelectPotentialGradeUP10Creature( invenCreatureData.instanceId, creatureUpgradeResult.beforePotential.instanceID, creatureUpgradeResult.potentialMulitiID, selectIndex ) == false )
				{
					GUIManager.instance.CloseWindow( WindowType.InputBreaker );
				}
			}
		}
	}
	
	IEnumerator StatRiseAndUpdateDisplay()
	{
		
		statRiseDirects[selectIndex].Play( StatRiseType.CombatPowerPlus );
		
		// Waits 0.7 seconds so the animation can play before input is released and ShowReady is
		// raised.
		yield return new WaitForSeconds( 0.7f );
		
		GUIManager.instance.CloseWindow( WindowType.InputBreaker );
		
		EventGenerator.instance.UpdatePotentailPopupEvent( PotentialPopupEventType.ShowReady );
	}
	
	
	
	private void OnSelectBeforePotentialButtonPressed(GameObject go)
	{
		GUIManager.instance.OpenWindow( WindowType.InputBreaker );
		
		if ( go != null )	// 값이 없을 경우 취소 상태가 됨.. 결합했을때 튕어서 확인..
			SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		
		// Only the ten-roll result asks the server to keep the before value. The single-roll
		// result just closes and raises ShowReady without any request.
		if ( currentEventType == PotentialPopupEventType.ResultGrade10Show )
		{
			CreatureUpgradeResult creatureUpgradeResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;
			
			if ( NetworkManager.instance.SendSelectPotentialGradeUP10Creature( invenCreatureData.instanceId, creatureUpgradeResult.beforePotential.instanceID, creatureUpgradeResult.potentialMulitiID, -1 ) == false )
			{
				GUIManager.instance.CloseWindow( WindowType.InputBreaker );
			}
		}
		else
		{
			GUIManager.instance.CloseWindow( WindowType.InputBreaker );
			
			EventGenerator.instance.UpdatePotentailPopupEvent( PotentialPopupEventType.ShowReady );
			
		}
		
	}
	
	/// <summary>
	/// Handles the server's answer to the select requests. Events for any creature instance are
	/// handled, because instanceID is not checked.
	/// </summary>
	private void OnGameInventory( CreatureInventoryEventType invenEvent, long instanceID, bool isSuccess )
	{
		if ( invenEvent == CreatureInventoryEventType.PotentialUpgradeRollback )
		{
			GUIManager.instance.CloseWindow( WindowType.InputBreaker );
			
			EventGenerator.instance.UpdatePotentailPopupEvent( PotentialPopupEventType.ShowReady );
			
			return;
		}
		
		if ( invenEvent == CreatureInventoryEventType.PotentialUpgradeSelect )
		{
			
			CreatureUpgradeResult creatureUpgradeResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;
			
			// A negative index means the before value was kept, so the flow finishes without
			// playing an animation.
			if ( selectIndex < 0 )
			{
				GUIManager.instance.CloseWindow( WindowType.InputBreaker );
				
				EventGenerator.instance.UpdatePotentailPopupEvent( PotentialPopupEventType.ShowReady );
				
				return;
			}
			
			int afterCombatPower = creatureUpgradeResult.afterCombatPower[selectIndex];
			
			statRiseDirects[selectIndex].AddAfterStat( HeroStatType.CombatPower, afterCombatPower );
			
			// Plays the rise only when the animator reports it can. Otherwise the flow finishes at
			// once.
			if ( statRiseDirects[selectIndex].canPlay( ) )
			{
				StartCoroutine( StatRiseAndUpdateDisplay( ) );
				
			}
			else
			{
				GUIManager.instance.CloseWindow( WindowType.InputBreaker );
				
				EventGenerator.instance.UpdatePotentailPopupEvent( PotentialPopupEventType.ShowReady );
			}
		}
		else if ( invenEvent == CreatureInventoryEventType.PotentialFailUpgrade )
		{
			// A failed upgrade only releases input and raises no ShowReady.
			GUIManager.instance.CloseWindow( WindowType.InputBreaker );
		}

	}
	#endregion
	
	private void OnPotentialInfoButtonPressed( GameObject go )
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		
		// The prediction window is first created through a GUI event and then fetched from
		// GUIManager, so it exists before SetPotentialSlot is called.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfoPotentialPrediction);
		PotentialPredictionGUI heroInfoPotentialPredictionGUI = GUIManager.instance.GetWindow(WindowType.HeroInfoPotentialPrediction) as PotentialPredictionGUI;
		heroInfoPotentialPredictionGUI.SetPotentialSlot( potentialData.potentialPhase, potentialIndex );
		
		heroInfoPotentialPredictionGUI.OpenWindow( );
	}
}
