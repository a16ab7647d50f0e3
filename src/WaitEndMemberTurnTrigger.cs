using UnityEngine;

/// <summary>
/// Fires when the current camp's member count minus its memberTurnCount equals sequenceNo, for a
/// player or monster camp chosen by objectType.
/// </summary>
public class WaitEndMemberTurnTrigger : EventTrigger
{
	private bool IsTrigger; //이벤트 실행 조건 충족
    private bool IsCompleted; //한번 실행하고 난 후 더 이상 체크하지 않음. 필요시 Name + type 조합으로 체크 해야할 수 있음.

    [SerializeField]
	private int sequenceNo;
	[SerializeField]
	private StageObjectType objectType;
	
	// Use this for initialization
	public WaitEndMemberTurnTrigger()
	{
	}

    public override void Setup()
    {
        base.Setup();
        IsTrigger = false;

        // This adds without removing first, so a second Setup call subscribes the handler twice.
        GameStage.instance.OnEndTurnMemberEvent += OnEventEndTurnOfMember;
    }

	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	private void OnEventEndTurnOfMember() //플레이어의 경우...매턴마다 명령을 내리므로, 메소드 콜 동기화가 직관적임
	{		
		if(IsCompleted)
        {
            GameStage.instance.OnEndTurnMemberEvent -= OnEventEndTurnOfMember;
			return;
        }

		//보아하니, 플레이어는 여러명이 존재 할 수 있으므로, OnEventEndTurnOfMember를 1회 호출로 보장해야 한다.
		//실제 턴이 오기전...대기 상태중에 여러번 호출되기때문에 수행할 필요 없는 연산이 이루어지므로, 몬스터는 적은수이므로 체크할 필요가 없다.
		if(this.objectType == StageObjectType.Player && GameStage.instance.currentCamp.campType == GameCampType.Player)
		{
			ExcuteEvent();
		}
		else if(this.objectType == StageObjectType.Monster && GameStage.instance.currentCamp.campType == GameCampType.Opponent0)
		{
			ExcuteEvent();
		}
	}

	private bool ExcuteEvent()
	{
		int count = GameStage.instance.currentCamp.Count;
		int memberTurnCount = GameStage.instance.currentCamp.memberTurnCount;
		// With a member count of zero the trigger fires at once, whatever the sequenceNo.
		if(count == 0)
		{
			this.IsTrigger = true;
			GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
			return true;
		}
		else
		{			
			// Example: count 3 and memberTurnCount 1 give 2, so the trigger fires only when
			// sequenceNo is 2.
			if(count < memberTurnCount)
				return false;

			// 0 , 1
			if((count - memberTurnCount) != this.sequenceNo)
				return false;
			else
			{
				this.IsTrigger = true;
				GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
				return true;
			}
		}
	}

    protected override bool IsTriggerable()
	{
		if(IsTrigger)
			return true;
		return false;
	}

	protected override void DoTrigger()
	{
		base.DoTrigger();
        // IsCompleted keeps later events from re-arming the trigger after it has fired once.
        IsCompleted = true;
		IsTrigger = false; //여러번 실행되는것을 방지함.
        GameStage.instance.OnEndTurnMemberEvent -= OnEventEndTurnOfMember;
    }

	public override void SelfDestroyScript()
	{
        if (GameStage.instance != null)
            GameStage.instance.OnEndTurnMemberEvent -= OnEventEndTurnOfMember;
            
		base.SelfDestroyScript();
	}

	public override int SelfCreateTrigger(string[] strdata)
	{
		int index = base.SelfCreateTrigger(strdata);
		sequenceNo = GameEventParser.GetStrTypeInt(strdata, index++);
		// The last field is read at index without advancing it.
		objectType = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(strdata, index));
		return 0;
	}
	
	public override string ExtractionSetupDataToStr()
	{
		string str = GameEventParser.StrdataSpliter(this.GetType().Name);
		str += GameEventParser.StrdataSpliter(sequenceNo.ToString());
		str += GameEventParser.StrdataSpliter(objectType.ToString());
		
		return str;
	}
}
