/*
 * Lets the player spend manastone to level up one potential slot of a creature, and shows how far
 * the slot has progressed toward the next phase. SetPotentialData stores the creature, potential
 * and slot index. It then fills the explanation, the current and next phase labels, a ten-step
 * level slider and the manastone cost from PotentialUpgradeTable. The level-up button checks that
 * cost against the lord user's manastone and sends SendUpgradePotentialSlot. The answer comes back
 * as an UpgradePotentialSlot inventory event, which OnGameInventory handles with a sound, a slider
 * effect and a refresh, or by closing when the stored phase is 3.
 */
using UnityEngine;

public class PotentialSlotUpgradeGUI : WindowGUI
{
	#region inspector property
	
	[SerializeField] private	UILabel				titleLabel				=	null;
	[SerializeField] private	UILabel				explainLabel			=	null;
	[SerializeField] private	UILabel				phaseLabel1				=	null;
	[SerializeField] private	UILabel				phaseLabel2				=	null;
	[SerializeField] private	UILabel				costManastoneLabel		=	null;
	[SerializeField] private	UISlider			levelSlider				=	null;
	[SerializeField] private	UISprite			levelSliderSprite		=	null;
	[SerializeField] private	SpriteOnOff			levelButton				=	null;
	[SerializeField] private	UIButton			predictionButton		=	null;
	[SerializeField] private	UIButton			exitButton				=	null;
	#endregion
	
	#region private member
	private		InventoryCreatureData			invenCreature			=	null;
	private		PotentialData					potentialData			=	null;
	
	/// <summary>
	/// Only one level effect is kept at a time. It is destroyed before a new one is made, and again
	/// on disable and destroy.
	/// </summary>
	private		GameObject						levelEffect				=	null;
	
	private		int								potentialIndex			=	-1;
	#endregion
	
	#region system methods
	protected override void Awake()
	{
		
		titleLabel.text				=	StringTableManager.GetString( UIText.PotentialSlotLevelUp );
		levelButton.SetLabel( StringTableManager.GetString( UIText.PotentialSlotLevelUpButton ) );
		
		// Subscribed for the window's whole lifetime, not just while it is shown. OnDestroy
		// removes it, and OnGameInventory filters the events by type and creature.
		EventGenerator.instance.OnInventoryCreature	+=	OnGameInventory;
	}
	
	protected override void OnEnable()
	{
		// The button handlers are added on every enable, and OnDisable removes them.
		UIEventListener.Get( exitButton.gameObject ).onClick			+=	OnClickExit;
		UIEventListener.Get( predictionButton.gameObject ).onClick	+=	OnClickPrediction;
		UIEventListener.Get( levelButton.gameObject ).onClick			+=	OnClickLevelUp;
    }
	
	protected override void OnDisable()
	{
		if ( exitButton != null )
		{
			UIEventListener.Get( exitButton.gameObject ).onClick -= OnClickExit;
		}
		
		if ( predictionButton != null )
		{
			UIEventListener.Get( predictionButton.gameObject ).onClick -= OnClickPrediction;
		}
		
		if ( levelButton != null )
		{
			UIEventListener.Get( levelButton.gameObject ).onClick -= OnClickLevelUp;
		}
		
		if( levelEffect != null )
		{
			Destroy( levelEffect );
		}
	}
	
	protected override void OnDestroy()
	{
		if ( EventGenerator.instance != null )
		{
			EventGenerator.instance.OnInventoryCreature -= OnGameInventory;
		}
		
		
		if( levelEffect != null )
		{
			Destroy( levelEffect );
		}
	}
	
	#endregion
	
	#region UI event handling
	public override bool OpenWindow( )
	{
		InputController.instance.PushPopup( OnClickExit, false );
		
		return base.OpenWindow( );
	}
	
	public override bool CloseWindow( )
	{
		InputController.instance.RemoveAtPopupAction( OnClickExit );
		
		return base.CloseWindow( );
	}
	#endregion
	
	#region model updateDisplay
	public void SetPotentialData(InventoryCreatureData inventoryCreature, PotentialData potential, int index)
	{
		potentialData			=	potential;
		invenCreature			=	inventoryCreature;
		potentialIndex			=	index;
		
		string	explainDesc = string.Empty;
		// potentialData.number picks one of five explanation texts, each filled with the next
		// phase. For any other number the first line stays empty.
		switch(potentialData.number)
		{
		case 1:
			explainDesc		=	string.Format( StringTableManager.GetString( ClientMessage.UpgradePotentialSlot1Explain ), potentialData.potentialPhase + 1 );
			break;
		case 2:
			explainDesc		=	string.Format( StringTableManager.GetString( ClientMessage.UpgradePotentialSlot2Explain ), potentialData.potentialPhase + 1 );
			break;
		case 3:
			explainDesc		=	string.Format( StringTableManager.GetString( ClientMessage.UpgradePotentialSlot3Explain ), potentialData.potentialPhase + 1 );
			break;
		case 4:
			explainDesc		=	string.Format( StringTableManager.GetString( ClientMessage.UpgradePotentialSlot4Explain ), potentialData.potentialPhase + 1 );
			break;
		case 5:
			explainDesc		=	string.Format( StringTableManager.GetString( ClientMessage.UpgradePotentialSlot5Explain ), potentialData.potentialPhase + 1 );
			break;				
		}
		
		explainDesc		+=	"\n";
		explainDesc		+=	StringTableManager.GetString( ClientMessage.UpgradePotentialSlotExplain2);
		
		explainLabel.text			=	explainDesc;
		phaseLabel1.text			=	string.Format( StringTableManager.GetString( UIText.PotentialSlotPhase ), potentialData.potentialPhase );
		phaseLabel2.text			=	string.Format( StringTableManager.GetString( UIText.PotentialSlotPhase ), potentialData.potentialPhase + 1 );
		// The level maps onto ten slider steps. For example, level 4 gives 0.4, and level 10 fills
		// the bar.
		levelSlider.value			=	potentialData.potentialLevel / 10.0f;
		
		// The cost is looked up by key 0 and the current phase, the same lookup OnClickLevelUp
		// uses, so the shown cost matches the one checked.
		PotentialUpgradeTable	table	=	PotentialUpgradeTableManager.GetDataWithValue( 0, potentialData.potentialPhase );
		
		costManastoneLabel.text		=	string.Format( "{0}", table.manastone );
	}
	#endregion
	
