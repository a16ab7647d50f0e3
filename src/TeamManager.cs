using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 던전,방어전에 쓰이는 팀 관리하는 클래스
/// 상속 받아서 Clear하나만 구현해주면 됨
/// AttackTeamManager
/// PVPTeamManager
/// </summary>
public abstract class TeamManager
{
    //출전팀 멤버 리스트
    private long[] _members;

    //자신팀 보관
    protected long[] myMembers = null;

    //현재 진행중인 출전팀 인덱스를 저장
    protected int _playedTeamIndex;

    //방문모드시.. 딕셔너리에 최대 50명까지 저장,기존건은.. 지우고 다시 저장
    protected Dictionary<long, long[]> visitModeMembers = new Dictionary<long, long[]>();

    //최대 팀 개수
    private int _maxTeamCount = 1;
    //팀구성원수
    private int _maxTeamMemberCount = 1;

    //혹시 모르니 프로텍트생성자 하나넣어줌.
    protected TeamManager() { }


    /// <summary>
    /// ( 최대팀개수 * 최대팀구성원수 ) 사이즈의 릵트를 가짐
    /// </summary>
    public long[] members
    {
        get
        {
            // members is one flat array holding every team back to back; member j of team t sits
            // at t * maxTeamMemberCount + j. With 5 members per team, team 2 member 3 is index 13.
            return _members;
        }
        protected set
        {
            // The setter swaps the whole array reference, so callers holding the old array keep
            // editing the previous team, whether own or visited.
            _members = value;
        }
    }

    /// <summary>
    /// Get 최대 팀개수
    /// </summary>
    public int maxTeamCount
    {
        get { return _maxTeamCount; }
        protected set { _maxTeamCount = value; }
    }

    /// <summary>
    /// 팀 idx기준으로 특정 팀에서 최대 멤버인원은 몇명인지
    /// </summary>
    public int maxTeamMemberCount
    {
        get { return _maxTeamMemberCount; }
        protected set { _maxTeamMemberCount = value; }
    }

    /// <summary>
    /// 마지막에 플레이했던 팀 인덱스
    /// </summary>
    public virtual int playedTeamIndex
    {       
        get { return _playedTeamIndex; }
        set { _playedTeamIndex = value; }
    }

    /// <summary>
    /// 현재 슬롯에서 선택할수 있는 수
    /// </summary>
    public virtual int maxSelectMemeberCount
    {
        get {
            return maxTeamMemberCount; 
        }
        set { }
    }

    /// <summary>
    /// 팀 초기화
    /// </summary>
    public virtual void Clear()
    {
        //팀별로 초기화
        for (int i = 0; i < _maxTeamCount; i++)
        {
            // Clear assumes myMembers is already allocated by the subclass; a null myMembers
            // throws in the loop below.
            RemoveAllMember(i);
        }

        //방문모드 캐쉬 지우기
        visitModeMembers.Clear();

        //자신팀을 다시 연결
        for (int i = 0; i < myMembers.Length; i++)
        {
            myMembers[i] = -1;            
        }
        // Pointing members back at myMembers leaves visit mode, so later edits land on the
        // player's own team again.
        members = myMembers;        
    }

    /// <summary>
    /// 팀에서 인벤토리의 instanceID를 저장 합니다.
    /// SetMember(AttackTeamManager.instance.playedTeamIndex, index, 10043);
    /// </summary>
    /// <param name="teamIndex">저장하려는 팀 idx (팀이 2개이상일경우)</param>
    /// <param name="memberIndex">팀 내에서 멤버 idx</param>
    /// <param name="instanceID">인벤토리에서의 멤버 인벤ID</param>
    /// <returns></returns>
    public bool SetMember(int teamIndex, int memberIndex, long instanceID)
    {
        //팀 index,멤버 idx 0보다작으면 false
        if (0 > teamIndex || 0 > memberIndex)
        {
            return false;
        }

        //최대 팀개수보다 크거나 같으면 false
        if (_maxTeamCount <= teamIndex)
        {
            return false;
        }

        //팀 내에서 멤버 idx가
        //최대 팀 내에서 멤버 인원수보다 크거나 같으면 false
        if (_maxTeamMemberCount <= memberIndex)
        {
            return false;
        }

        //멤버 저장 배열 idx를 계산
        int index = teamIndex * _maxTeamMemberCount + memberIndex;
        // Index checks above keep teamIndex and memberIndex in range, but the array itself must
        // hold at least maxTeamCount * maxTeamMemberCount slots or this write throws.
        members[index] = instanceID;

        return true;
    }

