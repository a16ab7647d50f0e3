/*
 * Fills one ranking row with a guild member's raid standing. The row is filled either by looking
 * the member up by ID or from an entry the caller already holds; both paths store the entry and
 * share one routine. That routine writes the member's name, level, score and grade sprites, and
 * flags the guild master and the player. The stored entry is reused to draw the member's portrait
 * and to visit that member.
 */
using UnityEngine;

public class GuildRaidRankingElementMemberLogic : GuildRaidRankingElementBaseLogic 
{
	private GuildRaidGuildMemberRankInfo myRankInfo;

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
		// 길드 깡뎀 랭킹 정보 가져온다.
		myRankInfo = GuildRaidRankManager.instance.GetGuildMemberRankInfo(instanceID);
		// An unknown member ID leaves the row unchanged, but myRankInfo is now null, so GoHome
		// does nothing.
		if(myRankInfo == null)
			return;

		// value큰텍스트에 보여지는 랭킹 타입 맴버인지 체크
		base.UpdateDisplay(instanceID);
		uiElement.uiTypeOnOff.OnOnlyAtIndex((int)GuildRaidRankElementType.GuildMember);

		// 맴버 정보 갱신
		UpdateMemberRankInfo(myRankInfo);
	}

	/// <summary>
	/// Here memberRankInfo is not null-checked, unlike the ID path, so callers must pass an entry.
	/// </summary>
	public override void UpdateDisplay(GuildRaidGuildMemberRankInfo memberRankInfo)
	{
		myRankInfo = memberRankInfo;

		base.UpdateDisplay(memberRankInfo);
		uiElement.uiTypeOnOff.OnOnlyAtIndex((int)GuildRaidRankElementType.GuildMember);
		
		// 맴버 정보 갱신
		UpdateMemberRankInfo(memberRankInfo);
	}

	/// <summary>
	/// Reads fields from both myRankInfo and the parameter. Both callers assign myRankInfo to that
	/// same entry before calling, so they agree.
	/// </summary>
	private void UpdateMemberRankInfo(GuildRaidGuildMemberRankInfo memberRankInfo)
	{
		// 이름, 레벨 세팅
		uiElement.uiName.text = myRankInfo.friend_nick;
		uiElement.uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), myRankInfo.lord_level);

		// 깡뎀 점수 표시
		int raidScore = myRankInfo.rank_score;
		uiElement.uiRaidScore.text = string.Format(StringTableManager.GetString(UIText.StatInteger), raidScore);

		// 깡뎀 점수에 랭크값 세팅
		GuildRaidScoreGradeType gradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(raidScore);
		// The grade comes from the score alone, so equal scores always show the same grade and
		// plus sprites.
		uiElement.uiGuildRaidMemberGrade.spriteName = SpriteManager.GetSpriteAsGuildRaidScoreGrade(gradeType);
		uiElement.uiGuildRaidMemberGradePlus.spriteName = SpriteManager.GetSpriteAsGuildRaideScoreGradePlus(gradeType);

		// 길드 마스터 체크, 유저 나 자신인지 체크
		bool isGuildMaster = GuildSystemManager.instance.guilduserinfo.guildInfo.guild_master_lord_idx == memberRankInfo.friend_idx;
		uiElement.uiGuildMaster.SetActive(isGuildMaster);

		bool isMyself = LordUserManager.instance.lordData.lordID == memberRankInfo.friend_idx;
		uiElement.uiMyOnOff.state = isMyself == true ? ButtonState.On : ButtonState.Off;
	}

	protected override void UpdateIcon()
	{
		uiElement.playerIcon.UpdateDisplay(myRankInfo.firstCreatureData);
	}

	#endregion

	public override void GoHome()
	{
		if (myRankInfo == null) return;

		// The touch sound plays here after the null check. The list element's home handler also
		// plays one before calling this.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		VisitManager.instance.VisitUnknownUser(WindowType.DungeonList, VisitMode.VisitGuildMember, myRankInfo.friend_idx);
	}
}
