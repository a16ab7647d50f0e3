using System;
using Protocols;
using Xunit;

public class ModeEventTests
{
	[Fact]
	public void DungeonClearRecordFollowsTheServerPayloads()
	{
		ClearStageInfo stage = new ClearStageInfo();
		// dg_code is read as hex: "1A2B" gives 0x1A2B, i.e. 6699.
		stage.dg_code = "1A2B";
		stage.score = 1200;
		stage.score_type = (int)ScoreGradeType.S;
		DungeonClear clear = new DungeonClear(stage);
		Assert.Equal(0x1A2B, clear.dungeonID);
		Assert.Equal(1200, clear.dungeonScore);
		Assert.Equal((int)ScoreGradeType.S, clear.scoreGrade);

		DailyCountInfo daily = new DailyCountInfo();
		daily.daily_count = 2;
		daily.buy_count = 1;
		// daily_count becomes the clear count, and buy_count the recharge count.
		clear.UpdateDungeonClear(daily);
		Assert.Equal(2, clear.clearCount);
		Assert.Equal(1, clear.rechargeClearCount);

		// An empty infinity clear sets score and grade back to 0.
		clear.UpdateDungeonClear(new InfinityClear());
		Assert.Equal(0, clear.dungeonScore);
		Assert.Equal(0, clear.scoreGrade);
	}

	// The last hex digit of a dungeon id is its mission; the digits before the last three its region.
	[Theory]
	[InlineData(0x100012, 0, 0x100010, 0x100)]
	[InlineData(0x100012, 3, 0x100013, 0x100)]
	[InlineData(0xA1005, 1, 0xA1001, 0xA1)]
	public void SubDungeonIdKeepsItsRegionAndTakesTheMission(int dungeonId, int mission, int subDungeonId, int regionId)
	{
		int sub = GameRule.GetDungeonIDAsMissionNo(dungeonId, mission);

		Assert.Equal(subDungeonId, sub);
		Assert.Equal(regionId, GameRule.GetRegionIdFromDungeonId(sub));
	}

	[Fact]
	public void InvalidDungeonIdHasNoSubDungeon()
	{
		// -1 stays -1 whatever the mission.
		Assert.Equal(-1, GameRule.GetDungeonIDAsMissionNo(-1, 2));
	}

	/// <summary>
	/// Dates are in days from now, so a negative start has already begun and a negative end has
	/// passed.
	/// </summary>
	static EventCoinEventInfo CoinEvent(int code, int startDays, int endDays, CoinEventGetType get, CoinEventUseType use)
	{
		SystemEventCoinEventTable table = new SystemEventCoinEventTable();
		table.event_code = code;
		table.start_date = DateTime.UtcNow.AddDays(startDays);
		table.end_date = DateTime.UtcNow.AddDays(endDays);
		table.event_type = (short)get;
		table.event_use_type = (short)use;
		table.event_title = new string[] { "title" };
		table.coin_name = new string[] { "coin" };
		EventCoinEventInfo info = new EventCoinEventInfo();
		info.AddEventCoinEventInfo(table);
		return info;
	}

	[Fact]
	public void RunningCoinEventBecomesTheMainEvent()
	{
		EventManager events = EventManager.instance;
		events.EventCoinClear();
		// Event 0x10 ended a day ago. Only 0x11 is running.
		events.AddEventInfo(CoinEvent(0x10, -10, -1, CoinEventGetType.CoinRewardInDungeon, CoinEventUseType.CoinEventUseShop));
		events.AddEventInfo(CoinEvent(0x11, -1, 5, CoinEventGetType.CoinRewardInDungeonAndExpedition, CoinEventUseType.CoinEventUseShop));

		events.SetCurrentEventCoin();

		Assert.True(events.isRunningEvent);
		// An event paid in dungeons and expeditions also answers an expedition ask.
		Assert.Equal(0x11, events.GetCoinEventInfo(CoinEventGetType.CoinRewardInExpedition).eventCode);
		// A code may be given as a number or as hex text: "10" is 0x10, and both give the same
		// object.
		Assert.Same(events.GetCoinEventInfoAtCode(0x10), events.GetCoinEventInfoAtCode("10"));
		events.EventCoinClear();
		events.ChangeMainEventInfo(null);
	}

	[Theory]
	[InlineData(-1, 5, CoinEventUseType.CoinEventUseShopAndEquipGrade, CoinEventUseType.CoinEventUseEquipGrade, true)]
	[InlineData(-1, 5, CoinEventUseType.CoinEventUseShop, CoinEventUseType.CoinEventUseEquipGrade, false)]
	[InlineData(-1, 5, CoinEventUseType.CoinEventUseShop, CoinEventUseType.CoinEventUseShopAndEquipGrade, false)]
	[InlineData(1, 5, CoinEventUseType.CoinEventUseShop, CoinEventUseType.CoinEventUseShop, false)]
	public void CoinServesOnlyTheUsesOfARunningEvent(int startDays, int endDays, CoinEventUseType eventUse, CoinEventUseType asked, bool valid)
	{
		EventManager events = EventManager.instance;
		events.ChangeMainEventInfo(CoinEvent(0x20, startDays, endDays, CoinEventGetType.CoinRewardInDungeon, eventUse));

		Assert.Equal(valid, events.IsValidCoinUseEvent(asked));
		Assert.Equal(valid, events.GetCoinEventInfo(asked) != null);
		events.ChangeMainEventInfo(null);
	}
}
