/*
 * Boss-entrance popup. UpdateDisplay fills in the boss name, illustration and dialogue, restarts
 * every tweener, opens the window and plays the given sound. When the last tweener in the array
 * finishes, the window closes and OnCompleteAllTweenEvent fires.
 */
using UnityEngine;

public class DefenseBossAppearGUI : WindowGUI
{
	public delegate void OnCompleteAllTweenHandler ();

	[SerializeField] private	UILabel		uiPopupTitle;
	[SerializeField] private	UILabel		uiBossTitle;
	[SerializeField] private	UILabel		uiBossDialog;
	[SerializeField] private	UILabel		uiBossName;
	[SerializeField] private	UISprite	uiBossIllust;

	[SerializeField]
	private UITweener[]	uiTweenner;


	#region event
		public event OnCompleteAllTweenHandler	OnCompleteAllTweenEvent;		// 윈도우 닫힘과 함께 호출되는 이벤트
    #endregion


	#region 초기화

	protected override void Awake()
	{	
	}
	
	protected override void OnEnable()
	{	
	}
	
	protected override void OnDisable()
	{
	}
	
	protected override void Start()
	{
		uiPopupTitle.text = StringTableManager.GetString( UIText.BossAppearTitle );
    }
	
	protected override void OnDestroy()
	{	
	}
	#endregion


	public void UpdateDisplay( int creatureID, int dialogStringID, SoundEffectEventActionType soundType )
	{
		CreatureData cData = CreatureDataManager.GetData(creatureID);
		
		uiBossTitle.text = StringTableManager.GetString( UIText.BossAppearTitle );
		// The name is shown as the title and the name separated by a space.
		uiBossName.text = string.Format( "{0} {1}", cData.title, cData.name );

		string illustSpriteName = GameRule.GetCreatureIllustSpriteName( cData.creatureIcon, 1 );
		uiBossIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon( AtlasType.PlayerIcon, illustSpriteName );
		// Looks in the player icon atlas first and falls back to the monster atlas.
		if( uiBossIllust.atlas == null )   uiBossIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon( AtlasType.MonsterIcon, illustSpriteName );
		
		uiBossIllust.spriteName = illustSpriteName;

		uiBossDialog.text	= StringTableManager.instance.GetDataId( dialogStringID ) ;


		for( int i=0; i<uiTweenner.Length; ++i)
		{
			uiTweenner[i].ResetToBeginning();
			uiTweenner[i].enabled = true;
			
			if( i == uiTweenner.Length-1 )
			{  
				// Removing before adding keeps a single subscription when UpdateDisplay runs
				// again; only the last tweener is hooked, so the window closes when that one ends,
				// whatever the others are doing.
				uiTweenner[i].OnCompleteEvent -= OnCompleteEndTween;
				uiTweenner[i].OnCompleteEvent += OnCompleteEndTween;
			}
		}

		OpenWindow();

		SoundManager.instance.PlaySoundAcionEvent (soundType, gameObject);
	}

	void OnCompleteEndTween()
	{
		CloseWindow();

		if( OnCompleteAllTweenEvent != null ){
			OnCompleteAllTweenEvent();
		}
	}

}
