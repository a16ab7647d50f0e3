/*
 * Shows the draw cuts amount and, when the jackpot ratio is above 1, the ratio to one decimal
 * place, so 1.5 shows "x 1.5".
 */
using UnityEngine;

public class LaboratoryResultDirection : MonoBehaviour 
{
	[SerializeField]
	private UILabel			uiDrawCutsAmount	= null;
	[SerializeField]
	private UILabel			uiJackpot			= null;

	void Awake()
	{
		// The jackpot label starts hidden, and only DirectDrawCuts turns it on.
		uiJackpot.gameObject.SetActive( false );
	}

	void Start()
	{

	}

	void OnEnable()
	{
	
	}

	void OnDisable()
	{

	}

	void OnDestroy()
	{
		 
	}

	public void DirectDrawCuts( GoodsContentsType type, int drawCutsAmount, float jackpotRatio )
	{
		uiDrawCutsAmount.text = drawCutsAmount.ToString();
		if ( jackpotRatio > 1.0f )
		{
			uiJackpot.gameObject.SetActive ( true );
			uiJackpot.text = string.Format( "x {0:F1}", jackpotRatio );
		}

	}
}
