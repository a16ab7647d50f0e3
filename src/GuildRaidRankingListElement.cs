using UnityEngine;

/// <summary>
/// One scrolling row that can show either a guild member or a guild. It holds two logic components
/// on the same object, indexed by element type, and enables only the one matching the latest update
/// call. That logic then fills the row's shared UI fields. It creates the player and guild
/// portraits once and reuses them. Home-button presses go to the active logic, and the read-more
/// button raises OnReadMoreEvent to the owning list.
/// </summary>
public class GuildRaidRankingListElement : cUIScrollListBase
{
	#region _Serialize_Field_

	// ================================= //
	[SerializeField]		public UILabel				uiName;
	[SerializeField]		public UILabel				uiLevel;
	[SerializeField]		public UILabel				uiGuildName;
	[SerializeField]		public UILabel				uiRaidScore;
	[SerializeField]		public GameObject			uiIconParent;
	[SerializeField]		public UIButton				uiHomeButton;
	[SerializeField]		public TypesOnOff			uiTypeOnOff;
	[SerializeField]		public UISprite				uiGuildRaidMemberGrade;
	[SerializeField]		public UISprite				uiGuildRaidMemberGradePlus;
	[SerializeField]		public UISprite				uiRankFlags;
	[SerializeField]		public UILabel				uiRank;
	[SerializeField]		public GameObject			uiGuildMaster;
	[SerializeField]		public SpriteOnOff			uiMyOnOff;
	[SerializeField]		public SpriteOnOff			uiRankingOnOff;
	[SerializeField]		public UIButton				uiReadMore;

	// ================================= //

	#endregion

	public delegate void OnReadMoreHandler();
	/// <summary>
	/// Raised by the read-more button; the guild ranking lists subscribe to it to request the next
	/// page.
	/// </summary>
	public event OnReadMoreHandler OnReadMoreEvent;

	private GuildRaidRankElementType					currentElemetType;
	private GuildRaidRankingElementBaseLogic			currentLogic;
	/// <summary>
	/// Indexed by GuildRaidRankElementType value. The two types assigned in Awake must therefore
	/// map to 0 and 1.
	/// </summary>
	private GuildRaidRankingElementBaseLogic[]			logics = new GuildRaidRankingElementBaseLogic[2];

	#region _GameObject_Prefab_

	[HideInInspector]	public PortraitIconAsGuildFlagSmall	flagIcon;
	[HideInInspector]	public PortraitIconAsPlayer			playerIcon;

	#endregion

	#region _Private_Variables_
	long currentInstanceID;
	#endregion

	#region _Class_Frome_unity

	private void Awake()
	{
		// Both logic components must sit on this GameObject; a missing one leaves a null slot that
		// ChangeLogic would disable.
		logics[(int)GuildRaidRankElementType.GuildMember] = GetComponent<GuildRaidRankingElementMemberLogic>();
		logics[(int)GuildRaidRankElementType.Guild] = GetComponent<GuildRaidRankingElementGuildLogic>();

		// 하위 결과 보기 텍스트 언어 설정
		uiReadMore.titleText = StringTableManager.GetString(UIText.PVPMoreRanking);

		// These handlers are removed again in OnDestroy.
		UIEventListener.Get(uiHomeButton.gameObject).onClick += OnHomeButtonPressed;
		UIEventListener.Get(uiReadMore.gameObject).onClick += OnReadMoreButtonPressed;
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	// Use this for initialization
	void Start()
	{
	}

	void OnDestroy()
	{
		if(uiHomeButton != null)		UIEventListener.Get(uiHomeButton.gameObject).onClick -= OnHomeButtonPressed;
		if(uiReadMore != null)			UIEventListener.Get(uiReadMore.gameObject).onClick -= OnReadMoreButtonPressed;

		if(playerIcon != null)			UtilFunc.Destroy(playerIcon.gameObject);
		if(flagIcon != null)			UtilFunc.Destroy(flagIcon.gameObject);
	}

	#endregion

	#region _Update_Method_

	/// <summary>
	/// 길드원 랭킹 정보 갱신
	/// </summary>
	public void UpdateMemberRank(long id)
	{
		currentElemetType = GuildRaidRankElementType.GuildMember;
		currentInstanceID = id;
		ChangeLogic();
		currentLogic.UpdateDisplay(currentInstanceID);
	}

	/// <summary>
	/// 길드원 랭킹 정보 갱신
	/// </summary>
	public void UpdateMemberRank(GuildRaidGuildMemberRankInfo memberInfo)
	{
		currentElemetType = GuildRaidRankElementType.GuildMember;
		// For members the instance ID is the member's friend_idx, the same ID the member logic
		// compares against the player's lord ID.
		currentInstanceID = memberInfo.friend_idx;
		ChangeLogic();
		currentLogic.UpdateDisplay(memberInfo);
	}

	/// <summary>
	/// 길드 랭킹 정보 갱신
	/// </summary>
	public void UpdateGuildRank(GuildRaidGuildRankType rankType, long id)
	{
		currentElemetType = GuildRaidRankElementType.Guild;
		currentInstanceID = id;
		ChangeLogic();
		// Set before UpdateDisplay, because the guild logic passes currentRankType to its rank
		// lookup.
		currentLogic.currentRankType = rankType;
		currentLogic.UpdateDisplay(currentInstanceID);
	}

	/// <summary>
	/// 1 ~ 3 순위까지의 맴버 정보 표시 여부
	/// </summary>
	public void ShowRankingInfo(ButtonState state)
	{
		uiRankingOnOff.state = state;
	}

	/// <summary>
	/// CreateIcon runs first, so both portraits start hidden or closed before the selected logic
	/// draws. All logics are disabled, then only the one for currentElemetType is enabled.
	/// </summary>
	private void ChangeLogic()
	{
		CreateIcon();

		for (int i = 0; i < logics.Length; i++)
		{
			logics[i].enabled = false;
		}

		currentLogic = logics[(int)currentElemetType];
		currentLogic.enabled = true;
		uiTypeOnOff.OnOnlyAtIndex((int)currentElemetType);
	}

	/// <summary>
	/// 유닛 초상화, 길드 초상화 생성
	/// </summary>
	private void CreateIcon()
	{
		// Portraits are instantiated only once per element. Every call then hides the player icon
		// and closes the flag icon, so a reused row never shows the other type's portrait.
		WidgetGUIPrefabs windowGUIPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		// 플레이어 아이콘 생성
		if(playerIcon == null)
		{
			PortraitIconAsPlayer playerIconPrefab = windowGUIPrefab.playerIconPrefab;
			playerIcon = GameObject.Instantiate(playerIconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(playerIcon.gameObject, uiIconParent.transform, playerIconPrefab.transform);
			playerIcon.transform.localPosition = Vector3.zero;
		}
		playerIcon.gameObject.SetActive(false);

		// 길드 아이콘 생성
		if(flagIcon == null)
		{
			PortraitIconAsGuildFlagSmall flagIconPrefab = windowGUIPrefab.guildPortraitFlagSmall;
			flagIcon = GameObject.Instantiate(flagIconPrefab) as PortraitIconAsGuildFlagSmall;
			UtilFunc.SetTransform(flagIcon.gameObject, uiIconParent.transform, flagIconPrefab.transform);
			flagIcon.transform.localPosition = Vector3.zero;
		}
		flagIcon.CloseWindow();
	}

	#endregion

	private void OnHomeButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The home button acts on whichever logic the latest update call selected.
		currentLogic.GoHome();
	}

	private void OnReadMoreButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Skipped when no list has subscribed.
		if (OnReadMoreEvent != null)
			OnReadMoreEvent();
	}
}
