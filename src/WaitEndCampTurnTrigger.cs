/*
 * Fires an event when a chosen camp finishes its turn, from a given turn number on and optionally
 * every few turns. Setup subscribes OnEndTurnOfCamp to the stage's camp-end event and collects the
 * other triggers of this type under the same parent. When a matching turn end arms this trigger,
 * it sets the turn controller to wait. If a sibling is already armed, it pauses itself until a
 * sibling calls ReleasePauseOtherTrigger. Fields are loaded by SelfCreateTrigger and written back
 * in the same order by ExtractionSetupDataToStr.
 */
using System;
using UnityEngine;

public class WaitEndCampTurnTrigger : EventTrigger
{
	private bool IsTrigger; //이벤트 실행 조건 충족
	private bool IsMomentWaitTrigger; //다른 곳에서 우선 실행해야 할 이벤트. 잠시 대기상태

	private bool IsInit;
	private WaitEndCampTurnTrigger[] waitTriggers;	

	[SerializeField]
	private int occurTrunNo;
	[SerializeField]
	private GameTurnQueryType queryType;
    [SerializeField]
    private int Interval = -1;

    /// <summary>
    /// Countdown to the next firing when Interval is set; starting at 1 makes the first matching
    /// camp end fire.
    /// </summary>
    private int iCalculateTurnCmpInterval = 1;

	// Use this for initialization
	public WaitEndCampTurnTrigger()
	{		
	}

