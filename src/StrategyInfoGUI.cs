using UnityEngine;

/// <summary>
/// Battle window that shows the strategy score: score balls fly to it when an attack scores,
/// and it flashes when an attack triggers all strategies at once.
/// </summary>
public class StrategyInfoGUI : WindowGUI
{
	[SerializeField]
	private ScoreBallEmitter uiScoreBallEmitter = null;
	
	[SerializeField]
	private GameObject uiAllStrategiesEffect = null;
	
	[SerializeField]
	private int scoreBallCount = 1;
	
	[SerializeField]
	private int scoreBallIntensity = 1;
	
	public int emittedCount { get; private set; }
	
	/// <summary>
	/// Sends score balls from the emitter.
	/// </summary>
	public void EmitScoreBall()
	{
		emittedCount++;
		if (uiScoreBallEmitter == null) return;
		
		uiScoreBallEmitter.EmitWithCallBack(EffectId.ScoreBallDirection, scoreBallCount, scoreBallIntensity);
	}
	
	/// <summary>
	/// Replays the flash of the all-strategies attack.
	/// </summary>
	public void PlayAllStragegiesGUIEffect()
	{
		if (uiAllStrategiesEffect == null) return;
		uiAllStrategiesEffect.SetActive(false);
		uiAllStrategiesEffect.SetActive(true);
	}
}
