/*
 * Shows one party creature's end-of-dungeon EXP reward: an EXP counter, an EXP gauge that sweeps
 * through each gained level, and level-up pop-ups. Init must run first with the creature's reward,
 * which may be null, and its inventory data; it sets the level and gauge back to their pre-reward
 * state. UpdateGetReward then starts the counter and the gauge, and both report to
 * CompleteGetReward, which raises OnCompleteGetRewardEvent after the second report. Each level
 * step also raises OnAddLevelEvent with the creature's instance id and its new level. A creature
 * already at its rebirth-dependent max level skips the gauge sweep.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DungeonResultMemberEXP : MonoBehaviour {

	public delegate void OnCompleteGetRewardHandler();
	public delegate void OnAddLevelHandler(long instanceID, int level);

    [SerializeField]
    private TweenCount uiEXPValue;
    [SerializeField]
    private UISlider uiEXPGetedGauge;
    [SerializeField]
    private TweenSliderWithLoop uiEXPGettingGauge;

    public event DungeonResultMemberEXP.OnCompleteGetRewardHandler OnCompleteGetRewardEvent;

    private int aniCount;
	/// <summary>
	/// Two reports are awaited: the EXP counter, and either the end of the gauge sweep or the
	/// direct call made at max level.
	/// </summary>
	private int aniMaxCount = 2;

    private RewardCreatureStatus serverReward;
    private InventoryCreatureData invenCreatureData;

    private int curLevel = -1;
    private int previousLevel = -1;
    private float lastEXPValue = -1f;

    [SerializeField]
    private GameObject uiLevelUpParent;
    [SerializeField]
	private TweenPosition uiLevelUpPrefab;

    public event DungeonResultMemberEXP.OnAddLevelHandler OnAddLevelEvent;

	private List<TweenPosition> levelPrefabs = new List<TweenPosition>();

	private void Awake()
	{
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
	}

	public void Init(RewardCreatureStatus serverReward, InventoryCreatureData invenCreatureData)
    {
        this.serverReward = serverReward;
        this.invenCreatureData = invenCreatureData;

        if ( this.serverReward != null )
        {
            // A null reward means no level gain, so the display starts at the current level.
            this.curLevel = invenCreatureData.level - serverReward.rewardLevel;
        }
        else
        {
            this.curLevel = invenCreatureData.level;
        }

        this.previousLevel = this.curLevel;
        this.aniCount = 0;

        float getEXP = 0f;

        int tableNextExp = 0;
		int tableMaxLevel = 0;
		lastEXPValue = 0;

		for(int i = 0 ; i < levelPrefabs.Count ; ++i)
		{
			if(levelPrefabs[i] != null)
				UnityEngine.Object.Destroy(levelPrefabs[i].gameObject);
		}
		levelPrefabs.Clear();

		tableMaxLevel = -1;

		// The call fills tableMaxLevel; both results feed GetEXPPercent for the pre-reward level.
		tableNextExp = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, this.previousLevel, invenCreatureData.growthType, out tableMaxLevel);

		uiEXPValue.value = 0; 
		
		if ( serverReward != null )
        {
            // The gauge starts at the EXP held before the reward; with no reward it shows current
            // EXP.
            getEXP = GameRule.GetEXPPercent(tableNextExp, invenCreatureData.exp - serverReward.rewardEXP, tableMaxLevel);
        }
        else
        {
            getEXP = GameRule.GetEXPPercent(tableNextExp, invenCreatureData.exp, tableMaxLevel);
        }

		uiEXPGettingGauge.value = getEXP;
		uiEXPGetedGauge.value = getEXP;
		lastEXPValue = getEXP;

		// At max level the gauges are drawn full instead of as a fraction.
		if(previousLevel == GameRule.GetMaxLevelAsRebirth(invenCreatureData.rebirthCount))
		{
			UpdateMaxLevelGauge();
		}
    }

	public void UpdateGetReward()
	{
		// A null reward animates as zero EXP and zero levels.
		int resultEXP = (serverReward != null) ? serverReward.rewardEXP : 0;
		int resultLevel = (serverReward != null) ? serverReward.rewardLevel : 0;

		uiEXPValue.duration = 1.5f;
		uiEXPValue.OnCompleteEvent += CompleteGetReward;

		// 만렙도달시 연출 잠시제거
		if (previousLevel == GameRule.GetMaxLevelAsRebirth(invenCreatureData.rebirthCount))
		{
			// 애니메이션 처리 제거
			CompleteGetReward();
			// The CompleteGetReward call above already counted for the gauge, so the counter
			// finishing becomes the second report; here the gauge is neither swept nor subscribed.
			UpdateMaxLevelGauge();
			uiEXPValue.AddCount(resultEXP);
			return;
		}

		uiEXPValue.AddCount(resultEXP);
		
		int curTableNextExp = 0;
		int curTableMaxLevel = -1;
		curTableNextExp = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, this.previousLevel, invenCreatureData.growthType, out curTableMaxLevel);

		float prevEXP = GameRule.GetEXPPercent(curTableNextExp, invenCreatureData.exp, curTableMaxLevel);
		uiEXPGetedGauge.value = prevEXP;

		int nextTableNextExp = 0;
		int nextTableMaxLevel = -1;
		nextTableNextExp = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, this.previousLevel + resultLevel, invenCreatureData.growthType, out nextTableMaxLevel);

		float resultEXP2 = GameRule.GetEXPPercent(nextTableNextExp, invenCreatureData.exp, nextTableMaxLevel);

		int gainLevel = resultLevel;
		// Splits the counter's 1.5 seconds over the passes, e.g. 1 gained level gives 0.75 seconds
		// per pass.
		float durationPerLevel = 1.5f / (gainLevel + 1);
		uiEXPGettingGauge.duration = durationPerLevel;
		uiEXPGettingGauge.OnCompleteEvent += OnEXPGaugeComplete;
		uiEXPGettingGauge.UpdateSliderWithLoop(lastEXPValue, resultEXP2, gainLevel, false);
		lastEXPValue = resultEXP2;
	}

	// 만렙 도달
	private void UpdateMaxLevelGauge()
	{
		uiEXPGetedGauge.value = 1;
		uiEXPGettingGauge.value = 1;
	}

	// 애니메이션을 갖기 위해 레벨업 1레벨씩 갱신 추가
	private void AddLevelUps(int level)
	{
		// Listeners hear of each level as it is reached, before the pop-up is spawned.
		var callback = OnAddLevelEvent;
		if (callback != null)
			callback(invenCreatureData.instanceId, level);

		TweenPosition go = UnityEngine.Object.Instantiate(uiLevelUpPrefab) as TweenPosition;
		UtilFunc.SetTransform(go.gameObject, uiLevelUpParent.transform, uiLevelUpPrefab.transform);
		go.transform.localPosition = Vector3.zero;

		levelPrefabs.Add(go);
		go.OnCompleteWithGOEvent += OnCompleteLevelDirect;
		// Rewinds the tween so the copied prefab plays from its start.
		go.ResetToBeginning();
		go.gameObject.SetActive(true);

		SoundManager.PlaySFX(UISoundType.Levelup, gameObject);
	}

	private void OnCompleteLevelDirect(UITweener go)
	{
		go.gameObject.SetActive(false);
	}

	void OnEXPGaugeComplete()
	{
		int resultLevel = 0;

		if (serverReward != null)
		{
			resultLevel = previousLevel + serverReward.rewardLevel;
		}
		else
		{
			resultLevel = previousLevel;
		}

		// With previousLevel 8 and 1 rewarded level, the first completion sets the bar to the
		// fraction at level 9 and shows the pop-up for 9, and the second completion finishes.
		if(curLevel == resultLevel)
		{
			uiEXPGettingGauge.OnCompleteEvent -= OnEXPGaugeComplete;
			CompleteGetReward();
		}
		else if(curLevel < resultLevel)
		{
			uiEXPGetedGauge.value = 1;

			if(curLevel == resultLevel - 1)
			{
				// 만렙 도달
				if(curLevel == GameRule.GetMaxLevelAsRebirth(invenCreatureData.rebirthCount))
				{
					// Finishes one step early and unsubscribes, so no further gauge completion
					// arrives; the level-up below still runs.
					uiEXPGettingGauge.OnCompleteEvent -= OnEXPGaugeComplete;
					CompleteGetReward();

					UpdateMaxLevelGauge();
				}
				else
				{
					int curTableNextExp = 0;
					int curTableMaxLevel = -1;
					curTableNextExp = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, resultLevel, invenCreatureData.growthType, out curTableMaxLevel);

					float reusltLevelEXP = GameRule.GetEXPPercent(curTableNextExp, invenCreatureData.exp, curTableMaxLevel);
					uiEXPGetedGauge.value = reusltLevelEXP;
				}
			}
			
			curLevel++;
			AddLevelUps(curLevel);
		}
	}

	void CompleteGetReward()
	{
		aniCount++;
		if(aniCount == aniMaxCount)
		{
			uiEXPValue.OnCompleteEvent -= CompleteGetReward;
			// Disables the counter component once both reports are in.
			uiEXPValue.enabled = false;

			var callback = OnCompleteGetRewardEvent;
			if (callback != null)
				callback();

			// Reset so that a later Init and UpdateGetReward count from zero.
			aniCount = 0;
		}
	}
}
