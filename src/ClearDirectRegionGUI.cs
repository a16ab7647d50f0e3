/*
 * Plays the animated steps shown after a region is cleared: the clear banner, the new-region
 * banner, the next-chapter card, the world-clear fireworks, the five-star effect, the red-ocean
 * map changes, the dimension gate and the pre-epilogue movie. Each public Play method starts one
 * step and hands off to a private OnComplete handler, which tidies up and raises a matching public
 * event, so the caller picks the next step. Tweened steps attach their handler just before the
 * tween starts. The five-star and pre-epilogue steps open the InputBreaker window when they start,
 * and their handlers close it. Two static flags record which region the last clear sequence was
 * for.
 */
using UnityEngine;

public class ClearDirectRegionGUI : WindowGUI
{
	[SerializeField]	private		UITweener		uiClearRegion		= null;
	[SerializeField]	private		UILabel			uiClearRegionName	= null;
	[SerializeField]	private		UILabel			uiChapterTitle		= null;
	[SerializeField]	private		UILabel			uiChapterDesc		= null;

	[SerializeField]	private		UITweener		uiNewOpenRegion		= null;
	[SerializeField]	private		UILabel			uiNewOpenRegionName = null;

	[SerializeField]	private		UITweener		uiNextChapter		= null;
	[SerializeField]	private		UILabel			uiNextStoryTitle	= null;
	[SerializeField]	private		UILabel			uiNextChapterTitle	= null;
	[SerializeField]	private		UILabel			uiNextChaptherDesc	= null;

	[SerializeField]	private		UITweener		uiWorldClearParent	= null;
	[SerializeField]	private		UITweener		uiWorldClearFadeOut = null;

	/// <summary>
	/// Set by each PlayClearRegion call to whether the cleared region ID was 272 or 273; nothing in
	/// this class clears them afterwards.
	/// </summary>
	public static		bool							isAshanClearDirecting		{ get; set; }
	public static		bool							isMoonIslandClearDirecting	{ get; set; }

	/// <summary>
	/// Fireworks effect created by PlayWorldClear and destroyed by PlayPreEpillogue; null if no
	/// effect was created.
	/// </summary>
	private				GameObject						effectFireCracker	= null;

	//-------------------------------------------------------------------------
	public delegate			void		OnCompleteFiveStarHandler			();
	public 		event 		OnCompleteFiveStarHandler	OnCompleteFiveStarEvent			= null;

	public	delegate		void		OnCompleteClearRegionHandler		();
	public 			event 	OnCompleteClearRegionHandler		OnCompleteClearRegionEvent		= null;

	public	delegate		void		OnCompleteWorldClearHandler			();
	public 			event 	OnCompleteWorldClearHandler			OnCompleteWorldClearEvent		= null;

	public	delegate		void		OnCompleteAppearRedOceanHandler		();
	public 			event 	OnCompleteAppearRedOceanHandler		OnCompleteAppearRedOceanEvent	= null;

	public	delegate		void		OnCompleteDisappearRedOceanHandler	();
	public 			event 	OnCompleteDisappearRedOceanHandler	OnCompleteDisappearRedOceanEvent	= null;

	public	delegate		void		OnCompleteAppearDimensionGateHandler();
	public 			event 	OnCompleteAppearDimensionGateHandler	OnCompleteAppearDimensionGateEvent		= null;

	public	delegate		void		OnCompleteNewOpenRegionHandler		();
	public 			event	OnCompleteNewOpenRegionHandler		OnCompleteNewOpenRegionEvnet		= null;

	public	delegate		void		OnCompletePreEpillogueHandler		();
	public 			event 	OnCompletePreEpillogueHandler		OnCompletePreEpillogueEvent			= null;

	public	delegate		void		OnCompleteClearDirectAllHandler		();
	public 			event 	OnCompleteClearDirectAllHandler		OnCompleteClearDirectAllEvent		= null;

	//-------------------------------------------------------------------------
	protected override void Awake()										{}
	/// <summary>
	/// Awake, OnEnable, OnDisable and OnDestroy are overridden with empty bodies, so no base
	/// WindowGUI work runs there; only Start calls the base.
	/// </summary>
	protected override void OnEnable()									{}
	protected override void OnDisable()									{}
	protected override void Start()										{ base.Start(); }
	protected override void OnDestroy()									{}

