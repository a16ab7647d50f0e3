using UnityEngine;

/// <summary>
/// <![CDATA[
/// 길드레이드 보상 리스트의 개별 요소
/// ]]>
/// </summary>
public class GuildRaidRewardListItem : cUIScrollListBase
{
	//*---------------------------------------------------------------------------------------*/
	#region Variables /*!< Variables */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 보상 표시 아이콘
	/// ]]>
	/// </summary>
	[SerializeField]
	private RewardIcon[] uiRewardIcons;

	/// <summary>
	/// <![CDATA[
	/// 획득 범위 표시 텍스트
	/// 0: 하나의 정수 표시 또는 최소점
	/// 1: 최대점
	/// - 보상 범위로 list item을 표시할 경우 획득 범위를 표시
	/// - 결과로 list item을 표시할 경우 획득한 점수를 표시
	/// </summary>
	[SerializeField]
	private UILabel[] uiScoreRage;

	/// <summary>
	/// <![CDATA[
	/// 획득 범위 표시 스프라이트
	/// - 점수 보상일 경우 등급별 이미지가 표시
	/// </summary>
	[SerializeField]
	private UISprite uiScoreGrade;

	/// <summary>
	/// <![CDATA[
	/// 획득 범위 표시 스프라이트 - '+'
	/// - 점수 보상일 경우 등급 이미지에 대한 이페트 표시
	/// </summary>
	[SerializeField]
	private UISprite uiScoreGradePlus;

	/// <summary>
	/// <![CDATA[
	/// 보상 정보에 해당하는 랭킹 텍스트
	/// ]]>
	/// </summary>
	[SerializeField]
	private UILabel uiRank;

	/// <summary>
	/// <![CDATA[
	/// 보상 정보에 해당하는 순위 텍스트
	/// ]]>
	/// </summary>
	[SerializeField]
	private UILabel uiRankRange;

	/// <summary>
	/// <![CDATA[
	/// 보상 정보에 해당하는 랭킹 타입 UI
	/// 0: 점수 and 등급에 대한 display
	/// 1: 랭킹에 대한 diplay
	/// </summary>
	[SerializeField]
	private TypesOnOff uiRankType;

	/// <summary>
	/// <![CDATA[
	/// '마지막 순위'에 대한 텍스트
	/// ]]>
	/// </summary>
	[SerializeField]
	private UILabel uiLastRankTitle;

	/// <summary>
	/// <![CDATA[
	/// 결과 보상에서 결과를 획득할 수 없을 경우 및 보상 정보를 표시할 수 없을 경우(로컬 데이터 누락)
	/// Item을 표시할 경우 등장하는 이미지
	/// ]]>
	/// </summary>
	[SerializeField]
	private GameObject uiImpossible;

	/// <summary>
	/// <![CDATA[
	/// <return type="범위 표시를 위한 종류"/>
	/// ]]>
	/// </summary>
	private enum ScoreRangType
	{
		/// <summary>
		/// Order matters: these values are indexes into uiScoreRage and into the uiRankType display
		/// slots.
		/// </summary>
		Integer,	// 정수
		Range,		// 범위
	}
	#endregion // #region Variables End

	//*---------------------------------------------------------------------------------------*/
	#region Base /*!< Base */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 초기화
	/// ]]>
	/// </summary>
	private void Awake()
	{
		// set string
		this.uiLastRankTitle.text = StringTableManager.GetString(UIText.GuildRaidRewardLastRankTitle);

		// reward icon
		for (int i = 0; i < this.uiRewardIcons.Length; i++)
		{
			// Pressing any reward icon opens the reward detail popup for that reward.
			this.uiRewardIcons[i].OnSelectedEvent += this.OnRewardIconButton;
		}
	}

	/// <summary>
	/// <![CDATA[
	/// 이벤트 바인드
	/// ]]>
	/// </summary>
	private void OnEnable()
	{
	}

	/// <summary>
	/// <![CDATA[
	/// 이벤트 해제
	/// ]]>
	/// </summary>
	private void OnDisable()
	{
	}

	/// <summary>
	/// <![CDATA[
	/// 배열 문자상에 필요한 초기화를 처리
	/// ]]>
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// <![CDATA[
	/// 해제 처리
	/// ]]>
	/// </summary>
	private void OnDestroy()
	{
		for (int i = 0; i < this.uiRewardIcons.Length; i++)
		{
			if (this.uiRewardIcons[i] != null)
			{
				this.uiRewardIcons[i].OnSelectedEvent -= this.OnRewardIconButton;
			}
		}
	}
	#endregion // #region Base End

