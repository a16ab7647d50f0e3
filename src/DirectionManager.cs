using UnityEngine;

/// <summary>
/// Battle directing shown on top of the skill effects, such as the pose on a critical hit. One
/// instance is created by SystemPrefabCreator when the game scene starts.
/// </summary>
public class DirectionManager : MonoBehaviour
{
	private static DirectionManager _instance = null;
	public static DirectionManager instance { get { return _instance; } }
	
	[SerializeField]
	private string criticalEffectName = "FX_Critical";
	
	[SerializeField]
	private string coopCriticalEffectName = "FX_Critical_Coop";
	
	#region Property
	public CastPowerInfo lastCriticalInfo { get; private set; }
	public int criticalCount { get; private set; }
	#endregion
	
	void Awake()
	{
		_instance = this;
	}
	
	void OnDestroy()
	{
		if (_instance == this) _instance = null;
	}
	
	/// <summary>
	/// Plays the critical hit effect on the caster of the cast (the cooperative one for a
	/// cooperative attack).
	/// </summary>
	public void DirectionCritical(CastPowerInfo cpInfo, bool isCoopPlay)
	{
		if (cpInfo == null || cpInfo.caster == null || cpInfo.caster.Destroyed) return;
		
		lastCriticalInfo = cpInfo;
		criticalCount++;
		
		string effectName = isCoopPlay ? coopCriticalEffectName : criticalEffectName;
		if (!string.IsNullOrEmpty(effectName))
		{
			EffectManager.PlayEffect(effectName, cpInfo.caster.gameObject, true, true);
		}
	}
}
