/*
 * Fills one ranking row with a guild's raid standing. It looks up the guild's entry for the row's
 * current rank type and writes the guild's name, score, rank text and flag sprite into the shared
 * list element. It also marks the row when the guild is the player's own. The entry it keeps is
 * later read to draw the guild mark and to send a visit request for that guild.
 */
using UnityEngine;

public class GuildRaidRankingElementGuildLogic : GuildRaidRankingElementBaseLogic 
{
	private GuildRaidGuildRankInfo myGuildinfo;

	#region _Class_Frome_unity
	private void Awake()
	{
		uiElement = GetComponent<GuildRaidRankingListElement>();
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
	}

	#endregion

	#region _Update_Method_

	public override void UpdateDisplay(long instanceID)
	{
		// 길드 랭킹 정보 가져온다.
		GuildRaidGuildRankInfo foundInfo = GuildRaidRankManager.instance.GetGuildRankInfo(currentRankType, instanceID);
		// With no entry the row keeps its old labels and myGuildinfo keeps the previous guild, so
		// GoHome would still visit that one.
		if(foundInfo == null)
			return;
		myGuildinfo = foundInfo;

		// value큰텍스트에 보여지는 랭킹 타입 룩킹인지 체크
		base.UpdateDisplay(instanceID);
		// The base update runs first, then this forces the guild layout on the type switch.
		uiElement.uiTypeOnOff.OnOnlyAtIndex((int)GuildRaidRankElementType.Guild);

		// 길드 이름, 길드 점수 세팅
		uiElement.uiGuildName.text = myGuildinfo.guild_name;
		long raidScore = myGuildinfo.rank_score;
		uiElement.uiRaidScore.text = string.Format(StringTableManager.GetString(UIText.StatInteger), raidScore);

		// 길드 순위 세팅
		string rankText = string.Empty;
		// Ranks of 3 or less leave the label empty. Rank 7 becomes the integer format of 7, placed
		// into the rank-value text.
		if(myGuildinfo.rank > 3)
		{
			rankText = string.Format(StringTableManager.GetString(UIText.StatInteger), myGuildinfo.rank);
			rankText = string.Format(StringTableManager.GetString(UIText.GuildRaidRankValueText), rankText);
		}
		uiElement.uiRank.text = rankText;

		// 길드 깃발 스프라이트 세팅
		string flagSpriteName = SpriteManager.GetSpriteAsGuildRaidRank(myGuildinfo.rank);
		// An empty sprite name hides the flag object instead of assigning a blank sprite to it.
		if (string.IsNullOrEmpty(flagSpriteName))
		{
			uiElement.uiRankFlags.gameObject.SetActive(false);
		}
		else
		{
			uiElement.uiRankFlags.gameObject.SetActive(true);
			uiElement.uiRankFlags.atlas = AtlasManager.GetAtlasSelf(AtlasType.GuildRaidListMenu);
			uiElement.uiRankFlags.spriteName = flagSpriteName;
		}

		// 내 길드인지 체크
		bool isMyGuild = GuildSystemManager.instance.guildID == instanceID;
		// instanceID is the guild index the list passes in, so it is compared directly against the
		// player's guild ID.
		uiElement.uiMyOnOff.state = isMyGuild == true ? ButtonState.On : ButtonState.Off;
	}

	protected override void UpdateIcon()
	{
		uiElement.flagIcon.UpdateGuildMark(GameRule.instance.ParsingGuildMark(myGuildinfo.guild_emblem_panel, myGuildinfo.guild_emblem_logo));
		uiElement.flagIcon.OpenWindow();
	}

	#endregion

	public override void GoHome()
	{
		// 길드 방문
		if(myGuildinfo == null)
			return;
		// The null check above means a row that never found an entry sends no visit request.
		long guildIdx = myGuildinfo.guild_idx;
		NetworkManager.instance.SendUnknownUserGuildVisit(guildIdx);
	}
}