	//*---------------------------------------------------------------------------------------*/
	#region UI /*!< UI */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 점수 보상에 해당하는 리스트 요소 표시
	/// ]]>
	/// </summary>
	public void UpdateRewardAsGrade(GuildRaidReward rewardTable)
	{
		// display of type
		this.uiRankType.OnOnlyAtIndex((int)ScoreRangType.Integer);

		// A null reward still switches to the score layout and shows the impossible image, so a
		// reused row never keeps old data.
		if (rewardTable == null)
		{
			// 표시할 점수 보상 내용이 없을 경우
			// 획득 점수에 대한 표시 비활성화
			this.uiScoreGrade.gameObject.SetActive(false);
			this.uiScoreGradePlus.gameObject.SetActive(false);

			// 획득 점수 종류에 대한 텍스트
			this.uiScoreRage[(int)ScoreRangType.Integer].text = string.Empty;
			this.uiScoreRage[(int)ScoreRangType.Range].text = string.Empty;

			// 획득 보상에 대한 정보가 없음
			this.uiImpossible.SetActive(true);
		}
		else
		{
			// 획득 보상에 대한 정보가 있음
			this.uiImpossible.SetActive(false);

			// 등급에 해당하는 스프라이트 참조
			GuildRaidScoreGradeType gradeType = GuildRaidScoreGradeType.None;

			// The grade is found from the reward's minimum score, and the shown range comes from
			// that grade, not from valueMin or valueMax of the row.
			gradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore((int)rewardTable.valueMin);

			this.uiScoreGrade.spriteName = SpriteManager.GetSpriteAsGuildRaidScoreGrade(gradeType);
			this.uiScoreGrade.gameObject.SetActive(true);
			this.uiScoreGradePlus.spriteName = SpriteManager.GetSpriteAsGuildRaideScoreGradePlus(gradeType);
			this.uiScoreGradePlus.gameObject.SetActive(true);

			// 등급에 해당하는 점수 범위
			int min;
			int max;

			GuildRaidRewardManager.instance.GetScoreMinMaxInGrade(gradeType, out min, out max);

			// 점수를 포맷형태로 가공
			string minPoint = string.Format(StringTableManager.GetString(UIText.StatInteger), min);
			string maxPoint = string.Format(StringTableManager.GetString(UIText.StatInteger), max);

			// 획득 점수는 범위
			this.uiScoreRage[(int)ScoreRangType.Integer].text = string.Empty;
			// The integer label is cleared and the range label shows the grade bounds, for example
			// "1,000 ~ 4,999" depending on the StatInteger format.
			this.uiScoreRage[(int)ScoreRangType.Range].text = string.Format("{0} ~ {1}", minPoint, maxPoint);
		}

		// 보상 아이템 표시
		this.UpdateReward(rewardTable);
	}

	/// <summary>
	/// <![CDATA[
	/// 길드레이드 보상 획득 팝업에서 보상을 표시할 요소 처리
	/// ]]>
	/// </summary>
	public void UpdateRewardAsGradeResult(GuildRaidRewardInfo rewardInfo)
	{
		// display of type
		this.uiRankType.OnOnlyAtIndex((int)ScoreRangType.Integer);

		if (rewardInfo == null)
		{
			// 표시할 점수 보상 내용이 없을 경우
			// 획득 점수에 대한 표시 비활성화
			this.uiScoreGrade.gameObject.SetActive(false);
			this.uiScoreGradePlus.gameObject.SetActive(false);

			// 획득 점수 종류에 대한 텍스트
			this.uiScoreRage[(int)ScoreRangType.Integer].text = string.Empty;
			this.uiScoreRage[(int)ScoreRangType.Range].text = string.Empty;

			// 획득 보상에 대한 정보가 없음
			this.uiImpossible.SetActive(true);
		}
		else
		{
			// 획득 보상에 대한 정보가 있음
			this.uiImpossible.SetActive(false);

			// 등급에 해당하는 스프라이트 참조
			GuildRaidScoreGradeType gradeType = GuildRaidScoreGradeType.None;

			// In the result view the grade comes from the score actually earned and that score is
			// shown as one number.
			gradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(rewardInfo.score);

			this.uiScoreGrade.spriteName = SpriteManager.GetSpriteAsGuildRaidScoreGrade(gradeType);
			this.uiScoreGrade.gameObject.SetActive(true);
			this.uiScoreGradePlus.spriteName = SpriteManager.GetSpriteAsGuildRaideScoreGradePlus(gradeType);
			this.uiScoreGradePlus.gameObject.SetActive(true);

			// 획득 점수는 정수
			this.uiScoreRage[(int)ScoreRangType.Integer].text = string.Format(StringTableManager.GetString(UIText.StatInteger), rewardInfo.score);
			this.uiScoreRage[(int)ScoreRangType.Range].text = string.Empty;
		}

		// 보상 아이템 표시
		this.UpdateReward(rewardInfo);
	}

