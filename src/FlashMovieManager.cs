/*
 * Plays a GAF movie clip that ships in its own scene. Play loads that scene additively, hides the
 * UI camera and pauses the BGM. Update then polls each frame until a MovieCamera object with a
 * GAFMovieClip appears, and starts that clip. Once the clip stops playing or skip is pressed, it
 * destroys the clip and restores the camera and music. The step field moves through LoadingLevel,
 * then Playing, then Done.
 */
using UnityEngine;

/**
 * 플래시 무비를 처리한다.
 * 주로 다른 씬에서 이를 호출함.
 */
public class FlashMovieManager : MonoBehaviour
{
	private static FlashMovieManager _instance;
	
	public static FlashMovieManager instance
	{
		get
		{
			if(_instance == null)
				_instance = (FlashMovieManager) FindObjectOfType(typeof(FlashMovieManager));
			
			return _instance;
		}
	}
	
	private GameObject movieClipRootGo;
	private GAFMovieClip movieClip;
	
	private enum PlayingPhase {
		None = 0,
		LoadingLevel,	// 로딩 중.
		Playing,		// 재생 중.
		Done,			// 끝.
	}
	
	private PlayingPhase step = PlayingPhase.None;
	
	private MovieType movieType = MovieType.None;
	
	/// <summary>
	/// True only in the Playing phase, and only once the clip has finished or is missing.
	/// </summary>
	public bool IsCompletable()
	{
		if (step == PlayingPhase.Playing)
		{
			return movieClip != null ? !movieClip.isPlaying() : true;
		}
		return false;
	}
	
	void Awake ()
	{

	}
	
	void Start ()
	{
		
	}
	
	void OnEnable ()
	{
		
	}
	
	void OnDisable ()
	{
		
	}

	void OnDestroy()
	{

	}

	void Update()
	{
		if (step == PlayingPhase.LoadingLevel)
		{
			// Retried every frame because the additive scene may not be ready yet; the phase stays
			// LoadingLevel until both lookups succeed.
			StartMovieClip();
		}
		else if (step == PlayingPhase.Playing) 
		{
			if (movieClip != null && 
				!movieClip.isPlaying())
			{
				StopMovieClip();
			}
		}
	}
	
	public void Clear()
	{
		UtilFunc.Destroy(movieClipRootGo);
		movieClipRootGo = null;
		movieClip = null;
		
		// The phase becomes Done, not None, so Update does nothing more until the next Play.
		step = PlayingPhase.Done;
	}
	
	public static bool Play(string movieSceneName)
	{
		if (GameConfig.instance.doesGameDirectionShow == false){
			return false;
		}
		if (Global.IsInvalidValue(movieSceneName)){
			return false;
		}
		
		// Destroys any earlier clip before the new scene loads.
		instance.Clear();
		
		Application.LoadLevelAdditive(movieSceneName);
		instance.step = PlayingPhase.LoadingLevel;

		GUIManager.uiCamera.gameObject.SetActive(false);
		
        SoundManager.PauseBGM();
		return true;
	}
	
	private void StartMovieClip()
	{
		movieClipRootGo = GameObject.Find("MovieCamera");
		if(movieClipRootGo == null)
		{
			return;
		}
		movieClip = movieClipRootGo.GetComponentInChildren<GAFMovieClip>();
		if(movieClip == null)
		{
			return;
		}
		
		MovieClipSkipButton sb = movieClipRootGo.GetComponent<MovieClipSkipButton>();

		if(sb != null)
			sb.OnSkipButtonPressedEvent += OnSkipButtonPressed;
		
		movieClip.play();

		step = PlayingPhase.Playing;
	}
	
	private void StopMovieClip()
	{
		Clear();
		
		GUIManager.uiCamera.gameObject.SetActive(true);

		// The music that Play paused goes on.
		SoundManager.PlayBGM(SoundManager.currentScene);
	}
	
	void OnSkipButtonPressed()
	{
		StopMovieClip();
	}
}
