/*
 * Base window component whose open state is the GameObject's active flag. OpenWindow, CloseWindow
 * and SwitchWindow return false when nothing changes, and closing raises OnCloseEvent; the empty
 * virtual Unity callbacks are there for subclasses to override.
 */
using UnityEngine;

public class WindowGUI : MonoBehaviour
{
	public bool isOpened
	{
		get
		{
			if (gameObject == null)
				return false;

			return gameObject.activeSelf;
		}
		protected set
		{
			if (gameObject != null)
				gameObject.SetActive(value);
		}
	}
	protected bool isPreparingWindow = false;

	public delegate void OnCloseHandler();
	public event OnCloseHandler OnCloseEvent;


	protected virtual void Awake()
	{
	}


	protected virtual void Start()
	{
	}


	protected virtual void Update()
	{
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


	public bool SwitchWindow()
	{
		if (isOpened == true)
			return CloseWindow();
		else
			return OpenWindow();
	}


	public virtual bool OpenWindow()
	{
		if (isOpened == true)
			return false;

		isOpened = true;

		return true;
	}


	public virtual void PrepareWindow()
	{
	}


	public virtual bool CloseWindow()
	{
		if (isOpened == false)
			return false;

		isOpened = false;

		// Handlers run only when the window actually went from open to closed, after it is hidden.
		if (OnCloseEvent != null)
			OnCloseEvent();

		return true;
	}

	/**
	 * 강제로 Awake를 호출한다.
	 * (리소스매니저에서 GUI를 Prefab에서 복제해낼때 Awake를 호출하는 시점이 g_GUILayer보다 늦어서, 
	 * 정책상 Awake에서는 하지말고 Start에서 하라는게 무시되는 문제가 해결되지 않는다. 그건위험해!
	 **/
	public void ForceCallAwake()
	{
		if (gameObject == null)
			return;

		// Activating the object lets Unity run Awake if it has not run yet, and deactivating right
		// after leaves the window closed.
		gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