	/// <summary>
	/// <![CDATA[
	/// 랭크 보상에 해당하는 리스트 요소 표시
	/// ]]>
	/// </summary>
	public void UpdateRewardAsRank(GuildRaidReward rewardTable)
	{
		// display of type
		this.uiRankType.OnOnlyAtIndex((int)ScoreRangType.Range);

		// 표시할 보상 내용이 없을 경우
		if (rewardTable == null)
		{
			this.uiRank.text = string.Empty;
			this.uiRankRange.text = string.Empty;
			this.uiLastRankTitle.gameObject.SetActive(false);
			this.uiImpossible.SetActive(true);
		}
		else
		{
			this.uiImpossible.SetActive(false);

			this.uiRank.text = rewardTable.rewardTitle;
			this.uiRankRange.text = string.Empty;
			this.uiLastRankTitle.gameObject.SetActive(false);
		}

		// 실제 표시해줄 보상 정보
		this.UpdateReward(rewardTable);
	}

	/// <summary>
	/// <![CDATA[
	/// 길드레이드 보상 획득 팝업에서 보상을 표시할 요소 처리
	/// ]]>
	/// </summary>
	public void UpdateRewardAsRankResult(GuildRaidRewardInfo rewardInfo)
	{
		// display of type
		this.uiRankType.OnOnlyAtIndex((int)ScoreRangType.Range);

		// 표시할 보상 내용이 없을 경우
		if (rewardInfo == null)
		{
			this.uiRank.text = string.Empty;
			this.uiRankRange.text = string.Empty;
			this.uiLastRankTitle.gameObject.SetActive(false);
			this.uiImpossible.SetActive(true);
		}
		else
		{
			this.uiImpossible.SetActive(false);

			// 랭크 참조
			int id = DataFunc.ConvertHexU32(rewardInfo.reward_id);
			GuildRaidReward reward = GuildRaidRewardManager.instance.GetRewardAtID(id);

			// 로컬 데이터가 올바르게 존재 할 경우
			if (reward != null)
			{
				this.uiRank.text = reward.rewardTitle;
			}
			// 로컬 데이터가 없을 경우
			else
			{
				// With no local table entry the rank title is left blank but the rewards are still
				// shown from the server data.
				this.uiRank.text = string.Empty;
			}

			// 찾아진 랭킹
			int rank = -1;

			// The daily rank takes priority over the weekly rank; with neither present the rank
			// stays -1.
			if (rewardInfo.daily_rank != null)
			{
				rank = rewardInfo.daily_rank.guild_rank;
			}
			else if (rewardInfo.weekly_rank != null)
			{
				rank = rewardInfo.weekly_rank.guild_rank;
			}

			// A rank of 0 is shown as "-"; any other value, including -1, goes through
			// GetRankingString.
			this.uiRankRange.text = rank == 0 ? "-" : GameRule.instance.GetRankingString(rank); ;
			this.uiLastRankTitle.gameObject.SetActive(true);
		}

		// 실제 표시해줄 보상 정보
		this.UpdateReward(rewardInfo);
	}

