using UnityEngine;

/// <summary>
/// The battle camera. It follows the action over the tile map (MoveTo a tile, MoveToBetween two
/// tiles), zooms in for skill directions and back out, and shakes on heavy hits. Moves ask for a
/// time; the camera glides there over that time (0 jumps).
/// </summary>
public class GameCamera : MonoBehaviour
{
	#region Variable_Member

	private static GameCamera _instance = null;

	[SerializeField]
	private float _orthoSize = 1.4f;
	[SerializeField]
	private float _zoomedOrthoSize = 1.0f;
	[SerializeField]
	private Vector3 _offset = new Vector3(0f, 10f, -10f);

	private Vector3 _moveFrom = Vector3.zero;
	private Vector3 _moveTo = Vector3.zero;
	private float _moveTime = 0f;
	private float _moveElapsed = 0f;
	private float _moveDelay = 0f;
	private bool _isMoving = false;

	private float _shakeTime = 0f;
	private float _shakePower = 0f;

	private bool _isSkillZooming = false;
	private bool _isSkillEffectCameraAction = false;
	private bool _isEnableMoveCamera = true;
	private bool _isGameEventActive = true;

	#endregion // Variable_Member

	#region Property

	/// <summary>
	/// The battle camera; made on first use when the scene has none.
	/// </summary>
	public static GameCamera instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<GameCamera>();
				if (_instance == null)
				{
					GameObject go = new GameObject("GameCamera");
					_instance = go.AddComponent<GameCamera>();
				}
			}
			return _instance;
		}
	}

	public float orthoSize
	{
		get { return _orthoSize; }
		set { _orthoSize = value; }
	}

	public bool isSkillZooming
	{
		get { return _isSkillZooming; }
	}

	public bool isMoving
	{
		get { return _isMoving; }
	}

	public bool isShaking
	{
		get { return _shakeTime > 0f; }
	}

	public bool isEnableMoveCamera
	{
		get { return _isEnableMoveCamera; }
	}

	public bool isGameEventActive
	{
		get { return _isGameEventActive; }
	}

	/// <summary>
	/// Where the camera is going (or stands).
	/// </summary>
	public Vector3 targetPosition
	{
		get { return _moveTo; }
	}

	#endregion // Property

	#region Unity

	private void Awake()
	{
		_instance = this;
		_moveTo = transform.position;
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	private void Update()
	{
		float delta = Time.deltaTime;
		if (_isMoving)
		{
			if (_moveDelay > 0f)
			{
				_moveDelay -= delta;
			}
			else
			{
				_moveElapsed += delta;
				float t = _moveTime <= 0f ? 1f : Mathf.Clamp01(_moveElapsed / _moveTime);
				transform.position = Vector3.Lerp(_moveFrom, _moveTo, t);
				if (t >= 1f)
				{
					_isMoving = false;
				}
			}
		}

		if (_shakeTime > 0f)
		{
			_shakeTime -= delta;
			float power = _shakePower * 0.02f;
			Vector3 basePosition = _isMoving ? transform.position : _moveTo;
			transform.position = basePosition + (_shakeTime > 0f ? new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0f) : Vector3.zero);
		}
	}

	#endregion // Unity

	#region Move

	private void MoveToPosition(Vector3 position, float time, float delay)
	{
		if (_isEnableMoveCamera == false)
		{
			return;
		}

		_moveFrom = transform.position;
		_moveTo = position;
		_moveTime = time;
		_moveDelay = delay;
		_moveElapsed = 0f;
		_isMoving = true;
		if (time <= 0f && delay <= 0f)
		{
			transform.position = position;
			_isMoving = false;
		}
	}

	private static Vector3 TilePosition(GameMapTile tile)
	{
		return tile.transform.position;
	}

	/// <summary>
	/// Centres the view on a tile. isZoom false keeps the current zoom.
	/// </summary>
	public static void MoveTo(GameMapTile tile, float time = 0.3f, float delay = 0f, bool isZoom = true)
	{
		if (_instance == null || tile == null)
		{
			return;
		}
		_instance.MoveToPosition(TilePosition(tile) + _instance._offset, time, delay);
	}

	/// <summary>
	/// Centres the view between two tiles (an attacker and its target).
	/// </summary>
	public static void MoveToBetween(GameMapTile from, GameMapTile to, float time, float delay = 0f, bool isZoom = true)
	{
		if (_instance == null || from == null || to == null)
		{
			return;
		}
		Vector3 middle = (TilePosition(from) + TilePosition(to)) * 0.5f;
		_instance.MoveToPosition(middle + _instance._offset, time, delay);
	}

	/// <summary>
	/// Moves the view by an offset at once (following a moving object).
	/// </summary>
	public static void AddTo(Vector3 offset)
	{
		if (_instance == null || _instance._isEnableMoveCamera == false)
		{
			return;
		}
		_instance.transform.position = _instance.transform.position + offset;
		_instance._moveTo = _instance._moveTo + offset;
	}

	/// <summary>
	/// After a skill direction: back to the normal zoom.
	/// </summary>
	public static void RestoreZoomWhenViewIsAligned(float time, float delay)
	{
		if (_instance == null)
		{
			return;
		}
		_instance._isSkillZooming = false;
		_instance._orthoSize = GameRule.instance != null ? GameRule.instance.viewSizeOfGameCamera : _instance._orthoSize;
	}

	public void EnableMoveCamera()
	{
		_isEnableMoveCamera = true;
	}

	public void SetCameraGameEventActive(bool isActive)
	{
		_isGameEventActive = isActive;
	}

	#endregion // Move

	#region Direction

	/// <summary>
	/// Starts the zoom of a skill. True when the skill has its own camera action.
	/// </summary>
	public bool BeginSkillDircect(int skillId)
	{
		if (_isSkillEffectCameraAction == false)
		{
			return false;
		}
		_isSkillZooming = true;
		_orthoSize = _zoomedOrthoSize;
		return true;
	}

	public void EndCurrentSkillDirect(bool isRestoreZoom)
	{
		_isSkillZooming = false;
		if (isRestoreZoom)
		{
			RestoreZoomWhenViewIsAligned(0.125f, 0f);
		}
	}

	/// <summary>
	/// Whether skill effects move the camera (an option of the player).
	/// </summary>
	public void SkillEffectHasCameraAction(bool hasAction)
	{
		_isSkillEffectCameraAction = hasAction;
	}

	public void DirectionCounterAttack()
	{
		ShakeCamera(1, 0.2f);
	}

	/// <summary>
	/// Shakes the view with a power for a time in seconds.
	/// </summary>
	public void ShakeCamera(int power, float time)
	{
		_shakePower = power;
		_shakeTime = Mathf.Min(time, 1.0f);
	}

	#endregion // Direction
}
