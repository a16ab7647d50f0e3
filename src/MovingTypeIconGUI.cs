using UnityEngine;

public class MovingTypeIconGUI : MonoBehaviour {
	
	/************************************************************************
     SerializeField (Inspector) - for binding
     * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	[SerializeField] private UISprite _uiMoveType;
	
	/************************************************************************
     Member Functions
     * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	private UISprite uiMoveType
	{
		get
		{
			return _uiMoveType;
		}
	}
	
	/************************************************************************
     Event Functions
     * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	
	/// <summary>
	///  Awake function of the Unity .
	///  @return none.
	/// </summary>
	void Awake () {
		
	}
	
	/// <summary>
	///  OnEnable function of the Unity .
	///  @return none.
	/// </summary>
	void OnEnable () {
		
	}
	
	/// <summary>
	///  OnDisable function of the Unity .
	///  @return none.
	/// </summary>
	void OnDisable() {
		
	}
	
	/// <summary>
	///  Start function of the Unity .
	///  @return none.
	/// </summary>
	void Start () {
		
	}
	
	/// <summary>
	///  OnDestroy function of the Unity .
	///  @return none.
	/// </summary>
	void OnDestroy()
	{
		
	}
	
	public void UpdateMovingIcon( MovingType type ) {
		uiMoveType.spriteName = SpriteManager.GetMoveTypeSpriteName( type );
	}
}
