/*
 * Keeps a client-side draft of mastery upgrades. Create copies each learned mastery of the lord
 * into a LordMasteryUpgrade whose reservedLevel starts at the learned level, and the reserve
 * methods raise or lower that draft level one step at a time. After every draft change,
 * UpdateAllOpenCondition re-evaluates each entry's open flag, and closing an entry snaps its draft
 * back to the learned level. RequestUpgrade sends only the gaps between draft and learned levels;
 * ExcuteLearnMastery applies the server reply and calls Init to rebuild the draft. Create must run
 * before the rest, and several checks total levels for currentMasteryType, so it must hold the
 * category being edited.
 */
using System.Collections.Generic;

public class LordMasteryUpgradeController {
    /// <summary>
    /// Category whose totals drive the spend checks in IsLearnableMaster and UpdateOpenCondition
    /// and whose entries RequestInitMastery inspects; within this class only Clear writes it, back
    /// to None.
    /// </summary>
    public LordMasteryType currentMasteryType;
    /// <summary>
    /// One draft entry per learned mastery, in the order of the lord's masteryContainer;
    /// UpdateAllOpenCondition walks it in this order.
    /// </summary>
    public List<LordMasteryUpgrade> masteryUpContainer;

    /// <summary>
    /// Private constructor: the only instance is the static one below, created when the class is
    /// first used.
    /// </summary>
    LordMasteryUpgradeController()
    {
        this.masteryUpContainer = new List<LordMasteryUpgrade>();
    }
    static readonly LordMasteryUpgradeController _instance = new LordMasteryUpgradeController();
    public static LordMasteryUpgradeController instance {
        get {
            return _instance;
        }
    }

    public void Create()
    {
        // Clearing first makes a repeated Create rebuild the list instead of appending duplicates.
        this.masteryUpContainer.Clear();
        // Create sets no open flags; they are first computed when Init runs.
        foreach( LordMastery lordMastery in LordUserManager.instance.lordData.lordMasteryPower.masteryContainer )
        {
            // 임시 멤버 변수 생성.
            LordMasteryUpgrade masteryUpgrade = new LordMasteryUpgrade();
            masteryUpgrade.originalMastery = lordMastery;
            // The draft starts equal to the learned level, so a fresh entry has nothing to send.
            masteryUpgrade.reservedLevel = lordMastery.masteryLevel;
            // 등록.
            this.masteryUpContainer.Add( masteryUpgrade );
        }
    }

    public void Clear()
    {
        this.masteryUpContainer.Clear();
        // Resetting the category too means spend totals for currentMasteryType count nothing until
        // it is set again.
        this.currentMasteryType = LordMasteryType.None;
    }

    public void Init()
    {
        // Every draft drops back to the learned level before open flags are recomputed from that
        // baseline; ReserveCancel and ExcuteLearnMastery both rely on this.
        foreach( LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer )
        {
            // 업그레이드 레벨 리셋.
            masteryUpgrade.reservedLevel = masteryUpgrade.originalMastery.masteryLevel;
        }
        UpdateAllOpenCondition();
    }

    // ================================================================================================================
    //  업그레이드 예약 (로컬)
    // ================================================================================================================
    public void ReserveUpMasteryPoint( LordMasteryUpgrade masteryUpgrade )
    {
        // Checked without an alarm, so a click on a blocked mastery simply does nothing.
        if( IsLearnableMaster( masteryUpgrade, false ) == false )
            return;

        masteryUpgrade.reservedLevel++;
        // Open flags depend on other entries' draft levels, so they are recomputed after each
        // step; any entry that closes here also loses its draft levels above learned.
        UpdateAllOpenCondition();
        EventGenerator.instance.UpdateMasteryController( LordSkillMsteryEventType.Learn );
    }

