/*
 * Plays full-screen movies built as Animator prefabs from asset bundles and parents them under the
 * UI anchor. Play first stops any current movie. It then loads and instantiates the prefab for a
 * MovieType, switches the BGM, wires the skip button and the InputController popup action, and
 * hides the Blind window. Update ends the movie when its layer-0 state completes. StopMovieClip
 * runs follow-ups for each type, then Clear tears everything down and reopens Blind before the
 * finished handlers fire once, except for the first intro phase, which only pauses in place.
 */
using UnityEngine;

/**
 * 모바일 무비를 처리한다.
 * 주로 다른 씬에서 이를 호출함.
 */
public class GUIMovieManager : MonoBehaviour
{
	public event OnFinishedPlayingMovieHandler OnFinishedPlayingMovieEvent;
	public delegate void OnFinishedPlayingMovieHandler();
	
	private static GUIMovieManager _instance;
	
	public static GUIMovieManager instance
	{
		get
		{
			if(_instance == null)
				_instance = (GUIMovieManager) FindObjectOfType(typeof(GUIMovieManager));
			
			return _instance;
		}
	}
	
	/// <summary>
	/// The two intro phases share one folder and the three epilogue-related types share another;
	/// unlisted types give an empty string.
	/// </summary>
	private static string GetMovieResourcePath(MovieType movieType)
	{
		switch (movieType)
		{
		case MovieType.IntroFirstPhase:
			return "/Resources/Movie/OpeningMovie";
		case MovieType.IntroSecondPhase:
			return "/Resources/Movie/OpeningMovie";
		case MovieType.PreEpilogue:
			return "/Resources/Movie/EpilogueMovie";
		case MovieType.Epilogue:
			return "/Resources/Movie/EpilogueMovie";
		case MovieType.Credit:
			return "/Resources/Movie/EpilogueMovie";
		case MovieType.GuildSenarioMovie:
			return "/Resources/Movie/GuildSenarioMovie";
		}
		
		return string.Empty;
	}
	
