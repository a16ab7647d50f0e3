using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class LoginTests
{
	static void Reply(string handler, string post, string reply)
	{
		typeof(NetworkManager).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(NetworkManager.instance, new object[] { post, reply });
	}

	static string MD5Hex(string text)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}

	static string Yelshoi(string method, string text)
	{
		Type type = typeof(NetworkManager).Assembly.GetType("NetworkYelshoi");
		object yelshoi = type.GetProperty("instance").GetValue(null);
		return (string)type.GetMethod(method).Invoke(yelshoi, new object[] { text, false });
	}

	static void StartGameScene()
	{
		EngineLoop.Reset();
		Server.Listen();
		NetworkManager.instance.Clear();
		EngineLoop.CreateSceneObject("PacketLockManager");
		EngineLoop.CreateSceneObject("GUIManager");
		EngineLoop.CreateSceneObject("GameRule");
		EngineLoop.Tick(0.03f);
	}

	[Fact]
	public void LoginTakesTheSessionKeyTheLordsAttendanceAndAsksForTheLordsData()
	{
		StartGameScene();
		string heroNew = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetHero");
		ES2.Save("101", heroNew);

		Server.Reply("OnGetServerInfo", "GET_SERVER_INFO", "{\"ERROR\":0,\"seed\":\"s1\",\"s_state\":1}");
		Reply("OnLogin", "{\"CMD\":\"LOGIN_ANDROID\",\"site_user_id\":\"id\",\"login_code\":\"c1\"}",
			"{\"ERROR\":0,\"lord_idx\":7,\"access_code\":\"a7\",\"zone_offset\":" + UtilFunc.GetUtcOffset()
			+ ",\"attend_count\":3,\"attend_accum_count\":12,\"attend_short_list\":[{\"popup_code\":1,\"now_count\":2,\"due_days\":8}]}");
		EngineLoop.Tick(0.03f);

		Assert.Equal(MD5Hex("c1s1").Substring(0, 32), SecureDataManager.GetNetworkCryptKey(false));
		Assert.Equal("probe", Yelshoi("BanderoYelshoiString", Yelshoi("YelshoiString", "probe")));
		Assert.InRange(UtilFunc.userLoginLocalTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
		LordUser lordUser = LordUserManager.instance.lordUser;
		Assert.Equal(3, lordUser.attendanceCheckCount);
		Assert.Equal(12, lordUser.attendanceTotalCount);
		Assert.Equal(2, lordUser.shortTermAttendanceCheckCount);
		Assert.Contains("\"lord_idx\":7", Server.Sent("GET_MY_INFO"));

		// The hero list seen clears the hero red dot that the lord's inventory left.
		EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewHero, false);
		Assert.False(ES2.Exists(heroNew));
		NetworkManager.instance.Clear();
		EngineLoop.Reset();
	}

	[Fact]
	public void LordDataSetsTheDailyAndMonthlyRefreshTimes()
	{
		StartGameScene();
		new GameObject("GameApp").AddComponent<GameApp>();
		EngineLoop.Tick(0.03f);
		if (GameScheduler.instance == null)
			new GameObject("GameScheduler").AddComponent<GameScheduler>();
		LordUserManager.instance.lordUser.monthlyDeliveryRemainCount = 5;

		Server.Reply("OnGetMyInfo", "GET_MY_INFO", "{\"ERROR\":0,\"my_info\":{},\"left_seconds\":3600,\"midnight_left_seconds\":7200,\"midnight_add_minutes\":300}");

		Assert.InRange(GameRule.instance.GetLimitTime(LimitCountPeriodType.Daily) - UtilFunc.GetUtcNow(), TimeSpan.FromSeconds(3590), TimeSpan.FromSeconds(3600));
		Assert.Equal(300, EventManager.instance.midnightOffsetMinute);
		GameScheduler.instance.UpdateDataMidnightInULT(GameRule.totalSecond + 7000);
		EngineLoop.Tick(0.03f);
		Assert.Null(Server.Sent("REQ_MONTHLY_DELIVERY"));
		GameScheduler.instance.UpdateDataMidnightInULT(GameRule.totalSecond + 7201);
		EngineLoop.Tick(0.03f);
		Assert.NotNull(Server.Sent("REQ_MONTHLY_DELIVERY"));
		LordUserManager.instance.lordUser.monthlyDeliveryRemainCount = 0;
		EngineLoop.Reset();
	}
}