    /// <summary>
    /// Totals draft levels per row for rows above the target row in the same category, then each
    /// entry in rows up to and including the target looks up the total of the row just before its
    /// own and needs at least 15. Example: target in row 3, row 1 totals 15, row 2 totals 12; an
    /// entry in row 3 finds 12 &lt; 15 and the result is false. A row with no total, such as the
    /// one before the first row, is not checked.
    /// </summary>
    bool IsEnoughPreLineMasteryPoint( MasteryData learnMasteryData )
    {
        Dictionary<int /* rowNo */, int /* 분배된 레벨 */> learnMaterySpendLevel = new Dictionary<int, int>();
        // First pass: key is rowNo, value is the summed reservedLevel of that row; rows at or
        // after the target row are skipped.
        for( int i = 0; i < masteryUpContainer.Count; i++ )
        {
            LordMasteryUpgrade masteryUpgrade = masteryUpContainer[ i ];
            // Category가 다름.
            if( masteryUpgrade.originalMastery.masteryData.category != learnMasteryData.category )
                continue;
            // 이전 Row.
            if( masteryUpgrade.originalMastery.masteryData.rowNo >= learnMasteryData.rowNo )
                continue;
            // 통계.
            if( learnMaterySpendLevel.ContainsKey( masteryUpgrade.originalMastery.masteryData.rowNo ) )
                learnMaterySpendLevel[ masteryUpgrade.originalMastery.masteryData.rowNo ] += masteryUpgrade.reservedLevel;
            else
                learnMaterySpendLevel[ masteryUpgrade.originalMastery.masteryData.rowNo ] = masteryUpgrade.reservedLevel;
        }

        // Second pass also takes entries in the target row itself, so the row directly before the
        // target is checked as well.
        for( int i = 0; i < masteryUpContainer.Count; i++ )
        {
            LordMasteryUpgrade masteryUpgrade = masteryUpContainer[ i ];
            // Category가 다름.
            if( masteryUpgrade.originalMastery.masteryData.category != learnMasteryData.category )
                continue;
            // 이전 Row.
            if( masteryUpgrade.originalMastery.masteryData.rowNo > learnMasteryData.rowNo )
                continue;
            // 이전 Row 마지막 레벨에 도달하였는지 확인.
            foreach( KeyValuePair<int, int> checkMasteryData in learnMaterySpendLevel )
            {
                if( checkMasteryData.Key != masteryUpgrade.originalMastery.masteryData.rowNo - 1 )
                    continue;
                // Any single previous row short of 15 draft levels fails the whole check.
                if( checkMasteryData.Value < 15 )
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The checks run in a fixed order, and the first failure decides which alarm is shown:
    /// required mastery, previous row, open flag, max level, free points, spent points.
    /// </summary>
    /// <summary>
    /// As IsLearnableMaster with no alarm shown.
    /// </summary>
    public bool IsLearnableMaster( LordMasteryUpgrade masteryUpgrade )
    {
        // Delegates with the alarm flag off.
        return IsLearnableMaster( masteryUpgrade, false );
    }

    public bool IsLearnableMaster( LordMasteryUpgrade masteryUpgrade, bool isShowAlarmMessage )
    {
        LordMastery lordMastery = masteryUpgrade.originalMastery;
        MasteryData masteryData = lordMastery.masteryData;

        //요구 마스터리를 배우지 않았다면 진화할수 없다...
        if( CanLearnMasteryAtRequireMastery( masteryData ) == false )
        {
            if( isShowAlarmMessage == true )
                AlarmManager.instance.AlarmClientMessage( ClientMessage.MasteryNeedRequireMasteryMaster );

            return false;
        }

        // 이전 마스터를 완벽히 배웠는지 체크.
        if( IsEnoughPreLineMasteryPoint( masteryData ) == false )
        {
            if( isShowAlarmMessage == true )
                AlarmManager.instance.AlarmClientMessage( ClientMessage.MasteryNeedRequireMasteryOpen );

            return false;
        }

        // isOpen comes from the last UpdateOpenCondition pass, so it reflects the spend rule
        // evaluated at that time.
        if( masteryUpgrade.isOpen == false )   // 선행 업그레이드를.
        {
            if( isShowAlarmMessage == true )
                AlarmManager.instance.AlarmClientMessage( ClientMessage.MasteryNeedRequireMasteryOpen );
            
            return false;
        }

        // maxNo caps the draft level; once reservedLevel equals maxNo no further step is allowed.
        if( masteryUpgrade.reservedLevel >= masteryData.maxNo )
        {
            if( isShowAlarmMessage == true )
                AlarmManager.instance.AlarmClientMessage( ClientMessage.MasteryMaxLevel );

            return false;
        }

            // Free points of the mastery's category; any category other than battle or support
            // leaves this at 0. The next check subtracts the count of draft levels above learned
            // in that category, not their point cost. Example: battlePoint 10, 8 levels drafted
            // above learned, lordpointUse 3: 3 > 10 - 8, so the step is refused.
            int lordPoint = 0;
            switch( ( LordMasteryType )masteryData.category )
            {
                case LordMasteryType.BattleMastery:
                    lordPoint = LordUserManager.instance.lordData.battlePoint;
                    break;
                case LordMasteryType.SupportMastery:
                    lordPoint = LordUserManager.instance.lordData.supportPoint;
                    break;
            }

            // 나머지 포인트 체크.
            if( masteryData.lordpointUse > ( lordPoint - GetTotalReservedLevelUp( ( LordMasteryType )masteryData.category ) ) )
            {
                if( isShowAlarmMessage == true )
                    AlarmManager.instance.AlarmClientMessage( ClientMessage.MasteryNeedMorePoint );

                return false;
            }

            // 필요 포인트 체크
            int spendPoint = GetTotalSpendPoint( this.currentMasteryType );
            // The spend total counts draft levels in currentMasteryType, and this entry's own
            // share is removed so its levels do not count toward its own requirement. Example: 20
            // levels in the category, this entry at 4 with lordpointUse 1 and lordpointRequire 18:
            // 20 - 4 = 16 < 18, refused.
            spendPoint -= masteryData.lordpointUse * masteryUpgrade.reservedLevel;
            // (현재 소비 포인트 - 금번 업그레이드 소비 포인트) < 해당 마스터리에 필요 포인트
            if( spendPoint < masteryData.lordpointRequire )
            {
                if( isShowAlarmMessage == true )
                    AlarmManager.instance.AlarmClientMessage( ClientMessage.MasteryNeedSpendPoint );

                return false;
            }

            return true;
    }

    public void ReserveDownMasteryPoint( LordMasteryUpgrade masteryUpgrade )
    {
        LordMastery lordMastery = masteryUpgrade.originalMastery;
        MasteryData masteryData = lordMastery.masteryData;

        // Unlike the upward path, each refusal here shows its alarm.
        if( masteryUpgrade.isOpen == false )
        {
            AlarmManager.instance.AlarmClientMessage( ClientMessage.MasteryNeedRequireMasteryOpen );
            return;
        }

        // Reserved levels can be lowered only down to the learned masteryLevel.
        if( masteryUpgrade.reservedLevel <= lordMastery.masteryLevel )
        {
            AlarmManager.instance.AlarmClientMessage( ClientMessage.MasteryLearedLevel );
            return;
        }

        // Stepping down can make entries that relied on this one fail their checks in the
        // recompute, and those drop back to their learned levels.
        masteryUpgrade.reservedLevel--;
        UpdateAllOpenCondition();
        EventGenerator.instance.UpdateMasteryController( LordSkillMsteryEventType.Learn );
    }

    // ================================================================================================================
    //  업그레이드 예약 취소.
    // ================================================================================================================
    public void ReserveCancel()
    {
        Init();    // 배웠던 상태로 롤백.
        // Raised after the rollback so listeners see the restored draft.
        EventGenerator.instance.UpdateMasteryController( LordSkillMsteryEventType.Cancel );
    }

    // ================================================================================================================
    //  업그레이드
    // ================================================================================================================
    public void RequestUpgrade()
    {
        List<ReqOpenMastery> reqOpenMastery = new List<ReqOpenMastery>();

        // Each item carries the mastery id as an uppercase hexadecimal string and the number of
        // levels to add; id 255 learned at 2 and drafted to 5 yields ("FF", 3).
        foreach( LordMasteryUpgrade lordMasteryUpgrade in this.masteryUpContainer )
        {
            // Entries at or below their learned level are skipped, so no item ever asks for fewer
            // levels.
            if( lordMasteryUpgrade.originalMastery.masteryLevel >= lordMasteryUpgrade.reservedLevel )
                continue;

            // 예약 레벨 차이 계산.
            int learnMasteryCnt = lordMasteryUpgrade.reservedLevel - lordMasteryUpgrade.originalMastery.masteryLevel;

            // 배운 마스터리 정보 등록.
            reqOpenMastery.Add( new ReqOpenMastery( lordMasteryUpgrade.originalMastery.lmasteryId.ToString( "X" ), learnMasteryCnt ) );
        }

        // 올린 마스터리가 없으면...
        if( reqOpenMastery.Count <= 0 )
        {
            AlarmManager.instance.AlarmClientMessage( ClientMessage.MasteryIncreasePointToLearn );
            return;
        }

        // 튜토리얼.
        if( TutorialManager.instance.serverReward != null )
        {
            // While the tutorial holds a server reward, the tutorial flow takes over and nothing
            // is sent from here.
            TutorialManager.instance.DirectionLearnMastery();
            return;
        }

        // 배운 마스터리 정보를 서버에 전송.
        NetworkManager.instance.SendOpenMastery( reqOpenMastery );
    }

    /// <summary>
    /// Handles the server reply to SendOpenMastery: lord data is replaced first so point totals are
    /// current, each returned mastery is updated and logged, and only then Init rebuilds the draft
    /// from the new learned levels before the Apply event goes out.
    /// </summary>
    public void ExcuteLearnMastery( LordInfo lord_info, List<MasteryInfo> mastery_info )
    {
        // 모든 변수는 서버 데이터로 갱신하고 배운 상태로 변경.
        LordFlag lordFlag = LordUserManager.instance.UpdateServerData( lord_info, false );
        EventGenerator.instance.UpdateLordInfo( lordFlag, LordFlagParameter.None );

        foreach( MasteryInfo info in mastery_info )
        {
            // 배운 마스터리 정보 갱신.
            LordMastery lordMastery = LordUserManager.instance.lordData.lordMasteryPower.UpdateActiveMastery( info );

            // 분석용 정보 갱신
            GameStatistics.instance.OpenMastery( lordMastery.lmasteryId, lordMastery.masteryLevel );
        }

        // 내부 통계 정보 초기화.
        this.Init();

        // 업데이트.
        EventGenerator.instance.UpdateMasteryController( LordSkillMsteryEventType.Apply );
    }

    // ================================================================================================================
    //  초기화
    // ================================================================================================================
    public void RequestInitMastery()
    {
        // Reset is offered only if the current category has at least one entry whose draft level
        // is above zero.
        bool isExistLearnMaster = false;

            // 현재 초기화 횟수.
            int resetCntCurrent = LordUserManager.instance.lordData.masteryResetCount;
            // 소모 골드
            int goldPrice = GameRule.GetCostForMateryReset( resetCntCurrent );

        foreach( LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer )
        {
            if( ( int )this.currentMasteryType != masteryUpgrade.originalMastery.masteryData.category )
                continue;

            // 배워진 레벨이 있다면 초기화 가능.
            if( 0 < masteryUpgrade.reservedLevel )
            {
                isExistLearnMaster = true;
                break;
            }
        }

        if( isExistLearnMaster == false )
        {
            AlarmManager.instance.AlarmClientMessage( ClientMessage.MasteryHaveNotLearn );
            return;
        }

        // The gold cost comes from GameRule for the stored reset count; if gold is short the shop
        // guidance takes over and no dialog opens.
        if( ShopManager.instance.CheckCostAndGuidanceShop( CostType.Gold, goldPrice ) == false )
            return;

        // 메시지 창
        string messageText = string.Format( StringTableManager.GetString( ClientMessage.MasteryInit ), goldPrice );
        
        // 동의 메시지 출력
        MessageBoxData messageBoxData = new MessageBoxData();
        messageBoxData.messageText = messageText;
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        // The reset request is sent only from this callback, so cancelling the dialog changes
        // nothing.
        messageBoxData.OnResultHandler += OnRequestInitMastery;
        MessageBoxManager.instance.RequestOpen( ref messageBoxData );
    }

    void OnRequestInitMastery( MessageBoxResult result )
    {
        if( result.resultType != MessageBoxResultType.OK )
            return;

        // BattleMastery sends -1L; any other current type, None included, sends -2L.
        if( this.currentMasteryType == LordMasteryType.BattleMastery )
            NetworkManager.instance.SendResetMastery( -1L );
        else
            NetworkManager.instance.SendResetMastery( -2L );
    }

    // ===============================================================================
    // Utils
    // ===============================================================================
    public LordMasteryUpgrade GetMastery( int masteryID )
    {
        // Linear search on masteryData id; returns the first match, or null when no entry has that
        // id.
        foreach( LordMasteryUpgrade masteryUp in this.masteryUpContainer )
        {
            if( masteryID != masteryUp.originalMastery.masteryData.lmasteryId )
                continue;

            return masteryUp;
        }

        return null;
    }

    // ================================================================================================================
    //  윈도우 오픈 조건 계산.
    // ================================================================================================================
    void UpdateAllOpenCondition()
    {
        // Entries are checked in container order and each check reads the live draft levels of
        // others, so an entry closed early in the pass is already reset when later entries are
        // judged.
        foreach( LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer )
        {
            UpdateOpenCondition( masteryUpgrade );
        }
    }

    /// <summary>
    /// Applies the same required-mastery, previous-row and spend checks as IsLearnableMaster,
    /// without the max-level or free-point checks; any failure closes the entry and discards its
    /// draft above learned.
    /// </summary>
    void UpdateOpenCondition( LordMasteryUpgrade mastertUpgrade )
    {
        LordMastery originalMastery = mastertUpgrade.originalMastery;
        MasteryData currentMasteryData = originalMastery.masteryData;

        //요구 마스터리를 배우지 않았다면 배울수 없다...
        if(CanLearnMasteryAtRequireMastery(currentMasteryData) == false)
        {
            mastertUpgrade.reservedLevel = originalMastery.masteryLevel;
            mastertUpgrade.isOpen = false;
            return;
        }

        // 이전 마스터를 완벽히 배웠는지 체크.
        if( IsEnoughPreLineMasteryPoint( currentMasteryData ) == false )
        {
            mastertUpgrade.reservedLevel = originalMastery.masteryLevel;
            mastertUpgrade.isOpen = false;
            return;
        }

        int lordPoint = 0;
            switch( ( LordMasteryType )currentMasteryData.category)
            {
                case LordMasteryType.BattleMastery:
                    lordPoint = LordUserManager.instance.lordData.battlePoint;
                    break;
                case LordMasteryType.SupportMastery:
                    lordPoint = LordUserManager.instance.lordData.supportPoint;
                    break;
            }

            // 현재 소비 포인트 계산.
            int spendPoint = GetTotalSpendPoint( this.currentMasteryType );
            // Same self-exclusion as in IsLearnableMaster, with the spend totaled over
            // currentMasteryType rather than this entry's own category.
            spendPoint -= currentMasteryData.lordpointUse * mastertUpgrade.reservedLevel;

            // (현재 소비 포인트 - 금번 업그레이드 소비 포인트) < 해당 마스터리에 필요 포인트
            if( currentMasteryData.lordpointRequire > spendPoint )
            {
                mastertUpgrade.reservedLevel = originalMastery.masteryLevel;
                mastertUpgrade.isOpen = false;
                return;
            }

        // Reached only when every check above passes.
        mastertUpgrade.isOpen = true;
    }
    /// <summary>
    /// With no required mastery the answer is true; otherwise the required entry's draft level must
    /// have reached its maxNo, so a requirement drafted to max in the same session already counts.
    /// </summary>
    public bool CanLearnMasteryAtRequireMastery(MasteryData masteryData)
    {
        if(Global.IsInvalidValue(masteryData.masteryidRequire) == true)
            return true;
        
        LordMasteryUpgrade masteryUpgrade = GetMastery(masteryData.masteryidRequire);
        if(masteryUpgrade.originalMastery.maxNo > masteryUpgrade.reservedLevel)
            return false;

        return true;
    }

    // ================================================================================================================
    //  통계
    // ================================================================================================================
    public int GetTotalSpendPoint( LordMasteryType lordMasteryType )
    {
        // Sums draft levels, learned plus reserved, of every entry in the category, without
        // applying lordpointUse; entries at 3, 5 and 0 give 8.
        int spendCnt = 0;

        foreach( LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer )
        {
            if( ( int )lordMasteryType != masteryUpgrade.originalMastery.masteryData.category )
                continue;

            spendCnt += masteryUpgrade.reservedLevel;
        }

        return spendCnt;
    }

    public int GetTotalReservedLevelUp( LordMasteryType lordMasteryType )
    {
        // Counts only draft levels above learned: learned 2 drafted to 5 adds 3, learned 4 at 4
        // adds nothing.
        int spendCnt = 0;

        foreach( LordMasteryUpgrade masteryUpgrade in this.masteryUpContainer )
        {
            if( ( int )lordMasteryType != masteryUpgrade.originalMastery.masteryData.category )
                continue;

            if( masteryUpgrade.reservedLevel <= masteryUpgrade.originalMastery.masteryLevel )
                continue;

            spendCnt += ( masteryUpgrade.reservedLevel - masteryUpgrade.originalMastery.masteryLevel );
        }

        return spendCnt;
    }

}