	//-------------------------------------------------------------------------
	public	void		PlayClearRegion		(int beforeRegionID)
	{
		// All three banner panels are hidden first, so a sequence always starts from a clean
		// screen.
		uiClearRegion.gameObject.SetActive(false);
		uiNewOpenRegion.gameObject.SetActive(false);
		uiNextChapter.gameObject.SetActive(false);

		RegionData		beforeRegion = RegionDataManager.GetData(beforeRegionID);
		uiClearRegionName.text	= string.Format(StringTableManager.GetString(UIText.ClearRegionClearTitle), beforeRegion.regionName);
		// Region 1280 and infinity dungeons get blank chapter labels; every other region shows a
		// chapter title and episode text.
		if(beforeRegion.regionId == 1280  || GameRule.instance.IsInfinityDungeon(beforeRegion.regionId))
		{
			uiChapterTitle.text = string.Empty;
			uiChapterDesc.text = string.Empty;
		}
		else
		{
			// regionNo 0 uses the prologue text; for example, regionNo 3 fills the
			// ClearRegionChapter format with 3.
			if( beforeRegion.regionNo == 0)
			{
				uiChapterTitle.text	= string.Format(StringTableManager.GetString(UIText.ClearRegiondProlog));
			}
			else
			{
				uiChapterTitle.text	= string.Format(StringTableManager.GetString(UIText.ClearRegionChapter), beforeRegion.regionNo);
			}
			uiChapterDesc.text	= string.Format(StringTableManager.GetString(UIText.ClearEndChapterDesc), beforeRegion.regionEpisode);
		}



		// Attached just before the tween plays; OnCompleteClearRegion detaches itself, so replays
		// don't stack handlers.
		uiClearRegion.OnCompleteEvent += OnCompleteClearRegion;
		AnimationUtil.PlayTween(uiClearRegion.gameObject, true, 0, true);

		// Both flags are set on every call, so clearing any other region resets them to false.
		isAshanClearDirecting		= (beforeRegionID == 272);
		isMoonIslandClearDirecting	= (beforeRegionID == 273);
	}

	public	void		PlayNewOpenRegion	(int afterRegionID)
	{
		RegionData		afterRegion = RegionDataManager.GetData(afterRegionID);
		uiNewOpenRegionName.text	= string.Format(StringTableManager.GetString(UIText.NewRegionOpen), afterRegion.regionName);

		// Detached again in OnCompleteNewOpenRegion after a single run.
		uiNewOpenRegion.OnCompleteEvent += OnCompleteNewOpenRegion;
		AnimationUtil.PlayTween(uiNewOpenRegion.gameObject, true, 0, true);
	}

	public	void		PlayNextChapter		(int regionID)
	{
		RegionData		region = RegionDataManager.GetData(regionID);

		uiNextStoryTitle.text	= StringTableManager.GetString(UIText.ClearNextStoryTitle);
		uiNextChapterTitle.text	= string.Format(StringTableManager.GetString(UIText.ClearRegionChapter), region.regionNo);
		uiNextChaptherDesc.text	= string.Format(StringTableManager.GetString(UIText.ClearStartChapterDesc), region.regionEpisode);

		// This card is the last tween of the sequence, so its completion raises
		// OnCompleteClearDirectAllEvent.
		uiNextChapter.OnCompleteEvent += OnCompleteAll;
		AnimationUtil.PlayTween(uiNextChapter.gameObject, true, 0, true);
	}

	public	void		PlayWorldClear		()
	{
		// Passes -1 as the screen sleep timeout for the celebration; GameOverGUI.GameOver later
		// restores the configured optionSleep.
		GameRule.instance.SetScreenSleepTimeOut(-1);

		uiWorldClearParent.OnCompleteEvent += OnCompleteWorldClearStep2;
		AnimationUtil.PlayTween(uiWorldClearParent.gameObject, true, 0, true);

		effectFireCracker = EffectManager.PlayUIEffect(EffectId.GameOverWinEffect, gameObject, true);
		// Without an effect the method stops here, but the tween and its completion handler are
		// already running.
		if (effectFireCracker == null)
		{
			return;
		}

		Transform	effectTransform		= effectFireCracker.transform;
		// The effect is parented to this window at a local scale of 36 and centred, so it moves
		// and scales with the panel.
		effectTransform.parent			= transform;
		effectTransform.localScale		= new Vector3(36f, 36f, 36f);
		effectTransform.localPosition	= Vector3.zero;
	}

	public	void		PlayFiveStar		()
	{
		// Blocks input until OnCompleteFiveStar closes the InputBreaker.
		GUIManager.instance.OpenWindow(WindowType.InputBreaker);

		SoundManager.PlaySFX(EventSoundType.PlayFiveStars, gameObject);
		GameObject				effect		= EffectManager.PlayUIEffect(EffectId.FiveStars, gameObject, true);
		// Completion follows the effect's own destroy timer rather than a tween, so the effect
		// prefab must carry a DestoryEffectTimer.
		DestoryEffectTimer		timer		= effect.GetComponent<DestoryEffectTimer>();
		timer.OnEffectDestroyEvent += OnCompleteFiveStar;
	}

