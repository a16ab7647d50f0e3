/*
 * Shows the lord's end-of-dungeon reward: gold and EXP counters, an EXP gauge that sweeps through
 * each gained level, level-up pop-ups and an optional event-coin icon. ReadyReward must run first.
 * It reads the reward and lord data from LordUserManager, sets the level and gauge back to their
 * pre-reward state and prepares the coin icon. UpdateReward then starts the gold counter, the EXP
 * counter and the gauge, and each of them reports to CompleteGetReward. The gauge reports only
 * after OnEXPGaugeComplete has stepped curLevel up to the final level. When all three have
 * reported, the coin icon is shown if there is one, and then OnCompleteGetRewardEvent fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DungeonResultLordEXP : MonoBehaviour {

	public delegate void OnCompleteGetRewardHandler();

	/// <summary>
	/// Number of reports CompleteGetReward waits for: the gold counter, the EXP counter and the end
	/// of the gauge sweep.
	/// </summary>
	private const int aniMaxCount = 3;
	[SerializeField]
	private UILabel uiLevel;
	[SerializeField]
	private TweenCount uiEXPValue;
	[SerializeField]
	private UISlider uiEXPGetedGauge;
	[SerializeField]
	private TweenSliderWithLoop uiEXPGettingGauge;
	[SerializeField]
	private TweenCount uiGoldValue;
	[SerializeField]
	private GameObject uiLevelUpParent;
	[SerializeField]
	private TweenPosition uiLevelUpPrefab;
	[SerializeField]
	private UILabel uiEventLordEXP;
	[SerializeField]
	private UILabel uiEventLordGold;
	[SerializeField]
	private GameObject uiGetCoinEventIconParent;
	[SerializeField]
	private UILabel uiCoinEventTitle;

	/// <summary>
	/// Raised once per reward run, after the counters, the gauge and the optional coin-icon delay
	/// have all finished.
	/// </summary>
	public event DungeonResultLordEXP.OnCompleteGetRewardHandler OnCompleteGetRewardEvent;
	
	private DungeonServerReward serverData;
	private int aniCount;

	private LordData lordData;

	/// <summary>
	/// Level shown on the label during the sweep. It starts at the pre-reward level and rises by
	/// one per gauge completion until it equals previousLevel plus the rewarded levels.
	/// </summary>
	private int curLevel = -1;
	/// <summary>
	/// Pre-reward level, fixed for the run; the target level is derived from it.
	/// </summary>
	private int previousLevel = -1;
	/// <summary>
	/// Gauge fraction that the next sweep starts from.
	/// </summary>
	private float lastEXPValue = -1f;

	/// <summary>
	/// Level-up pop-ups are only hidden when their tween ends, so they are destroyed on the next
	/// ReadyReward or in OnDestroy.
	/// </summary>
	private List<TweenPosition> levelPrefabs = new List<TweenPosition>();
	private RewardIcon eventCoinRewardIcon;
	/// <summary>
	/// Set by ReadyReward; decides whether ShowEventIcon reveals the coin icon and waits before
	/// raising the completion event.
	/// </summary>
	private bool isReceiveEventCoin;

	public DungeonResultLordEXP() {
	}

	private void Awake()
	{
		uiEventLordEXP.text = StringTableManager.GetString (UIText.WorldMapEventTitle);
		uiEventLordGold.text = StringTableManager.GetString (UIText.WorldMapEventTitle);

		uiCoinEventTitle.text = StringTableManager.GetString(UIText.WorldMapEventTitle);
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		for(int i = 0 ; i < levelPrefabs.Count ; ++i)
		{
			if(levelPrefabs[i] != null)
			{
				UnityEngine.Object.Destroy(levelPrefabs[i].gameObject);
			}
		}

		if(eventCoinRewardIcon != null)
			UtilFunc.Destroy(eventCoinRewardIcon.gameObject);
	}

	public void ReadyReward()
	{
		serverData = LordUserManager.instance.dungeonServerReward;
		lordData = LordUserManager.instance.lordData;

		aniCount = 0;
		// Subtracts the server's level gain to get the level before the reward, e.g. lord level 12
		// with 2 rewarded levels starts the display at 10.
		curLevel = lordData.lordLevel - serverData.rewardLordLevel;
		previousLevel = curLevel;

		uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), curLevel);
		uiEXPValue.value = 0;
		uiGoldValue.value = 0;

		uiEventLordEXP.gameObject.SetActive (false);
		uiEventLordGold.gameObject.SetActive (false);

		for(int i = 0 ; i < levelPrefabs.Count ; ++i)
		{
			if(levelPrefabs[i] != null)
				UnityEngine.Object.Destroy(levelPrefabs[i].gameObject);
		}
		levelPrefabs.Clear();

		LordLevelTable TableData = LordLevelTableManager.GetDataWithValue(0, curLevel);
		// The gauge starts at the EXP held before the reward, measured against the pre-reward
		// level's table row.
		float getEXP = GameRule.GetEXPPercent(TableData.totalExp, lordData.exp - serverData.rewardLordEXP, TableData.needExp);
		uiEXPGettingGauge.value = getEXP;
		uiEXPGetedGauge.value = getEXP;
		lastEXPValue = getEXP;

		EventCoinEventInfo coinEventInfo = EventManager.instance.GetCoinEventInfo(CoinEventGetType.CoinRewardInDungeon, DungeonManager.instance.curRegionId, DungeonManager.instance.curDungeonId);

		// The coin icon is built now but kept hidden; ShowEventIcon reveals it after the counters
		// and the gauge finish.
		if(coinEventInfo != null && serverData.rewardEventCoin > 0)
		{
			WidgetGUIPrefabs prefabWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			eventCoinRewardIcon = UnityEngine.Object.Instantiate(prefabWindow.rewardIconPrefab) as RewardIcon;
			UtilFunc.SetTransform(eventCoinRewardIcon.gameObject, uiGetCoinEventIconParent.transform, prefabWindow.rewardIconPrefab.transform);
			eventCoinRewardIcon.transform.localPosition = Vector3.zero;
			
			eventCoinRewardIcon.ShowIconAsCoinEvent(coinEventInfo, serverData.rewardEventCoin, true, true, true, false);

			eventCoinRewardIcon.gameObject.SetActive(false);
			uiGetCoinEventIconParent.gameObject.SetActive(false);
			isReceiveEventCoin = true;
		}
		else
		{
			uiCoinEventTitle.gameObject.SetActive(false);
			uiGetCoinEventIconParent.gameObject.SetActive(false);
			isReceiveEventCoin = false;
		}
	}

	public void UpdateReward()
	{
		uiGoldValue.duration = 1.5f;
		uiGoldValue.OnCompleteEvent += CompleteGetReward;
		uiGoldValue.AddCount(serverData.rewardGold);

		uiEXPValue.duration = 1.5f;
		uiEXPValue.OnCompleteEvent += CompleteGetReward;
		uiEXPValue.AddCount(serverData.rewardLordEXP);

		LordLevelTable prevTableData = LordLevelTableManager.GetDataWithValue(0, previousLevel);
		// The already-gained bar shows current EXP against the pre-reward level's row.
		float prevEXP = GameRule.GetEXPPercent(prevTableData.totalExp, lordData.exp, prevTableData.needExp);
		uiEXPGetedGauge.value = prevEXP;

		LordLevelTable curretLevelTable = LordLevelTableManager.GetDataWithValue(0, previousLevel + serverData.rewardLordLevel);
		float resultEXP = GameRule.GetEXPPercent(curretLevelTable.totalExp, lordData.exp, curretLevelTable.needExp);

		int gainLevel = serverData.rewardLordLevel;
		// Splits 1.5 seconds over the gained levels plus the final partial pass, so the gauge
		// matches the counters, e.g. 2 levels gives 0.5 seconds per pass.
		float durationPerLevel = 1.5f / (gainLevel + 1);
		uiEXPGettingGauge.duration = durationPerLevel;
		uiEXPGettingGauge.OnCompleteEvent += OnEXPGaugeComplete;
		uiEXPGettingGauge.UpdateSliderWithLoop(lastEXPValue, resultEXP, gainLevel, false);
		lastEXPValue = resultEXP;

		// The event bonus label is shown only for a won dungeon outside Summon regions, and only
		// for the configured reward type.
		if ((RegionType)DungeonManager.instance.curRegion.regionType != RegionType.Summon)
		{
			if (LordUserManager.instance.dungeonClientReward.winner == true)
			{
				RewardType rewardType = GameConfig.instance.dungeonEnterEventRewardType;
				if (rewardType == RewardType.LordEXP)
				{
					uiEventLordEXP.gameObject.SetActive (true);
				}
				else if (rewardType == RewardType.Gold)
				{
					uiEventLordGold.gameObject.SetActive (true);
				}
			}
		}
	}

	void CompleteGetReward()
	{
		aniCount++;
		// The counters unsubscribe here and the gauge unsubscribes in AfterEXPGaugeComplete, so a
		// later UpdateReward subscribes each of them only once.
		if(aniCount == aniMaxCount)
		{
			uiEXPValue.OnCompleteEvent -= CompleteGetReward;
			uiGoldValue.OnCompleteEvent -= CompleteGetReward;
			aniCount = 0;

			StartCoroutine(ShowEventIcon());
		}
	}

	IEnumerator ShowEventIcon()
	{
		// The delegate is copied once, so the early path and the delayed path invoke the same
		// subscribers.
		var callback = OnCompleteGetRewardEvent;

        if (uiGetCoinEventIconParent != null && isReceiveEventCoin)
		{
			uiGetCoinEventIconParent.gameObject.SetActive(true);
            eventCoinRewardIcon.gameObject.SetActive(true);
			eventCoinRewardIcon.ShowIconWithEffect(EffectId.EventCoinRewardIcon, true, true);
		}
		else
		{
            if (callback != null)
                callback();
			yield break;
		}

		// Lets the coin icon effect play before the result flow continues.
		yield return new WaitForSeconds(0.6f);

        if (callback != null)
            callback();
	}

	void UpdateMaxLevelGauge()
	{
		uiEXPGetedGauge.value = 1;
		uiEXPGettingGauge.value = 1;
	}

	void OnEXPGaugeComplete()
	{
		// Each gauge completion either advances one level or finishes. With previousLevel 5 and 2
		// rewarded levels, the first completion fills the bar and shows 6, the second sets the bar
		// to the fraction at level 7 and shows 7, and the third finishes. With no rewarded levels,
		// the first completion finishes.
		int resultLevel = previousLevel + serverData.rewardLordLevel;

		if(curLevel == resultLevel)
		{
			AfterEXPGaugeComplete(resultLevel);
		}
		else if(curLevel < resultLevel)
		{
			if(curLevel == resultLevel - 1)
			{
				LordLevelTable resultLevelTable = LordLevelTableManager.GetDataWithValue(0, resultLevel);
				float resultLevelEXP = GameRule.GetEXPPercent(resultLevelTable.totalExp, lordData.exp, resultLevelTable.needExp);
				uiEXPGetedGauge.value = resultLevelEXP;
			}
			else
			{
				uiEXPGetedGauge.value = 1;
			}
			curLevel++;
			uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), curLevel);
			AddLevelUps(curLevel);
		}
	}

	void AfterEXPGaugeComplete(int level)
	{
		// Unsubscribes so that no later gauge completion reaches OnEXPGaugeComplete, then counts
		// this as one of the three reports.
		uiEXPGettingGauge.OnCompleteEvent -= OnEXPGaugeComplete;
		uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), level);
		CompleteGetReward();
	}

	public void AddLevelUps(int level)
	{
		TweenPosition go = UnityEngine.Object.Instantiate(uiLevelUpPrefab) as TweenPosition;
		UtilFunc.SetTransform(go.gameObject, uiLevelUpParent.transform, uiLevelUpPrefab.transform);
		go.transform.localPosition = Vector3.zero;
		// Tracked so that ReadyReward and OnDestroy can destroy it; OnCompleteLevelDirect only
		// hides it.
		levelPrefabs.Add(go);
		go.OnCompleteWithGOEvent += OnCompleteLevelDirect;
		go.gameObject.SetActive(true);

		SoundManager.PlaySFX(UISoundType.Levelup, gameObject);
	}

	private void OnCompleteLevelDirect(UITweener go)
	{
		go.gameObject.SetActive(false);
	}
}