    /// <summary>
    /// 팀에서 인벤토리의 instanceID를 반환함
    /// </summary>
    /// <param name="teamIndex">받으려는 팀 idx (팀이 2개이상일 경우)</param>
    /// <param name="memberIndex">팀 내에서 멤버 idx</param>
    /// <returns></returns>
    public long GetMember(int teamIndex, int memberIndex)
    {
        //팀 index,멤버 idx 0보다작으면 -1;
        if (0 > teamIndex || 0 > memberIndex)
        {
            return -1;
        }

        //최대 팀개수보다 크거나 같으면 -1
        if (_maxTeamCount <= teamIndex)
        {
            return -1;
        }

        //팀 내에서 멤버 idx가
        //최대 팀 내에서 멤버 인원수보다 크거나 같으면 -1
        if (_maxTeamMemberCount <= memberIndex)
        {
            return -1;
        }

        int index = teamIndex * _maxTeamMemberCount + memberIndex;
        return members[index];
    }

    /// <summary>
    /// 팀내의 위치 인덱스를 반환
    /// 없으면 -1
    /// </summary>
    /// <param name="teamIndex"></param>
    /// <param name="instanceID"></param>
    /// <returns></returns>
    public int GetMemberIndex( int teamIndex , long instanceID)
    {
        if (0 > teamIndex)
        {
            return -1;
        }

        if (_maxTeamCount <= teamIndex)
        {
            return -1;
        }

        for (int i = 0; i < _maxTeamMemberCount; ++i)
        {
            int index = teamIndex * _maxTeamMemberCount + i;
            if (members[index] == instanceID)
            {
                // Returns the position inside the team, not the flat array index.
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 이용하지 않는 슬롯을 리턴
    /// CatchBall에 사용
    /// </summary>
    /// <param name="teamIndex"></param>
    /// <returns></returns>
    public int GetMemberIndexAsEmpty(int teamIndex)
    {
        if (0 > teamIndex)
        {
            return -1;
        }

        if (_maxTeamCount <= teamIndex)
        {
            return -1;
        }

        for (int i = 0; i < _maxTeamMemberCount; ++i)
        {
            int index = teamIndex * _maxTeamMemberCount + i;
            // The first empty slot wins, so filling slots one by one fills a team from the front.
            if (Global.IsInvalidValue(members[index]))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 팀에서 지정한 멤버부분을 지움
    /// </summary>
    /// <param name="teamIndex">받으려는 팀 idx (팀이 2개이상일 경우)</param>
    /// <param name="memberIndex">팀 내에서 멤버 idx</param>
    public void RemoveMember(int teamIndex, int memberIndex)
    {
        //팀 index,멤버 idx 0보다작으면 무시
        if (0 > teamIndex || 0 > memberIndex)
        {
            return;
        }

        //최대 팀개수보다 크거나 같으면 무시
        if (_maxTeamCount <= teamIndex)
        {
            return;
        }

        //팀 내에서 멤버 idx가
        //최대 팀 내에서 멤버 인원수보다 크거나 같으면 무시
        if (_maxTeamMemberCount <= memberIndex)
        {
            return;
        }

        //-1로 무효 체크
        int index = teamIndex * _maxTeamMemberCount + memberIndex;
        // -1 marks an empty slot; the valid and invalid checks elsewhere treat it as no member.
        members[index] = -1;
    }

    /// <summary>
    /// 팀에서 지정한 팀 전부 지움
    /// </summary>
    /// <param name="teamIndex">지우려는 팀 idx</param>
    public void RemoveAllMember(int teamIndex)
    {
        //팀 index,멤버 idx 0보다작으면 무시
        if (0 > teamIndex)
        {
            return;
        }

        //최대 팀개수보다 크거나 같으면 무시
        if (_maxTeamCount <= teamIndex)
        {
            return;
        }

        //해당 멤버 전부삭제
        for (int i = 0; i < _maxTeamMemberCount; i++)
        {
            int index = teamIndex * _maxTeamMemberCount + i;
            members[index] = -1;
        }
    }

    /// <summary>
    /// 지정된 팀에 멤버가 있는지 없는지 bool 반환
    /// </summary>
    /// <param name="teamIndex">체크할 팀 idx</param>
    /// <returns></returns>
    public bool HaveMember(int teamIndex)
    {
        //팀idx가 0보다작으면 무시
        if (0 > teamIndex)
        {
            return false;
        }

        //최대 팀개수보다 크거나 같으면 무시
        if (_maxTeamCount <= teamIndex)
        {
            return false;
        }

        for (int i = 0; i < _maxTeamMemberCount; i++)
        {
            int index = teamIndex * _maxTeamMemberCount + i;

            //invalidvauel이 아니면 true
            if (Global.IsValidValue(members[index]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 팀의 전체를 확인함
    /// </summary>
    /// <param name="instanceID"></param>
    /// <returns></returns>
    public bool HaveMemberAnyTeam(long instanceID)
    {
        for (int i = 0; i < _maxTeamCount; ++i)
        {
            for (int j = 0; j < _maxTeamMemberCount; ++j)
            {
                //멤머-idx
                int index = i * _maxTeamMemberCount + j;

                //인스턴스아이디가 같으면
                if (members[index] == instanceID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 지정된 팀의 멤버 수 반환
    /// </summary>
    /// <param name="teamIndex">멤버 수를 가져올 팀 idx</param>
    /// <returns></returns>
    public int GetMemberCount(int teamIndex)
    {
        //팀idx가 0보다작으면 무시
        if (0 > teamIndex)
        {
            return 0;
        }

        //최대 팀개수보다 크거나 같으면 무시
        if (_maxTeamCount <= teamIndex)
        {
            return 0;
        }

        //멤버수를 반환
        int count = 0;
        for (int i = 0; i < _maxTeamMemberCount; i++)
        {
            int index = teamIndex * _maxTeamMemberCount + i;

            //Vaild하면 count증가
            if (Global.IsValidValue(members[index]))
            {
                count++;
            }
        }

        return count;
    }


    public virtual void SetAttackTeamIndex(int index) { }

    public virtual bool isUseSlotMemeber(int index)
    {        
        return true;
    }

    /// <summary>
    /// 비동기로 멤버배열을 변경함
    /// </summary>
    /// <param name="newMembers"></param>
    public virtual void SetMemebersAsync(long[] newMembers, int attackTeamIndex = -1)
    {
        // Copies only the overlap of both arrays, so a shorter newMembers leaves the tail
        // unchanged and a longer one is cut off.
        var rangeEnd = Mathf.Min(members.Length, newMembers.Length);
        for (int i = 0; i < rangeEnd; ++i)
        {
            members[i] = newMembers[i];
        }
    }

    /// <summary>
    /// 방문모드.....
    /// </summary>
    /// <param name="visitMode"></param>
    public virtual void SetVisitMode(bool visitMode, long lordID = -1)
    {
        //방문모드면
        if (visitMode)
        {
            //캐쉬- 딕에서 보관
            long[] visitMembers = GetVisitCache(lordID);
            
            //캐쉬데이타가 없는경우(default로 clear..)
            if (visitMembers == null)
            {
                //일단 크기가50이상이면 캐쉬 다지움
                if (visitModeMembers.Count >= 50)
                {
                    visitModeMembers.Clear();
                }

                //다시 할당
                visitMembers = new long[25];
                for (int i = 0; i < visitMembers.Length; i++)
                {
                    visitMembers[i] = -1;
                }

                //딕에 저장
                visitModeMembers.Add(lordID, visitMembers);
            }

            //방문모드로 리스트가 바뀜
            members = visitMembers;
        }
        else//방문모드가 아니면
        {
            //자신팀으로 돌려줌
            members = myMembers;
        }
    }

    /// <summary>
    /// 방문 모드 캐쉬 데이타에서 lordID값으로 검색후 반환,없으면 null반환
    /// </summary>
    /// <param name="lordID">받으려는 유저의 ID</param>
    /// <returns></returns>
    public long[] GetVisitCache(long lordID)
    {
        long[] mem = null;

        // TryGetValue leaves mem null when lordID is absent, which SetVisitMode reads as no cache
        // yet.
        visitModeMembers.TryGetValue(lordID, out mem);

        //캐쉬데이타가 없는경우(default로 clear..)
        return mem;
    }

    /// <summary>
    /// 방문 모드 캐쉬 데이타에서 lordID값으로 지우기
    /// </summary>
    /// <param name="lordID">지우려는 유저의 ID</param>
    /// <returns></returns>
    public void ClearVisitCache(long lordID)
    {
        //해당 lord의 캐쉬데이타 지우기
        visitModeMembers.Remove(lordID);
    }

    /// <summary>
    /// 방문 모드 캐쉬 데이타 전부 지우기
    /// </summary>
    /// <returns></returns>
    public void ClearAllVisitCache()
    {
        //캐쉬 데이타 전체 지우기
        visitModeMembers.Clear();
    }

    /// <summary>
    /// 팀멤버를 뭔들어줌
    /// </summary>
    public virtual void CreateMemberModel()
    {
        // Only the team at playedTeamIndex is built; other teams in the flat array are skipped.
        int baseIndex = playedTeamIndex * maxTeamMemberCount;
        for (int i = 0; i < maxTeamMemberCount; i++)
        {
            long instanceID = members[baseIndex + i];

            //유효값이 아니면 pass
            if (Global.IsInvalidValue(instanceID))
            {
                continue;
            }

            InventoryCreatureData item = InventoryCreatureManager.instance.GetItem(instanceID);
            GUIManager.instance.CreateCreatureModel(
                item, null);
        }
    }

    /// <summary>
    /// 특정멤버를 다시만들어줌
    /// </summary>
    public void ReCreateMember(long instanceID)
    {
        int index = GetMemberIndex(playedTeamIndex, instanceID);
        // GetMemberIndex returns -1 when the creature is not in the played team, so nothing is
        // removed or rebuilt for it.
        if (Global.IsInvalidValue(index))
        {
            return;
        }
        //지운후에
        GUIManager.instance.RemoveMemberModel(instanceID);

        //재생성
        InventoryCreatureData item = InventoryCreatureManager.instance.GetItem(instanceID);
        GUIManager.instance.CreateCreatureModel(
            item, null);
    }

    /// <summary>
    /// 지금의 팀을 겟.
    /// </summary>
    /// <returns></returns>
    public static TeamManager GetCurrentStageTeamManager()
    {
        if (GameStage.instance == null)
        {
            return null;
        }

        //지금 스테이지가 pvp이면
        if (GameStage.instance.stageType == GameStageType.PVP)
        {
            return PVPManager.instance.myPVPTeam;
        }

        return AttackTeamManager.instance;
    }

    public static TeamManager GetTeamManager(AttackTeamType type)
    {
        switch (type)
        {
            case AttackTeamType.None: return AttackTeamManager.instance;
            case AttackTeamType.PVP: return PVPManager.instance.myPVPTeam;
            // Dimension has no team manager here and gets null, as do unlisted types.
            case AttackTeamType.Dimension: return null;
        }
        return null;
    }

   public virtual int GetTeamCombatPower()
    {
        int value = 0;
        for (int i = 0; i < maxTeamMemberCount; i++)
        {
            long instanceID = GetMember(playedTeamIndex, i);
            // Empty slots return -1 from GetMember; the null item check below skips those and
            // unknown ids, so they add no power.
            InventoryCreatureData item = InventoryCreatureManager.instance.GetItem(instanceID);
            if (item == null)
            {
                continue;
            }

            value += GameRule.GetCombatPower(item);
        }

        return value;
    }

    /// <summary>
    /// 공격팀 출전중인 팀원의 인벤토리 데이터 반환
    /// </summary>
    /// <param name="attackTeamIndex">공격팀 팀원의 인덱스</param>
    /// <returns></returns>
    public InventoryCreatureData GetAttackTeamMemberInventoryData(int attackTeamIndex)
    {
        return InventoryCreatureManager.instance.GetItem(GetMember(playedTeamIndex, attackTeamIndex));
    }

    /// <summary>
    /// 현재 출전중인 팀원들의 인벤토리 아이디 리스트를 반환
    /// </summary>
    /// <returns></returns>
    public List<long> GetCurrentTeamInstanceIdList()
    {
        List<long> instanceIdList = new List<long>();

        for (int i = 0; i < maxTeamMemberCount; ++i)
        {
            long instanceID = GetMember( playedTeamIndex, i);
            InventoryCreatureData item = InventoryCreatureManager.instance.GetItem(instanceID);
            if (item != null)
                instanceIdList.Add(item.instanceId);
        }

        return instanceIdList;
    }
}
