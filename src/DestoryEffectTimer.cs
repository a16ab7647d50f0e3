using UnityEngine;

/// <summary>
/// Destroys its effect object destoryTime seconds after it starts. eventTime seconds before that,
/// OnBeforeEffectDestroyEvent fires once (for a fade), and OnEffectDestroyEvent fires just before
/// the object goes. Setting destoryTime to 0 removes the effect on the next frame.
/// </summary>
public class DestoryEffectTimer : MonoBehaviour
{
	public delegate void OnEffectDestroyHandler();

	public event OnEffectDestroyHandler OnBeforeEffectDestroyEvent;
	public event OnEffectDestroyHandler OnEffectDestroyEvent;

	/// <summary>
	/// Seconds from start until the effect is destroyed.
	/// </summary>
	[SerializeField]
	public float destoryTime = 3f;

	/// <summary>
	/// Seconds before the destroy at which OnBeforeEffectDestroyEvent fires.
	/// </summary>
	[SerializeField]
	public float eventTime = 0f;

	private float elapsedTime = 0f;
	private bool isBeforeEventFired = false;
	private bool isDestroyed = false;

	void OnEnable()
	{
		elapsedTime = 0f;
		isBeforeEventFired = false;
	}

	void Update()
	{
		if (isDestroyed)
			return;

		elapsedTime += Time.deltaTime;

		if (isBeforeEventFired == false && elapsedTime >= destoryTime - eventTime)
		{
			isBeforeEventFired = true;
			if (OnBeforeEffectDestroyEvent != null)
				OnBeforeEffectDestroyEvent();
		}

		if (elapsedTime >= destoryTime)
		{
			isDestroyed = true;
			if (OnEffectDestroyEvent != null)
				OnEffectDestroyEvent();

			UtilFunc.Destroy(gameObject);
		}
	}
}
