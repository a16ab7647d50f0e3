using UnityEngine;

/// <summary>
/// Base of the event script triggers. A trigger is checked every frame; when IsTriggerable says
/// so, DoTrigger starts the event actions on the same object and counts one firing off. count is
/// the number of firings left: 0 stops the trigger, a negative count never runs out.
/// </summary>
public class EventTrigger : MonoBehaviour
{
	[SerializeField]
	protected int count = 1;
	
	#region Property
	public bool isSetup { get; private set; }
	public int triggeredCount { get; private set; }
	#endregion
	
	public EventTrigger()
	{
	}
	
	#region Unity Function
	public virtual void Awake()
	{
	}
	
	public virtual void Start()
	{
		if (!isSetup) Setup();
	}
	
	protected virtual void OnEnable()
	{
	}
	
	protected virtual void OnDisable()
	{
	}
	
	protected virtual void OnDestroy()
	{
	}
	
	void Update()
	{
		if (!isSetup) return;
		UpdateTrigger();
	}
	#endregion
	
	#region Trigger
	public virtual void Setup()
	{
		isSetup = true;
	}
	
	protected virtual void UpdateTrigger()
	{
		if (IsTriggerable())
		{
			DoTrigger();
		}
	}
	
	/// <summary>
	/// The base condition: firings are left.
	/// </summary>
	protected virtual bool IsTriggerable()
	{
		return (count != 0);
	}
	
	/// <summary>
	/// Counts the firing and sets up the event actions of this object.
	/// </summary>
	protected virtual void DoTrigger()
	{
		if (count > 0) count--;
		triggeredCount++;
		
		EventAction[] actions = GetComponents<EventAction>();
		for (int i = 0; i < actions.Length; i++)
		{
			if (actions[i] != null) actions[i].Setup();
		}
	}
	
	/// <summary>
	/// Removes the trigger from its object.
	/// </summary>
	public virtual void SelfDestroyScript()
	{
		UtilFunc.Destroy(this);
	}
	#endregion
	
	#region Event script parsing
	/// <summary>
	/// Reads the trigger from its script text. Index 0 holds the type name; the returned index is
	/// where the fields of the subclass begin.
	/// </summary>
	public virtual int SelfCreateTrigger(string[] strdata)
	{
		return 1;
	}
	
	/// <summary>
	/// Writes the trigger as script text, starting with its type name.
	/// </summary>
	public virtual string ExtractionSetupDataToStr()
	{
		return GameEventParser.StrdataSpliter(GetType().Name);
	}
	#endregion
}
