/*
 * Plays a scripted sequence of animations on a stage character that is found by object type and
 * tag. UpdateAction advances the delay timer, looks for the target each frame until one is found,
 * and clears IsAnimation whenever curAniIndex has moved. After the delay, IsCompletable starts the
 * current entry through EventAnimationState once, and the state's exit callback, OnExitState,
 * advances the index, so each entry plays only after the previous one ends. Once every entry has
 * played, the target goes back to Idle or repeats the last entry, and the action completes.
 * SelfSetupData reads fields in the same order that ExtractionSetupDataToStr writes them.
 */
using UnityEngine;

public class AnimationTypeAction : EventAction
{
	[UnityEngine.SerializeField]
	private int			 	    anicount;
	[UnityEngine.SerializeField]
	private AnimationType[]     anitype = null;
	[UnityEngine.SerializeField]
	private byte[]			    setrepeatcount = null;               //animation은 진행시 몇회 실행되고 중지 될지 설정
	[UnityEngine.SerializeField]
	private bool[]              setIsVfx = null;
    [UnityEngine.SerializeField]
    private StageObjectType     objectTypes;
    [UnityEngine.SerializeField]
    private string              objectTag;
	[UnityEngine.SerializeField]
	private bool				IsKeepLastAnimation = false;
	[UnityEngine.SerializeField]
	private bool				IsKeepLastAnimationOnce = false;
    
    /// <summary>
    /// Stays null until the tag lookup in UpdateAction succeeds.
    /// </summary>
    private Character           target = null;
    private int                 curAniIndex;
    private int                 beforeAniIndex;
    /// <summary>
    /// Makes sure each entry is sent to the state machine only once, even though IsCompletable runs
    /// every frame.
    /// </summary>
    private bool                IsAnimation = false;
    /// <summary>
    /// Lets IsCompletable tell a target that was never found apart from one that was found and
    /// later became null.
    /// </summary>
    private bool                IsFindTaget = false;
	private AnimationChangeData animchangedata = new AnimationChangeData();
    
    //---------------------------------- EventAction function override area begin ------------------------------
    public override void Setup()
    {
        base.Setup();

        curAniIndex = 0;
        beforeAniIndex = 0;

        currentAccumTime = 0f;
    }

    protected override void UpdateAction()
    {
        if (currentAccumTime <= delay)
        {
            currentAccumTime += Time.deltaTime;
        }
        
        
        // curAniIndex only changes in OnExitState, so a difference here means the previous entry
        // has ended and the next one may start.
        if (beforeAniIndex != curAniIndex)
        {
            IsAnimation = false;
            beforeAniIndex = curAniIndex;
        }
		
        if (target == null)
        {
            // The lookup repeats every frame while the target is null, so a character spawned
            // later by another action is still picked up.
            target = EventActionManager.instance.GetStageObjectWithTagname(objectTypes, objectTag);
            if (target != null)
            {
                IsFindTaget = true;
            }
        }
    }

    protected override bool IsCompletable()
    {
        if (currentAccumTime < delay)
        {
            return false;
        }
        
		// For example, with anicount 2, entries 0 and 1 play, and after the second exit
		// curAniIndex is 2, which leads here; anicount 0 completes as soon as the delay passes.
		if (curAniIndex >= anicount)
		{
			if (IsKeepLastAnimation == false && target != null)
			{	
				animchangedata.SetAnimationChangeData(AnimationType.Idle, false, 1, IsKeepLastAnimationOnce);
			
				target.states.ExecuteState<EventAnimationState>(null, animchangedata);
			}
			else if (IsKeepLastAnimationOnce == false && curAniIndex > 0 && target != null)
			{
				// Replays entry curAniIndex - 1, the last one played, with the largest byte repeat
				// count. The curAniIndex > 0 check keeps that index from going negative.
				animchangedata.SetAnimationChangeData(anitype[curAniIndex - 1], setIsVfx[curAniIndex - 1], 255, IsKeepLastAnimationOnce);
			
				target.states.ExecuteState<EventAnimationState>(null, animchangedata);
			}
			
			return true;
		}
		
		if (target != null)
		{
			if(IsAnimation == false)
			{		
				IsAnimation = true;
				animchangedata.SetAnimationChangeData(anitype[curAniIndex], setIsVfx[curAniIndex], setrepeatcount[curAniIndex], IsKeepLastAnimationOnce);
			
				// Only this call passes OnExitState, so only sequence entries advance the index;
				// the final Idle or replay requests do not.
				target.states.ExecuteState<EventAnimationState>(OnExitState, animchangedata);
			}
		}
		
        // Completes when a target that was found later became null, so the action does not wait on
        // an exit callback that can no longer arrive.
        if (IsFindTaget == true && target == null)
        {
            return true;
        }
        
        return false;
    }
    
    protected override void DoComplete()
    {
        
    }

    public override void OnSkipEventScript()
    {
        excutionMode = ExcutionMode.Completion;
        UtilFunc.Destroy(this);
    }
    //---------------------------------- EventAction function override area end ------------------------------
    
    public void OnExitState(GameState exitedState)
    {
        // The next UpdateAction sees this change and clears IsAnimation for the following entry.
        curAniIndex++;
    }
	
    //---------------------------------- Event script parsing area begin ------------------------------
    public override string ExtractionSetupDataToStr()
    {
        string buffer = base.ExtractionSetupDataToStr();
        // Writes the count first, then three values per entry in the order type (as a byte),
        // repeat count and effect flag, matching the order SelfSetupData reads.
        buffer += GameEventParser.StrdataSpliter(anicount.ToString());
        for(int index = 0; index < anicount; ++index)
        {
            buffer += GameEventParser.StrdataSpliter(((byte)anitype[index]).ToString());
			buffer += GameEventParser.StrdataSpliter(((byte)setrepeatcount[index]).ToString());
			buffer += GameEventParser.StrdataSpliter(((bool)setIsVfx[index]).ToString());
        }
        buffer += GameEventParser.StrdataSpliter(objectTypes.ToString());
        buffer += GameEventParser.StrdataSpliter(objectTag.ToString());
		buffer += GameEventParser.StrdataSpliter(IsKeepLastAnimation.ToString());
		buffer += GameEventParser.StrdataSpliter(IsKeepLastAnimationOnce.ToString());
        return buffer;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int index = base.SelfSetupData(datas);

        // A negative count is clamped to 0, which leaves all three arrays empty.
        anicount = GameEventParser.GetStrTypeInt(datas, index++);
        if (anicount <= 0)
        {
            anicount = 0;
        }

        anitype = new AnimationType[anicount];
		setrepeatcount= new byte[anicount];
		setIsVfx = new bool[anicount];
		
        for (int idx = 0; idx < anicount; ++idx)
        {
            anitype[idx] = (AnimationType)GameEventParser.GetStrTypeByte(datas, index++);
			setrepeatcount[idx] = GameEventParser.GetStrTypeByte(datas, index++);
			if (setrepeatcount[idx] == 0)
			{
				setrepeatcount[idx] = 1;
			}
			setIsVfx[idx] = GameEventParser.GetStrTypeBool(datas, index++, false);
		}
		
        objectTypes = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(datas, index++));
        objectTag = GameEventParser.GetStrDataCheck(datas, index++);
		IsKeepLastAnimation = GameEventParser.GetStrTypeBool(datas, index++, false);
		IsKeepLastAnimationOnce = GameEventParser.GetStrTypeBool(datas, index++, false);
        return 0;
    }
    //---------------------------------- Event script parsing area end ------------------------------
}
