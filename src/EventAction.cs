using UnityEngine;
using System.Globalization;

/// <summary>
/// Base of the event script actions. An EventTrigger on the same object calls Setup when it
/// fires; from then on the action runs every frame: ExecuteAction once, then UpdateAction until
/// IsCompletable says so, when DoComplete runs once and the action is complete.
/// </summary>
public class EventAction : MonoBehaviour
{
	/// <summary>
	/// Seconds the action waits before it may complete.
	/// </summary>
	[SerializeField]
	protected float delay = 0f;

	protected float currentAccumTime = 0f;

	/// <summary>
	/// Completion once the action is done (or skipped); null while it waits or runs.
	/// </summary>
	protected ExcutionMode? excutionMode = null;

	private bool isExecuted = false;

	public EventAction()
	{
	}

	#region Property

	public bool isSetup { get; private set; }

	public bool isCompleted
	{
		get { return excutionMode == ExcutionMode.Completion; }
	}

	#endregion // Property

	#region Unity Function

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	void Update()
	{
		if (isSetup == false || isCompleted)
			return;

		if (isExecuted == false)
		{
			isExecuted = true;
			ExecuteAction();
		}

		UpdateAction();

		if (isCompleted)
			return;

		if (IsCompletable())
		{
			DoComplete();
			excutionMode = ExcutionMode.Completion;
		}
	}

	#endregion // Unity Function

	#region Action

	/// <summary>
	/// Starts (or restarts) the action.
	/// </summary>
	public virtual void Setup()
	{
		isSetup = true;
		isExecuted = false;
		currentAccumTime = 0f;
		excutionMode = null;
	}

	/// <summary>
	/// Runs once when the action starts, before its first update.
	/// </summary>
	public virtual void ExecuteAction()
	{
	}

	/// <summary>
	/// Runs every frame while the action is not complete; the base counts the delay.
	/// </summary>
	protected virtual void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}

	/// <summary>
	/// The base completes once the delay has passed.
	/// </summary>
	protected virtual bool IsCompletable()
	{
		return currentAccumTime >= delay;
	}

	protected virtual void DoComplete()
	{
	}

	/// <summary>
	/// The event script is skipped: the action completes without running.
	/// </summary>
	public virtual void OnSkipEventScript()
	{
		excutionMode = ExcutionMode.Completion;
	}

	#endregion // Action

	#region Event script parsing

	/// <summary>
	/// Writes the action as script text: its type name and its delay, then the fields of the
	/// subclass.
	/// </summary>
	public virtual string ExtractionSetupDataToStr()
	{
		string buffer = GameEventParser.StrdataSpliter(GetType().Name);
		buffer += GameEventParser.StrdataSpliter(delay.ToString(CultureInfo.InvariantCulture));
		return buffer;
	}

	/// <summary>
	/// Reads the action from its script text: index 0 holds the type name and index 1 the delay.
	/// Returns the index where the fields of the subclass begin.
	/// </summary>
	public virtual int SelfSetupData(params string[] datas)
	{
		int index = 1;
		if (datas != null && datas.Length > index)
		{
			float value;
			if (float.TryParse(datas[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				delay = value;
		}
		return index + 1;
	}

	#endregion // Event script parsing
}
