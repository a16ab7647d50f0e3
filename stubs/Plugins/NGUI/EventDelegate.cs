// Stands in for NGUI's EventDelegate: a callback held either as a delegate or as a target and a method name.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		Set(call);
	}

	public MonoBehaviour target
	{
		get { return mTarget; }
		set { mTarget = value; mCallback = null; }
	}

	public string methodName
	{
		get { return mMethodName; }
		set { mMethodName = value; mCallback = null; }
	}

	void Set(Callback call)
	{
		mCallback = call;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		mMethodName = call != null ? call.Method.Name : null;
	}

	bool Matches(Callback call)
	{
		if (call == null) return false;
		if (mCallback != null) return mCallback == call;
		return mTarget != null && ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
	}

	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type type = mTarget.GetType(); type != null; type = type.BaseType)
		{
			// Only a parameterless method by that name is found, searching from the target's type
			// up through its base types. NGUI's EventDelegate can also call methods that take
			// parameters, using its own parameter list.
			MethodInfo method = type.GetMethod(mMethodName, flags, null, System.Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(mTarget, null);
				return true;
			}
		}
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// A copy, so callbacks may change the list while it runs.
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		if (callback != null) list.Add(new EventDelegate(callback));
	}

	/// <summary>Adds the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null) return null;
		foreach (EventDelegate existing in list)
			if (existing != null && existing.Matches(callback)) return existing;
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	/// <summary>Adds the delegate unless the list already holds an equal one.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null || del == null) return;
		foreach (EventDelegate existing in list)
			if (existing != null && existing.Equals(del)) return;
		list.Add(del);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Matches(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	public override bool Equals(object obj)
	{
		// Only another EventDelegate can be equal here. NGUI's EventDelegate also compares equal
		// to a matching Callback.
		EventDelegate other = obj as EventDelegate;
		if (other == null) return false;
		if (ReferenceEquals(this, other)) return true;
		if (mCallback != null || other.mCallback != null) return mCallback == other.mCallback;
		return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	public override int GetHashCode()
	{
		return mMethodName != null ? mMethodName.GetHashCode() : 0;
	}
}
