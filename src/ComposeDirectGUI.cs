/*
 * Wraps a compose effect whose end is driven by a DestoryEffectTimer. The timer's before-destroy
 * event, timed by timeAtBeforeDestroy, raises OnBeforeDestroyEvent once. When the timer ends, or
 * on a click if isDestroyByTouch is set, OnDestroyEvent fires once and the object is destroyed.
 */
using UnityEngine;

public class ComposeDirectGUI : MonoBehaviour
{
	[SerializeField]
	private DestoryEffectTimer _uiTimer;
	[SerializeField]
	private bool isDestroyByTouch = true;
	[SerializeField]
	private float timeAtBeforeDestroy = 0.5f;

	public event OnDestoryHandler OnDestroyEvent;
	public event OnBeforeDestroyHandler OnBeforeDestroyEvent;

	private DestoryEffectTimer uiTimer { get { return this._uiTimer; } }

	void Awake()
	{
		if (null != uiTimer)
		{
			uiTimer.OnEffectDestroyEvent += OnDestoryTimer;
			uiTimer.eventTime = timeAtBeforeDestroy;
			uiTimer.OnBeforeEffectDestroyEvent += OnTimeIsFadeIn;
		}
	}

	void Start()
	{
	}
	void OnDestroy()
	{
	}

	void Update()
	{
		if (isDestroyByTouch)
		{
			if (Input.GetMouseButtonDown(0))
			{
				OnDestoryTimer();
			}
		}
	}

	public void OnDestoryTimer()
	{
		if (null != uiTimer)
		{
			uiTimer.OnEffectDestroyEvent -= OnDestoryTimer;
		}
		if (null != OnDestroyEvent)
		{
			OnDestroyEvent();
		}
		// Clearing the event stops a click and the timer from both notifying listeners during the
		// frame before the destroy takes effect.
		OnDestroyEvent = null;
		UtilFunc.Destroy(gameObject);
	}

	void OnTimeIsFadeIn()
	{
		if (null != OnBeforeDestroyEvent)
		{
			OnBeforeDestroyEvent();
		}
		OnBeforeDestroyEvent = null;
	}

	public delegate void OnDestoryHandler();
	public delegate void OnBeforeDestroyHandler();
}