    public override void Setup()
    {
        base.Setup();
        IsTrigger = false;
        IsMomentWaitTrigger = false;

        // Removing before adding keeps a repeated Setup from subscribing twice.
        GameStage.instance.OnCampEndTurnEvent -= OnEndTurnOfCamp;
        GameStage.instance.OnCampEndTurnEvent += OnEndTurnOfCamp;

        //Trigger 및 Action이 필드상에 그룹으로 존재하며, 어떤 이벤트를 앞쪽에 배치 할 것인지 판단하기 위한 정보 셋팅	
        InitSetupTriggerActions();
    }
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
	}
	
	protected override bool IsTriggerable()
	{
		if(IsTrigger && !IsMomentWaitTrigger)
			return true;
		return false;
	}

	protected override void DoTrigger()
	{
		base.DoTrigger();
		IsTrigger = false;

		// count comes from EventTrigger; once it reaches 0, this trigger stops listening for camp
		// ends.
		if(count == 0)
			GameStage.instance.OnCampEndTurnEvent -= OnEndTurnOfCamp;
	}

	public override void SelfDestroyScript()
	{
        if (GameStage.instance != null)
            GameStage.instance.OnCampEndTurnEvent -= OnEndTurnOfCamp;

		base.SelfDestroyScript();
	}

	private void OnEndTurnOfCamp(GameCampType campType, int turnNo)
	{
		// Turn numbers below occurTrunNo, or 255 and above, are ignored.
		if(turnNo < occurTrunNo || turnNo >= 255)
			return;

		if((queryType == GameTurnQueryType.PlayerCampEnd && campType == GameCampType.Player) ||
           (queryType == GameTurnQueryType.OpponentCampEnd && campType == GameCampType.Opponent0) ||
           (queryType == GameTurnQueryType.SystemCampEnd && campType == GameCampType.System0))
        {
            IsTrigger = true;
            

            // With Interval 3, the first matching camp end drops the countdown from 1 to 0, fires
            // and resets it to 3. The next two matching ends only decrement, so it fires again on
            // the fourth and the seventh.
            if (!Global.IsInvalidValue(Interval))
            {
                iCalculateTurnCmpInterval--;
                if (iCalculateTurnCmpInterval != 0)
                {
                    IsTrigger = false;
                }
                else
                {
                    iCalculateTurnCmpInterval = Interval;
                }
             }
            

            if (IsTrigger == true)
            {
                GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitCampEndTurn);
            }
        }

        // Arming checks the siblings: if one is already armed, this trigger waits in
        // IsMomentWaitTrigger, so the first armed trigger runs first.
        if(IsTrigger == true)
			PauseTrigger();
	}

	//싱크 액션이 겹치면 안되므로, 좀 더 관리는 필요함. 필요시 윗쪽 이벤트가 발동종료되어 복귀되는 시점을 콜백해서 안전하게 루틴 작성이 필요할 수도 있음.
	private void InitSetupTriggerActions()
	{
		if(waitTriggers != null)
			return;

		int index = 0;
		Transform groupObject = this.transform.parent; 
		WaitEndCampTurnTrigger[] triggerChilds = groupObject.GetComponentsInChildren<WaitEndCampTurnTrigger>();
		if(triggerChilds.Length > 1)
		{
			// Siblings are matched by object name, so a sibling sharing this name is skipped and
			// its slot stays null, which the loops below skip.
			waitTriggers = new WaitEndCampTurnTrigger[triggerChilds.Length - 1];
			for(int i=0; i<triggerChilds.Length; i++)
				if(!this.name.Equals(triggerChilds[i].name))
					waitTriggers[index++] = triggerChilds[i];
		}
        else
        {
			waitTriggers = new WaitEndCampTurnTrigger[0];
		}
	}

	private void PauseTrigger()
	{
		for(int i=0; i<waitTriggers.Length; i++)
		{
			if(waitTriggers[i] == null)
				continue;

			if(waitTriggers[i].IsTrigger == true) //내가 우선 순위가 높으면...일시 정지
            {
                this.IsMomentWaitTrigger = true;
            }
		}
	}

	public bool IsByReleaseAction()
	{
		for(int i=0; i<waitTriggers.Length; i++)
		{
			if(waitTriggers[i] == null)
				continue;

			if(waitTriggers[i].IsTrigger == true) //내가 우선 순위가 높으면...해제 가능
				return true;
		}
		return false;
	}

	public void ReleasePauseOtherTrigger()
	{
		for(int i=0; i<waitTriggers.Length; i++)
		{
			if(waitTriggers[i] == null)
				continue;

			if(waitTriggers[i].IsTrigger == true) //내 밑에 넘기면 해제...
            {
                // Only the first armed sibling found is released.
                waitTriggers[i].ReleaseMoment(false);
                break;
            }
		}
	}

	private void ReleaseMoment(bool isReleaseMomnetPasue)
	{
		this.IsMomentWaitTrigger = isReleaseMomnetPasue;
	}

	public void EnableCheckStopTrigger()
	{
		if(count == 0)
			this.gameObject.SetActive(false);
	}
    
	public override int SelfCreateTrigger(string[] strdata)
	{
		int index = base.SelfCreateTrigger(strdata);
		occurTrunNo = GameEventParser.GetStrTypeInt(strdata, index++);
        queryType = GameEventParser.GetGameTurnQueryType(GameEventParser.GetStrDataCheck(strdata, index++));
        Interval = GameEventParser.GetStrTypeInt(strdata, index++);
        // A value of 0 or int.MaxValue sets Interval to -1, its default. count gets the same
        // treatment but defaults to 1 firing.
        if (Interval == int.MaxValue || Interval == 0)
            Interval = -1;

        count = GameEventParser.GetStrTypeInt(strdata, index++);
		if(count == int.MaxValue || count == 0)
			count = 1;
		return 0;
	}

    /// <summary>
    ////// 서버 분석시점에서, 몬스터나 플레이어 측의 우선순위 체크용으로 사용되어짐.
    /// </summary>
	public override string ExtractionSetupDataToStr()
	{
		string str = GameEventParser.StrdataSpliter(this.GetType().Name);
		str += GameEventParser.StrdataSpliter(occurTrunNo.ToString());
		str += GameEventParser.StrdataSpliter(queryType.ToString());
        str += GameEventParser.StrdataSpliter(Interval.ToString());
        str += GameEventParser.StrdataSpliter(count.ToString());

		return str;
	}

}
