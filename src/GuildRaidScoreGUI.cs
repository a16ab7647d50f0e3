/*
 * Shows the player's guild raid score as a counting number, a high-score counter, a row of grade
 * bar sprites filled up to the current grade, and guild member icons placed along that bar at
 * their own scores. Score events from EventGenerator drive it: ClearScore builds the member icons
 * and sets values without animation, while AddScore tweens the counters, fills the bars and plays
 * sounds and effects as grades are crossed or members are passed. When an added score first beats
 * the stored high score, the high counter waits until the main counter reaches the old high,
 * through OnSpecificCountEvent, and only then starts climbing. DirectScoreWithScoreBall is a
 * separate bounce effect on a score label, and StartTurn resets its sound sequence.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class GuildRaidScoreGUI : WindowGUI
{
	/// <summary>
	/// The numeric values are passed as ints to AnimationUtil.PlayTweenWithChild, so changing a
	/// value changes which tween group is played.
	/// </summary>
	private enum GuildRaidScoreDirectType : int
	{
		None = 0,
		OverHighScore = 10,
		OverGradeMinor = 11,
		OverGradeB = 12,
		OverGradeA = 13,
		OverGradeS = 14,
		OverGradeSS = 15,
		PassMember = 16,
	}

	/// <summary>
	/// Pixel gaps used in CreateMemberIcon: one gap per grade, plus two more for every three full
	/// grades.
	/// </summary>
	private const int smallGradeGap = 1;
	private const int bigGradeGap = 2;

	[SerializeField] private UILabel uiScoreTitle;
	[SerializeField] private TweenCount uiScore;
	[SerializeField] private TweenCount uiScoreHigh;
	/// <summary>
	/// One sprite per grade, indexed by the int value of GuildRaidScoreGradeType.
	/// </summary>
	[SerializeField] private UISprite[] uiScoreSprites = new UISprite[12];
	[SerializeField] private GuildRaidScoreCharacterIconElement iconPrefab;
	[SerializeField] private GameObject iconParent;

	private List<GuildRaidScoreCharacterIconElement> memberIcons = new List<GuildRaidScoreCharacterIconElement>();
	/// <summary>
	/// The score that first beat the high score, held until OnSpecificCountEvent adds it to the
	/// high counter.
	/// </summary>
	int firstHighScore;

	[SerializeField]
	private GameObject scoreTitleLabel;
	/// <summary>
	/// Zero means the pose is not captured yet, and DirectScoreWithScoreBall records the label's
	/// pose on first use.
	/// </summary>
	private Vector3 orgScoreTitleLabelLocalPos = Vector3.zero;
	private Vector3 orgScoreTitleLabelLocalScale = Vector3.zero;
	
	private Tweener localPosTweener;
	private Tweener localScaleTweener;

	protected override void Awake()
	{
		// Removed again in OnDestroy.
		EventGenerator.instance.OnUpdateGuildRaidScore += OnUpdateGuildRaidScore;

		if (iconPrefab != null)
		{
			iconPrefab.gameObject.SetActive(false);
		}

		if (uiScoreTitle != null)
		{
			uiScoreTitle.text = StringTableManager.GetString(UIText.GuildRiadHighScoreTitle);
		}
		
		if (uiScore != null)
		{
			uiScore.duration = 1.5f;
			firstHighScore = 0;
		}
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
	}
	
	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnUpdateGuildRaidScore -= OnUpdateGuildRaidScore;
		}

		for (int i = 0; i < memberIcons.Count; i++)
		{
			if (memberIcons[i] != null)
			{
				UtilFunc.Destroy(memberIcons[i].gameObject);
			}
		}
	}

	public override bool OpenWindow()
	{
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	/// <summary>
	/// Without isTween both counters jump straight to score. With isTween the main counter animates
	/// by AddCount, and the high counter animates only when isUpdateHigh is true.
	/// </summary>
	public void UpdateScore(int score, bool isTween = false, bool isUpdateHigh = false)
	{
		if (uiScore != null)
		{
			if(isTween)
			{
				uiScore.AddCount(score);
				if(isUpdateHigh)
				{
					uiScoreHigh.AddCount(score);
				}
			}
			else
			{
				uiScore.value = score;
				uiScore.from = score;
				uiScore.to = score;
				
				uiScoreHigh.value = score;
				uiScoreHigh.from = score;
				uiScoreHigh.to = score;
			}
		}

		// Sprites below the current grade are filled, the current one is filled in part, and those
		// above are emptied. For grade index 4, sprites 0 to 3 are set to 1, sprite 4 to its
		// fraction, and 5 onward to 0.
		GuildRaidScoreGradeType currGradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(score);
		for (int i = 0; i < uiScoreSprites.Length; i++)
		{
			if(i <= (int)currGradeType)
			{
				if (i == (int)currGradeType)
				{
					float prevFillAmount = uiScoreSprites[i].fillAmount;
					float afterFillAmount = GameRule.instance.GetGuildRaidGradeOfFillmount(currGradeType, score);
					// Checking the old fill below 1 means the max effect plays only on the update
					// that completes the top grade, not on each later update.
					if(isTween && currGradeType == GuildRaidScoreGradeType.ss3 && prevFillAmount < 1.0f && afterFillAmount >= 1.0f)
					{
						SoundManager.PlaySFX(UISoundType.GuildRaidScoreMax, gameObject);
						StartCoroutine(DirectGradeMinor(gameObject, 0.2f, GuildRaidScoreDirectType.OverGradeSS));
					}
					uiScoreSprites[i].fillAmount = afterFillAmount;
				}
				else
				{
					if (isTween)
					{
						float prevFillAmount = uiScoreSprites[i].fillAmount;
						// A lower sprite that is still under full was crossed by this update. The
						// choice between the big window effect and the small per-sprite effect
						// depends on the current grade, not on sprite i.
						if(prevFillAmount < 1.0f)
						{
							GuildRaidScoreDirectType directType = GetDirectTypeAsGrade(currGradeType);
							if(directType != GuildRaidScoreDirectType.None)
							{
								SoundManager.PlaySFX(UISoundType.GuildRaidScoreBig, gameObject);
								StartCoroutine(DirectGradeMinor(gameObject, 0.2f, directType));
							}
							else
							{
								SoundManager.PlaySFX(UISoundType.GuildRaidScoreSamllGrade, gameObject);
								StartCoroutine(DirectGradeMinor(uiScoreSprites[i].gameObject, 0.2f, GuildRaidScoreDirectType.OverGradeMinor));
							}
						}
					}
					uiScoreSprites[i].fillAmount = 1.0f;
				}
			}
			else
			{
				uiScoreSprites[i].fillAmount = 0.0f;
			}
		}
		// Members whose score is now beaten are marked as passed, with animation when tweening.
		List<GuildRaidScoreCharacterIconElement> willPassMembers = GetWillPassMember(score);
		for (int i = 0; i < willPassMembers.Count; i++)
		{
			willPassMembers[i].PassByScore(isTween);
		}
		willPassMembers.Clear();
	}

	public void StartTurn()
	{
		// Restarts the four-step sound sequence in DirectScoreWithScoreBall.
		ScoreCount = 0;
	}

	private GuildRaidScoreDirectType GetDirectTypeAsGrade(GuildRaidScoreGradeType gradeType)
	{
		if (gradeType == GuildRaidScoreGradeType.a1)
		{
			return GuildRaidScoreDirectType.OverGradeB;
		}
		else if (gradeType == GuildRaidScoreGradeType.s1)
		{
			return GuildRaidScoreDirectType.OverGradeA;
		}
		else if (gradeType == GuildRaidScoreGradeType.ss1)
		{
			return GuildRaidScoreDirectType.OverGradeS;
		}
		else
		{
			return GuildRaidScoreDirectType.None;
		}
	}

	private System.Collections.IEnumerator DirectGradeMinor(GameObject go, float waitTime, GuildRaidScoreDirectType type)
	{
		yield return new WaitForSeconds(waitTime);
		AnimationUtil.PlayTweenWithChild(go, true, (int)type);  
	}

	private void CreateMemberIcon()
	{
		if (iconPrefab == null)
		{
			return ;
		}
		
		// The first sprite's width is used as the width of every grade.
		int maxWidth = uiScoreSprites[0].width;
		Vector3 localPostion = Vector3.zero;
		
		int count = GuildRaidRankManager.instance.myGuildAttendence;
		GuildRaidGuildMemberRankInfo memberInfo = null;
		
		int depth = gameObject.GetComponent<UIPanel>().depth;
		// Earlier members draw above later ones. With panel depth 10 and 5 members, i=0 gets 16
		// and i=4 gets 12, all above the window.
		int icondepth = depth + count + 1;
		
		for (int i = 0; i < count; ++i)
		{
			int bufferKey = i;
			
			GuildRaidScoreCharacterIconElement iconObj = Instantiate(iconPrefab) as GuildRaidScoreCharacterIconElement;
			UtilFunc.SetTransform(iconObj.gameObject, iconParent.transform, iconPrefab.transform);
			
			UIPanel iconPanel = iconObj.GetComponent<UIPanel>();
			iconPanel.depth = icondepth - i;
			
			memberInfo = GuildRaidRankManager.instance.GetGuildMemberRankInfo(bufferKey);
			if (memberInfo.friend_idx == LordUserManager.instance.lordData.lordID)
			{
				continue;
			}
			
			int guildMemberScore = memberInfo.rank_score;
			
			GuildRaidScoreGradeType currentGrade = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(guildMemberScore);
			float iconOffsetX = GameRule.instance.GetGuildRaidGradeOfFillmount(currentGrade, guildMemberScore);
			// With grade 4, fill 0.5 and width 40, x = 160 + 20 + 4 + 2*(4/3 = 1) = 186.
			localPostion.x = maxWidth * (int)currentGrade + maxWidth * iconOffsetX + smallGradeGap * (int)currentGrade + bigGradeGap * ((int)currentGrade / 3);
			iconObj.transform.localPosition = localPostion;
			iconObj.SetMember(memberInfo.firstCreatureData.iconName, memberInfo.friend_nick, guildMemberScore);
			iconObj.gameObject.SetActive(true);
			
			// Members with zero score are passed at once, without animation.
			if(guildMemberScore == 0)
			{
				iconObj.PassByScore(false);
			}
			memberIcons.Add(iconObj);
		}
		
	}
	
	/// <summary>
	/// Members already passed are skipped, so each is returned only once. A tie with score does not
	/// count as passed.
	/// </summary>
	private List<GuildRaidScoreCharacterIconElement> GetWillPassMember(int score)
	{
		List<GuildRaidScoreCharacterIconElement> willPassMembers = new List<GuildRaidScoreCharacterIconElement>();
		
		for (int i = 0; i < memberIcons.Count; i++)
		{
			if (memberIcons[i].isAlreadyPass)
				continue;
			
			if (memberIcons[i].memberScore < score)
			{
				willPassMembers.Add(memberIcons[i]);
			}
		}
		
		return willPassMembers;
	}
	
	private void OnUpdateGuildRaidScore(GuildRaidScoreGetType scoreType, int score)
	{
		int currentHighScore = BattleManager.instance.raidScoreManager.highScore;
		if(scoreType == GuildRaidScoreGetType.ClearScore)
		{
			// Icons must exist before UpdateScore so that GetWillPassMember can see them.
			CreateMemberIcon();
			UpdateScore(score);
			
			bool isHighScore = false;
			if(score > currentHighScore)
			{
				currentHighScore = score;
				isHighScore = true;
			}
			uiScoreHigh.value = currentHighScore;
			uiScoreHigh.from = currentHighScore;
			uiScoreHigh.to = currentHighScore;

			if(isHighScore)
			{
				AnimationUtil.PlayTweenWithChild(gameObject, true, (int)GuildRaidScoreDirectType.OverHighScore);
			}
		}
		else if(scoreType == GuildRaidScoreGetType.AddScore)
		{
			bool isOverHighScore = false;
			if(score > currentHighScore)
			{
				isOverHighScore = true;
			}
			// Only the first overtaking sets the flag and hooks the event on reaching the old
			// high. isOverHighScore is reset, so this update leaves the high counter alone. Later
			// AddScore calls that beat the high score pass true.
			if(isOverHighScore && BattleManager.instance.raidScoreManager.IsOverHighScore == false)
			{
				BattleManager.instance.raidScoreManager.IsOverHighScore = true;
				
				uiScore.SetSpecificCount(currentHighScore);
				uiScore.OnSpecificCountEvent += OnSpecificCountEvent;
				
				firstHighScore = score;
				isOverHighScore = false;
			}
			UpdateScore(score, true, isOverHighScore);
		}
	}

	void OnSpecificCountEvent()
	{
		uiScore.OnSpecificCountEvent -= OnSpecificCountEvent;
		
		// The high counter's climb is timed to the main counter's duration less its flowTime.
		uiScoreHigh.duration = uiScore.duration - uiScore.flowTime;
		uiScoreHigh.AddCount(firstHighScore);
		
		AnimationUtil.PlayTweenWithChild(gameObject, true, (int)GuildRaidScoreDirectType.OverHighScore);
		
		SoundManager.PlaySFX(UISoundType.GuildRaidHighScore, gameObject);
	}

	int ScoreCount = 0;
	public void DirectScoreWithScoreBall()
	{
		if(scoreTitleLabel == null)
		{
			// When the label is not assigned, it is found by name, and the method returns quietly
			// if no such object exists.
			scoreTitleLabel = GameObject.Find("Score current");
			if(scoreTitleLabel == null)
				return;
		}
		
		Transform tr = scoreTitleLabel.transform;
		
		if (orgScoreTitleLabelLocalPos == Vector3.zero)
		{
			orgScoreTitleLabelLocalPos = tr.localPosition;
		}
		
		if (orgScoreTitleLabelLocalScale == Vector3.zero)
		{
			orgScoreTitleLabelLocalScale = tr.localScale;
		}
		
		// From the fifth call on, no sound plays, but the label still bounces.
		switch(ScoreCount)
		{
			case 0:
				SoundManager.PlaySFX(UISoundType.ScoreFinishi1, gameObject);
				break;
			case 1:
				SoundManager.PlaySFX(UISoundType.ScoreFinishi2, gameObject);
				break;
			case 2:
				SoundManager.PlaySFX(UISoundType.ScoreFinishi3, gameObject);
				break;
			case 3:
				SoundManager.PlaySFX(UISoundType.ScoreFinishi4, gameObject);
				break;
		}
		
		ScoreCount++;
		
		// The running tween is killed first, so quick repeat calls restart the bounce instead of
		// stacking tweens on the same transform.
		if (localScaleTweener != null)
		{
			HOTween.Kill(localScaleTweener);
			localScaleTweener = null;
		}
		
		// The label jumps to 2.5 times its original scale, then bounces back over 0.75 seconds.
		tr.localScale = orgScoreTitleLabelLocalScale * 2.5f;
		localScaleTweener = HOTween.To(tr
								   , .75f
								   , new TweenParms()
								   .Prop("localScale", orgScoreTitleLabelLocalScale)
								   .Loops(1)
								   .Ease(EaseType.EaseOutBounce)
			                       );
	}
}
