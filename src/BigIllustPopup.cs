/*
 * Shows a full-size illustration popup, either for a creature looked up by data ID, with its job
 * and combat type, or for the lord's own illustration. Awake attaches a PopupHelper. The close
 * button is hooked while the object is enabled. OpenWindow and CloseWindow add and remove the same
 * close handler with InputController, so a close through either route clears that registration.
 * Both OpenIllust overloads fill the widgets before opening the window.
 */
using UnityEngine;

/************************************************************************
 BigIllustPopup (class)
    GUI對應的各種程式間的接口。
 * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
public class BigIllustPopup : WindowGUI {

	/// <summary>
	/// Every non-null entry gets the same atlas and sprite name, and null slots are skipped.
	/// </summary>
	[SerializeField] UISprite[]				uiIllsts;
	[SerializeField] UISprite				uiJobBackground;
	[SerializeField] UISprite				uiJobIcon;
	[SerializeField] UISprite				uiCombatIcon;
	[SerializeField] UIButton				uiCloseButton;
	[SerializeField] UILabel				uiJobTitle;
	[SerializeField] UILabel				uiCombatTitle;

	/************************************************************************/
	// Event functions
	/************************************************************************/
	/// <summary>
	///  Awake function of the Unity.
	///  @return none.
	/// </summary>
	protected override void Awake() {
		gameObject.AddComponent< PopupHelper >();
	}

	protected override void OnEnable() {
		// Subscribed here and removed in OnDisable, so the handler is attached once per enable and
		// no copies pile up.
		UIEventListener.Get( uiCloseButton.gameObject).onClick				+= OnCloseButtonPressed;
	}

	protected override void OnDisable() {
		if ( uiCloseButton!= null ) {
			UIEventListener.Get( uiCloseButton.gameObject).onClick	-= OnCloseButtonPressed;
		}
	}

	/// <summary>
	///  Start method of the Unity.
	///  @return none.
	/// </summary>
	protected override void Start() {
	}

	/// <summary>
	///  OnDestroy method of the Unity.
	///  @return none.
	/// </summary>
	protected override void OnDestroy() {
	}

	public override bool OpenWindow() {
		InputController.instance.PushPopup( OnCloseButtonPressed, false );
		return base.OpenWindow();
	}

	public override bool CloseWindow() {
		// The removal is skipped when no InputController instance exists, and the window still
		// closes through the base class.
		if( InputController.instance != null ) {
			InputController.instance.RemoveAtPopupAction( OnCloseButtonPressed );
		}

		return base.CloseWindow();
	}

	public void OpenIllust( int dataID ) {
		CreatureData data = CreatureDataManager.GetData( dataID );
		// An unknown ID leaves the popup closed and its widgets unchanged.
		if( data == null ) {
			return;
		}

		string illustIconName	= GameRule.GetCreatureIllustSpriteName( data.creatureIcon, 1 );
		UIAtlas atlas	= AtlasManager.GetAtlasAsCreatureIcon( AtlasType.PlayerIcon, illustIconName );
		for( int i=0; i<uiIllsts.Length; i++ ) {
			if( uiIllsts[i] != null ) {
				uiIllsts[i].atlas		= atlas;
				uiIllsts[i].spriteName	= illustIconName;
			}
		}

		// Job data comes from the numbering of the ID, while combat type comes from the creature
		// data record.
		GameRule.CreatureNumberingInfo info = GameRule.GetCreatureNumbering( dataID );
		uiJobBackground.color	= ResourceManager.GetJobTypeColor( info.jobType );
		uiJobIcon.spriteName	= SpriteManager.GetJobType( info.jobType );
		uiJobTitle.text			= StringTableManager.GetString( info.jobType );

		CombatType combat		= (CombatType)data.combatType;
		uiCombatIcon.spriteName	= SpriteManager.GetCombatType( combat );
		uiCombatTitle.text      = StringTableManager.GetString( combat );


		OpenWindow();
	}

	public void OpenIllust() {
		// Only the illustration sprites are set here, so the job and combat widgets keep whatever
		// the last creature-based call left in them.
		string illustIconName = LordUserManager.instance.lordData.illustName;
		UIAtlas atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustIconName);
		
		for (int i = 0; i < uiIllsts.Length; i++) {
			if (uiIllsts[i] != null) {
				uiIllsts[i].atlas = atlas;
				uiIllsts[i].spriteName = illustIconName;
			}
		}
		OpenWindow();
	}

	/************************************************************************/
	// Event handler functions
	/************************************************************************/
	private void OnCloseButtonPressed( GameObject go ) {
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );
		CloseWindow();
	}
}
