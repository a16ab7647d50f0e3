using UnityEngine;

/// <summary>
/// Waits for a number of seconds (the first parameter, a float; 0 when missing) and then exits,
/// so that the states queued behind it start later.
/// </summary>
public class DelayState : GameState
{
	private float delayTime = 0f;
	private float elapsedTime = 0f;

	public override bool IsEndable()
	{
		return false;
	}

	public override void Awake(params object[] parameters)
	{
		base.Awake(parameters);

		elapsedTime = 0f;
		delayTime = 0f;
		if (parameters != null && parameters.Length > 0 && parameters[0] != null)
		{
			delayTime = System.Convert.ToSingle(parameters[0]);
		}
	}

	public override void Update()
	{
		base.Update();

		elapsedTime += Time.deltaTime;
		if (elapsedTime >= delayTime)
		{
			Exit();
		}
	}

	public override void Reset()
	{
		base.Reset();
		elapsedTime = 0f;
	}
}