	#region event method
	public void OnClickExit( GameObject go )
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );
		CloseWindow( );
	}
	
	void OnClickPrediction( GameObject go )
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfoPotentialPrediction);
		PotentialPredictionGUI heroInfoPotentialPredictionGUI = GUIManager.instance.GetWindow(WindowType.HeroInfoPotentialPrediction) as PotentialPredictionGUI;
		heroInfoPotentialPredictionGUI.SetPotentialSlot( potentialData.potentialPhase,potentialIndex );
		heroInfoPotentialPredictionGUI.OpenWindow( );
	}
	
	void OnClickLevelUp( GameObject go )
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		
		// While the tutorial holds a server reward, the tutorial plays the level-up itself and no
		// request is sent.
		if( TutorialManager.instance.serverReward != null )
		{
			TutorialManager.instance.DirectionPotentialSlotLevelUp();
			return;
		}
		
		PotentialUpgradeTable	table	=	PotentialUpgradeTableManager.GetDataWithValue( 0, potentialData.potentialPhase );
		
		// Only a cost strictly above the user's manastone is refused, so an exact balance is
		// enough.
		if( table.manastone > LordUserManager.instance.lordUser.manaStone )
		{
			AlarmManager.instance.AlarmClientMessage( StringTableManager.GetString( ErrorCodes.ERROR_NOT_ENOUGH_MANASTONE ), null, false );
			return;
		}
		
		NetworkManager.instance.SendUpgradePotentialSlot( invenCreature.instanceId, potentialData.instanceID );
	}

	private void OnGameInventory( CreatureInventoryEventType invenEvent, long instanceID, bool isSuccess )
	{
		// Other inventory events are ignored. When a creature is set, events for other creature
		// instances are ignored too.
		if ( invenEvent != CreatureInventoryEventType.UpgradePotentialSlot )
			return;
		
		if( invenCreature != null )
		{
			if ( invenCreature.instanceId != instanceID )
				return;
		}
		
		SoundManager.PlaySFX( UISoundType.PotentailSlotUpgrade, gameObject );

		// When the stored phase is 3, the window closes without a slider effect or refresh.
		if( potentialData.potentialPhase == 3 )
		{
			CloseWindow();
			return;			
		}
		
		// Level 1 gets no slider effect. Every other level places the effect over its step on the
		// bar.
		if( potentialData.potentialLevel != 1 )
		{	
			float	offSet	=	levelSliderSprite.width / 10.0f;
			
			if( levelEffect != null )
			{
				Destroy( levelEffect );
			}
			
			
			levelEffect 	=	EffectManager.PlayUIEffect( EffectId.PotentailSlotGradeUp, gameObject, true, true ) as GameObject;
	    
		    if(levelEffect != null)
		    {
			    // The effect is moved under the slider's parent, so its local position uses the
			    // same frame as the slider sprite.
			    levelEffect.transform.parent		=	levelSliderSprite.transform.parent;
			    
			    Vector3	kkk		=	levelSliderSprite.transform.localPosition;
				
				// Moves the effect to the centre of the level's tenth of the bar. For example, a
				// width of 200 gives a step of 20, and level 3 adds 20 × 3 − 10 = 50.
				kkk.x				+=	offSet * potentialData.potentialLevel - ( offSet / 2.0f );
			    
			    levelEffect.transform.localPosition	=	kkk;
			    levelEffect.gameObject.SetActive(true);
		    }
		}
	    
	    // Re-runs SetPotentialData with the stored objects, so the labels, slider and cost show
	    // their current fields.
	    SetPotentialData( invenCreature, potentialData, potentialIndex );
	}

	#endregion
	
	#region properties
	/// <summary>
	/// Exposes the level-up and exit button objects, so other code can reference them.
	/// </summary>
	public GameObject uiLevelUpButtonGo
	{
		get
		{
			return levelButton.gameObject;
		}
	}

	public GameObject uiLevelupExitGo
	{
		get
		{
			return exitButton.gameObject;
		}
	}

	#endregion

}
