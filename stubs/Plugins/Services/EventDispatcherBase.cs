// Stand-in for the Android plug-in's event dispatcher: listeners by event name, with or without the event object.
using System;
using System.Collections.Generic;

public class EventDispatcherBase
{
	readonly Dictionary<string, List<Action>> plainListeners = new Dictionary<string, List<Action>>();
	readonly Dictionary<string, List<Action<CEvent>>> dataListeners = new Dictionary<string, List<Action<CEvent>>>();

	public void addEventListener(string eventName, Action handler)
	{
		List<Action> list;
		if (!plainListeners.TryGetValue(eventName, out list))
			plainListeners[eventName] = list = new List<Action>();
		list.Add(handler);
	}

	public void addEventListener(string eventName, Action<CEvent> handler)
	{
		List<Action<CEvent>> list;
		if (!dataListeners.TryGetValue(eventName, out list))
			dataListeners[eventName] = list = new List<Action<CEvent>>();
		list.Add(handler);
	}

	public void removeEventListener(string eventName, Action handler)
	{
		List<Action> list;
		if (plainListeners.TryGetValue(eventName, out list))
			list.Remove(handler);
	}

	public void removeEventListener(string eventName, Action<CEvent> handler)
	{
		List<Action<CEvent>> list;
		if (dataListeners.TryGetValue(eventName, out list))
			list.Remove(handler);
	}

	public void dispatch(string eventName, object data = null)
	{
		List<Action> plain;
		if (plainListeners.TryGetValue(eventName, out plain))
		{
			foreach (Action a in plain.ToArray())
				a();
		}

		List<Action<CEvent>> withData;
		if (dataListeners.TryGetValue(eventName, out withData))
		{
			CEvent e = new CEvent(eventName, data, this);
			foreach (Action<CEvent> a in withData.ToArray())
				a(e);
		}
	}
}
