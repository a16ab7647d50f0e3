using UnityEngine;

/// <summary>
/// Debug log settings placed in a scene: showAll logs everything, showDepth adds the NGUI panel
/// depth logs. Without an instance in the scene only the default logs are written.
/// </summary>
public class LogLevel : MonoBehaviour
{
	private static LogLevel _instance = null;
	public static LogLevel Instance
	{
		get { return _instance; }
	}

	public bool showAll = false;
	public bool showDepth = false;

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}
}
