/*
 * Fills and plays the lord level-up reward screen. UpdateLordLevelupInfo sets the stamina line and
 * the lord illustration. It also builds a multi-line reward text from mastery points and from lord
 * skills gained between the two levels, with each part listed only when its menu is unlocked. It
 * then resets a package-shop popup counter and may raise the lord level alarm. PlayDirect plays
 * the sound, tween and a random voice, and OnCompleteDisappearTweenPosition reports the end
 * through OnCompleteDirect.
 */
using System.Text;
using UnityEngine;

public class LevelUPRewardDirectLordElement : LevelUPRewardDirectBaseElement
{
    [SerializeField]
    private UILabel uiIncreaseStamina;   
    [SerializeField]
    private UILabel uiFullStamina;
    [SerializeField]
    private UILabel uiIncreaseMasteryPoint;

    [SerializeField]
    private UISprite uiLordIllust;

    [SerializeField]
    private UILabel uiTitle;

    //------------------------------------------------------------------------------------
    //Unity base function
    //------------------------------------------------------------------------------------
    void Awake()
    {
    }
    // Use this for initialization
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    void Start()
    {
        // Both labels are filled in Start, so they get their text the first time the object runs
        // while active, not on creation.
        uiTitle.text = StringTableManager.GetString(UIText.LordLevelUPTitle);
        uiFullStamina.text = StringTableManager.GetString(UIText.FullStaminaAsLordLevelUP);
    }
    void OnDestroy()
    {
    }
    //------------------------------------------------------------------------------------
    public override RewardPopupDirectionType GetRewardPopupDirectionType()
    {
        return RewardPopupDirectionType.LordLevelUP;
    }    
    public void UpdateLordLevelupInfo(int beforeLevel,int afterLevel,int maxStamina,int battlePoint,int supportPoint)
    {
        // 최대 스테미너
        if (maxStamina > 0)
        {
            // Shown only for a positive gain; zero or a negative value blanks the label in the
            // else branch.
            uiIncreaseStamina.text = string.Format(StringTableManager.GetString(UIText.GetStaminaAsLordLevelUP), maxStamina);
        }
        else
        {
            uiIncreaseStamina.text = string.Empty;
        }
        // 일러스트.
        string lordIllust = LordUserManager.instance.lordData.illustName;
        lordIllust = GameRule.GetCreatureIllustSpriteName(lordIllust, 1);

        uiLordIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, lordIllust);
        uiLordIllust.spriteName = lordIllust;
        // 나머지 텍스트 처리니까...
        StringBuilder sbReward = new StringBuilder();
        // 전투딱지, 지원딱지
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordMenu))
        {
            // Both mastery checks sit inside the lord menu unlock test, so positive points are not
            // listed while GameRule.CanOpenMenuByDungeonClear refuses that menu.
            if (battlePoint > 0)
            {
                string battleMastery = string.Format(StringTableManager.GetString(UIText.GetMasteryPointAsLordLevelUP), StringTableManager.GetString(UIText.LordMenuBattleMastery), battlePoint);
                sbReward.Append(battleMastery);
            }
            if (supportPoint > 0)
            {
                // A newline is added only when text is already present, so lines are separated
                // without a leading break; with battlePoint 0 and supportPoint 3 the support line
                // comes first with no newline.
                if (string.IsNullOrEmpty(sbReward.ToString()) == false)
                {
                    sbReward.Append("\n");
                }
                string supportMastery = string.Format(StringTableManager.GetString(UIText.GetMasteryPointAsLordLevelUP), StringTableManager.GetString(UIText.LordMenuSupportMastery), supportPoint);
                sbReward.Append(supportMastery);
            }
        }
        // 스킬.

        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordSkill))
        {
            // Scans each level after beforeLevel up to afterLevel: from 5 to 7 it checks levels 6
            // and 7, and from 7 to 7 the loop does not run. A level is skipped when it has no
            // skill value data or no skill data. Outside guild raid dungeons it is also skipped
            // when its skill is not enabled.
            for (int level = beforeLevel + 1; level <= afterLevel; level++)
            {
                var data = ActiveSkillValueManager.GetDataWithValue(0, level);
                if (data == null) continue;
                int lordSkillId = data.lordskillId;

                if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
                { // 길드 레이드 - 스킬은 레벨순 출력
                }
                else // 나머지는 오픈 스킬만 출력
                {
                    if (LordActiveSkillManager.instance.IsEnableActiveSkill(lordSkillId) == false) continue;
                }

                var skillData = ActiveDataManager.GetData(lordSkillId);
                if (skillData == null) continue;
                string activeSkillInfo = string.Format(StringTableManager.GetString(UIText.UpgradeLordSkill), skillData.name, data.skillLevel);
                if (string.IsNullOrEmpty(sbReward.ToString()) == false)
                {
                    sbReward.Append("\n");
                }
                sbReward.Append(activeSkillInfo);
            }
        }
        uiIncreaseMasteryPoint.text = sbReward.ToString();

        PackageShopManager.instance.InitializePopupShowCount(16);

        //boss 이벤트 팝업값 처리: 100 레벨 이상의 경우 10 레벨 달성시 업데이트
        if (afterLevel >= 100 && afterLevel % 10 == 0)
            EventGenerator.instance.UpdateLordLevelupAlarm(afterLevel);
    }
    public override void PlayDirect()
    {
        base.PlayDirect();
        SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);
        // Single-phase direction: one tween, with the result sound and a random voice started
        // alongside it.
        AnimationUtil.PlayTween(gameObject, true, 0, true);
        string randomVoice = SpeakManager.GetRandomVoiceAtCreature(999);
        SoundManager.instance.PlayVoice(randomVoice);
    }
    public void OnCompleteDisappearTweenPosition()
    {
        OnCompleteDirect();
    }
}
