/// <summary>
/// Fires once a wave-completion event from EventGenerator has been received and about 0.3 seconds
/// have passed. The first OnEnable subscribes OnWaveCompletion, guarded by isRegisterEvent, and
/// sets count to -1; OnDestroy unsubscribes. Each completion only sets a flag and ignores the wave
/// number. On calls where the base check passes, IsTriggerable then adds Time.deltaTime until the
/// total reaches 0.3 s, returns true once and resets, which is about 18 calls at 60 frames per
/// second. SelfCreateTrigger reads count, and ExtractionSetupDataToStr writes it back after the
/// type name.
/// </summary>
public class WaveCompletionTrigger : EventTrigger
{
    private bool isRegisterEvent = false;
    private bool isWaveCompleted = false;
    private float fdelayTime = 0f;

	// Use this for initialization
	public WaveCompletionTrigger()
    {
	}
	
    public override void Awake()
    {
        base.Awake();
    }

	protected override void OnEnable()
    {
        if( isRegisterEvent == true ) 
            return;

        isRegisterEvent = true;
		count = -1; //계속 대기 하다가 웨이브 완료 이벤트를 받게 되면 1회 실행 해야함.
        EventGenerator.instance.OnWaveCompletionEvent -= OnWaveCompletion;
		EventGenerator.instance.OnWaveCompletionEvent += OnWaveCompletion;
		base.OnEnable();
	}
	
	protected override void OnDisable()
    {
		base.OnDisable();
	}

	protected override void OnDestroy()
    {
		base.OnDestroy();
        EventGenerator.instance.OnWaveCompletionEvent -= OnWaveCompletion;
	}

    public void OnWaveCompletion(int waveCount)
    {
        this.isWaveCompleted = true;
    }

	protected override bool IsTriggerable()
	{
        if (!base.IsTriggerable()) 
            return false;

        if (isWaveCompleted)
        {
            fdelayTime += UnityEngine.Time.deltaTime;
            if (fdelayTime >= 0.3f)
            {
                isWaveCompleted = false;
                fdelayTime = 0f;
                return true;
            }
        }
		return false;
	}   

	protected override void DoTrigger()
    {
        base.DoTrigger();
	}


	public override int SelfCreateTrigger(string[] strdata)
    {
		int index = base.SelfCreateTrigger(strdata);
		count = GameEventParser.GetStrTypeInt(strdata, index++);
		return 0;
	}

	public override string ExtractionSetupDataToStr()
    {
        string str = GameEventParser.StrdataSpliter(this.GetType().Name);
		str += GameEventParser.StrdataSpliter(count.ToString());
        return str;
	}

}
