using UnityEngine;

/// <summary>Always Ignore timestate Particle effect</summary>
public class UnscaledTimeParticle : MonoBehaviour
{
	void Update()
    {
        // Advances by unscaled time so the effect still plays when Time.timeScale is 0. Passing
        // false for restart continues from the current state.
        particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
	}
}
