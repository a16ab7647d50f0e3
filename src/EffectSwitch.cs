/*
 * Registers its GameObject as a UI depth effect on Start and unregisters it on destroy.
 */
using UnityEngine;

public class EffectSwitch : MonoBehaviour
{
	void Start()
	{
		EffectManager.instance.AddUIDepthEffect(gameObject);
	}

	void OnDestroy()
	{
		if (EffectManager.instance != null)
			EffectManager.instance.RemoveUIDepthEffect(gameObject);
	}
}
