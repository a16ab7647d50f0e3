// Stand-in for the Unity engine: the base of game scripts (life-cycle messages, coroutines, invokes).
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool enabledCalled;

		public bool useGUILayout { get; set; }

		public static void print(object message)
		{
			Debug.Log(message);
		}

		#region Coroutines

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (destroyed || ReferenceEquals(gameObject, null) || !gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineLoop.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = Messages.Call(this, methodName, value);
			IEnumerator routine = result as IEnumerator;
			// A name with no matching method, or one whose method returns no IEnumerator, gives
			// null here with no message; Unity logs an error that the coroutine couldn't be
			// started.
			if (routine == null)
				return null;
			if (destroyed || !gameObject.activeInHierarchy)
				return null;
			return EngineLoop.StartRoutine(this, routine, methodName);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineLoop.StopRoutines(this, routine, null, null);
		}

		public void StopCoroutine(Coroutine routine)
		{
			EngineLoop.StopRoutines(this, null, routine, null);
		}

		public void StopCoroutine(string methodName)
		{
			EngineLoop.StopRoutines(this, null, null, methodName);
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopAllRoutines(this);
		}

		#endregion

		#region Invoke

		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			EngineLoop.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.CancelInvokes(this, methodName);
		}

		public bool IsInvoking()
		{
			return EngineLoop.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return EngineLoop.IsInvoking(this, methodName);
		}

		#endregion
	}
}