	private static string GetMovieResourceName(MovieType movieType)
	{
		switch (movieType)
		{
		case MovieType.IntroFirstPhase:
			return "MovieClip-Intro";
		case MovieType.IntroSecondPhase:
			return "MovieClip-Intro_male";
		case MovieType.Epilogue:
			return "EpilogueMovie";
		case MovieType.PreEpilogue:
			return "PreEpilogueMovie";
		case MovieType.Credit:
			return "EndingCredit";
		case MovieType.GuildSenarioMovie:
			return "GuildSenarioMovie";
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Only IntroFirstPhase uses the intro music; every other type falls through to the ending
	/// music.
	/// </summary>
	private static SoundSceneType GetMovieSoundType(MovieType movieType)
	{
		switch (movieType)
		{
		case MovieType.IntroFirstPhase:
			return SoundSceneType.Intro;
		}
		
		return SoundSceneType.Ending;
	}
	
	private GameObject movieClipGo;
	private Animator movieClipAnimator;
	private UIButton skipButton;
	
	private MovieType currentMovieType;
	
	void Start()
	{
		
	}
	
	void OnDestroy()
	{

	}
	
	void Update()
	{
		if (movieClipGo == null)
		{
			return;
		}
		
		// normalizedTime reaches 1.0 once the current state has played through one time; a paused
		// animator (speed 0) is never stopped here.
		if (IsPlaying() && movieClipAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
		{
			StopMovieClip();
		}
	}
	
	/// <summary>
	/// Play closes the Blind window opened here again after it builds a new clip.
	/// </summary>
	public void Clear()
	{
		InputController.instance.RemoveAtPopupAction (OnSkipButtonPressed);

		UtilFunc.Destroy(movieClipGo);
		movieClipGo = null;
		movieClipAnimator = null;
		
		currentMovieType = MovieType.None;
		if (skipButton != null)
		{
			UIEventListener.Get(skipButton.gameObject).onClick -= OnSkipButtonPressed;
			skipButton = null;
		}
		
		GUIManager.instance.OpenWindow(WindowType.Blind);
	}
	
	public static bool Play(MovieType movieType, OnFinishedPlayingMovieHandler handler = null, bool IsActive = false)
	{
		if (GameConfig.instance.doesGameDirectionShow == false){
			return false;
		}
		
		// With no current movie this still runs Clear and fires any leftover finished handlers.
		instance.StopMovieClip();
		
		GameObject prefab = null;
		string resourcePath = string.Empty;
		string resourceName = GetMovieResourceName(movieType);
		resourcePath = ResourceManager.GetAssetBundlePath(GetMovieResourcePath(movieType), resourceName, true);
		prefab = ResourceManager.LoadPrefabFromAssetBundle(resourcePath, resourceName, true, false);
		// This path is used only in the error message below.
		resourcePath = string.Format("{0}/{1}", "/Resources/Movie/OpeningMovie", resourceName);
		if (prefab == null)
		{
			Debug.LogError ("Not found OpeningMovie : " + resourcePath);
			return false;
		}
		
		// GUIMovieManaager에 객체 생성.
		instance.movieClipGo = GameObject.Instantiate(prefab) as GameObject;
		
		Transform movieClipTransform = instance.movieClipGo.transform;
		movieClipTransform.parent = GUIManager.instance.uiAnchor.transform;
		movieClipTransform.localPosition = prefab.transform.localPosition;
		movieClipTransform.localScale = prefab.transform.localScale;
		
		instance.movieClipAnimator = instance.movieClipGo.GetComponent<Animator>();
		
		// 오프닝 무비 플레이시 배경음악 전부 일시 정지.
		if(movieType != MovieType.IntroSecondPhase)
		{
			SoundManager.PauseBGM();
			SoundManager.PlayBGM(GetMovieSoundType(movieType));
		}
		
		// input controller 등록.
		instance.skipButton = instance.movieClipGo.GetComponentInChildren<UIButton>();
		if (instance.skipButton != null)
		{
			UIEventListener.Get(instance.skipButton.gameObject).onClick += instance.OnSkipButtonPressed;
		}
		// Also registers the skip handler with InputController; Clear removes it.
		InputController.instance.PushPopup (instance.OnSkipButtonPressed, false);
		
		instance.currentMovieType = movieType;
		
		if (handler != null)
		{
			// Removing the handler before adding it keeps the same handler from being subscribed
			// twice.
			instance.OnFinishedPlayingMovieEvent -= handler;
			instance.OnFinishedPlayingMovieEvent += handler;
		}

		if(instance.currentMovieType == MovieType.IntroFirstPhase)
		{
			GameStatistics.instance.SendFunnel("인트로", true, true);
		}
		else if(instance.currentMovieType == MovieType.IntroSecondPhase)
		{
			GameStatistics.instance.SendFunnel("인트로2", true, true);
		}
		
		GUIManager.instance.CloseWindow(WindowType.Blind);

		// This only forces the clip active; false leaves the clip in the active state the prefab
		// had.
		if (IsActive) {
			instance.movieClipGo.SetActive (true);
		}
        return true;
	}
	
	void StopMovieClip()
	{
		switch (currentMovieType)
		{
		// Pausing sets the animator speed to 0, so IsPlaying turns false and Update stops checking
		// for the end. The clip stays on screen, no handlers fire, and the type remains
		// IntroFirstPhase until Clear runs.
		case MovieType.IntroFirstPhase:
			GUIManager.instance.OpenWindow(WindowType.MakeNickname);
			Pause ();
			if (instance.skipButton != null)
			{
				UIEventListener.Get(instance.skipButton.gameObject).onClick -= instance.OnSkipButtonPressed;
			}
			InputController.instance.RemoveAtPopupAction (OnSkipButtonPressed);
			return;
		case MovieType.IntroSecondPhase:
			NetworkManager.instance.TryAutoLogin();
			break;
		case MovieType.PreEpilogue:
			break;
		case MovieType.Epilogue:
			GameRule.instance.SetScreenSleepTimeOut(GameConfig.instance.optionSleep, true);

			GUIManager.instance.CloseWindow(WindowType.DungeonWorldMap);
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
			break;
		default:
			
			break;
		}
		
		Clear();
		
		if (OnFinishedPlayingMovieEvent != null)
		{
			OnFinishedPlayingMovieEvent();
		}
		
		// Handlers are one-shot: they are dropped after firing.
		OnFinishedPlayingMovieEvent = null;
	}
	
	void OnSkipButtonPressed(GameObject go)
	{
		StopMovieClip();
	}
	/// <summary>
	/// Resume and Pause control playback only through the animator speed, and both do nothing
	/// before a clip exists.
	/// </summary>
	public void Resume()
	{
		if (movieClipAnimator == null) {
			return;
		}
		movieClipAnimator.speed = 1.0f;
	}
	public void Pause()
	{
		if (movieClipAnimator == null) {
			return;
		}
		movieClipAnimator.speed = 0.0f;
	}
	public bool IsPlaying()
	{
		if (movieClipAnimator == null) {
			return false;		
		}
		if (movieClipAnimator.speed == 0.0f) {
			return false;
		}
		return true;
	}
}
