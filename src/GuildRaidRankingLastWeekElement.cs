/*
 * Shows one of last week's top guilds beneath a ranking list: its guild mark, name and score. The
 * flag portrait is instantiated lazily on the first SetGuildInfo call and then reused on later
 * calls. It is destroyed together with this component.
 */
using UnityEngine;

public class GuildRaidRankingLastWeekElement : MonoBehaviour 
{
	#region _Serialize_Field_

	// ================================= //
	[SerializeField]		private GameObject			uiFlagParent;
	[SerializeField]		private UILabel				uiGuildName;
	[SerializeField]		private UILabel				uiScore;
	// ================================= //

	#endregion

	#region _PortraitIcon_Value_

	private PortraitIconAsGuildFlagSmall 				flagIcon;

	#endregion

	#region _Class_Frome_unity

	private void Awake()
	{
		// 사용하지 않음
	}

	private void OnEnable()
	{
		// 사용하지 않음
	}

	private void OnDisable()
	{
		// 사용하지 않음
	}

	// Use this for initialization
	void Start()
	{
		// 사용하지 않음
	}

	void OnDestroy()
	{
		// The portrait is a separate instantiated object under uiFlagParent, so it is destroyed
		// explicitly here.
		if(flagIcon != null)
			UtilFunc.Destroy(flagIcon.gameObject);
	}

	#endregion

	/// <summary>
	/// 지난주 랭킹 정보 세팅
	/// </summary>
	public void SetGuildInfo(GuildRaidGuildRankInfo guildInfo)
	{
		// Must come first so that flagIcon exists before the mark is updated.
		CreateIcon();

		// 길드 마크 세팅
		flagIcon.UpdateGuildMark(GameRule.instance.ParsingGuildMark(guildInfo.guild_emblem_panel, guildInfo.guild_emblem_logo));
		flagIcon.OpenWindow();

		// 길드 이름, 점수 세팅
		uiGuildName.text = guildInfo.guild_name;
		uiScore.text = string.Format(StringTableManager.GetString(UIText.StatInteger), guildInfo.rank_score);
	}

	#region _Create_Instance_

	private void CreateIcon()
	{
		// One portrait per element; repeated calls reuse it and only refresh its contents.
		if (flagIcon != null) return;

		// 길드 깃발 생성
		WidgetGUIPrefabs windowGUIPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsGuildFlagSmall flagIconPrefab = windowGUIPrefab.guildPortraitFlagSmall;
		flagIcon = GameObject.Instantiate(flagIconPrefab) as PortraitIconAsGuildFlagSmall;
		UtilFunc.SetTransform(flagIcon.gameObject, uiFlagParent.transform, flagIconPrefab.transform);
		flagIcon.transform.localPosition = Vector3.zero;
		// Kept closed until SetGuildInfo fills in a mark and opens it.
		flagIcon.CloseWindow();
	}

	#endregion
}
