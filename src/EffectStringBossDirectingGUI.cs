/*
 * Shows a guild battle text line with the creature's name inserted.
 */
using UnityEngine;

public class EffectStringBossDirectingGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel               uiTextLabel;

	#region 초기화

	private void Awake()
	{
	}
	
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
		
	}
	
	private void Start()
	{

	}
	
	private void OnDestroy()
	{
		
	}

	#endregion
	
	public void UpdateData( int tabletextid, string creatureName  )
	{
		// With an invalid id the label keeps its previous text, but the object is still activated.
		if( Global.IsValidValue( tabletextid ) ){
			// 괘물무파지가 등장했다!
			uiTextLabel.text = string.Format (StringTableManager.instance.GuildBattleText (tabletextid), creatureName );
		}
		
		gameObject.SetActive (true);
	}


}
