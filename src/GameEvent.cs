using UnityEngine;

/// <summary>
/// One event of an event script: the object that holds the event's trigger and its actions.
/// SkipEventScript ends the event at once: every action completes without running and the
/// trigger stops.
/// </summary>
public class GameEvent : MonoBehaviour
{
	/// <summary>
	/// Order of the event in its script.
	/// </summary>
	public int eventIndex = 0;

	public EventTrigger trigger
	{
		get { return GetComponent<EventTrigger>(); }
	}

	public EventAction[] actions
	{
		get { return GetComponents<EventAction>(); }
	}

	/// <summary>
	/// True once every action of the event has completed (an event without actions is).
	/// </summary>
	public bool isCompleted
	{
		get
		{
			EventAction[] eventActions = actions;
			for (int i = 0; i < eventActions.Length; ++i)
			{
				if (eventActions[i] != null && eventActions[i].isCompleted == false)
					return false;
			}
			return true;
		}
	}

	public void SkipEventScript()
	{
		EventAction[] eventActions = actions;
		for (int i = 0; i < eventActions.Length; ++i)
		{
			if (eventActions[i] != null && eventActions[i].isCompleted == false)
				eventActions[i].OnSkipEventScript();
		}

		EventTrigger[] triggers = GetComponents<EventTrigger>();
		for (int i = 0; i < triggers.Length; ++i)
		{
			if (triggers[i] != null)
				triggers[i].enabled = false;
		}
	}
}
