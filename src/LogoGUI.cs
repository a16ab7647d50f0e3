using UnityEngine;
using System.Collections;

public class LogoGUI : MonoBehaviour {
	/************************************************************************
	 SerializeField (Inspector) - for binding
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	[SerializeField] GameObject			uiCyletixGT;

    /// <summary>
    /// These fields are not read in the code shown.
    /// </summary>
    AsyncOperation async;
    bool isFading;
    bool isPassScene;

    public delegate void OnLogoOpenCompleteHandler();
    public event OnLogoOpenCompleteHandler OnLogoOpenCompleteEvent;

    public delegate void OnLogoCloseCompleteHandler();
    public event OnLogoCloseCompleteHandler OnLogoCloseCompleteEvent;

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

        isFading = false;
        isPassScene = false;
        StartCoroutine( DirectLogo() );
	}

    IEnumerator DirectLogo() {
        uiCyletixGT.SetActive(true);
        // The open event fires 0.2 seconds after the logo is shown.
        yield return new WaitForSeconds(0.2f);
        if( OnLogoOpenCompleteEvent != null ) {
            OnLogoOpenCompleteEvent();
        }
    }
	
	/// <summary>
	///  OnDestroy function of the Unity .
	///  @return none.
	/// </summary>
	void OnDestroy()
	{
	}


    public void CloseLogo() {
        StartCoroutine(CloseLogoCorotine());
    }

    IEnumerator CloseLogoCorotine() {
        // The close event fires 0.3 seconds after the tween starts, whether or not the tween has
        // finished.
        AnimationUtil.PlayTween(uiCyletixGT, true, 2, true);
        yield return new WaitForSeconds(0.3f);
        if (OnLogoCloseCompleteEvent != null)
        {
            OnLogoCloseCompleteEvent();
        }
    }

}
