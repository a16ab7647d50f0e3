/*
 * An event trigger that adds no condition or data of its own. Each override passes straight to
 * EventTrigger, so it fires whenever the base class allows.
 */
using UnityEngine;

public class TutorialEmptyTrigger : EventTrigger 
{
	// Use this for initialization
	public TutorialEmptyTrigger()
	{		
	}
	
	public override void Awake()
	{
		base.Awake();

	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Setup()
	{
		base.Setup();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();	
	}
	
	protected override void UpdateTrigger()
	{
		base.UpdateTrigger();
	}
	
	protected override bool IsTriggerable()
	{
			if(base.IsTriggerable() == true)
					return true;
			return false;
	}
	
	protected override void DoTrigger()
	{
			base.DoTrigger();
	}
	

	public override int SelfCreateTrigger(string[] strdata)
	{
		// No extra fields follow the base ones, and the method returns 0; ExtractionSetupDataToStr
		// likewise writes only the type name.
		int index = base.SelfCreateTrigger(strdata);
		return 0;
	}
	
	public override string ExtractionSetupDataToStr()
	{
		string str = GameEventParser.StrdataSpliter(this.GetType().Name);
		return str;
	}

}