	/// <summary>
	/// <![CDATA[
	/// 보상 표시 둥근 아이콘 정보 갱신
	/// ]]>
	/// </summary>
	private void UpdateReward(GuildRaidReward rewardTable)
	{
		// 보상 내용이 없을 경우 모두 비활성화
		if (rewardTable == null)
		{
			for (int i = 0; i < this.uiRewardIcons.Length; i++)
			{
				this.uiRewardIcons[i].gameObject.SetActive(false);
			}
		}
		else
		{
			RewardType rewardType;
			int rewardID;
			int count;

			// 인덱스 번호로 정보 가져오기
			for (int i = 0; i < this.uiRewardIcons.Length; i++)
			{
				GuildRaidRewardManager.instance.GetRewardAtIndex(rewardTable, i, out rewardType, out rewardID, out count);

				// 갱신 아이콘 선택
				RewardIcon rewardIcon = this.uiRewardIcons[i];

				// 표시할 보상이 있을 경우
				if (rewardType == RewardType.Item ||
					rewardType == RewardType.SoulStone)
				{
					Item item = ItemManager.GetItem(rewardID);
					rewardIcon.ShowIconAsItem(item, count, true, true, false, false, false);
					rewardIcon.gameObject.SetActive(true);
				}
				// 보상이 가챠 일 경우
				else if (rewardType == RewardType.Gacha)
				{
					rewardIcon.ShowIconAsGacha(RewardType.Gacha, rewardID, count, true, true, true);
					rewardIcon.gameObject.SetActive(true);
				}
				else if (rewardType == RewardType.Gold ||
						 rewardType == RewardType.ManaStone)
				{
					rewardIcon.ShowIconAsCost(rewardType, count, true, true, true, false, false, false);
					rewardIcon.gameObject.SetActive(true);
				}
				// 나머지 갱신 아이콘 비활성화
				else
				{
					rewardIcon.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// <![CDATA[
	/// guild raid 보상 획득 팝업에서 보상 아이콘 갱신 처리
	/// ]]>
	/// </summary>
	private void UpdateReward(GuildRaidRewardInfo rewardInfo)
	{
		// 보상 내용이 없을 경우 모두 비활성화
		if (rewardInfo == null)
		{
			for (int i = 0; i < this.uiRewardIcons.Length; i++)
			{
				this.uiRewardIcons[i].gameObject.SetActive(false);
			}
		}
		else
		{
			// 인덱스 번호 처리
			int index = 0;

			// 아이템 처리
			if (rewardInfo.items != null)
			{
				int itemID = DataFunc.ConvertHexU32(rewardInfo.items.item_code);
				Item item = ItemManager.GetItem(itemID);
				this.uiRewardIcons[index].ShowIconAsItem(item, rewardInfo.items.item_count, true, true, false, false, false);
				this.uiRewardIcons[index].gameObject.SetActive(true);
				index++;
			}

			// 가챠 처리
			if (rewardInfo.gacha != null)
			{
				for (int i = 0; i < rewardInfo.gacha.Count; i++)
				{
					int gachaID = DataFunc.ConvertHexU32(rewardInfo.gacha[i].gacha_code);
					this.uiRewardIcons[index].ShowIconAsGacha(RewardType.Gacha, gachaID, rewardInfo.gacha[i].gacha_count, true, true, true);
					this.uiRewardIcons[index].gameObject.SetActive(true);
					index++;
				}
			}

			// 비용 처리 - 골드
			if (rewardInfo.gold > 0)
			{
				this.uiRewardIcons[index].ShowIconAsCost(RewardType.Gold, rewardInfo.gold, true, true, true, false, false, false);
				this.uiRewardIcons[index].gameObject.SetActive(true);
				index++;
			}

			// 비용 처리 - 마나 스톤
			if (rewardInfo.manastone > 0)
			{
				this.uiRewardIcons[index].ShowIconAsCost(RewardType.ManaStone, rewardInfo.manastone, true, true, true, false, false, false);
				// The index is not advanced after mana stone because it is the last slot filled.
				this.uiRewardIcons[index].gameObject.SetActive(true);
			}
		}
	}
	#endregion // #region UI End

	//*---------------------------------------------------------------------------------------*/
	#region Callback /*!< Callback */
	//*---------------------------------------------------------------------------------------*/
	/// <summary>
	/// <![CDATA[
	/// 보상의 아이콘 버튼을 눌렀을 때 - RewardDetailPopup
	/// ]]>
	/// </summary>
	private void OnRewardIconButton(RewardType type, int dataID, long instanceID)
	{
		// 보상 상세 보기 표시
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardDetailPopup);
		RewardDetailPopup window = GUIManager.instance.GetWindow(WindowType.RewardDetailPopup) as RewardDetailPopup;
		window.UpdateDisplay(type, dataID);
	}
	#endregion // #region Callback End
}
