using UnityEngine;

/// <summary>
/// 인피니티 던전의 보상 정보 리스트 표시 아이템 클래스 입니다.
/// </summary>
public class DungeonInfinityRewardElement : cUIScrollListBase
{
    #region Inspector 설정 멤버 변수
    /// <summary> 스테이지 이름을 표시하는 Uilabel </summary>
    [SerializeField] UILabel uiStage;
    /// <summary> 보상 설명을 표시하는 Uilabel </summary>
    [SerializeField] UILabel uiRewardDesc;
    /// <summary> 클리어 시 얻게되는 보상 아이콘 </summary>
    [SerializeField] RewardIcon uiRewardIcon;
    /// <summary> 보상 순위 표시 onOff </summary>
    [SerializeField] SpriteOnOff uiRewardState;

    #endregion
    #region Init, Release
    void Awake()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {       
    }

    void Start()
    {
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Shows one stage reward. Stages without first-clear data hide the icon and show an empty
    /// description.
    /// </summary>
    public void UpdateDisplay(InfinityDungeonReward reward, bool isClear)
    {
        uiStage.text = reward.rewardTitle;
        FirstRewardData rewardData = FirstRewardDataManager.GetData(reward.dgId);
        string desc = string.Empty;
        if (rewardData != null)
        {
            desc = uiRewardIcon.UpdateDisplayAtReward(rewardData);
            uiRewardIcon.gameObject.SetActive(true);
        }
        else
        {
            uiRewardIcon.gameObject.SetActive(false);
        }

        uiRewardDesc.text = desc;
        // The cleared state uses On; uncleared uses Off.
        uiRewardState.state = isClear ? ButtonState.On : ButtonState.Off;
    }
}
#endregion