	public	void		PlayAppearRedOcean	()
	{
		GUIManager.instance.OpenWindow(WindowType.InputBreaker);

		DungeonWorldMapGUI		gui		= GUIManager.instance.GetWindow(WindowType.DungeonWorldMap) as DungeonWorldMapGUI;
		gui.redOcean.SetActive(true);

		// The appear step ends after a fixed 1.5 seconds and has no animation to wait on.
		StartCoroutine(OnCompleteAppearRedOcean());
	}

	public	void		PlayDisappearRedOcean()
	{
		GUIManager.instance.OpenWindow(WindowType.InputBreaker);

		DungeonWorldMapGUI		gui		= GUIManager.instance.GetWindow(WindowType.DungeonWorldMap) as DungeonWorldMapGUI;
		gui.redOcean.SetActive(false);

		gui.redOceanDisappear.SetActive(true);
		// The tween is rewound before it plays forward, so every run fades from its starting
		// alpha.
		TweenAlpha				tweenAlpha	= gui.redOceanDisappear.GetComponent<TweenAlpha>();
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
		tweenAlpha.OnCompleteEvent += OnCompleteDisappearRedOcean;
	}

	public	void		PlayAppearDimensionGate()
	{
		// Has no animation, so the completion event is raised at once, inside this call.
		OnCompleteAppearDimensionGate();
	}

	public	void		PlayPreEpillogue	()
	{
		GUIManager.instance.OpenWindow(WindowType.InputBreaker);

		// Removes the fireworks left by PlayWorldClear before the movie starts.
		UtilFunc.Destroy(effectFireCracker);

		// The movie player calls OnCompletePreEpillogue when playback ends, and that call closes
		// the InputBreaker.
		GUIMovieManager.Play(MovieType.PreEpilogue, OnCompletePreEpillogue);
	}

	//-------------------------------------------------------------------------
	private		void	OnCompleteClearRegion		()
	{
		// Detaches first so the next PlayClearRegion call attaches exactly one handler.
		uiClearRegion.OnCompleteEvent -= OnCompleteClearRegion;
		uiClearRegion.gameObject.SetActive(false);

		if (OnCompleteClearRegionEvent != null)
		{
			OnCompleteClearRegionEvent();
		}
	}

	private		void	OnCompleteWorldClearStep1()
	{
		uiWorldClearParent.gameObject.SetActive(false);

		uiWorldClearFadeOut.OnCompleteEvent += OnCompleteWorldClearStep2;
		AnimationUtil.PlayTween(uiWorldClearFadeOut.transform.parent.gameObject, true, 0, true);
	}

	private		void	OnCompleteWorldClearStep2()
	{
		uiWorldClearFadeOut.transform.parent.gameObject.SetActive(false);

		if (OnCompleteWorldClearEvent != null)
		{
			OnCompleteWorldClearEvent();
		}
	}

	private		void	OnCompleteFiveStar()
	{
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);

		// Records that the five-star effect has been shown.
		GameConfig.instance.isShowedFiveStar = true;

		if (OnCompleteFiveStarEvent != null)
		{
			OnCompleteFiveStarEvent();
		}
	}

	private		System.Collections.IEnumerator		OnCompleteAppearRedOcean()
	{
		yield return new WaitForSeconds(1.5f);

		if (OnCompleteAppearRedOceanEvent != null)
		{
			OnCompleteAppearRedOceanEvent();
		}
	}

	private		void	OnCompleteDisappearRedOcean()
	{
		DungeonWorldMapGUI		gui		= GUIManager.instance.GetWindow(WindowType.DungeonWorldMap) as DungeonWorldMapGUI;
		// Turns the base red-ocean object off again once the fade-out tween completes.
		gui.redOcean.SetActive(false);

		if (OnCompleteDisappearRedOceanEvent != null)
		{
			OnCompleteDisappearRedOceanEvent();
		}
	}

	private		void	OnCompleteAppearDimensionGate()
	{
		if (OnCompleteAppearDimensionGateEvent != null)
		{
			OnCompleteAppearDimensionGateEvent();
		}
	}

	private		void	OnCompletePreEpillogue()
	{
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);

		if (OnCompletePreEpillogueEvent != null)
		{
			OnCompletePreEpillogueEvent();
		}
	}

	private		void	OnCompleteNewOpenRegion()
	{
		// Detaches itself and hides the banner before raising the event, so listeners see a
		// finished step.
		uiNewOpenRegion.OnCompleteEvent -= OnCompleteNewOpenRegion;
		uiNewOpenRegion.gameObject.SetActive(false);


		if (OnCompleteNewOpenRegionEvnet != null)
		{
			OnCompleteNewOpenRegionEvnet();
		}
	}

	private		void	OnCompleteAll()
	{
		// Detaches itself and hides the card before raising the event that ends the whole clear
		// sequence.
		uiNextChapter.OnCompleteEvent -= OnCompleteAll;
		uiNextChapter.gameObject.SetActive(false);

		if (OnCompleteClearDirectAllEvent != null)
		{
			OnCompleteClearDirectAllEvent();
		}
	}
}
