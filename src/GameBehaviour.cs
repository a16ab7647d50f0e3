/*
 * Base class for game scripts. It gives each script an editor-serialized id and name, routes Start
 * into an overridable Setup, and lets a script announce its own removal. Subscribers to
 * OnSelfDestroyedScriptEvent receive the script before UtilFunc.Destroy is called on it.
 */
using UnityEngine;

public abstract class GameBehaviour : MonoBehaviour 
{
	public delegate void OnSelfDestroyedScript(GameBehaviour destroyedScript);
	public event OnSelfDestroyedScript OnSelfDestroyedScriptEvent;
	
	[SerializeField] private bool isAwakeInEditor = false;
	/// <summary>
	/// Stays -1 until assigned, so IsEqual(-1) matches every unassigned object.
	/// </summary>
	[SerializeField] private int _objectId = -1;
	[SerializeField] private string _objectName = string.Empty;
	
	public int objectId
	{
		get { return _objectId; }
		set { _objectId = value; }
	}
	
	public string objectName
	{
		get { return _objectName; }
		set { _objectName = value; }
	}
	
	public System.Type systemType
	{
		get { return this.GetType(); }
	}
	
	public virtual bool IsEqual(GameBehaviour rhs)
	{
		// Uses UnityEngine.Object's overloaded ==, which compares identity and not fields.
		return this == rhs;
	}
	
	public virtual bool IsEqual(int id)
	{
		return this.objectId == id;
	}
	
	public virtual void Awake()
	{
	}
	
	public virtual void Start()
	{
		// Subclasses override Setup rather than Start to run their initialization.
		this.Setup();
	}
	
	public virtual void Setup()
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
	
	public virtual void SelfDestroyScript()
	{
		if(OnSelfDestroyedScriptEvent != null)
		{
			OnSelfDestroyedScriptEvent(this);
		}
		
		UtilFunc.Destroy(this);
	}
}
